/*
 * Runs a boss conversation as a timed cut-scene. StartConversation picks the audio clips for the
 * selected boss, shows that boss's child object, disables the main camera and starts the
 * StartCutScene coroutine. That coroutine steps through one row of cutSceneTexts or
 * cutSceneReferTexts, chosen by boss, GameContants.currentLevel and the refer flag, and shows one
 * line every six seconds through showNextCutSceneText and ShowCutSceneDialog. Each line's dialog
 * is closed by its own HideCutSceneDialog coroutine. SkipCutScene is reached from the skip button
 * or when the lines run out; it restores the camera, controls and music, and the first hide
 * coroutine to finish afterwards hands control to the HUD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutSceneController : MonoBehaviour {

	public HUD mHUD;
	/// <summary>
	/// Clips are picked per line by currentTextID, so each array needs at least as many clips as
	/// the lines shown in its conversation.
	/// </summary>
	public AudioClip[] boss01AudioClip, boss02AudioClip, boss03AudioClip;
	public AudioClip[] boss01ReferAudioClip, boss02ReferAudioClip;
	public Camera mainCamera;
	public GameObject[] otherControls;
	public GameObject[] cutScenes = new GameObject[3];
	public GameObject cutSceneDialog, skipBtn;
	public Text cutSceneTxt;
	public Image characterImg;
	/// <summary>
	/// Index of the next line to show; its parity also picks the speaker, and it picks the audio
	/// clip.
	/// </summary>
	private int currentTextID = 0;
	public Sprite[] characters;
	/// <summary>
	/// Indexed [boss, level, line]: three bosses in GameBosses order, ten levels and nine line
	/// slots. An empty string ends a conversation, so level 1 of any boss shows four lines and then
	/// stops.
	/// </summary>
	private string[,,] cutSceneTexts = new string[,,]{
		//DrJoe
		{					
			{"Hi! My name is zainster. I am new in town.", "Why you come here?", "I need job!", "What can you do for me?", 
				"I can do anything for you!", "Do you will kill the people for me?", "Yes! I can.", "Okay! Then kill 2 people for me.",
				"Sure! I will come back."
			},
			{"I did the job according to you!", "Good Job! But it is beginning for you.", "Tell me next what can I do for you?", "Okay! Then kill 4 people for me.", 
				"", "", "", "", ""
			},
			{"I did the job according to you!", "Perfect! But not enough for me.", "Tell me next what can I do for you?", "Okay! Then kill 5 people for me.",
				"", "", "", "", ""				
			},
			{"I did the job according to you!", "Right! Need more works for me.", "Tell me next what can I do for you?", "Okay! Then kill 6 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You are really good for me.", "Tell me next what can I do for you?", "Okay! Then kill 8 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Nice! Now you are in my team.", "Tell me next what can I do for you?", "Okay! Then kill 10 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Good! You proved that you are a gangster.", "Tell me next what can I do for you?", "Okay! Then kill 11 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Perfect! You are improving day by day.", "Tell me next what can I do for you?", "Okay! Then kill 12 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You did perfect.", "Tell me next what can I do for you?", "Okay! Then kill 14 people for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "No! You did for money", "Yes! You say right.", "Even you kill me for money. You are a gangster!", 
				"Yes! I am a gangster but it is not my destiny.", "Yes, I know!", "Tell me next what can I do for you?", "Okay! Then kill 15 people for me.", 
				""
			}			
		},
		//MrJohson		
		{
			{"Hi! My name is zainster. I am new in town.", "Why you come here?", "I need job!", "What can you do for me?", 
				"I can do anything for you!", "Do you will snatch the money from people of this city for me?", "Yes! I can.", "Okay! Then snatch 200 dollars for me.",
				"Sure! I will come back."
			},
			{"I did the job according to you!", "Good Job! But it is beginning for you.", "Tell me next what can I do for you?", "Okay! Then snatch 250 dollars for me.", 
				"", "", "", "", ""
			},
			{"I did the job according to you!", "Perfect! But not enough for me.", "Tell me next what can I do for you?", "Okay! Then snatch 300 dollars for me.",
				"", "", "", "", ""				
			},
			{"I did the job according to you!", "Right! Need more works for me.", "Tell me next what can I do for you?", "Okay! Then snatch 350 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You are really good for me.", "Tell me next what can I do for you?", "Okay! Then snatch 400 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Nice! Now you are in my team.", "Tell me next what can I do for you?", "Okay! Then snatch 500 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Good! You proved that you are a gangster.", "Tell me next what can I do for you?", "Okay! Then snatch 550 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Perfect! You are improving day by day.", "Tell me next what can I do for you?", "Okay! Then snatch 600 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You did perfect.", "Tell me next what can I do for you?", "Okay! Then snatch 650 dollars for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "No! You did for money", "Yes! You say right.", "Even you kill me for money. You are a gangster!", 
				"Yes! I am a gangster but it is not my destiny.", "Yes, I know!", "Tell me next what can I do for you?", "Okay! Then snatch 700 dollars for me.", 
				""
			}			
		},
		//Rocky
		{			
			{"Hi! My name is zainster. I am new in town.", "Why you come here?", "I need job!", "What you do for me?", 
				"I can do anything for you!", "Do you will snatching a car for me?", "Yes! I can.", "Okay! Then you will snatching a taxi for me.",
				"Sure! I will come back."
			},
			{"I did the job according to you!", "Good Job! But it is beginning for you.", "Tell me next what can I do for you?", "Okay! Then snatch a car for me.", 
				"", "", "", "", ""
			},
			{"I did the job according to you!", "Perfect! But not enough for me.", "Tell me next what can I do for you?", "Okay! Then snatch a police bike for me.",
				"", "", "", "", ""				
			},
			{"I did the job according to you!", "Right! Need more works for me.", "Tell me next what can I do for you?", "Okay! Then snatch a van for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You are really good for me.", "Tell me next what can I do for you?", "Okay! Then snatch a police car for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Nice! Now you are in my team.", "Tell me next what can I do for you?", "Okay! Then snatch a car for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Good! You proved that you are a gangster.", "Tell me next what can I do for you?", "Okay! Then snatch a police bike for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Perfect! You are improving day by day.", "Tell me next what can I do for you?", "Okay! Then snatch a taxi for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "Yes! You did perfect.", "Tell me next what can I do for you?", "Okay! Then snatch a police car for me.",
				"", "", "", "", ""					
			},
			{"I did the job according to you!", "No! You did for money", "Yes! You say right.", "Even you kill me for money. You are a gangster!", 
				"Yes! I am a gangster but it is not my destiny.", "Yes, I know!", "Tell me next what can I do for you?", "Okay! Then snatch a van for me.", 
				""
			}			
		}
	};

	/// <summary>
	/// Indexed the same way but with one level row (index 0) and seven line slots; a row that
	/// starts empty shows its first, blank line and then stops.
	/// </summary>
	private string[,,] cutSceneReferTexts = new string[,,]{
		//DrJoe
		{					
			{"I did the job according to you!", "Good Job! But it is beginning for you.", "Tell me next what can I do for you?", "Now, I refer you to my friend. He will help you.",
				"Where I can find him?", "You find him in his private golf club, go there!", "Okay, I will come back very soon!"}			
		},
		//MrJohson		
		{
			{"I did the job according to you!", "Yes! You did perfect.", "Tell me next what can I do for you?", "Now, I refer you to my friend. He will help you.",
				"Where I can find him?", "He live in dark town, go there!", "Okay, I will come back very soon!"}			
		},
		//Rocky
		{			
			{"", "", "", "", "", "", ""}
		}
	};
	/// <summary>
	/// Guards the HUD handoff in HideCutSceneDialog so it runs once per conversation, even when
	/// several hide coroutines finish after a skip.
	/// </summary>
	private bool isCutSceneHided = false;
	private AudioClip[] currentAudioClip;
	private AudioSource conversationAudioSource;
	private bool isReferNextBoss;
	/// <summary>
	/// Set by SkipCutScene; it stops the line loop and lets a finishing hide coroutine hand over to
	/// the HUD.
	/// </summary>
	private bool isCutSceneSkiped;

	/// <summary>
	/// True selects the refer texts and clips, false the level conversation.
	/// </summary>
	public void StartConversation(bool isReferToNextBoss){
		this.isReferNextBoss = isReferToNextBoss;
		// Paired with the ToggleMusicVolum call in SkipCutScene, so every started conversation has
		// to end through SkipCutScene to restore the music volume.
		SoundManager.Instance.ToggleMusicVolum();
		this.conversationAudioSource = GetComponent<AudioSource> ();
		conversationAudioSource.enabled = true;		
		// Child transforms are ordered like GameBosses, so the selected boss's integer value picks
		// its scene object; selectedBoss must be one of the three bosses.
		this.transform.GetChild ((int)GameContants.selectedBoss).gameObject.SetActive (true);
		mainCamera.enabled = false;
		// Both flags are reset here so the controller can run another conversation after an
		// earlier one was skipped and hidden.
		this.isCutSceneSkiped = false;
		this.isCutSceneHided = false;
		SoundManager.Instance.PlayMusic (2);
		this.currentTextID = 0;
		// Clips are chosen before the coroutine starts because ShowCutSceneDialog reads
		// currentAudioClip for the first line.
		setAudioClipForConversation ();
		StartCoroutine (StartCutScene ());
	}

	/// <summary>
	/// Rocky uses boss03AudioClip whether or not the conversation is a referral; GameBosses.None
	/// matches no case and leaves the previous clips in place.
	/// </summary>
	private void setAudioClipForConversation(){
		switch (GameContants.selectedBoss) {
		case GameContants.GameBosses.DrJoe:
			if (isReferNextBoss) {
				currentAudioClip = this.boss01ReferAudioClip;
			} else {
				currentAudioClip = this.boss01AudioClip;			
			}
			break;
		case GameContants.GameBosses.MrJhonson:
			if (isReferNextBoss) {
				currentAudioClip = this.boss02ReferAudioClip;
			} else {
				currentAudioClip = this.boss02AudioClip;			
			}
			break;
		case GameContants.GameBosses.Rocky:			
			currentAudioClip = this.boss03AudioClip;			
			break;
		}
	}

	IEnumerator StartCutScene(){		
		yield return new WaitForSeconds (2);
		skipBtn.SetActive (true);
		// False is passed to SetActive, so this hides the other controls; SkipCutScene passes true
		// to show them again.
		HideAndShowOtherControls (false);
		if (isReferNextBoss) {
			do {				
				showNextCutSceneText (5);
				yield return new WaitForSeconds (6);
			} while(!isCutSceneSkiped && currentTextID < 7 && cutSceneReferTexts [(int)GameContants.selectedBoss, GameContants.currentLevel, currentTextID].Length > 0);
		} else {			
			do {
				showNextCutSceneText (5);
				yield return new WaitForSeconds (6);
			} while(!isCutSceneSkiped && currentTextID < 9 && cutSceneTexts [(int)GameContants.selectedBoss, GameContants.currentLevel, currentTextID].Length > 0);
		}
		// When the lines run out, the scene closes through the same path as the skip button; after
		// a user skip that path has already run.
		if (!isCutSceneSkiped) {			
			SkipCutScene ();
		}
	}

	private void ShowCutSceneDialog(float hideDelay){
		cutSceneDialog.GetComponent<Animator>().enabled = true;
		cutSceneDialog.SetActive(true);
		if(currentTextID % 2 == 0){
			characterImg.sprite = characters [3];
			this.transform.GetChild ((int)GameContants.selectedBoss).GetChild (0).GetComponent<Animator> ().SetBool("isTalking", true);
		} else {
			characterImg.sprite = characters [(int)GameContants.selectedBoss];
			this.transform.GetChild ((int)GameContants.selectedBoss).GetChild (1).GetComponent<Animator> ().SetBool("isTalking", true);
		}
		// The clip is only assigned here; HideCutSceneDialog plays it halfway through the display
		// time.
		conversationAudioSource.clip = currentAudioClip [currentTextID];
		characterImg.gameObject.SetActive (true);
		StartCoroutine (HideCutSceneDialog (hideDelay));
	}

	/// <summary>
	/// Splits the delay in two. At the halfway point the line's clip plays, but only when
	/// currentLevel is 0. At the end the dialog and portrait are hidden and both talking animations
	/// stop. With the loop's delay of 5, audio starts at 2.5 seconds and the dialog closes at 5.
	/// </summary>
	IEnumerator HideCutSceneDialog(float delay){
		yield return new WaitForSeconds (delay / 2);
		if (GameContants.currentLevel == 0) {
			conversationAudioSource.Play ();
		}
		yield return new WaitForSeconds (delay / 2);
		characterImg.gameObject.SetActive (false);		
		cutSceneDialog.GetComponent<Animator>().enabled = false;
		cutSceneDialog.SetActive(false);
		// A zero size keeps the dialog collapsed until ShowCutSceneDialog re-enables its Animator
		// for the next line.
		cutSceneDialog.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, 0);
		yield return new WaitForSeconds (0.1f);
		cutSceneDialog.SetActive(false);
		this.transform.GetChild ((int)GameContants.selectedBoss).GetChild (0).GetComponent<Animator> ().SetBool ("isTalking", false);
		this.transform.GetChild ((int)GameContants.selectedBoss).GetChild (1).GetComponent<Animator> ().SetBool ("isTalking", false);
		// Only the first hide coroutine to finish after a skip runs this block. The referral path
		// activates the next boss on the HUD, the level path shows the objective dialog, and then
		// the boss scene object is deactivated.
		if (isCutSceneSkiped && !isCutSceneHided) {
			this.isCutSceneHided = true;
			if (isReferNextBoss) {
				mHUD.BossActivated (true);
			} else {
				mHUD.showLevelObjectiveDialogWithDelay (0.1f);
			}
			this.transform.GetChild ((int)GameContants.selectedBoss).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// A null or empty array does nothing; the flag goes straight to SetActive, so true shows the
	/// controls.
	/// </summary>
	void HideAndShowOtherControls(bool isHiding){
		if (otherControls != null && otherControls.Length > 0) {
			foreach (GameObject obj in otherControls) {
				obj.SetActive (isHiding);
			}
		}
	}

	/// <summary>
	/// Reads the line for the current boss, level and currentTextID, shows it, and only then
	/// advances the index, so ShowCutSceneDialog still sees the index of the line being shown.
	/// </summary>
	private void showNextCutSceneText(float hideDelay){
		if(isReferNextBoss){
			cutSceneTxt.text = cutSceneReferTexts[(int)GameContants.selectedBoss, GameContants.currentLevel, currentTextID];
		} else {
			cutSceneTxt.text = cutSceneTexts[(int)GameContants.selectedBoss, GameContants.currentLevel, currentTextID];
		}
		ShowCutSceneDialog (hideDelay);
		currentTextID++;
	}

	/// <summary>
	/// Closes the scene, whether called from the skip button or from StartCutScene when the lines
	/// end. Disabling the dialog Animator and starting a 0.1-second hide closes the dialog almost
	/// at once, and the HUD handoff follows.
	/// </summary>
	public void SkipCutScene(){
		this.isCutSceneSkiped = true;
		skipBtn.SetActive (false);
		SoundManager.Instance.PlaySound ((int)SoundManager.sounds.uiClicked);
		cutSceneDialog.GetComponent<Animator>().enabled = false;
		HideAndShowOtherControls (true);
		StartCoroutine (HideCutSceneDialog (0.1f));
		mainCamera.enabled = true;
		SoundManager.Instance.ToggleMusicVolum();
		// Disabling the audio source stops any clip still playing for the current line.
		conversationAudioSource.enabled = false;
	}
}
