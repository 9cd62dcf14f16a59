/*
 * Drives the in-game HUD. It switches from the main menu to the play view, shows dialogs over a
 * shared dialog panel and runs the per-level goal counter. Game state lives in shared static
 * GameContants fields. The dialog wrappers set the state to waitForPlaying so the one-second
 * counter stops ticking, and resuming sets it back to playing. A level starts when the objective
 * dialog is closed, which builds the goal slots and starts a counter chain that ends once
 * ignoreTimer is set, while two endless coroutines started in Start show periodic ads and save
 * changed lifetime stats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class HUD : MonoBehaviour
{
    public Text txtLog;

    /// <summary>
    /// Values index the icon children inside each goal slot; child 4 of a slot is read separately
    /// as the counter text.
    /// </summary>
    public enum GameFactors
    {
        money,
        death,
        timer,
        snatch
    }

    public enum Dialogs
    {
        Objective,
        Paused,
        Failed,
        Complete,
        RateUs,
        BossIntroduction
    }

    /// <summary>
    /// Seconds left in the current level; set by setGameFactors and counted down once per second by
    /// startLevelCounter.
    /// </summary>
    private int timeInHand;
    /// <summary>
    /// Counter texts of the active goal slots. Each is null when the level has no such goal, which
    /// is how startLevelCounter knows what to update.
    /// </summary>
    private Text timerTxt, deathTxt, dollarTxt;
    public Text
        totalDollarTxt,
        totalDeathTxt,
        totalSnatchTxt,
        totalLevelUpTxt;
    /// <summary>
    /// Makes sure the ad loop and the stats loop are started only once per HUD instance.
    /// </summary>
    private bool isContinuesAdThreadStarted;

    public Dialogs currentDialog;

    public GameObject
        dialogPanel,
        levelCompleteDialog,
        levelFailedDialog,
        levelPausedDialog,
        levelObjectiveDialog,
        bossIntroductionDialog,
        rateUSDialog,
        mainMenu,
        mainMenuCamera;

    public Text
        objectiveTxt,
        rateUsTxt,
        bossName,
        bossDetails;

    public Image
        parkingSprite,
        bossSprite;

    public GameObject
        pauseBTN,
        vehicleControlsPanel,
        gameFactorPanel,
        gamePlayFactors;

    public GameObject[]
        checkPoints;

    public Sprite[]
        vehicles,
        bosses;

    public Camera
        mainCamera;

    public AudioClip[]
        bossesIntro;

    public GameObject[] 
        commonControls;

    /// <summary>
    /// Index of the boss whose introduction is pending, or -1 when none. BossActivated sets it and
    /// showBossIntroductionDialog clears it.
    /// </summary>
    private int currentBossIntroduced = -1;

    /// <summary>
    /// Cached yield instructions, reused by the coroutines instead of being allocated on every
    /// pass.
    /// </summary>
    private WaitForSeconds
        adsIndicatorDelay = new WaitForSeconds(4f),
        adsDelay = new WaitForSeconds(60f),
        delayOneSecond = new WaitForSeconds(1f);

    public GameObject
        adWaitingIndicator;

    /// <summary>
    /// Index of the last goal slot filled by setGameFactors; -1 means no slot is used yet.
    /// </summary>
    private int
        goalSlot;

    /// <summary>
    /// When true, startLevelCounter stops rescheduling itself, which ends the current counter
    /// chain.
    /// </summary>
    private bool
        ignoreTimer;

    /// <summary>
    /// Last values written to the stat texts. showGameStats updates and saves a stat only when the
    /// shared total differs, so a nonzero loaded total is shown on the first tick.
    /// </summary>
    private int
        lastDollarStat,
        lastDeathStat,
        lastVehicleSnatchStat,
        lastLevelUpStat;

    private void Start()
    {
        // The scene starts on the main menu: gameplay UI is hidden and the menu camera stands in
        // for the main camera until PlayBtn.
        adWaitingIndicator.SetActive(false);
        pauseBTN.SetActive(false);
        gameFactorPanel.SetActive(false);
        gamePlayFactors.SetActive(false);
        vehicleControlsPanel.SetActive(false);
        mainMenu.SetActive(true);
        mainMenuCamera.SetActive(true);
        mainCamera.enabled = false;
        // Passing false only refreshes which boss panels and checkpoints are shown and records a
        // pending intro; the intro itself waits for PlayBtn.
        BossActivated(false);

        //Get Current Saved Stats
        GameContants.totalDollarCount = PlayerPrefs.GetInt(GameContants.PlayPrefNames.COINS_IN_HAND + "", GameContants.totalDollarCount);
        // Each of these reads falls back to the value already in the static field, so a missing
        // key keeps the in-memory total.
        GameContants.totalDeathCount = PlayerPrefs.GetInt(GameContants.PlayPrefNames.UNLOCK_KILL + "", GameContants.totalDeathCount);
        GameContants.totalSnatchCount = PlayerPrefs.GetInt(GameContants.PlayPrefNames.UNLOCK_VEHICLE + "", GameContants.totalSnatchCount);
        GameContants.totalLevelUpCount = PlayerPrefs.GetInt(GameContants.PlayPrefNames.UNLOCK_LEVEL + "", GameContants.totalLevelUpCount);

        // A successful sign-in clears sAutoAuthenticate, so later HUD starts skip this call.
        if (GameContants.sAutoAuthenticate)
        {
            Authenticate();
        }

        if (!isContinuesAdThreadStarted)
        {
            isContinuesAdThreadStarted = true;
            StartCoroutine(showAdsAfterDelayInGamePlay());
            StartCoroutine(showGameStats());
        }
    }

    /// <summary>
    /// Waits 60 s, shows the waiting indicator for 4 s, then asks for an interstitial only if a
    /// level is being played, so one cycle takes about 64 s. Each pass starts a fresh coroutine
    /// rather than looping in place.
    /// </summary>
    IEnumerator showAdsAfterDelayInGamePlay()
    {
        yield return adsDelay;
        adWaitingIndicator.SetActive(true);
        yield return adsIndicatorDelay;
        if (GameContants.currentGameState == GameContants.gamingStates.playing)
            AdsManager.Instance.showInterstitialAdsInCounter();
        adWaitingIndicator.SetActive(false);

        StartCoroutine(showAdsAfterDelayInGamePlay());
    }

    /// <summary>
    /// Sets up Play Games with saved games enabled and makes it the active Social platform, then
    /// signs in. The result arrives later in the callback and only updates the flag and the log
    /// text.
    /// </summary>
    public void Authenticate()
    {
        PlayGamesPlatform.DebugLogEnabled = GameContants.PlayGamesDebugLogsEnabled;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("LEADERBOARD_ID_PLACEHOLDER");

        // authenticate user:
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                GameContants.sAutoAuthenticate = false;
                Debug.Log("Login successful!");
                txtLog.text = "Login Successful";
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
                txtLog.text = "Not Login";
            }
        });
    }

    /// <summary>
    /// Switches from the menu to the play view. If BossActivated left a boss intro pending, that
    /// intro appears after 2 s.
    /// </summary>
    public void PlayBtn()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);

        pauseBTN.SetActive(true);
        vehicleControlsPanel.SetActive(true);
        gamePlayFactors.SetActive(true);

        gameFactorPanel.SetActive(true);
        mainCamera.enabled = true;
        mainMenu.SetActive(false);
        mainMenuCamera.SetActive(false);
        if (currentBossIntroduced >= 0)
        {
            showBossIntroductionDialogWithDelay(2f);
        }
    }

    private void LateUpdate()
    {
        // Unity reports the Android back button as Escape, so both reach BackKeyPressed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyPressed();
        }
    }

    public void MoreGames()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        Application.OpenURL(GameContants.MoreGames);
    }

    public void RateUs()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        Application.OpenURL("market://details?id=com.example.citydriver");
    }

    /// <summary>
    /// With no level dialog open, this pauses the game and shows the pause dialog. Otherwise the
    /// open dialog decides: pause resumes, complete or failed restarts, objective closes. The
    /// checks run in that order, so the first match wins.
    /// </summary>
    public void BackKeyPressed()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        if (!levelCompleteDialog.activeSelf && !levelFailedDialog.activeSelf &&
            !levelPausedDialog.activeSelf && !levelObjectiveDialog.activeSelf)
        {
            GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
            dialogPanel.SetActive(true);
            showLevelPausedDialog();
        }
        else if (levelPausedDialog.activeSelf)
        {
            gameResumed();
        }
        else if (levelCompleteDialog.activeSelf || levelFailedDialog.activeSelf)
        {
            gameRestart();
        }
        else if (levelObjectiveDialog.activeSelf)
        {
            CloseCurrentDialog(levelObjectiveDialog);
        }
        else if (mainMenu.activeSelf)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Each WithDelay wrapper sets waitForPlaying at once, so the counter and the ad check pause
    /// during the delay; showDialogWithDelay then opens the chosen dialog.
    /// </summary>
    public void showLevelObjectiveDialogWithDelay(float delay)
    {
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Objective));
    }

    public void showLevelPausedDialogWithDelay(float delay)
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Paused));
    }

    public void showLevelFailedDialogWithDelay(float delay)
    {
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Failed));
    }

    public void showLevelCompleteDialogWithDelay(float delay)
    {
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Complete));
    }

    public void showLevelRateUsDialogWithDelay(float delay)
    {
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.RateUs));
    }

    public void showBossIntroductionDialogWithDelay(float delay)
    {
        GameContants.currentGameState = GameContants.gamingStates.waitForPlaying;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.BossIntroduction));
    }

    /// <summary>
    /// Common controls are hidden right away, before the wait. The dialog panel and the chosen
    /// dialog appear only after delay seconds.
    /// </summary>
    IEnumerator showDialogWithDelay(float delay, Dialogs ID)
    {
        HideCommonControls(true);
        yield return new WaitForSeconds(delay);
        dialogPanel.SetActive(true);
        switch (ID)
        {
            case Dialogs.Objective:
                showLevelObjectiveDialog();
                break;
            case Dialogs.Paused:
                showLevelPausedDialog();
                break;
            case Dialogs.Failed:
                showLevelFailedDialog();
                break;
            case Dialogs.Complete:
                showLevelCompleteDialog();
                break;
            case Dialogs.RateUs:
                showLevelRateUsDialog();
                break;
            case Dialogs.BossIntroduction:
                showBossIntroductionDialog();
                break;
        }
    }

    /// <summary>
    /// True deactivates every object in commonControls; false reactivates them.
    /// </summary>
    void HideCommonControls(bool isHide)
    {
        foreach (GameObject go in commonControls)
        {
            go.SetActive(!isHide);
        }
    }

    /// <summary>
    /// Shows the intro for the pending boss, defaulting to the first boss if none is pending, then
    /// clears the pending index so the intro is not repeated until BossActivated sets it again. The
    /// music toggle here is undone by CloseCurrentDialog when this panel closes.
    /// </summary>
    public void showBossIntroductionDialog()
    {
        vehicleControlsPanel.SetActive(false);

        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelPausedDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);

        if (currentBossIntroduced < 0)
        {
            currentBossIntroduced = 0;
        }
        // bossNames, bossesDetails, bosses and bossesIntro are all indexed by the same boss number
        // and must line up.
        bossName.text = GameContants.bossNames[currentBossIntroduced];
        bossDetails.text = GameContants.bossesDetails[currentBossIntroduced];
        bossSprite.sprite = bosses[currentBossIntroduced];
        bossIntroductionDialog.SetActive(true);

        SoundManager.Instance.ToggleMusicVolum();
        // The clip plays only when intro clips are assigned, and the dialog object needs an
        // AudioSource component.
        if (bossesIntro != null && bossesIntro.Length > 0)
        {
            bossIntroductionDialog.GetComponent<AudioSource>().clip = bossesIntro[currentBossIntroduced];
            bossIntroductionDialog.GetComponent<AudioSource>().Play();
        }
        currentBossIntroduced = -1;
    }

    public void showLevelObjectiveDialog()
    {
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelPausedDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        bossIntroductionDialog.SetActive(false);

        // The objective text table is indexed [boss, level], while the tables in setGameFactors
        // use [level, boss].
        objectiveTxt.text = GameContants.objectivesText[(int)GameContants.selectedBoss, GameContants.currentLevel];

        levelObjectiveDialog.SetActive(true);
    }

    public void showLevelPausedDialog()
    {
        // The pause, failed and complete dialogs each request an interstitial through the ad
        // counter when they open.
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        bossIntroductionDialog.SetActive(false);

        levelPausedDialog.SetActive(true);
    }

    public void showLevelFailedDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelPausedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        bossIntroductionDialog.SetActive(false);

        levelFailedDialog.SetActive(true);
    }

    public void showLevelCompleteDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        bossIntroductionDialog.SetActive(false);
        parkingSprite.gameObject.SetActive(false);
        // The reward and unlock apply only when the completed level is at or past the saved unlock
        // point and below 9. Example: currentLevel 3 with UnlockedLevel 3 sets UnlockedLevel to 4,
        // adds 500 dollars and saves 4 under the boss name; replaying level 2 afterwards gives
        // nothing.
        if (GameContants.currentLevel >= GameContants.UnlockedLevel
            && GameContants.currentLevel < 9)
        {
            GameContants.UnlockedLevel = GameContants.currentLevel + 1;
            GameContants.totalDollarCount += 500;
            PlayerPrefs.SetInt("" + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.totalDollarCount);
            PlayerPrefs.SetInt(GameContants.bossNames[(int)GameContants.selectedBoss], GameContants.UnlockedLevel);
            PlayerPrefs.Save();
        }
        // Counted on every completion, replays included; showGameStats later shows and saves the
        // new value.
        GameContants.totalLevelUpCount++;
        levelCompleteDialog.SetActive(true);

        gamePlayFactors.SetActive(true);
        // The rate prompt opens on top of the complete dialog on odd levels (1, 3, ...) until the
        // rated flag has been saved.
        if (GameContants.currentLevel % 2 != 0 && PlayerPrefs.GetInt("RateUs", 0) == 0)
        {
            showLevelRateUsDialog();
        }
    }

    public void showLevelRateUsDialog()
    {
        rateUsTxt.text = GameContants.rateUsText;
        rateUSDialog.SetActive(true);
    }

    /// <summary>
    /// Returns to play: sets the state to playing, hides every dialog and the panel, and restores
    /// the common controls. The restart and next-level paths reuse it.
    /// </summary>
    public void gameResumed()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        GameContants.currentGameState = GameContants.gamingStates.playing;

        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        bossIntroductionDialog.SetActive(false);

        dialogPanel.SetActive(false);
        HideCommonControls(false);
    }

    /// <summary>
    /// With no boss selected this only resumes; otherwise the level goals are rebuilt after a
    /// delay.
    /// </summary>
    public void gameRestart()
    {
        if (GameContants.selectedBoss == GameContants.GameBosses.None)
        {
            gameResumed();
        }
        else
        {
            StartCoroutine(RestartGameWithDelay());
        }
        HideCommonControls(false);
    }

    /// <summary>
    /// Setting ignoreTimer before the 2 s wait makes the running counter chain end at its next
    /// tick. setGameFactors then clears the flag and starts a new chain, so only one counter runs.
    /// </summary>
    IEnumerator RestartGameWithDelay()
    {
        ignoreTimer = true;
        gameResumed();
        yield return new WaitForSeconds(2);
        setGameFactors();
    }

    /// <summary>
    /// Sets the scene index that Loading.Start passes to LoadSceneAsync, then loads scene 1.
    /// </summary>
    public void showHomeScreen()
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        GameContants.currentScene = 0;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Resumes, refreshes the boss panels and hides all goal slots, then clears the selected boss
    /// and level data. A boss intro left pending earlier shows after 2 s.
    /// </summary>
    public void showNextLevel()
    {
        gameResumed();
        NextBossActivated();
        for (int i = 0; i < gameFactorPanel.transform.childCount; i++)
        {
            gameFactorPanel.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameContants.selectedBoss = GameContants.GameBosses.None;
        GameContants.resetData();
        gamePlayFactors.SetActive(true);
        if (currentBossIntroduced >= 0)
        {
            showBossIntroductionDialogWithDelay(2f);
        }
    }

    /// <summary>
    /// Dialogs are told apart by GameObject name, so renaming ObjectivePanel or
    /// BossIntroductionPanel in the scene breaks these branches. Closing the objective starts the
    /// level through setGameFactors; closing the boss intro restores the controls and music and
    /// sets the state to playing directly.
    /// </summary>
    public void CloseCurrentDialog(GameObject currentDialog)
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        if (currentDialog.name == "ObjectivePanel")
        {
            dialogPanel.SetActive(false);
            setGameFactors();
        }
        else if (currentDialog.name == "BossIntroductionPanel")
        {
            dialogPanel.SetActive(false);
            vehicleControlsPanel.SetActive(true);
            SoundManager.Instance.ToggleMusicVolum();
            GameContants.currentGameState = GameContants.gamingStates.playing;
        }
        currentDialog.SetActive(false);
        HideCommonControls(false);
    }

    /// <summary>
    /// The rated flag is saved before the dialog closes, so showLevelCompleteDialog no longer opens
    /// the prompt.
    /// </summary>
    public void RateUs(GameObject currentDialog)
    {
        SoundManager.Instance.PlaySound((int)SoundManager.sounds.uiClicked);
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
        CloseCurrentDialog(currentDialog);
        Application.OpenURL("market://details?id=com.example.citydriver");
    }

    #region Games factors
    /// <summary>
    /// Reads the level's time, money and death targets from tables indexed [level, boss], and lets
    /// the boss-specific method set the vehicle needs. It then fills goal slots in the order timer,
    /// money, death, vehicle, skipping any goal that is zero or not required. Example: time 120,
    /// money 0 and death 5 put the timer in slot 0 and deaths in slot 1, leaving dollarTxt null.
    /// gameFactorPanel needs a child for every goal used.
    /// </summary>
    private void setGameFactors()
    {
        timeInHand = 0;
        goalSlot = -1;
        ignoreTimer = false;

        timeInHand = GameContants.timeRequiredPerLevel[GameContants.currentLevel, (int)GameContants.selectedBoss];
        GameContants.dollarRequired = GameContants.moneyRequiredPerLevel[GameContants.currentLevel, (int)GameContants.selectedBoss];
        GameContants.deathRequired = GameContants.deathRequiredPerLevel[GameContants.currentLevel, (int)GameContants.selectedBoss];

        switch (GameContants.selectedBoss)
        {
            case GameContants.GameBosses.DrJoe:
                GameContants.setLevelExtraNeedsForDrJoe();
                break;
            case GameContants.GameBosses.MrJhonson:
                GameContants.setLevelExtraNeedsForMrJhonson();
                break;
            case GameContants.GameBosses.Rocky:
                GameContants.setLevelExtraNeedsForRocky();
                break;
        }

        if (timeInHand > 0)
        {
            goalSlot++;
            gameFactorPanel.transform.GetChild(goalSlot).gameObject.SetActive(true);
            // Loops over all but the last child and enables only the icon at this goal's
            // GameFactors index. Child 4 is then read as the counter text, so each slot must hold
            // the four icons followed by the text.
            for (int i = 0; i < gameFactorPanel.transform.GetChild(goalSlot).childCount - 1; i++)
            {
                if (i == (int)GameFactors.timer)
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild((int)GameFactors.timer).gameObject.SetActive(true);
                }
                else
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild(i).gameObject.SetActive(false);
                }
            }
            timerTxt = gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).GetComponent<Text>();
            gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            timerTxt = null;
        }

        if (GameContants.dollarRequired > 0)
        {
            goalSlot++;
            // A collection counter is reset only when its goal is used in this level.
            GameContants.dollarCollection = 0;
            gameFactorPanel.transform.GetChild(goalSlot).gameObject.SetActive(true);
            for (int i = 0; i < gameFactorPanel.transform.GetChild(goalSlot).childCount - 1; i++)
            {
                if (i == (int)GameFactors.money)
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild((int)GameFactors.money).gameObject.SetActive(true);
                }
                else
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild(i).gameObject.SetActive(false);
                }
            }
            dollarTxt = gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).GetComponent<Text>();
            gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            dollarTxt = null;
        }

        if (GameContants.deathRequired > 0)
        {
            goalSlot++;
            GameContants.deathCollection = 0;
            gameFactorPanel.transform.GetChild(goalSlot).gameObject.SetActive(true);
            for (int i = 0; i < gameFactorPanel.transform.GetChild(goalSlot).childCount - 1; i++)
            {
                if (i == (int)GameFactors.death)
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild((int)GameFactors.death).gameObject.SetActive(true);
                }
                else
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild(i).gameObject.SetActive(false);
                }
            }
            deathTxt = gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).GetComponent<Text>();
            gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            deathTxt = null;
        }

        // The vehicle goal shows the icon picked by getVehicleSpriteID and hides the counter text,
        // since it has no count.
        if (GameContants.isSimpleCarRequired || GameContants.isVanRequired || GameContants.isTaxiRequired || GameContants.isPolicCarRequired || GameContants.isPoliceBikeRequired)
        {
            goalSlot++;
            gameFactorPanel.transform.GetChild(goalSlot).gameObject.SetActive(true);
            for (int i = 0; i < gameFactorPanel.transform.GetChild(goalSlot).childCount - 1; i++)
            {
                if (i == (int)GameFactors.snatch)
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild((int)GameFactors.snatch).GetComponent<Image>().sprite = vehicles[getVehicleSpriteID()];
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild((int)GameFactors.snatch).gameObject.SetActive(true);
                }
                else
                {
                    gameFactorPanel.transform.GetChild(goalSlot).GetChild(i).gameObject.SetActive(false);
                }
            }
            gameFactorPanel.transform.GetChild(goalSlot).GetChild(4).gameObject.SetActive(false);
        }
        // The state is set to playing before the counter starts, so the first tick already counts
        // down.
        GameContants.currentGameState = GameContants.gamingStates.playing;
        StartCoroutine(startLevelCounter());
        Debug.Log("Time:" + timeInHand + "  -  Dollars:" + GameContants.dollarRequired + "   -  Death:" + GameContants.deathRequired + "  - CL:" + GameContants.currentLevel + "  -  CB:" + (int)GameContants.selectedBoss);
    }

    /// <summary>
    /// Each tick waits one second and acts only while playing, so an open dialog pauses it. It
    /// reschedules itself until ignoreTimer is set. The timer text shows minutes and seconds, e.g.
    /// 75 seconds left gives "1:15", and reaching 0 fails the level.
    /// </summary>
    IEnumerator startLevelCounter()
    {
        yield return delayOneSecond;
        if (GameContants.currentGameState == GameContants.gamingStates.playing)
        {
            timeInHand--;
            if (timerTxt != null)
            {
                timerTxt.text = timeInHand / 60 + ":" + timeInHand % 60;
                if (timeInHand <= 0)
                {
                    ignoreTimer = true;
                    showLevelFailedDialogWithDelay(0.01f);
                }
            }

            if (dollarTxt != null)
            {
                dollarTxt.text = GameContants.dollarCollection + "/" + GameContants.dollarRequired;
            }

            if (deathTxt != null)
            {
                deathTxt.text = GameContants.deathCollection + "/" + GameContants.deathRequired;
            }

            // Completion is checked only when a money or death goal exists, and it needs both
            // collections to reach their targets.
            if (dollarTxt != null || deathTxt != null)
            {
                if (GameContants.dollarCollection >= GameContants.dollarRequired && GameContants.deathCollection >= GameContants.deathRequired)
                {
                    // Failure and completion both set ignoreTimer, which ends the chain after this
                    // tick.
                    ignoreTimer = true;
                    showLevelCompleteDialogWithDelay(2f);
                }
            }
        }

        if (!ignoreTimer)
        {
            StartCoroutine(startLevelCounter());
        }
    }
    #endregion

    /// <summary>
    /// Once a second, each lifetime total that changed is written to its text and saved to
    /// PlayerPrefs. The text's first child is deactivated and reactivated so it restarts. Each pass
    /// starts a fresh coroutine.
    /// </summary>
    IEnumerator showGameStats()
    {
        yield return delayOneSecond;
        if (lastDollarStat != GameContants.totalDollarCount)
        {
            lastDollarStat = GameContants.totalDollarCount;
            totalDollarTxt.text = lastDollarStat + "";
            totalDollarTxt.transform.GetChild(0).gameObject.SetActive(false);
            totalDollarTxt.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt(GameContants.PlayPrefNames.COINS_IN_HAND + "", lastDollarStat);
            PlayerPrefs.Save();
        }
        if (lastDeathStat != GameContants.totalDeathCount)
        {
            lastDeathStat = GameContants.totalDeathCount;
            totalDeathTxt.text = lastDeathStat + "";
            totalDeathTxt.transform.GetChild(0).gameObject.SetActive(false);
            totalDeathTxt.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt(GameContants.PlayPrefNames.UNLOCK_KILL + "", lastDeathStat);
            PlayerPrefs.Save();
        }
        if (lastVehicleSnatchStat != GameContants.totalSnatchCount)
        {
            lastVehicleSnatchStat = GameContants.totalSnatchCount;
            totalSnatchTxt.text = lastVehicleSnatchStat + "";
            totalSnatchTxt.transform.GetChild(0).gameObject.SetActive(false);
            totalSnatchTxt.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt(GameContants.PlayPrefNames.UNLOCK_VEHICLE + "", lastVehicleSnatchStat);
            PlayerPrefs.Save();
        }
        if (lastLevelUpStat != GameContants.totalLevelUpCount)
        {
            lastLevelUpStat = GameContants.totalLevelUpCount;
            totalLevelUpTxt.text = lastLevelUpStat + "";
            totalLevelUpTxt.transform.GetChild(0).gameObject.SetActive(false);
            totalLevelUpTxt.transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt(GameContants.PlayPrefNames.UNLOCK_LEVEL + "", lastLevelUpStat);
            PlayerPrefs.Save();
        }

        StartCoroutine(showGameStats());
    }

    /// <summary>
    /// Shows the parking fill as val / maxVal, e.g. 3 of 4 gives 0.75; a val of 0 or less hides it.
    /// </summary>
    public void FilledParkingSprite(float val, float maxVal)
    {
        if (val > 0)
        {
            parkingSprite.gameObject.SetActive(true);
            parkingSprite.fillAmount = val / maxVal;
        }
        else
        {
            parkingSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first required vehicle flag, checked in this order, picks the index into vehicles; with
    /// no flag set the index is 0.
    /// </summary>
    int getVehicleSpriteID()
    {
        if (GameContants.isSimpleCarRequired)
            return 0;

        if (GameContants.isVanRequired)
            return 1;

        if (GameContants.isTaxiRequired)
            return 3;

        if (GameContants.isPolicCarRequired)
            return 4;
        if (GameContants.isPoliceBikeRequired)
            return 6;

        return 0;
    }

    /// <summary>
    /// Walks the boss panels in order. A boss with saved progress above 0 gets its panel and
    /// checkpoint shown. The first boss without progress becomes the pending intro, and only its
    /// panel stays visible while every other panel and checkpoint is hidden, earlier ones included.
    /// If every boss has progress, the pending index is left unchanged. bossNames and checkPoints
    /// need at least as many entries as gamePlayFactors has children.
    /// </summary>
    public void BossActivated(bool isShowNextBossIntro)
    {
        for (int i = 0; i < gamePlayFactors.transform.childCount; i++)
        {
            if (PlayerPrefs.GetInt(GameContants.bossNames[i], 0) > 0)
            {
                gamePlayFactors.transform.GetChild(i).gameObject.SetActive(true);
                checkPoints[i].SetActive(true);
            }
            else
            {
                for (int k = 0; k < gamePlayFactors.transform.childCount; k++)
                {
                    if (k == i)
                    {
                        currentBossIntroduced = i;
                        gamePlayFactors.transform.GetChild(k).gameObject.SetActive(true);
                        Debug.Log("BossActivated:" + i);
                    }
                    else
                    {
                        gamePlayFactors.transform.GetChild(k).gameObject.SetActive(false);
                        checkPoints[k].SetActive(false);
                    }
                }
                break;
            }
        }
        // With true and an intro pending, the intro appears after 2 s.
        if (isShowNextBossIntro)
        {
            if (currentBossIntroduced >= 0)
            {
                showBossIntroductionDialogWithDelay(2f);
                gamePlayFactors.SetActive(true);
            }
        }
    }

    /// <summary>
    /// If the selected boss's saved level is exactly 1 and the boss is DrJoe or MrJhonson, only
    /// that boss's panel is turned on. In every other case all panels and checkpoints are shown.
    /// </summary>
    void NextBossActivated()
    {
        if (PlayerPrefs.GetInt(GameContants.bossNames[(int)GameContants.selectedBoss], 0) == 1)
        {
            if (GameContants.selectedBoss == GameContants.GameBosses.DrJoe || GameContants.selectedBoss == GameContants.GameBosses.MrJhonson)
            {
                gamePlayFactors.transform.GetChild((int)GameContants.selectedBoss).gameObject.SetActive(true);
                return;
            }
        }
        for (int i = 0; i < gamePlayFactors.transform.childCount; i++)
        {
            gamePlayFactors.transform.GetChild(i).gameObject.SetActive(true);
            checkPoints[i].SetActive(true);
        } 
    }
}
