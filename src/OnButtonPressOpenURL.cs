/*
 * Opens the given URL when a button calls OpenURL.
 */
using UnityEngine;

public class OnButtonPressOpenURL : MonoBehaviour {

	public void OpenURL(string URL){
		Application.OpenURL (URL);
	}
}
