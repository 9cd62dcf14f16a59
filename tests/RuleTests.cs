/*
 * Checks the rules that the job tests rest on: which boss is introduced or shown while loading,
 * what selecting a boss loads, the order in which goal slots fill, when completing a level pays,
 * which vehicles count for parking, weapon damage, what the shop sells, and the menu back key.
 * Several tests set GameContants fields right after Start to reach a level without playing up to
 * it. Where one test calls Start more than once without FreshGameContants, PlayerPrefs and the
 * statics both carry over into the next run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, where a fault could hide.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Boss names double as the PlayerPrefs keys for each boss's saved progress.
    /// </summary>
    private const string Boss0 = "Dr. Ranker Crime", Boss1 = "Dennis Kozlowski CEO Tyco", Boss2 = "Pablo Escobar The Dealer";

    /// <summary>
    /// A loaded level shows up as a live clone of its prefab.
    /// </summary>
    private static bool Loaded(string level) => Host.liveObjects.Any(o => o.name == level + "(Clone)");

    [Fact]
    public void TheBossIntroducedIsTheFirstWithoutProgress()
    {
        // With the first boss at progress 1, the second boss is the first without progress, so it
        // is introduced and only its marker is shown.
        Save(Boss0, 1);
        Start("click HUD PlayBtn", "wait 2.1");
        Assert.Equal(Boss1, Text("BossName"));
        Assert.True(Shown("BossMarker1"));
        Assert.False(Shown("BossMarker0") || Shown("BossMarker2"));

        // Once every boss has progress, none is introduced and all the markers show.
        Save(Boss1, 4);
        Save(Boss2, 1);
        Start("click HUD PlayBtn", "wait 2.1");
        Assert.False(Shown("BossIntroductionPanel"));
        Assert.True(Shown("BossMarker0") && Shown("BossMarker1") && Shown("BossMarker2"));
    }

    [Fact]
    public void LoadingShowsTheFirstBossWithoutProgressElseARandomOne()
    {
        Save(Boss0, 3);
        // The loading screen shows the first boss without progress, here the second.
        Start("click HUD showHomeScreen", "wait 0.04");
        Assert.Equal(Boss1, Text("LoadingBossName"));
        Assert.Equal("boss1", SpriteOf("LoadingBossPicture"));

        Save(Boss1, 1);
        Save(Boss2, 1);
        Start("click HUD showHomeScreen", "wait 0.04");
        // With every boss in progress the pick is random, so only its range and its matching
        // details are checked.
        int shown = System.Array.IndexOf(GameContants.bossNames, Text("LoadingBossName"));
        Assert.InRange(shown, 0, 2);
        Assert.Equal(GameContants.bossesDetails[shown], Text("LoadingBossDetails"));
    }

    [Fact]
    public void BossSelectionRefersOnlyFromTheFrontierAndElseLoadsTheSavedLevel()
    {
        Save(Boss0, 1);
        Save(Boss1, 1);
        // With the first two bosses at 1 and the third at 0, selecting the first loads its saved
        // level 1.
        Start("click Boss0 bossSelected");
        Assert.True(Loaded("Boss0Level1"));

        Save(Boss2, 1);
        Start("click Boss2 bossSelected");
        Assert.True(Loaded("Boss2Level1"));

        Save(Boss1, 2);
        // Selecting a boss loads the level its saved progress names.
        Start("click Boss1 bossSelected");
        Assert.True(Loaded("Boss1Level2"));

        Save(Boss1, 12);
        Start("click Boss1 bossSelected");
        // A saved level of 12, beyond the ten levels, loads some level from 0 to 9.
        Assert.InRange(GameContants.currentLevel, 0, 9);
        Assert.True(Loaded("Boss1Level" + GameContants.currentLevel));

        Save(Boss2, 0);
        // With the third boss back at 0, selecting the first boss loads no level and plays its
        // referral cut scene instead.
        Start("click Boss0 bossSelected", "wait 2.02");
        Assert.False(Host.liveObjects.Any(o => o.name.EndsWith("(Clone)")));
        Assert.Equal("I did the job according to you!", Text("CutSceneText"));
    }

    [Fact]
    public void CutSceneVoiceIsHeardOnTheFirstLevelOnly()
    {
        Save(Boss0, 2);
        // The first boss at 2 gives a cut scene whose voice is silent 4.6 s in, unlike level 0
        // where it plays.
        Start("click Boss0 bossSelected", "wait 4.6");
        Assert.Equal("I did the job according to you!", Text("CutSceneText"));
        Assert.False(Get<AudioSource>("CutSceneController").isPlaying);
    }

    [Fact]
    public void GoalSlotsAreFilledInOrderTimerMoneyKillsVehicle()
    {
        Start("click HUD PlayBtn");
        // Set after Play so that closing the objective builds this boss's level-1 goals.
        GameContants.selectedBoss = GameContants.GameBosses.Rocky;
        GameContants.currentLevel = 1;
        Run("click HUD CloseCurrentDialog ObjectivePanel");
        // Timer first, then a vehicle goal with no counter or timer.
        Assert.True(Shown("Goal0Timer") && Shown("Goal0Counter"));
        Assert.True(Shown("Goal1Vehicle") && !Shown("Goal1Counter") && !Shown("Goal1Timer"));
        Assert.Equal("goalVehicle0", SpriteOf("Goal1Vehicle"));

        Run("click HUD showNextLevel");
        GameContants.selectedBoss = GameContants.GameBosses.DrJoe;
        GameContants.currentLevel = 1;
        Run("click HUD CloseCurrentDialog ObjectivePanel", "wait 1");
        // This level has a timer and a 4-kill goal; the third slot stays hidden.
        Assert.True(Shown("Goal0Timer") && Shown("Goal1Kills") && !Shown("Goal1Timer"));
        Assert.Equal("0/4", Text("Goal1Counter"));
        Assert.False(Shown("Goal2"));
    }

    [Fact]
    public void LevelCompleteRewardsOnlyTheFirstWinAtTheFrontierBelowLevelNine()
    {
        Start();
        GameContants.selectedBoss = GameContants.GameBosses.MrJhonson;
        GameContants.currentLevel = 2;
        GameContants.UnlockedLevel = 4;
        // Level 2, below the unlocked 4, counts a level-up but saves no progress and pays nothing.
        Run("click HUD showLevelCompleteDialog");
        Assert.Equal(0, PlayerPrefs.GetInt(Boss1));
        Assert.Equal(0, GameContants.totalDollarCount);
        Assert.Equal(1, GameContants.totalLevelUpCount);
        Assert.False(Shown("RateUsDialog"));

        // At level 9 on the frontier, progress is still not saved, and the rating dialog opens.
        GameContants.currentLevel = GameContants.UnlockedLevel = 9;
        Run("click HUD showLevelCompleteDialog");
        Assert.Equal(0, PlayerPrefs.GetInt(Boss1));
        Assert.Equal(2, GameContants.totalLevelUpCount);
        Assert.True(Shown("RateUsDialog"));

        Save("RateUs", 1);
        Run("click HUD gameResumed");
        // Level 3 on the frontier saves progress 3 + 1 = 4 and pays 500.
        GameContants.currentLevel = GameContants.UnlockedLevel = 3;
        Run("click HUD showLevelCompleteDialog");
        Assert.Equal(4, PlayerPrefs.GetInt(Boss1));
        Assert.Equal(500, GameContants.totalDollarCount);
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void ParkingCountsOnlyTheRequiredVehicleType()
    {
        Save(Boss0, 2);
        Save(Boss1, 2);
        Start();
        MeetBoss(2);
        for (int i = 1; i <= 4; i++)
        {
            // Vans and the player's car in all four spots do not start the meter.
            Run("enter ParkingLot0 VanCollider" + i, "enter ParkingLot0 PlayerCarCollider" + i);
        }
        Run("wait 1");
        Assert.True(Shown("ParkingLot0Part2"));
        Assert.False(Shown("ParkingMeter"));
        for (int i = 1; i <= 4; i++)
        {
            // Taxis replace the vans; a van entering later does not stop the count, and only the
            // taxi is turned, after 1.26 s.
            Run("exit ParkingLot0 VanCollider" + i, "enter ParkingLot0 TaxiCollider" + i);
        }
        Run("enter ParkingLot0 VanCollider1", "wait 1.24");
        Assert.Equal(0, Session.Find("Van").transform.eulerAngles.y);
        Assert.Equal(0, Session.Find("Taxi").transform.eulerAngles.y);
        Run("wait 0.02");
        Assert.Equal(270, Session.Find("Taxi").transform.eulerAngles.y);
        Run("wait 5");
        Assert.True(Shown("LevelCompleteDialog"));
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void APedestrianTakesItsWeaponsDamageAndDiesOnce()
    {
        Start();
        var pedestrian = Get<AICharacterControl>("Pedestrian1");
        var damages = new[] { ("LeftHand", 25), ("RightHand", 25), ("LeftFoot", 35), ("RightFoot", 35), ("Bat", 50), ("Baton", 50), ("Ranch", 70) };
        foreach ((string weapon, int damage) in damages)
        {
            // Health is reset before each weapon so that each damage is read alone: 100 − damage.
            pedestrian.health = 100;
            Run("enter " + weapon + " Pedestrian1");
            Assert.Equal(100 - damage, pedestrian.health);
        }
        // A second hit on a dead pedestrian counts neither another death nor more dollars.
        Run("enter Dager Pedestrian1", "enter Dager Pedestrian1");
        Assert.Equal(1, GameContants.totalDeathCount);
        Assert.Equal(50, GameContants.totalDollarCount);
        // Reactivating the pedestrian restores its health to 100.
        pedestrian.gameObject.SetActive(true);
        Assert.Equal(100, pedestrian.health);
    }

    [Fact]
    public void VehicleBrowserWrapsAndSellsOnlyWhatTheCoinsCover()
    {
        // Going back from the first vehicle wraps to the last, which costs 3000, more than the 500
        // in hand, so nothing is sold.
        Start("click MainMenu PreviousVehicle");
        Assert.Equal("Super Car", Text("VehicleName"));
        Assert.Equal("3000", Text("VehiclePrice"));
        Run("click MainMenu SelectVehicle");
        Assert.Equal(500, GameContants.coinsInHand);
        Assert.True(Session.Find("VehicleLock").activeSelf);
        // Going forward from the last wraps to the first vehicle, owned from the start, with
        // neither lock nor price shown.
        Run("click MainMenu NextVehicle");
        Assert.Equal("City Car", Text("VehicleName"));
        Assert.False(Session.Find("VehicleLock").activeSelf || Session.Find("VehiclePricePanel").activeSelf);
    }

    [Fact]
    public void MenuBackKeyClosesTheTopPanelAndASecondMenuLoadAsksForAnAd()
    {
        // Counts the logged requests: splitting on the message gives one more piece than it has
        // matches.
        int Chartboost() => output.ToString().Split("Chartboost interstitial asked").Length - 1;
        Start("click MainMenu PlayGame", "click MainMenu SelectLevel", "wait 0.06");
        Assert.Equal(1, Chartboost());
        // Escape closes the settings panel on top and leaves the level selection open.
        Run("click MainMenu showSettingMenu", "click MainMenu PlayGame", "key Escape", "wait 0.02");
        Assert.False(Shown("Settings"));
        Assert.True(Shown("LevelSelection"));
        // Each back key press closes the top panel; the return to the main menu logs the second ad
        // request.
        Run("click LevelSelection SetActive false", "click VehicleSelection SetActive true", "click MainMenu BackKeyPressed");
        Assert.True(Shown("LevelSelection") && !Shown("VehicleSelection"));
        Run("click MainMenu BackKeyPressed");
        Assert.True(Shown("MainMenuPanel") && !Shown("LevelSelection"));
        Assert.Equal(2, Chartboost());
        Assert.False(Host.quitRequested);
        // At the main menu the back key asks to quit.
        Run("click MainMenu BackKeyPressed");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void RestartWithoutABossOnlyResumes()
    {
        // With no boss selected, restart just closes the dialog and resumes play, and no timer is
        // written to the output.
        Start("click HUD showLevelFailedDialog", "click HUD gameRestart", "wait 2.1");
        Assert.False(Shown("LevelFailedDialog"));
        Assert.Equal(GameContants.gamingStates.playing, GameContants.currentGameState);
        Assert.DoesNotContain("Time:", output.ToString());
    }
}
