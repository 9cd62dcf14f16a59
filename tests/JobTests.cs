/*
 * Acceptance checks that drive the game through text commands and then read the scene's objects by
 * name, the GameContants statics, PlayerPrefs and the captured console output. Each test begins
 * from a fresh Session, with PlayerPrefs cleared and GameContants reset by the base constructor,
 * so state carries over only inside one test. Values written with Save before Start seed boss
 * progress, coins or unlocks. A second Start after FreshGameContants acts as a relaunch: the
 * statics go back to their start values while PlayerPrefs keep what the first run saved. Pairs of
 * waits just below and just above a moment pin down when a delayed event fires.
 */
using System;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in jobs.md, run through the example's scenes and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void GameStartShowsTheMenuAndTriesSignIn()
    {
        // Start with no commands only builds the scene, so everything checked here is the state
        // before any input.
        Start();
        Assert.True(Shown("MainMenu") && Shown("MainMenuPanel") && Shown("MenuCamera"));
        // Gameplay UI stays hidden until Play is pressed.
        Assert.False(Shown("PauseButton") || Shown("VehicleControls") || Shown("GoalPanel") || Shown("GamePlayFactors"));
        Assert.False(Get<Camera>("GameCamera").enabled);
        Assert.Equal("Not Login", Text("TxtLog"));
        // With no coins saved, the menu shows the starting amount of 500.
        Assert.Equal("500", Text("Coins"));
        // No unlock is saved, so the level browser opens on the first level's sprite.
        Assert.Equal("level0", SpriteOf("LevelSprite"));
        Assert.Equal("music0", Get<AudioSource>("Music").clip.name);
        Assert.True(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void PlayIntroducesTheFirstBoss()
    {
        Start("click HUD PlayBtn");
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("VehicleControls") && Shown("PauseButton"));
        // Together with the next wait, this places the introduction panel between 1.9 s and 2.1 s
        // after Play.
        Run("wait 1.9");
        Assert.False(Shown("BossIntroductionPanel"));
        Run("wait 0.2");
        Assert.True(Shown("BossIntroductionPanel"));
        Assert.Equal("Dr. Ranker Crime", Text("BossName"));
        // Compared against the table entry rather than a literal, so rewording the boss text
        // leaves this check intact.
        Assert.Equal(GameContants.bossesDetails[0], Text("BossDetails"));
        Assert.Equal("boss0", SpriteOf("BossPicture"));
        Assert.Equal("bossIntro0", Get<AudioSource>("BossIntroductionPanel").clip.name);
        Assert.True(Get<AudioSource>("BossIntroductionPanel").isPlaying);
        // Closing the introduction is what moves the game state to playing.
        Run("click HUD CloseCurrentDialog BossIntroductionPanel");
        Assert.False(Shown("BossIntroductionPanel"));
        Assert.True(Shown("VehicleControls"));
        Assert.Equal(GameContants.gamingStates.playing, GameContants.currentGameState);
    }

    [Fact]
    public void MeetingABossLoadsItsLevelAndPlaysTheCutScene()
    {
        // Meeting the first boss's marker sets the selected boss and spawns its level-0 prefab as
        // a clone.
        Start("click HUD PlayBtn", "wait 2.1", "click HUD CloseCurrentDialog BossIntroductionPanel", "enter Boss0 Player");
        Assert.Equal(GameContants.GameBosses.DrJoe, GameContants.selectedBoss);
        Assert.True(Shown("Boss0Level0(Clone)"));
        // The marker of a boss in progress is hidden until the level is left.
        Assert.False(Shown("BossMarker0"));
        // The cut scene's first line appears about 2 s after the meeting.
        Run("wait 2.02");
        Assert.True(Shown("SkipButton"));
        Assert.Equal("Hi! My name is zainster. I am new in town.", Text("CutSceneText"));
        Assert.True(Get<Animator>("BossScene0Hero").GetBool("isTalking"));
        // By 4.5 s the first line's voice clip is playing; by 8 s the text has moved to the second
        // line.
        Run("wait 2.5");
        AudioSource voice = Get<AudioSource>("CutSceneController");
        Assert.True(voice.isPlaying);
        Assert.Equal("boss0Line0", voice.clip.name);
        Run("wait 3.5");
        Assert.Equal("Why you come here?", Text("CutSceneText"));
        // The objective panel opens between 0.28 s and 0.32 s after the skip.
        Run("click CutSceneController SkipCutScene", "wait 0.28");
        Assert.False(Shown("ObjectivePanel"));
        Run("wait 0.04");
        Assert.True(Shown("ObjectivePanel"));
        Assert.Equal("Kill 2 pedestrian in town!", Text("ObjectiveText"));
    }

    /// <summary>The second boss's level 1: a 600 s timer in slot 0 and a 250 dollar goal in slot 1.</summary>
    private void MeetTheSecondBossOnItsTimedLevel()
    {
        // Every boss is given saved progress, so Play introduces no boss (as RuleTests checks) and
        // meeting the second boss loads the level saved for it, 1.
        Save("Dr. Ranker Crime", 3);
        Save("Dennis Kozlowski CEO Tyco", 1);
        Save("Pablo Escobar The Dealer", 3);
        Start();
        MeetBoss(1);
    }

    [Fact]
    public void LevelGoalsCountDownAndRestart()
    {
        MeetTheSecondBossOnItsTimedLevel();
        Assert.True(Shown("Goal0Timer") && !Shown("Goal0Money"));
        Assert.True(Shown("Goal1Money") && !Shown("Goal1Timer"));
        Assert.False(Shown("Goal2"));
        Run("wait 1");
        // The 600 s timer less the 1 s waited leaves 599 s, shown as minutes and seconds: 9:59.
        Assert.Equal("9:59", Text("Goal0Counter"));
        // No pedestrian has been killed yet, so 0 of the 250 dollars is collected.
        Assert.Equal("0/250", Text("Goal1Counter"));
        // 1 + 599.1 = 600.1 s, just past the 600 s limit, so the level fails.
        Run("wait 599.1");
        Assert.True(Shown("LevelFailedDialog"));
        Run("click HUD gameRestart");
        Assert.False(Shown("LevelFailedDialog"));
        Run("wait 3.1");
        // After the restart the timer reads 9:59 again, so it restarted from 600 s rather than
        // carrying on from the failed run.
        Assert.Equal("9:59", Text("Goal0Counter"));
        // Leaving for the next level clears the goal slots and deselects the boss.
        Run("click HUD showNextLevel");
        Assert.False(Shown("Goal0") || Shown("Goal1"));
        Assert.Equal(GameContants.GameBosses.None, GameContants.selectedBoss);
        // Relaunch: statics back to start values, with the saved progress then raised to 8.
        FreshGameContants();
        Save("Dr. Ranker Crime", 8);
        Start();
        MeetBoss(0);
        Run("wait 1");
        // The first boss's level 8 asks for 14 kills, where level 0 asked for 2.
        Assert.StartsWith("Kill 14 pedestrian", Text("ObjectiveText"));
        Assert.Equal("0/14", Text("Goal1Counter"));
    }

    [Fact]
    public void WeaponsKillPedestriansForTheGoals()
    {
        Start();
        MeetBoss(0);
        // The right foot deals 35 damage: 100 − 35 = 65.
        Run("enter RightFoot Pedestrian1");
        Assert.Equal(65, Get<AICharacterControl>("Pedestrian1").health);
        // The ranch deals 70, more than the 65 left, so the pedestrian dies and is deactivated.
        Run("enter Ranch Pedestrian1");
        Assert.False(Shown("Pedestrian1"));
        // Each kill adds one death and 50 dollars to both the level count and the lifetime count.
        Assert.Equal(1, GameContants.deathCollection);
        Assert.Equal(1, GameContants.totalDeathCount);
        Assert.Equal(50, GameContants.dollarCollection);
        Assert.Equal(50, GameContants.totalDollarCount);
        Run("enter Dager Pedestrian2", "wait 1");
        // Two kills meet the level-0 goal of 2; the extra wait lets the counter refresh.
        Assert.Equal("2/2", Text("Goal0Counter"));
        Run("wait 2.1");
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void CompletingALevelUnlocksTheNextOne()
    {
        Start();
        MeetBoss(0);
        // The waits add up to 2.98 s after the kills, just before the completion dialog; the next
        // 0.04 s crosses it, so the level completes about 3 s after the goal is met.
        Run("enter Dager Pedestrian1", "enter Dager Pedestrian2", "wait 1", "wait 1.98");
        Assert.False(Shown("LevelCompleteDialog"));
        Run("wait 0.04");
        Assert.True(Shown("LevelCompleteDialog"));
        // The boss's saved progress moves from 0 to the next level, 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Dr. Ranker Crime"));
        // Two kills at 50 give 100, plus the 500 completion reward: 600, also saved as coins in
        // hand.
        Assert.Equal(600, GameContants.totalDollarCount);
        Assert.Equal(600, PlayerPrefs.GetInt("COINS_IN_HAND"));
        Assert.Equal(1, GameContants.totalLevelUpCount);
        // The rating dialog is not offered for this level; RuleTests shows it at level 9.
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void TheFirstBossRefersToTheNextOne()
    {
        Start();
        MeetBoss(0);
        // The 6 s wait covers the 3 s completion delay; showNextLevel returns to free roaming with
        // the boss's marker shown again.
        Run("enter Dager Pedestrian1", "enter Dager Pedestrian2", "wait 6", "click HUD showNextLevel");
        Assert.True(Shown("BossMarker0"));
        // With the first boss at progress 1 and the second at 0, meeting the first boss plays its
        // referral lines, not a level.
        Run("enter Boss0 Player", "wait 2.02");
        Assert.Equal("I did the job according to you!", Text("CutSceneText"));
        Assert.Equal("boss0ReferLine0", Get<AudioSource>("CutSceneController").clip.name);
        Run("wait 18");
        Assert.Equal("Now, I refer you to my friend. He will help you.", Text("CutSceneText"));
        // By now 2.02 + 18 + 24.2 = 44.22 s have passed with no panel; the panel follows within
        // the next 2.1 s and introduces the second boss.
        Run("wait 24.2");
        Assert.False(Shown("BossIntroductionPanel"));
        Run("wait 2.1");
        Assert.True(Shown("BossIntroductionPanel"));
        Assert.Equal("Dennis Kozlowski CEO Tyco", Text("BossName"));
    }

    [Fact]
    public void ParkingTheRequiredVehicleCompletesTheLevel()
    {
        // The first two bosses have progress and the third has none, so meeting the third boss
        // loads its level 0, whose goal is parking the vehicle shown as goalVehicle3.
        Save("Dr. Ranker Crime", 2);
        Save("Dennis Kozlowski CEO Tyco", 2);
        Start();
        MeetBoss(2);
        Assert.Equal("goalVehicle3", SpriteOf("Goal0Vehicle"));
        // A vehicle goal has no counter.
        Assert.False(Shown("Goal0Counter"));
        // One collider inside the lot is not enough to start parking.
        Run("enter ParkingLot0 TaxiCollider1");
        Assert.False(Shown("ParkingLot0Part2"));
        Run("enter ParkingLot0 TaxiCollider2", "enter ParkingLot0 TaxiCollider3", "enter ParkingLot0 TaxiCollider4", "wait 0.5");
        // Half a second after all four colliders are in, the meter stands at 0.4, a rate of 0.8 a
        // second, so it fills in 1.25 s.
        Assert.Equal(0.4f, Get<Image>("ParkingMeter").fillAmount, 3);
        // Taking one collider out hides the meter and stops the parking.
        Run("exit ParkingLot0 TaxiCollider4");
        Assert.False(Shown("ParkingMeter"));
        // 1.26 s is just past the 1.25 s fill, so the taxi is turned to 270 degrees and the lot is
        // deactivated.
        Run("enter ParkingLot0 TaxiCollider4", "wait 1.26");
        Assert.Equal(270, Session.Find("Taxi").transform.eulerAngles.y);
        Assert.DoesNotContain(Host.liveObjects, o => o.name == "ParkingLot0" && o.activeInHierarchy);
        Run("wait 4.9");
        Assert.False(Shown("LevelCompleteDialog"));
        // The completion dialog opens between 6.16 s and 6.28 s after the four colliders went back
        // in.
        Run("wait 0.12");
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void EscapePausesResumesRestartsAndClosesTheObjective()
    {
        MeetTheSecondBossOnItsTimedLevel();
        // Escape during play opens the pause dialog and asks the ad manager for an interstitial.
        Run("wait 1", "key Escape", "wait 0.02");
        Assert.True(Shown("LevelPausedDialog") && Shown("DialogPanel"));
        Assert.Contains("AdsManager: interstitial asked", output.ToString());
        Run("wait 5");
        // While paused, 5 s pass and the timer stays at 9:59, so the countdown stops during a
        // pause.
        Assert.Equal("9:59", Text("Goal0Counter"));
        Run("key Escape", "wait 1");
        Assert.False(Shown("LevelPausedDialog"));
        // One second after resuming, the timer has gone from 9:59 to 9:58.
        Assert.Equal("9:58", Text("Goal0Counter"));
        Run("click HUD showLevelPausedDialogWithDelay 0.5", "wait 0.52");
        Assert.True(Shown("LevelPausedDialog") && Shown("DialogPanel"));
        // The pause that is asked for with a delay opens after 0.5 s and leaves the state at
        // waitForPlaying.
        Assert.Equal(GameContants.gamingStates.waitForPlaying, GameContants.currentGameState);
        Run("key Escape", "wait 0.02", "enter Dager Pedestrian1", "wait 1");
        // A kill made after resuming with Escape counts: 50 of 250.
        Assert.Equal("50/250", Text("Goal1Counter"));
        // Escape on the failed dialog acts as a restart, so 3.1 s later the money goal is back to
        // 0.
        Run("click HUD showLevelFailedDialog", "key Escape", "wait 0.02");
        Assert.False(Shown("LevelFailedDialog"));
        Run("wait 3.1");
        Assert.Equal("0/250", Text("Goal1Counter"));
        // Escape also closes the objective panel.
        Run("click HUD showLevelObjectiveDialog", "key Escape", "wait 0.02");
        Assert.False(Shown("ObjectivePanel"));
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheirAddresses()
    {
        // Rating from the rating dialog saves RateUs as 1 and closes the dialog.
        Start("click HUD showLevelRateUsDialog", "click HUD RateUs RateUsDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(Shown("RateUsDialog"));
        Run("click HUD MoreGames");
        Run("click HUD RateUs");
        // Each of the three clicks writes one open line, in click order; the first and third are
        // the same rating page.
        Assert.Equal("[open market://details?id=com.example.citydriver]\n"
            + "[open https://play.google.com/store/apps/developer?id=Example+Studio]\n"
            + "[open market://details?id=com.example.citydriver]\n", output.ToString().Substring(output.ToString().IndexOf("[open")));
    }

    [Fact]
    public void LifetimeStatsAreShownSavedAndLoaded()
    {
        Start();
        MeetBoss(0);
        // One kill updates the lifetime texts and saves the kill count and coins at once.
        Run("enter Dager Pedestrian1", "wait 1");
        Assert.Equal("1", Text("TotalKills"));
        Assert.Equal("50", Text("TotalDollars"));
        Assert.Equal(1, PlayerPrefs.GetInt("UNLOCK_KILL"));
        Assert.Equal(50, PlayerPrefs.GetInt("COINS_IN_HAND"));
        FreshGameContants();
        // After the relaunch the lifetime kill count is read back from PlayerPrefs; the 1 s wait
        // lets its text refresh.
        Start("wait 1");
        Assert.Equal(1, GameContants.totalDeathCount);
        Assert.Equal("1", Text("TotalKills"));
    }

    [Fact]
    public void AdsAreAskedForOnlyWhilePlaying()
    {
        // The ad indicator appears between 59.9 s and 60.1 s after Play and is gone again within 4
        // s.
        Start("click HUD PlayBtn", "wait 59.9");
        Assert.False(Shown("AdIndicator"));
        Run("wait 0.2");
        Assert.True(Shown("AdIndicator"));
        Run("wait 4");
        Assert.False(Shown("AdIndicator"));
        // The whole minute passed with the introduction dialog open, and no interstitial was asked
        // for.
        Assert.DoesNotContain("interstitial asked", output.ToString());
        Run("click HUD CloseCurrentDialog BossIntroductionPanel", "wait 64");
        // Once playing, the next 64 s include a full cycle, and the request is logged.
        Assert.Contains("AdsManager: interstitial asked", output.ToString());
    }

    [Fact]
    public void TrafficFarFromThePlayersCarIsRecycled()
    {
        Start();
        Vector3 near = Position("Pedestrian1");
        Vector3 recycled = Position("Pedestrian2");
        // A pedestrian close to the car stays where it was placed.
        Assert.Equal(new Vector3(5.01f, 0.01f, 0.01f).ToString(), near.ToString());
        // A pedestrian too far away has been moved to between 10 and 19.1 units from the car on
        // each axis, at a height of −100.
        Assert.InRange(Math.Abs(recycled.x), 10, 19.1f);
        Assert.InRange(Math.Abs(recycled.z), 10, 19.1f);
        Assert.Equal(-100, recycled.y, 0);
        Session.Find("PlayerCar").transform.position = new Vector3(500, 0, 500);
        // After the car jumps far away, both the pedestrian and the traffic car are recycled near
        // its new spot within 5.5 s.
        Run("wait 5.5");
        foreach (string name in new[] { "Pedestrian1", "TrafficCar1" })
        {
            // Up to 0.4 s of drift at 0.5 a second since the move, toward or away from the car.
            Assert.InRange(Math.Abs(Position(name).x - 500), 9.8f, 22);
            // Recycled objects sit at about −100 and may drift upward by up to 3 units.
            Assert.InRange(Position(name).y, -100, -97);
        }
    }

    [Fact]
    public void PathCarStopsForTrafficAndStartsAgain()
    {
        Start("wait 1");
        // After 1 s the path car stands at z = 15.3.
        Assert.Equal(new Vector3(100, 0, 15.3f).ToString(), Position("PathCar").ToString());
        // Touching traffic stops the path car and its wheel animation.
        Run("enter PathCar TrafficCar1", "wait 1");
        Assert.Equal(15.3f, Position("PathCar").z, 1);
        Assert.False(Get<Animator>("PathCarWheel1").enabled);
        Run("exit PathCar TrafficCar1", "wait 4.9");
        // 4.9 s after the traffic leaves, the car still has not moved.
        Assert.Equal(15.3f, Position("PathCar").z, 1);
        Run("wait 10.2");
        // By 15.1 s it moves again, past z = 16, with the wheels turning.
        Assert.True(Position("PathCar").z > 16);
        Assert.True(Get<Animator>("PathCarWheel1").enabled);
        Run("enter PathCar TrafficCar1", "wait 5.1");
        Assert.True(Get<Animator>("PathCarWheel1").enabled);
        // A second touch while moving leaves the wheels turning, and the car ends up near the
        // origin of its path.
        Assert.InRange(Vector3.Distance(Position("PathCar"), new Vector3(100, 0, 0)), 0.2f, 2);
        // After the path and the taxi touch it, the car does not move at all in the next 16 s and
        // its wheels stay off.
        Run("exit PathCar TrafficCar1", "enter PathCar NavPath", "enter PathCar TaxiCollider1");
        Vector3 stopped = Position("PathCar");
        Run("wait 16");
        Assert.Equal(stopped.ToString(), Position("PathCar").ToString());
        Assert.False(Get<Animator>("PathCarWheel1").enabled);
    }

    [Fact]
    public void PlayersCarTakesTheChosenBodyAndOpensItsDoors()
    {
        // The vehicle index is set before Start because the car's body texture is chosen from it
        // when the scene is built.
        GameContants.currentVehicle = 2;
        Start("click PlayerCar OpenDoors");
        VehicleController car = Get<VehicleController>("PlayerCar");
        Assert.Equal("carBody2", car.vehicleBodyMtr.mainTexture.name);
        // Opening swaps the door animators to the opening controllers; closing sets the closing
        // ones.
        Assert.Equal("doorController0", Get<Animator>("PlayerCarDoor2").runtimeAnimatorController.name);
        Assert.Equal("doorController1", Get<Animator>("PlayerCarDoor3").runtimeAnimatorController.name);
        Assert.True(Get<Animator>("PlayerCarDoor1").enabled);
        Run("click PlayerCar CloseDoors");
        Assert.Equal("doorController2", Get<Animator>("PlayerCarDoor1").runtimeAnimatorController.name);
        Assert.Equal("doorController3", Get<Animator>("PlayerCarDoor4").runtimeAnimatorController.name);
        // Two calls in a row return different entry paths, each a child of the vehicle's entrance
        // path holder.
        PathManager first = car.getInSideTheVehiclePath(), second = car.getInSideTheVehiclePath();
        Assert.NotEqual(first, second);
        Assert.Equal(car.vehicleEneterencePaths, first.transform.parent);
    }

    [Fact]
    public void GettingOutWorksWithMobileControlsOnly()
    {
        Start();
        var driver = Get<RCC_EnterExitCar>("Player");
        driver.opened = driver.temp = true;
        // With keyboard controls the button leaves the driver flags set.
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Keyboard;
        Run("click EnterExitButton GetOutFromCar");
        Assert.True(driver.opened && driver.temp);
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        // With mobile controls the same click clears both flags and logs that the driver got out.
        Run("click EnterExitButton GetOutFromCar");
        Assert.False(driver.opened || driver.temp);
        Assert.Contains("the driver got out", output.ToString());
    }

    [Fact]
    public void WalkersTurnOnPathsAndDialogsSlide()
    {
        // Entering a path turns the walker to 135 degrees.
        Start("enter Pedestrian1 NavPath");
        Assert.Equal(135, Session.Find("Pedestrian1").transform.localEulerAngles.y);
        Session.Find("NavPath").transform.localEulerAngles = new Vector3(0, 45, 0);
        // Re-entering without leaving first keeps 135 even though the path now points at 45.
        Run("enter Pedestrian1 NavPath");
        Assert.Equal(135, Session.Find("Pedestrian1").transform.localEulerAngles.y);
        // After leaving and entering again, the walker takes the path's new 45.
        Run("exit Pedestrian1 NavPath", "enter Pedestrian1 NavPath");
        Assert.Equal(45, Session.Find("Pedestrian1").transform.localEulerAngles.y);

        Run("click HUD showLevelRateUsDialog", "wait 2.02");
        // 2.02 s after opening, the rating dialog has slid to the origin.
        Assert.Equal(new Vector3().ToString(), Position("RateUsDialog").ToString());
        Run("click RateUsDialog exitAnimation", "wait 0.62");
        Vector3 half = Position("RateUsDialog");
        // The y distance is scaled by 16/9 so that a slide along either axis lands in the same
        // 1200 to 1300 range halfway out.
        Assert.InRange(Math.Abs(half.x) + Math.Abs(half.y) * 16 / 9, 1200, 1300);
        Run("wait 0.62");
        // The dialog is still active 1.24 s after the exit starts and inactive by 1.26 s.
        Assert.True(Shown("RateUsDialog"));
        Run("wait 0.02");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void LoadingShowsTheNextBossThenTheGame()
    {
        Start("click HUD showHomeScreen", "wait 0.02");
        // The loading object is present 0.02 s after the home screen is asked for and gone by 0.04
        // s.
        Assert.True(Loading());
        Run("wait 0.02");
        Assert.False(Loading());
        Assert.Equal("Dr. Ranker Crime", Text("LoadingBossName"));
        Assert.Equal(GameContants.bossesDetails[0], Text("LoadingBossDetails"));
        Assert.Equal("boss0", SpriteOf("LoadingBossPicture"));
        // A loading bar that has started filling shows that loading began.
        Assert.True(Get<Image>("LoadingBar").fillAmount > 0);
        Assert.True(Shown("HUD"));
    }

    [Fact]
    public void LevelBrowserWrapsLocksAndLoads()
    {
        Start("click MainMenu PlayGame");
        Assert.True(Shown("LevelSelection") && !Shown("MainMenuPanel"));
        // Going back from the first level wraps to the last one, level 9, which is locked.
        Run("click MainMenu PrevLevel");
        Assert.Equal("level9", SpriteOf("LevelSprite"));
        Assert.Equal("levelImage9", SpriteOf("LevelPreview"));
        Assert.True(Shown("LevelLock"));
        // Selecting a locked level loads nothing.
        Run("click MainMenu SelectLevel", "wait 0.02");
        Assert.False(Loading());
        // Going forward from the last level wraps to level 0, which is open, and selecting it
        // loads.
        Run("click MainMenu NextLevel");
        Assert.Equal("level0", SpriteOf("LevelSprite"));
        Assert.False(Shown("LevelLock"));
        Run("click MainMenu SelectLevel", "wait 0.02");
        Assert.True(Loading());
        FreshGameContants();
        // An unlock saved past the last level still opens the browser on level 9, with the music
        // playing.
        Save("UNLOCK_LEVEL", 12);
        Start();
        Assert.Equal("level9", SpriteOf("LevelSprite"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void VehicleShopSellsAndKeepsTheVehicle()
    {
        Save("COINS_IN_HAND", 2500);
        Start("click MainMenu NextVehicle");
        Assert.Equal("Sports Car", Text("VehicleName"));
        Assert.Equal("vehicle1", SpriteOf("VehicleImage"));
        // The second vehicle costs 2000 and is locked.
        Assert.Equal("2000", Text("VehiclePrice"));
        Assert.True(Session.Find("VehicleLock").activeSelf);
        Run("click MainMenu SelectVehicle");
        // 2500 − 2000 = 500 left, shown and saved, and the vehicle is unlocked.
        Assert.Equal("500", Text("Coins"));
        Assert.Equal(500, PlayerPrefs.GetInt("COINS_IN_HAND"));
        Assert.False(Session.Find("VehicleLock").activeSelf);
        Run("enter Dager Pedestrian1", "wait 1");
        // One kill adds 50 to the saved coins: 550.
        Assert.Equal(550, PlayerPrefs.GetInt("COINS_IN_HAND"));
        Run("click HUD showHomeScreen", "wait 0.06");
        Assert.Equal("500", Text("Coins"));
        FreshGameContants();
        Start("click MainMenu NextVehicle");
        // After the relaunch the bought vehicle stays unlocked and selecting it loads the game.
        Assert.False(Session.Find("VehicleLock").activeSelf);
        Run("click MainMenu SelectVehicle", "wait 0.02");
        Assert.True(Loading());
    }

    [Fact]
    public void SettingsToggleSoundsControlsAndMenuMode()
    {
        Start("click MainMenu showSettingMenu");
        Assert.True(Shown("Settings"));
        // An argument of true flips the setting, so each switch turns off here.
        Run("click MainMenu MusicOnOffBTN true", "click MainMenu SoundOnOffBTN true");
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        Assert.Equal("musicOff", SpriteOf("MusicButton"));
        Assert.Equal("soundOff", SpriteOf("SoundButton"));
        Run("click MainMenu MusicOnOffBTN true");
        Assert.Equal(1, Get<AudioSource>("Music").volume);
        Assert.Equal("musicOn", SpriteOf("MusicButton"));
        // An argument of false leaves both settings as they were.
        Run("click MainMenu MusicOnOffBTN false", "click MainMenu SoundOnOffBTN false");
        Assert.Equal(1, Get<AudioSource>("Music").volume);
        Assert.Equal("musicOn", SpriteOf("MusicButton"));
        Assert.Equal("soundOff", SpriteOf("SoundButton"));
        Assert.DoesNotContain("Exception", output.ToString());
        // Control mode 1 steers by accelerometer; the marks of the other two modes stay lit.
        Run("click MainMenu ChangeVehicleControls 1");
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering && !RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Get<Image>("AccelerationButtonMark").enabled);
        Assert.True(Get<Image>("SteeringButtonMark").enabled && Get<Image>("RightLeftButtonMark").enabled);
        // Mode 2 turns off both the accelerometer and the wheel.
        Run("click MainMenu ChangeVehicleControls 2");
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Get<Image>("RightLeftButtonMark").enabled);
        // Mode 0 steers with the wheel and hides the steering mark.
        Run("click MainMenu ChangeVehicleControls 0");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Get<Image>("SteeringButtonMark").enabled);
        // Switching the menu mode hides the background and the panel image and animates the menu
        // camera.
        Run("click MainMenu SwitchMenuMode");
        Assert.False(Shown("CommonBG") || Get<Image>("MainMenuPanel").enabled);
        Assert.True(Get<Animator>("MenuCamera").enabled);
        Run("click MainMenu closeSettingMenu");
        Assert.False(Shown("Settings"));
        Run("click MainMenu MoreGames", "click MainMenu RateUs");
        Assert.Contains("[open https://play.google.com/store/apps/developer?id=Sample+Studio]", output.ToString());
        Assert.Contains("[open market://details?id=com.samplestudio.app]", output.ToString());
        // The exit button asks the host to quit.
        Run("click MainMenu ExistGame");
        Assert.True(Host.quitRequested);
    }
}
