/*
 * Loads the named scene asynchronously when a back button calls Back.
 */
using UnityEngine;

public class OnBackButtonPress : MonoBehaviour {

	public void Back(string sceneName){
		Application.LoadLevelAsync (sceneName);
	}
}
