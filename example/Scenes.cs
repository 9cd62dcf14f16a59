// The engine's part: scene 0 "GamePlay" and scene 1 "Loading" built in code, as the scenes would
// hold them, every field wired as the inspector would. Sprites, clips, textures and animator
// controllers are blank placeholders that carry only a name.
using System;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Binds each scene index from GameContants.SceneNames to its name and the method that builds
    /// it. Session calls this before its first LoadScene, so registration must happen before any of
    /// these indexes is loaded.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene((int)GameContants.SceneNames.GamePlay, "GamePlay", BuildGamePlay);
        Host.RegisterScene((int)GameContants.SceneNames.Loading, "Loading", BuildLoading);
    }

    /// <summary>
    /// Creates the object with the listed components and, when a parent is given, hangs it under
    /// that parent's transform; a null parent leaves it at the root. Nearly every builder below
    /// goes through here, so the hierarchy it makes is the one Find and Show later see.
    /// </summary>
    private static GameObject Go(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// Makes a child carrying a RectTransform, as UI elements do, and returns only the added
    /// component. For example, Add&lt;Text&gt;("TxtLog", hudObject) yields the Text that the HUD
    /// field points at, on a child named TxtLog.
    /// </summary>
    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Go(name, parent, typeof(RectTransform)).AddComponent<T>();
    }

    /// <summary>
    /// Deactivates the object and hands back the same object, so it can wrap a Go call inline for
    /// panels that start out hidden.
    /// </summary>
    private static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the same object after setting its tag, so tagging can be chained onto Go.
    /// </summary>
    private static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Each placeholder is named prefix plus its index: Blanks&lt;Sprite&gt;("boss", 3) gives
    /// boss0, boss1 and boss2. Show prints sprite and clip names, so a printed name tells which
    /// array slot was picked. A count of 0 gives an empty array.
    /// </summary>
    private static T[] Blanks<T>(string prefix, int count) where T : UnityEngine.Object, new()
    {
        var blanks = new T[count];
        for (int i = 0; i < count; i++)
        {
            blanks[i] = new T { name = prefix + i };
        }
        return blanks;
    }

    /// <summary>An object with a trigger collider, tagged.</summary>
    private static GameObject Trigger(string name, GameObject parent, string tag, float x = 0, float z = 0)
    {
        // x and z set the local position with y left at 0, so they are relative to the parent, or
        // world coordinates when the parent is null.
        GameObject go = Tagged(Go(name, parent, typeof(BoxCollider)), tag);
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    private static GameObject Dialog(string name, GameObject parent)
    {
        // Every dialog starts inactive and carries a DialogAnimation next to its RectTransform.
        return Hidden(Go(name, parent, typeof(RectTransform), typeof(DialogAnimation)));
    }

    /// <summary>A vehicle whose four "Vehicle" colliders sit two levels down.</summary>
    private static GameObject Vehicle(string name, float x)
    {
        // The Rigidbody sits on the root, placed at x on the world x axis. The colliders are
        // grandchildren: Vehicle("Taxi", -10) makes TaxiCollider1 to TaxiCollider4 under
        // TaxiColliders, which sits under Taxi.
        GameObject vehicle = Go(name, null, typeof(Rigidbody));
        vehicle.transform.position = new Vector3(x, 0, 0);
        GameObject colliders = Go(name + "Colliders", vehicle);
        // Counting from 1 makes the collider names run 1 to 4.
        for (int i = 1; i <= 4; i++)
        {
            Trigger(name + "Collider" + i, colliders, "Vehicle");
        }
        return vehicle;
    }

    /// <summary>
    /// Each point becomes a child transform of the path, with the point assigned to position rather
    /// than localPosition, so the vectors are world coordinates. An empty point list gives a path
    /// with no waypoints.
    /// </summary>
    private static PathManager Path(string name, GameObject parent, params Vector3[] points)
    {
        var path = Go(name, parent).AddComponent<PathManager>();
        path.waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            path.waypoints[i] = Go(name + "Point" + i, path.gameObject).transform;
            path.waypoints[i].position = points[i];
        }
        return path;
    }

    /// <summary>
    /// Builds the cameras, sound, HUD, player and weapons first, then the menu, bosses and town.
    /// BuildBosses reads HUD fields filled here, such as vehicleControlsPanel and pauseBTN, so this
    /// order has to hold.
    /// </summary>
    private static void BuildGamePlay()
    {
        // Both cameras carry the MainCamera tag. The menu camera's Animator starts disabled.
        Camera gameCamera = Tagged(Go("GameCamera", null), "MainCamera").AddComponent<Camera>();
        GameObject menuCamera = Tagged(Go("MenuCamera", null, typeof(Camera), typeof(Animator)), "MainCamera");
        menuCamera.GetComponent<Animator>().enabled = false;

        var sound = Go("SoundManager", null).AddComponent<SoundManager>();
        sound.musicSource = Go("Music", sound.gameObject).AddComponent<AudioSource>();
        sound.soundSource = Go("Sound", sound.gameObject).AddComponent<AudioSource>();
        // Three music clips and a single click clip. SoundManager indexes these arrays by id, so
        // PlaySound(0) is the only sound id these arrays can serve.
        sound.musicClips = Blanks<AudioClip>("music", 3);
        sound.soundClips = Blanks<AudioClip>("click", 1);

        GameObject hudObject = Tagged(Go("HUD", null, typeof(RectTransform)), "HUD");
        var hud = hudObject.AddComponent<HUD>();
        hud.txtLog = Add<Text>("TxtLog", hudObject);
        hud.totalDollarTxt = Add<Text>("TotalDollars", hudObject);
        hud.totalDeathTxt = Add<Text>("TotalKills", hudObject);
        hud.totalSnatchTxt = Add<Text>("TotalSnatches", hudObject);
        hud.totalLevelUpTxt = Add<Text>("TotalLevelUps", hudObject);
        // Each stat text gets a child named after it plus "Glow", for example TotalDollarsGlow.
        foreach (Text stat in new[] { hud.totalDollarTxt, hud.totalDeathTxt, hud.totalSnatchTxt, hud.totalLevelUpTxt })
        {
            Go(stat.name + "Glow", stat.gameObject);
        }
        hud.mainMenuCamera = menuCamera;
        hud.mainCamera = gameCamera;
        hud.pauseBTN = Go("PauseButton", hudObject);
        hud.vehicleControlsPanel = Go("VehicleControls", hudObject);
        hud.adWaitingIndicator = Go("AdIndicator", hudObject);
        hud.parkingSprite = Add<Image>("ParkingMeter", hudObject);
        hud.parkingSprite.gameObject.SetActive(false);
        // The three checkpoints are created at the root, not under the HUD.
        hud.checkPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            hud.checkPoints[i] = Go("CheckPoint" + i, null);
        }
        hud.vehicles = Blanks<Sprite>("goalVehicle", 7);
        hud.bosses = Blanks<Sprite>("boss", 3);
        hud.bossesIntro = Blanks<AudioClip>("bossIntro", 3);

        hud.gameFactorPanel = Go("GoalPanel", hudObject);
        // Four goal slots, each hidden. Each holds three icon images, a vehicle image and a
        // counter text, named like Goal0Money, Goal0Vehicle and Goal0Counter.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Hidden(Go("Goal" + i, hud.gameFactorPanel));
            foreach (string icon in new[] { "Money", "Kills", "Timer" })
            {
                Add<Image>("Goal" + i + icon, slot);
            }
            Add<Image>("Goal" + i + "Vehicle", slot);
            Add<Text>("Goal" + i + "Counter", slot);
        }

        hud.dialogPanel = Hidden(Go("DialogPanel", hudObject, typeof(Image)));
        hud.levelCompleteDialog = Dialog("LevelCompleteDialog", hudObject);
        hud.levelFailedDialog = Dialog("LevelFailedDialog", hudObject);
        hud.levelPausedDialog = Dialog("LevelPausedDialog", hudObject);
        hud.levelObjectiveDialog = Dialog("ObjectivePanel", hudObject);
        hud.objectiveTxt = Add<Text>("ObjectiveText", hud.levelObjectiveDialog);
        hud.bossIntroductionDialog = Dialog("BossIntroductionPanel", hudObject);
        // The boss introduction dialog gets an AudioSource of its own, separate from the
        // SoundManager's two sources.
        hud.bossIntroductionDialog.AddComponent<AudioSource>();
        hud.bossName = Add<Text>("BossName", hud.bossIntroductionDialog);
        hud.bossDetails = Add<Text>("BossDetails", hud.bossIntroductionDialog);
        hud.bossSprite = Add<Image>("BossPicture", hud.bossIntroductionDialog);
        hud.rateUSDialog = Dialog("RateUsDialog", hudObject);
        hud.rateUsTxt = Add<Text>("RateUsText", hud.rateUSDialog);

        // The player is tagged "Player" and carries a capsule collider and the RCC enter/exit
        // part.
        GameObject player = Tagged(Go("Player", null, typeof(CapsuleCollider), typeof(RCC_EnterExitCar)), "Player");
        foreach (Weapon.Weapons kind in Enum.GetValues<Weapon.Weapons>())
        {
            // One child per Weapon.Weapons value, named after the value with underscores removed.
            // Each child has a BoxCollider and a Weapon whose currentWeapon is that value.
            Go(kind.ToString().Replace("_", string.Empty), player, typeof(BoxCollider)).AddComponent<Weapon>().currentWeapon = kind;
        }
        var enterExit = Go("EnterExitButton", hudObject).AddComponent<EnterExitHandler>();
        enterExit.playerRefrence = player;
        // commonControls groups the minimap and the enter/exit button.
        hud.commonControls = new[] { Go("MiniMap", hudObject), enterExit.gameObject };

        BuildMenu(hud);
        BuildBosses(hud, gameCamera);
        BuildTown();
    }

    private static void BuildMenu(HUD hud)
    {
        hud.mainMenu = Go("MainMenu", hud.gameObject, typeof(RectTransform));
        var menu = hud.mainMenu.AddComponent<MainMenus>();
        menu.mainMenu = Go("MainMenuPanel", hud.mainMenu, typeof(RectTransform), typeof(Image));
        menu.levelSelectionMenu = Hidden(Go("LevelSelection", hud.mainMenu, typeof(RectTransform)));
        menu.levels = Go("Levels", menu.levelSelectionMenu, typeof(RectTransform));
        Add<Image>("LevelPreview", menu.levels);
        Add<Image>("LevelSprite", menu.levels);
        Hidden(Go("LevelLock", menu.levels, typeof(RectTransform)));
        // Ten level sprites and ten level images, one per slot.
        menu.levelSprites = Blanks<Sprite>("level", 10);
        menu.levelImageSprites = Blanks<Sprite>("levelImage", 10);

        menu.vehicleSelectionMenu = Hidden(Go("VehicleSelection", hud.mainMenu, typeof(RectTransform)));
        menu.vehicleImage = Add<Image>("VehicleImage", menu.vehicleSelectionMenu);
        menu.vehicleName = Add<Text>("VehicleName", menu.vehicleSelectionMenu);
        menu.vehicleLock = Hidden(Go("VehicleLock", menu.vehicleSelectionMenu, typeof(RectTransform)));
        menu.coinsRequiredForBuyVehicle = Add<Text>("VehiclePrice", Hidden(Go("VehiclePricePanel", menu.vehicleSelectionMenu, typeof(RectTransform))));
        // The four vehicle sprites line up by index with the four names on the next line.
        menu.vehiclesSprites = Blanks<Sprite>("vehicle", 4);
        menu.vehiclesNames = new[] { "City Car", "Sports Car", "Muscle Car", "Super Car" };

        menu.settingMenu = Hidden(Go("Settings", hud.mainMenu, typeof(RectTransform)));
        menu.musicBTN = Add<Image>("MusicButton", menu.settingMenu).gameObject;
        menu.soundBTN = Add<Image>("SoundButton", menu.settingMenu).gameObject;
        menu.steeringBTN = Add<Image>("SteeringButton", menu.settingMenu).gameObject;
        menu.accelerationBTN = Add<Image>("AccelerationButton", menu.settingMenu).gameObject;
        menu.rightLeftBTN = Add<Image>("RightLeftButton", menu.settingMenu).gameObject;
        foreach (GameObject button in new[] { menu.steeringBTN, menu.accelerationBTN, menu.rightLeftBTN })
        {
            Add<Image>(button.name + "Mark", button);
        }
        // Index 0 is the off sprite and index 1 the on sprite. These match SoundManager's toggles,
        // which return 1 when a source ends up on and 0 when it ends up off.
        menu.musicOfOnSprites = new[] { new Sprite { name = "musicOff" }, new Sprite { name = "musicOn" } };
        menu.soundOfOnSprites = new[] { new Sprite { name = "soundOff" }, new Sprite { name = "soundOn" } };
        menu.commonBG = Go("CommonBG", hud.mainMenu, typeof(RectTransform));
        // The coin counter hangs directly under MainMenu, outside every submenu, so it is not
        // hidden along with them.
        menu.cointInHandTxt = Add<Text>("Coins", hud.mainMenu);
    }

    private static void BuildBosses(HUD hud, Camera gameCamera)
    {
        var cutScene = Go("CutSceneController", null, typeof(AudioSource)).AddComponent<CutSceneController>();
        cutScene.mHUD = hud;
        cutScene.mainCamera = gameCamera;
        // These two HUD objects must already exist, which BuildGamePlay ensures by creating them
        // before calling this method.
        cutScene.otherControls = new[] { hud.vehicleControlsPanel, hud.pauseBTN };
        for (int i = 0; i < 3; i++)
        {
            // Only slots 0 to 2 of cutScenes are written; the array itself is not created in this
            // method. Each scene starts hidden with an animated hero and an animated boss child.
            cutScene.cutScenes[i] = Hidden(Go("BossScene" + i, cutScene.gameObject));
            Go("BossScene" + i + "Hero", cutScene.cutScenes[i], typeof(Animator));
            Go("BossScene" + i + "Boss", cutScene.cutScenes[i], typeof(Animator));
        }
        // Nine lines for each of the three bosses. Only the first two bosses get refer lines,
        // seven each.
        cutScene.boss01AudioClip = Blanks<AudioClip>("boss0Line", 9);
        cutScene.boss02AudioClip = Blanks<AudioClip>("boss1Line", 9);
        cutScene.boss03AudioClip = Blanks<AudioClip>("boss2Line", 9);
        cutScene.boss01ReferAudioClip = Blanks<AudioClip>("boss0ReferLine", 7);
        cutScene.boss02ReferAudioClip = Blanks<AudioClip>("boss1ReferLine", 7);
        // The cut scene dialog, character image and skip button all sit under the HUD and start
        // hidden.
        cutScene.cutSceneDialog = Hidden(Go("CutSceneDialog", hud.gameObject, typeof(RectTransform), typeof(Animator)));
        cutScene.cutSceneTxt = Add<Text>("CutSceneText", cutScene.cutSceneDialog);
        cutScene.characterImg = Add<Image>("CharacterImage", hud.gameObject);
        cutScene.characterImg.gameObject.SetActive(false);
        cutScene.characters = Blanks<Sprite>("character", 4);
        cutScene.skipBtn = Hidden(Go("SkipButton", hud.gameObject, typeof(RectTransform)));

        hud.gamePlayFactors = Go("GamePlayFactors", hud.gameObject);
        GameObject levels = Go("BossLevels", null);
        // For each boss, a marker under GamePlayFactors holds a Spot child, and the "Boss" trigger
        // sits under that Spot. The trigger's local position is (20·boss, 0, 40), so boss 2 sits
        // at x 40, z 40 relative to its spot. Every boss shares the same BossLevels transform and
        // cut scene controller.
        for (int boss = 0; boss < 3; boss++)
        {
            GameObject marker = Go("BossMarker" + boss, hud.gamePlayFactors);
            var trigger = Trigger("Boss" + boss, Go("BossMarker" + boss + "Spot", marker), "Boss", 20 * boss, 40).AddComponent<TheGameBoss>();
            // The loop counter is cast straight to GameBosses, so bosses 0 to 2 follow the enum's
            // order.
            trigger.currentGameBoss = (GameContants.GameBosses)boss;
            trigger.levels = levels.transform;
            trigger.mCutSceneController = cutScene;

            var loader = Go("Boss" + boss + "Levels", levels).AddComponent<LevelLoader>();
            // The prefab container starts hidden, so every level prefab under it is inactive in
            // the hierarchy until the container or the prefab is moved out.
            GameObject prefabs = Hidden(Go("Boss" + boss + "Prefabs", loader.gameObject));
            loader.levelsArray = new Transform[GameContants.Total_Levels];
            for (int level = 0; level < GameContants.Total_Levels; level++)
            {
                GameObject prefab = Go("Boss" + boss + "Level" + level, prefabs);
                loader.levelsArray[level] = prefab.transform;
                // Only Rocky's levels get a parking lot. Each lot has two box colliders, a minimap
                // item and a ParkingController. It is turned 90 degrees about y and has three part
                // children.
                if (boss == (int)GameContants.GameBosses.Rocky)
                {
                    GameObject lot = Go("ParkingLot" + level, prefab, typeof(BoxCollider), typeof(BoxCollider), typeof(bl_MiniMapItem), typeof(ParkingController));
                    lot.transform.localEulerAngles = new Vector3(0, 90, 0);
                    for (int part = 0; part < 3; part++)
                    {
                        Go("ParkingLot" + level + "Part" + part, lot);
                    }
                }
            }
        }
    }

    private static void BuildTown()
    {
        // The player car sits at the origin. It also carries an AIVehicle left at the enum's first
        // value, AISimpleCar.
        GameObject car = Vehicle("PlayerCar", 0);
        car.AddComponent<AIVehicle>();
        var controller = car.AddComponent<VehicleController>();
        // One body texture per vehicle, sized by GameContants.Total_Vehicles.
        controller.vehicleBodyTxtr = Blanks<Texture>("carBody", GameContants.Total_Vehicles);
        controller.vehicleBodyMtr = new Material { name = "carBodyMaterial" };
        // Four door animator controllers. The four door objects below start with their Animators
        // disabled.
        controller.doorOpenCloseAnimatior = Blanks<RuntimeAnimatorController>("doorController", 4);
        controller.doors = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            controller.doors[i] = Go("PlayerCarDoor" + (i + 1), car, typeof(Animator));
            controller.doors[i].GetComponent<Animator>().enabled = false;
        }
        controller.vehicleEneterencePaths = Go("PlayerCarSeats", car).transform;
        for (int i = 1; i <= 2; i++)
        {
            // Seat i's path runs from (2i, 0, -3) to (i, 0, 0) in world coordinates. For example,
            // seat 2 runs from (4, 0, -3) to (2, 0, 0). Because the car is at the origin, these
            // also match positions relative to the car when it is built.
            Path("PlayerCarSeat" + i, controller.vehicleEneterencePaths.gameObject, new Vector3(2 * i, 0, -3), new Vector3(i, 0, 0));
        }
        controller.passengerDirection = Go("PlayerCarDirection", car).transform;
        // The taxi and the van stand at x -10 and -20, each with four "Vehicle" colliders.
        Vehicle("Taxi", -10).AddComponent<AIVehicle>().currentVehicleType = AIVehicle.VehicleType.taxi;
        Vehicle("Van", -20).AddComponent<AIVehicle>().currentVehicleType = AIVehicle.VehicleType.van;

        var pedestrians = Go("Pedestrians", null).AddComponent<MyTrafficController>();
        pedestrians.currentVehicle = car.transform;
        // Pedestrians sits at the origin, so these local positions are also world positions. Each
        // walker is tagged "Human" and gets a target child 5 units ahead along its local z.
        Vector3[] walkers = { new Vector3(5, 0, 0), new Vector3(30, 0, 0), new Vector3(0, 0, -40) };
        for (int i = 0; i < walkers.Length; i++)
        {
            GameObject walker = Trigger("Pedestrian" + (i + 1), pedestrians.gameObject, "Human", walkers[i].x, walkers[i].z);
            walker.AddComponent<AICharacterControl>();
            walker.AddComponent<NavMeshAgent>();
            walker.AddComponent<Footpathian>();
            Go("Pedestrian" + (i + 1) + "Target", walker).transform.localPosition = new Vector3(0, 0, 5);
        }
        var traffic = Go("Traffic", null).AddComponent<MyVehicleTrafficController>();
        traffic.currentVehicle = car.transform;
        // The traffic cars land at (15, 0, 10) and (30, 0, 10), each with a target child 10 units
        // ahead.
        for (int i = 1; i <= 2; i++)
        {
            GameObject trafficCar = Trigger("TrafficCar" + i, traffic.gameObject, "VehicleTraffic", 15 * i, 10);
            trafficCar.AddComponent<NavMeshAgent>();
            Go("TrafficCar" + i + "Target", trafficCar).transform.localPosition = new Vector3(0, 0, 10);
        }

        GameObject pathCar = Trigger("PathCar", null, "VehicleTraffic");
        var mover = pathCar.AddComponent<splineMove>();
        // splineMove's Start puts the car on waypoint 0 at (100, 0, 0). It then moves point by
        // point and goes from the last waypoint back to the first.
        mover.pathContainer = Path("PathCarPath", null, new Vector3(100, 0, 0), new Vector3(100, 0, 50), new Vector3(160, 0, 50), new Vector3(160, 0, 300));
        var sws = pathCar.AddComponent<VehicleWithSWS>();
        // Four wheel objects, each with an Animator, fill the wheels array in order.
        sws.wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            sws.wheels[i] = Go("PathCarWheel" + (i + 1), pathCar, typeof(Animator)).transform;
        }

        // The "NavPath" trigger stands at (50, 0, 50), turned 135 degrees about y.
        Trigger("NavPath", null, "NavPath", 50, 50).transform.localEulerAngles = new Vector3(0, 135, 0);
        Go("FootPathRider", null).AddComponent<FootPathRider>();
    }

    /// <summary>
    /// The loading screen's bar starts empty at fill 0. Its three boss sprites line up with the
    /// three bosses.
    /// </summary>
    private static void BuildLoading()
    {
        var loading = Go("Loading", null, typeof(RectTransform)).AddComponent<Loading>();
        loading.bossName = Add<Text>("LoadingBossName", loading.gameObject);
        loading.bossDetails = Add<Text>("LoadingBossDetails", loading.gameObject);
        loading.bossPic = Add<Image>("LoadingBossPicture", loading.gameObject);
        loading.loadingBar = Add<Image>("LoadingBar", loading.gameObject);
        loading.loadingBar.fillAmount = 0;
        loading.bossSprites = Blanks<Sprite>("boss", 3);
    }
}
