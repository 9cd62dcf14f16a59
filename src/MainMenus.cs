/*
 * Drives the main-menu scene. It shows one panel at a time (main, level selection and vehicle
 * selection), with settings as an overlay on top. It keeps the player's level, vehicle, coin and
 * control choices in static GameContants fields, which survive scene loads. Start loads saved
 * progress from PlayerPrefs only on the first menu visit of a run and shows an interstitial ad on
 * later visits. Level and vehicle browsing move an index with wrap-around and redraw sprites from
 * parallel arrays indexed by it. Buying a vehicle writes the new coin balance and the unlock to
 * PlayerPrefs together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenus : MonoBehaviour
{

		/// <summary>
		/// Panel roots toggled by the navigation methods. The levels object is read by child index:
		/// 0 is the large level image, 1 is the level thumbnail, and 2 is the overlay shown for
		/// levels past UnlockedLevel.
		/// </summary>
		public GameObject mainMenu, levelSelectionMenu, vehicleSelectionMenu, settingMenu, commonBG, levels, vehicleLock;
		/// <summary>
		/// The length of vehiclesSprites sets the wrap point for vehicle browsing, so
		/// vehiclesNames, GameContants.UnlockedVehiclesStatus and GameContants.vehiclePrices need
		/// at least as many entries.
		/// </summary>
		public Sprite[] vehiclesSprites;
		public string[] vehiclesNames;
		/// <summary>
		/// Both arrays are indexed by GameContants.currentLevel, which PrevLevel can set to 9, so
		/// each needs at least ten entries and one per level up to Total_Levels.
		/// </summary>
		public Sprite[] levelSprites, levelImageSprites;

		public Image vehicleImage;
		public Text vehicleName, cointInHandTxt, coinsRequiredForBuyVehicle;
		public GameObject musicBTN, soundBTN, steeringBTN, accelerationBTN, rightLeftBTN;
		/// <summary>
		/// Each array is indexed by a toggle result or by the audio source volume truncated to int,
		/// so a volume of 0.0 selects entry 0 and 1.0 selects entry 1.
		/// </summary>
		public Sprite[] soundOfOnSprites, musicOfOnSprites;

		/// <summary>
		/// While true, the flat menu background is shown; when false, the camera Animator runs
		/// instead.
		/// </summary>
		private bool is2DMenu = true;

		void Start ()
		{
				
				mainMenu.SetActive (true);

				// The flag is static, so this block runs once per application run; returning to
				// this scene from gameplay skips the reload and shows an interstitial instead. For
				// example, a saved unlock level of 12 with Total_Levels 10 is clamped to 9.
				if (!GameContants.isPrefInitialized) {
						GameContants.isPrefInitialized = true;		
						// With no saved value, only level index 0 counts as unlocked; past the last
						// level, every level is.
						GameContants.UnlockedLevel = System.Math.Min (PlayerPrefs.GetInt (string.Empty + GameContants.PlayPrefNames.UNLOCK_LEVEL, 0), GameContants.Total_Levels - 1);
						// The loop starts at 1, so vehicle 0's flag is never read from prefs and
						// keeps whatever UnlockedVehiclesStatus already holds. Each other vehicle
						// has its own key, the pref name followed by its index, and a stored 0 or
						// a missing key means locked.
						for (int i = 1; i < GameContants.Total_Vehicles; i++) {
								GameContants.UnlockedVehiclesStatus [i] = PlayerPrefs.GetInt (string.Empty + GameContants.PlayPrefNames.UNLOCK_VEHICLE + i, 0) == 0 ? false : true;
						}
						Debug.Log ("CL:" + GameContants.UnlockedLevel);
						// A missing coin key falls back to Default_Coins_In_Hand.
						GameContants.coinsInHand = PlayerPrefs.GetInt (string.Empty + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.Default_Coins_In_Hand);
						PlayerPrefs.Save ();

				} else {
						AdsManager.Instance.showChartBoostInterstitial ();
				}
				cointInHandTxt.text = string.Empty + GameContants.coinsInHand;
				// Browsing starts from the highest unlocked level, and its thumbnail is drawn
				// before the level panel is first opened.
				GameContants.currentLevel = GameContants.UnlockedLevel;
				levels.transform.GetChild (1).GetComponent<Image> ().sprite = levelSprites [GameContants.currentLevel];
				SoundManager.Instance.PlayMusic (0);
				transform.GetChild (0).gameObject.SetActive (true);
				// Reapplies the stored control choice so the steering flags and button highlights
				// match it; this also plays the click sound.
				ChangeVehicleControls (GameContants.vehicleControls);
		}

		void Update ()
		{
				// On Android the hardware back button arrives as Escape, so it follows the same
				// panel logic as the on-screen back buttons.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						BackKeyPressed ();
				}
		}
	
		#region handling main menu

		public void PlayGame ()
		{
				
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				levelSelectionMenu.SetActive (true);
				mainMenu.SetActive (false);
		}

		public void NextLevel ()
		{
				
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				// Wraps forward: with Total_Levels 10, level 9 goes to 0.
				if (GameContants.currentLevel + 1 < GameContants.Total_Levels) {
						GameContants.currentLevel++;
				} else {
						GameContants.currentLevel = 0;
				}
				showLevel ();
		}

		public void PrevLevel ()
		{
			
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				// Wraps backward from 0 to index 9.
				if (GameContants.currentLevel - 1 < 0) {
						GameContants.currentLevel = 9;
				} else {
						GameContants.currentLevel--;
				}
				showLevel ();
		}

		public void SelectLevel ()
		{
				
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);	
				// Locked levels are refused with no feedback. For an unlocked pick, currentLevel
				// is then set to UnlockedLevel: with levels 0 to 4 unlocked and level 2 browsed, 4
				// is stored before build index 1 loads.
				if (GameContants.currentLevel <= GameContants.UnlockedLevel) {
						GameContants.currentLevel = GameContants.UnlockedLevel;
						GameContants.currentScene = 0;
						SceneManager.LoadScene (1);
				}
		}

		private void showLevel ()
		{
				
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
					
				// The overlay is hidden first and shown again only for levels beyond
				// UnlockedLevel. With UnlockedLevel 3, browsing to 4 shows it and browsing to 3
				// hides it.
				levels.transform.GetChild (2).gameObject.SetActive (false);
				if (GameContants.currentLevel > GameContants.UnlockedLevel) {
						levels.transform.GetChild (2).gameObject.SetActive (true);
				}
				levels.transform.GetChild (0).GetComponent<Image> ().sprite = levelImageSprites [GameContants.currentLevel];
				levels.transform.GetChild (1).GetComponent<Image> ().sprite = levelSprites [GameContants.currentLevel];
		}

		public void SelectVehicle ()
		{
				
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);							
				// An owned vehicle starts play at once. A locked one is bought if affordable, and
				// a second press is then needed to start.
				if (GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {
						GameContants.currentScene = 0;
						SceneManager.LoadScene (1);
				} else {
						// Prices are stored as text with thousands separators, so "1,500" becomes
						// 1500. int.Parse throws if anything other than digits remains after the
						// commas are removed.
						int price = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", string.Empty));
						// Too few coins does nothing: no message is shown and no state changes.
						if (price <= GameContants.coinsInHand) {
								GameContants.coinsInHand -= price;
								// totalDollarCount is reduced as well but is not written to prefs
								// here.
								GameContants.totalDollarCount -= price;
								// The coin balance and the unlock are written to prefs here.
								PlayerPrefs.SetInt (string.Empty + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
								PlayerPrefs.SetInt (string.Empty + GameContants.PlayPrefNames.UNLOCK_VEHICLE + GameContants.currentVehicle, 1);
								PlayerPrefs.Save ();		
								GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle] = true;		
								cointInHandTxt.text = GameContants.coinsInHand + string.Empty;
								vehicleLock.SetActive (false);
								coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
						}
				}				
		}
	
		public void MoreGames ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
	
		}

		public void RateUs ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				Application.OpenURL ("market://details?id=com.samplestudio.app");	
		}

		public void ExistGame ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				BackKeyPressed ();
		}

		public void BackKeyPressed ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);

				// Panels are checked in priority order, so the settings overlay closes before the
				// panel beneath it reacts. Only with settings closed and the main menu showing
				// does back quit the app; with none of these panels active, nothing happens.
				if (settingMenu.activeSelf) {
						settingMenu.SetActive (false);
				} else if (mainMenu.activeSelf) {
						Application.Quit ();
				} else if (levelSelectionMenu.activeSelf) {
						AdsManager.Instance.showChartBoostInterstitial ();
						mainMenu.SetActive (true);
						levelSelectionMenu.SetActive (false);
				} else if (vehicleSelectionMenu.activeSelf) {
						levelSelectionMenu.SetActive (true);
						vehicleSelectionMenu.SetActive (false);
				}
		}

		public void NextVehicle ()
		{
				
				// Wraps forward past the last sprite: with five sprites, index 4 goes to 0.
				GameContants.currentVehicle++;
				if (GameContants.currentVehicle >= vehiclesSprites.Length) {
						GameContants.currentVehicle = 0;
				}
		
				vehicleImage.sprite = vehiclesSprites [GameContants.currentVehicle];
				vehicleName.text = vehiclesNames [GameContants.currentVehicle];
				if (!GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {
						vehicleLock.SetActive (true);
						coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (true);
						// Parsing and then concatenating drops the separators, so "2,000" is shown
						// as 2000.
						coinsRequiredForBuyVehicle.text = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", string.Empty)) + string.Empty;
				} else {
						vehicleLock.SetActive (false);				
						coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
				}
		
		}

		public void PreviousVehicle ()
		{
				// Wraps backward from 0 to the last sprite index.
				GameContants.currentVehicle--;
				if (GameContants.currentVehicle < 0) {
						GameContants.currentVehicle = vehiclesSprites.Length - 1;
				}
				vehicleImage.sprite = vehiclesSprites [GameContants.currentVehicle];
				vehicleName.text = vehiclesNames [GameContants.currentVehicle];
				if (!GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {
						vehicleLock.SetActive (true);
						coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (true);
						coinsRequiredForBuyVehicle.text = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", string.Empty)) + string.Empty;
				} else {
						vehicleLock.SetActive (false);				
						coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
				}
		}

		public void MusicOnOffBTN (bool isToggleRequrired)
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				// -1 marks the no-toggle case, which redraws the icon from the current volume
				// without changing it.
				int index = isToggleRequrired ? SoundManager.Instance.ToggleMusicVolum () : -1;
				if (index >= 0) {
						musicBTN.GetComponent<Image> ().sprite = musicOfOnSprites [index];
				} else {
						musicBTN.GetComponent<Image> ().sprite = musicOfOnSprites [(int)SoundManager.Instance.musicSource.volume];
				}
		}

		public void SoundOnOffBTN (bool isToggleRequrired)
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				int index = isToggleRequrired ? SoundManager.Instance.ToggleSoundVolum () : -1;
				if (index >= 0) {
						soundBTN.GetComponent<Image> ().sprite = soundOfOnSprites [index];
				} else {
						soundBTN.GetComponent<Image> ().sprite = soundOfOnSprites [(int)SoundManager.Instance.soundSource.volume];
				}
		}
	
		/// <summary>
		/// Stores the choice and sets the two steering flags: 0 selects the steering wheel, 1 the
		/// accelerometer, and 2 neither. The button matching the ID has its first child image
		/// hidden, and the other two buttons have theirs shown. An ID outside 0 to 2 is stored but
		/// changes nothing else.
		/// </summary>
		public void ChangeVehicleControls (int controlID)
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				GameContants.vehicleControls = controlID;		
				switch (controlID) {
				case 0:
						RCC_Settings.Instance.useSteeringWheelForSteering = true;		
						RCC_Settings.instance.useAccelerometerForSteering = false;
						steeringBTN.transform.GetChild (0).GetComponent<Image> ().enabled = false;
						accelerationBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						rightLeftBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						break;
				case 1:
						RCC_Settings.instance.useAccelerometerForSteering = true;
						RCC_Settings.Instance.useSteeringWheelForSteering = false;
						steeringBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						accelerationBTN.transform.GetChild (0).GetComponent<Image> ().enabled = false;
						rightLeftBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						break;

				case 2:
						RCC_Settings.instance.useAccelerometerForSteering = false;
						RCC_Settings.Instance.useSteeringWheelForSteering = false;
						steeringBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						accelerationBTN.transform.GetChild (0).GetComponent<Image> ().enabled = true;
						rightLeftBTN.transform.GetChild (0).GetComponent<Image> ().enabled = false;
						break;
				}
		}

		public void showSettingMenu ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				settingMenu.SetActive (true);
		}

		public void closeSettingMenu ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				settingMenu.SetActive (false);
		}

		public void SwitchMenuMode ()
		{
				SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
				// In 3D mode, the flat background and the main panel's image are hidden and the
				// camera Animator runs.
				is2DMenu = !is2DMenu;
				commonBG.SetActive (is2DMenu);		
				mainMenu.GetComponent<Image> ().enabled = is2DMenu;		
				Camera.main.GetComponent<Animator> ().enabled = !is2DMenu;
		}

		#endregion
}
