/*
 * Drives the scene's audio. KeyBase buttons start, pause and resume a background clip chosen by
 * their worldNumber, and KeySound buttons play key sounds, one at a time. The current KeyBase is
 * kept so it can be reset when another takes over.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour {

	public AudioClip[] backgroundClips;

	public string menuSceneName = "LoadingScene";

	public GameObject hintPanel;

	public void GoBack () {
		Application.LoadLevelAsync (menuSceneName);
	}

	KeyBase currentKeybase;

	public void Play ( KeyBase keybase ) {
		// The previous key no longer plays, so it shows play again.
		if (currentKeybase != null) {
			currentKeybase.ResetStatus();
		}
		currentKeybase = keybase;
		// worldNumber indexes backgroundClips directly, so it must lie within the array.
		audio.clip = backgroundClips[keybase.worldNumber];
		audio.Play ();
	}

	public void Play () {
		audio.Play ();
	}

	public void Pause () {
		audio.Pause();
	}

	public void Stop () {
		if (audio.clip != null) {
			audio.Stop ();
			currentKeybase.ResetStatus();
		}
	}

	AudioSource lastKey;

	public void PlayKey ( KeySound sound ) {
		if (sound.isUnblocked()) {
			// Stop the previous key's sound first so two key sounds never overlap.
			if (lastKey != null && lastKey.isPlaying) {
				lastKey.Stop();
			}
			
			lastKey = sound.GetAudioSource();
			sound.PlayKey();
		}
	}
}
