/*
 * Shows the scope overlay while no trackable is active and hides it once any is, calling SetActive
 * only when that state flips.
 */
using System.Linq;
using UnityEngine;

public class ScopeBehaviour : MonoBehaviour {

	public GameObject scope;

	private bool isScopeActivated = true;

	// Update is called once per frame
	void Update () {
		int numActiveTrackables = TrackerManager.Instance.GetStateManager().GetActiveTrackableBehaviours().Count();
		if (numActiveTrackables == 0 && !isScopeActivated) {
			isScopeActivated = true;
			scope.SetActive(true);
		}
		else if (numActiveTrackables > 0 && isScopeActivated) {
			isScopeActivated = false;
			scope.SetActive(false);
		}
	}
}
