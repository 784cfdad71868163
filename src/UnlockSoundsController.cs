/*
 * Saves a sound as unlocked by storing 1 under its ID in PlayerPrefs, then fires the GUI animator
 * trigger when both the animator and the trigger are set.
 */
using UnityEngine;

public class UnlockSoundsController : MonoBehaviour {

    public Animator guiAnimator;
    public string animatorTrigger;

	public void UnlockNewSound (string soundID) {
        PlayerPrefs.SetInt(soundID, 1);
        PlayerPrefs.Save();
        if (guiAnimator != null && !string.IsNullOrEmpty(animatorTrigger)) {
            guiAnimator.SetTrigger(animatorTrigger);
        }
	}
}
