/*
 * Picks the level to spawn for the selected boss from its saved unlock value, then instantiates
 * that level prefab at the world origin.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public Transform[] levelsArray;

    public void LoadCurrentLevel()
    {
        GameContants.UnlockedLevel = PlayerPrefs.GetInt(GameContants.bossNames[(int)GameContants.selectedBoss], 0);
        // From 9 upward, a random level is picked instead.
        if (GameContants.UnlockedLevel >= 9)
        {
            GameContants.currentLevel = Random.Range(0, 10000) % GameContants.Total_Levels;
        }
        else
        {
            GameContants.currentLevel = GameContants.UnlockedLevel;
        }
        Instantiate(levelsArray[GameContants.currentLevel], new Vector3(0, 0, 0), Quaternion.identity);
    }
}
