/*
 * Shows the first boss without saved progress, or a random boss once all have some. It then loads
 * the scene stored in GameContants.currentScene asynchronously while filling a bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text
        bossName,
        bossDetails;

    public Image
        bossPic,
        loadingBar;

    public Sprite[]
        bossSprites;

    private int
        count;

    private WaitForSeconds
        delay = new WaitForSeconds(0.1f);

    private void Start()
    {
        int i = 0;
        for (; i < GameContants.bossNames.Length; i++)
        {
            if (PlayerPrefs.GetInt(GameContants.bossNames[i], 0) == 0)
            {
                bossName.text = GameContants.bossNames[i];
                bossDetails.text = GameContants.bossesDetails[i];
                bossPic.sprite = bossSprites[i];
                break;
            }
        }
        // Reaching the end of the loop means every boss has saved progress.
        if (i == GameContants.bossNames.Length)
        {
            i = Random.Range(0, 10000) % GameContants.bossNames.Length;
            bossName.text = GameContants.bossNames[i];
            bossDetails.text = GameContants.bossesDetails[i];
            bossPic.sprite = bossSprites[i];
        }

        StartCoroutine(LevelCoroutine(GameContants.currentScene));
    }

    IEnumerator LevelCoroutine(int sceneIndex)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneIndex);
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            // The bar grows 0.1 per pass of about 0.1 s plus a frame, so it is an estimate, not
            // real progress. It is set full once loading ends.
            loadingBar.fillAmount += 0.1f;
            yield return delay;
            yield return null;
        }
        loadingBar.fillAmount = 1;
    }
}
