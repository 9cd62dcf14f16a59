/*
 * Handles choosing a boss when the player first enters this trigger: game data is reset, the boss
 * is recorded, every level child is hidden, and bosses flagged 1 in PlayerPrefs are counted. The
 * count picks between playing the cutscene alone and loading the boss's level first. The
 * grandparent is then deactivated, which also disables this object, so the one-shot flag resets in
 * OnEnable when it is shown again.
 */
using UnityEngine;

public class TheGameBoss : MonoBehaviour {

    public GameContants.GameBosses currentGameBoss = GameContants.GameBosses.None;
    public Transform levels;
    public CutSceneController mCutSceneController;
    private bool isCollideWithBoss;
    // Use this for initialization
    void OnEnable()
    {
        isCollideWithBoss = false;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !isCollideWithBoss)
        {
            isCollideWithBoss = true;
            bossSelected();
        }
    }
    public void bossSelected()
    {
        GameContants.resetData();
        GameContants.selectedBoss = currentGameBoss;
        Debug.Log("UL:"+GameContants.UnlockedLevel + "  - CL:" + GameContants.currentLevel);
        for (int i = 0; i < levels.childCount; i++)
        {
            levels.GetChild(i).gameObject.SetActive(false);
        }
        int total = 0;
        for (int i = 0; i < GameContants.bossNames.Length; i++)
        {
            if (PlayerPrefs.GetInt(GameContants.bossNames[i], 0) == 1)
            {
                total += 1;
            }
        }
        Debug.Log("UnlockLevelBoss01:" + PlayerPrefs.GetInt(GameContants.bossNames[0]));
        Debug.Log("UnlockLevelBoss02:" + PlayerPrefs.GetInt(GameContants.bossNames[1]));
        Debug.Log("UnlockLevelBoss03:" + PlayerPrefs.GetInt(GameContants.bossNames[2]));

        // The cutscene-only path needs the boss to be not the last bossNames index and flagged 1,
        // with exactly index+1 flags set; for example, boss 1 with two flags set.
        if ((int)GameContants.selectedBoss != GameContants.bossNames.Length-1 && PlayerPrefs.GetInt(GameContants.bossNames[(int)GameContants.selectedBoss], 0) == 1 
            && total == (int)GameContants.selectedBoss + 1)
        {
            mCutSceneController.StartConversation(true);
        }
        else
        {
            // The boss enum cast to int indexes the children of levels just as it indexes
            // bossNames, so both orders must match.
            levels.GetChild((int)currentGameBoss).GetComponent<LevelLoader>().LoadCurrentLevel();
            mCutSceneController.StartConversation(false);
           
        }
     
        transform.parent.parent.gameObject.SetActive(false);
    }
}
