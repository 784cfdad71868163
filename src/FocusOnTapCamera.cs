using UnityEngine;

public class FocusOnTapCamera : MonoBehaviour {

	private bool isContinuousFocusAvailable = false;
	
	void Start () {
		// Continuous autofocus is requested once. If the device refuses, Update falls back to
		// setting normal focus on touch.
		if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
		{
			isContinuousFocusAvailable = true;
		}

	}
	
	void Update () {
		// This runs on every frame a finger is down, not only on the first touch.
		if (Input.touchCount > 0 && (!isContinuousFocusAvailable))
		{
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
			Debug.Log("Tap to focused");
		}
		
		if (Input.touchCount > 0)
		{
			Debug.Log("Continous Focus: " + isContinuousFocusAvailable);
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		
		// This code will reset the focus when the Application is paused
		// Focus gets lost on Pause when urgent/critical notifications are showed on screen
		
		if (!pause)
		{
			// The mode is requested again on resume. The flag is only ever set to true here.
			if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
			{
				isContinuousFocusAvailable = true;
			}
			Debug.Log("Application resumed, focus set.");
		}
		
	}
}
