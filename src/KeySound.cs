/*
 * Plays one key's sound and reports whether the key is usable. Unless debugMode or unlockedForFree
 * is set, the key's button is made non-interactable until PlayerPrefs holds 1 under the parent and
 * object names joined by an underscore.
 */
using UnityEngine.UI;
using UnityEngine;

public class KeySound : MonoBehaviour {

	public bool debugMode = false;
	public bool unlockedForFree = false;

	private AudioSource sound;
	private bool unblocked = true;

	// Use this for initialization
	void Start () {
		sound = gameObject.GetComponent<AudioSource>();
		if (!debugMode) {
			if (!unlockedForFree) {
				// Unlock level: 0 - locked; 1 - unlocked	
				int unlockKey = PlayerPrefs.GetInt (gameObject.transform.parent.name + "_" + gameObject.name, 0);
				// Any other stored value, including the default 0, keeps the key blocked.
				if (unlockKey != 1) {
					gameObject.GetComponent<Button> ().interactable = false;
					unblocked = false;
				}
			}
		}
	}

	public bool isUnblocked () {
		return unblocked;
	}

	public void PlayKey () {
		sound.Play ();
	}

	public AudioSource GetAudioSource () {
		return sound;
	}
}
