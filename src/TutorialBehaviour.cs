/*
 * Shows the tutorial on start only if PlayerPrefs holds 0, or nothing, under tutorialUnlockString.
 * Closing it sends the navigator back to page 1 and hides it; the first time, it also stores 1 so
 * later starts skip it.
 */
using UnityEngine;

public class TutorialBehaviour : MonoBehaviour {

	public string tutorialUnlockString;

	private bool hasTutorialBeenDone = true;

	public TutorialNavigator navigator;

	public void Start(){
		if (PlayerPrefs.GetInt (tutorialUnlockString, 0) == 0) {
			this.gameObject.SetActive(true);
			hasTutorialBeenDone = false;
		} else {
			this.gameObject.SetActive(false);
			hasTutorialBeenDone = true;
		}
	}

	public void CloseTutorial() {
		navigator.ResetTutorial ();
		this.gameObject.SetActive (false);
		if (!hasTutorialBeenDone) {
			PlayerPrefs.SetInt(tutorialUnlockString, 1);
			PlayerPrefs.Save();
		}
	}
}
