/*
 * Pressing Escape closes an open tutorial first, or else hides open credits, or else quits the
 * app, so each press unwinds only one layer.
 */
using UnityEngine;

public class CloseApplicationOnBackButton : MonoBehaviour {

    public GameObject tutorial;
    public GameObject credits;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
            if (tutorial.activeInHierarchy) {
                tutorial.GetComponent<TutorialBehaviour>().CloseTutorial();
            } else if (credits.activeInHierarchy) {
                credits.SetActive(false);
            } else {
                Application.Quit();
            }
		}
	}
}
