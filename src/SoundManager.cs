using UnityEngine;

/// <summary>
/// Plays the music and the UI sounds on two sources of scene 0; Instance is set on Awake.
/// </summary>
public class SoundManager : MonoBehaviour {

	public enum sounds {
		uiClicked
	}

	public static SoundManager Instance;
	public AudioSource musicSource, soundSource;
	public AudioClip[] musicClips, soundClips;

	void Awake () {
		Instance = this;
	}

	public void PlayMusic (int id) {
		musicSource.clip = musicClips [id];
		musicSource.Play ();
	}

	public void PlaySound (int id) {
		soundSource.clip = soundClips [id];
		soundSource.Play ();
	}

	/// <summary>
	/// The toggles return 1 when their source is on afterwards and 0 when it is off, the index into
	/// the menu's on and off sprites.
	/// </summary>
	public int ToggleMusicVolum () {
		return ToggleVolum (musicSource);
	}

	public int ToggleSoundVolum () {
		return ToggleVolum (soundSource);
	}

	private int ToggleVolum (AudioSource source) {
		source.volume = source.volume > 0 ? 0 : 1;
		return (int)source.volume;
	}
}
