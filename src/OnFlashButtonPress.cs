/*
 * Each call flips the stored flag and applies it as the camera's torch mode.
 */
using UnityEngine;

public class OnFlashButtonPress : MonoBehaviour {

	private bool torchMode = false;

	public void ChangeTorchMode()
	{
		torchMode = !torchMode;
		CameraDevice.Instance.SetFlashTorchMode(torchMode);
	}
}
