/*
 * Holds the game's shared static state and level data: the selected boss and current level,
 * progress counters, vehicle unlocks, and per-level tables of objectives, money, kills and time.
 * The tables are indexed by level and by the integer value of GameBosses, so the boss order and
 * the count of ten levels must stay in step across them. The setLevelExtraNeeds methods raise
 * condition flags for the current level, and resetData clears per-run values.
 */
using UnityEngine;

public static class GameContants {

	public enum gamingStates
	{
		waitForPlaying,
		playing
	}

	public enum PlayPrefNames{		
		UNLOCK_LEVEL = 0,
		UNLOCK_VEHICLE = 1000,
		COINS_IN_HAND = 2000,
		UNLOCK_KILL = 3000
	}

	public enum SceneNames{		
		GamePlay = 0,
		Loading = 1
	}

	/// <summary>
	/// Integer values 0 to 2 index the boss tables here and in the cut-scene controller; None is 3
	/// and lies outside them.
	/// </summary>
	public enum GameBosses{
		DrJoe,
		MrJhonson,
		Rocky,
		None
	}
		
	//Game enviornment variables
	public const bool PlayGamesDebugLogsEnabled = true;	
	public static bool sAutoAuthenticate = true;
	public static int totalDollarCount = 0;
	public static int totalDeathCount = 0;
	public static int totalSnatchCount = 0;
	public static int totalLevelUpCount = 0;

	public static bool isPrefInitialized = false;
	/// <summary>
	/// Used as the level index into every per-level table and into the cut-scene text arrays, so it
	/// has to stay within 0 to 9.
	/// </summary>
	public static int currentLevel = 0;
	public static int currentVehicle = 0;
	public static int currentScene = 0;
	public static gamingStates currentGameState = gamingStates.playing;
	public static int coinsInHand = 0;
	public static int vehicleControls = 0;
	public static int dollarCollection = 0;
	public static int deathCollection = 0;
	public static int dollarRequired = 0;
	public static int deathRequired = 0;
	public const string MoreGames = "https://play.google.com/store/apps/developer?id=Example+Studio";
	public const string RateUS = "market://details?id=com.example.citytheft.gototown.gttdriver.realcitycardriver.gangsterneworleans.openworld";
	public const string rateUsText = "Do you want to rate us?";
	/// <summary>
	/// Matches the ten level rows of objectivesText and of the per-level tables.
	/// </summary>
	public const int Total_Levels = 10;
	public const int Total_Vehicles = 4;
	public const int Default_Coins_In_Hand = 500;

	public static int UnlockedLevel = 0;
	/// <summary>
	/// One entry per vehicle; only the first is unlocked by default, matching its price of 0 in
	/// vehiclePrices.
	/// </summary>
	public static bool[] UnlockedVehiclesStatus = {true, false, false, false};
	public static GameBosses selectedBoss = GameBosses.None;
	public static string[] bossNames = {
		"Dr. Ranker Crime",			
		"Dennis Kozlowski CEO Tyco",
		"Pablo Escobar The Dealer"		
	};
	/// <summary>
	/// Indexed [boss, level]: row 0 for DrJoe, 1 for MrJhonson, 2 for Rocky.
	/// </summary>
	public static string[,] objectivesText = {
		{			
			"Kill 2 pedestrian in town!",			
			"Kill 4 pedestrian in town with any vehicle!",
			"Kill 5 pedestrian in town with bat!\nHint: First find the bat on map.",
			"Kill 6 pedestrian in town with any vehicle!",
			"Kill 8 pedestrian in town with baton!\nHint: First find the baton on map.",
			"Kill 10 pedestrian in town with any vehicle!",
			"Kill 11 pedestrian in town with ranch!\nHint: First find the ranch on map.",

			"Kill 12 pedestrian in town with any vehicle!",
			"Kill 14 pedestrian in town with dager!\nHint: First find the dager on map.",
			"Kill 15 pedestrian in town with any vehicle!"
		},
		{
			"Collect 200 dollars from pedestrian!",
			"Collect 250 dollars from pedestrian!",
			"Collect 300 dollars from pedestrian!",
			"Collect 350 dollars from pedestrian!",
			"Collect 400 dollars from pedestrian!",
			"Collect 500 dollars from pedestrian!",
			"Collect 550 dollars from pedestrian!",
			"Collect 600 dollars from pedestrian!",
			"Collect 650 dollars from pedestrian!",
			"Collect 700 dollars from pedestrian!"
		},
		{
			"Snatch a taxi and drop it on a fixed poit of map!",
			"Snatch a car and drop it on a fixed poit of map!",
			"Snatch a police bike and drop it on a fixed poit of map!",
			"Snatch a van and drop it on a fixed poit of map!",
			"Snatch a police car and drop it on a fixed poit of map!",
			"Snatch a car and drop it on a fixed poit of map!",
			"Snatch a police bike and drop it on a fixed poit of map!",
			"Snatch a taxi and drop it on a fixed poit of map!",
			"Snatch a police car and drop it on a fixed poit of map!",
			"Snatch a van and drop it on a fixed poit of map!"
		}
	};

	/// <summary>
	/// Display strings with thousands separators, one per vehicle in UnlockedVehiclesStatus order.
	/// </summary>
	public static string[] vehiclePrices = { "0","2,000","2,500","3,000" };
	public static bool isKillingWithVehicle = false;
	public static bool isKillingWithBat = false;
	public static bool isKillingWithBaton = false;
	public static bool isKillingWithRanch = false;
	public static bool isKillingWithDager = false;
	public static bool isSimpleCarRequired = false;
	public static bool isVanRequired = false;
	public static bool isTaxiRequired = false;
	public static bool isPolicCarRequired = false;
	public static bool isPoliceBikeRequired = false;
	/// <summary>
	/// Indexed [level, boss]; only the MrJhonson column is non-zero, matching his money objectives.
	/// </summary>
	public static int[,] moneyRequiredPerLevel = {
		{0,200,0},
		{0,250,0},
		{0,300,0},
		{0,350,0},
		{0,400,0},
		{0,500,0},
		{0,550,0},
		{0,600,0},
		{0,650,0},
		{0,700,0}
	};
	/// <summary>
	/// Indexed [level, boss]; only the DrJoe column holds kill counts, and they match the numbers
	/// in his objective texts.
	/// </summary>
	public static int[,] deathRequiredPerLevel = {
		{2,0,0},
		{4,0,0},
		{5,0,0},
		{6,0,0},
		{8,0,0},
		{10,0,0},
		{11,0,0},
		{12,0,0},
		{14,0,0},
		{15,0,0}
	};
	public static string[] bossesDetails = {
		"     He is a psycho doctor. He had suspected that sudden deaths of some patients were due to criminal mind.\n\n     Now, he is running a gang in town who kill the people for internal satisfaction but they never be satisfied! ",
		"     He is a business tycoon but he is actually a contract killer. He kills the people for money.\n\n     Now, he is running a gang in town who snatch the money from people!",
		"     He is a robber in town. He snatch the vehicles for crimes.\n\n     Now, he is running a gang who snatch the vehicles from people according to demand!"
	};
	/// <summary>
	/// Indexed [level, boss]. Row 0 is all zero, the limits never grow from level 1 onward, and
	/// Rocky's column is always the highest.
	/// </summary>
	public static int[,] timeRequiredPerLevel = {
		{0,0,0},
		{600,600,720},
		{540,540,720},
		{480,480,660},
		{420,420,660},
		{420,420,600},
		{360,360,600},
		{360,360,540},			
		{360,360,540},
		{300, 300,480}

	};

	/// <summary>
	/// Level 0 sets nothing, odd levels require a vehicle kill, and even levels from 2 require a
	/// weapon (bat, baton, ranch, dager). Flags are only set here and never cleared, so a flag from
	/// an earlier level stays true until resetData runs.
	/// </summary>
	public static void setLevelExtraNeedsForDrJoe(){
		switch (currentLevel) {
		case 0:					
			break;
		case 1:
			isKillingWithVehicle = true;			
			break;
		case 2:
			isKillingWithBat = true;			
			break;
		case 3:
			isKillingWithVehicle = true;			
			break;
		case 4:
			isKillingWithBaton = true;			
			break;
		case 5:
			isKillingWithVehicle = true;			
			break;
		case 6:
			isKillingWithRanch = true;			
			break;
		case 7:
			isKillingWithVehicle = true;			
			break;
		case 8:
			isKillingWithDager = true;			
			break;
		case 9:
			isKillingWithVehicle = true;			
			break;
		}
	}

	/// <summary>
	/// Every case is empty, so MrJhonson levels set no extra flags.
	/// </summary>
	public static void setLevelExtraNeedsForMrJhonson(){
		switch (currentLevel) {
		case 0:					
			break;
		case 1:					
			break;
		case 2:					
			break;
		case 3:					
			break;
		case 4:					
			break;
		case 5:					
			break;
		case 6:	
			break;
		case 7:					
			break;
		case 8:					
			break;
		case 9:					
			break;
		}
	}

	/// <summary>
	/// Each level sets one vehicle flag, in the same order as Rocky's objective texts; like the
	/// DrJoe method, it never clears an earlier flag.
	/// </summary>
	public static void setLevelExtraNeedsForRocky(){
		switch (currentLevel) {
		case 0:
			isTaxiRequired = true;
			break;
		case 1:
			isSimpleCarRequired = true;				
			break;
		case 2:
			isPoliceBikeRequired = true;
			break;
		case 3:
			isVanRequired = true;
			break;
		case 4:
			isPolicCarRequired = true;			
			break;
		case 5:
			isSimpleCarRequired = true;			
			break;
		case 6:
			isPoliceBikeRequired = true;			
			break;
		case 7:
			isTaxiRequired = true;			
			break;
		case 8:
			isPolicCarRequired = true;				
			break;
		case 9:		
			isVanRequired = true;
			break;
		}
	}

	/// <summary>
	/// Clears the current level, the collected and required counts and all condition flags, and
	/// marks preferences uninitialized. Unlock state, selectedBoss, currentVehicle and the total
	/// counters are left as they are.
	/// </summary>
	public static void resetData(){
		currentLevel = 0;
		coinsInHand = 0;
		vehicleControls = 0;
		dollarCollection = 0;
		deathCollection = 0;
		dollarRequired = 0;
		deathRequired = 0;

		isKillingWithVehicle = false;
		isKillingWithBat = false;
		isKillingWithBaton = false;
		isKillingWithRanch = false;
		isKillingWithDager = false;

		isPrefInitialized = false;

		isSimpleCarRequired = false;
		isVanRequired = false;
		isTaxiRequired = false;
		isPolicCarRequired = false;
		isPoliceBikeRequired = false;
	}		
}
