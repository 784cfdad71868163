/*
 * Captures the screen to a PNG in a folder under the persistent data path, hiding the chosen
 * objects during the capture. TakeScreenshot hides them and starts a coroutine that reads the
 * rendered frame, plays a shutter sound, writes the file, and then sets a queued path and a done
 * flag. Update picks these up in the main loop and calls onCompleteScreenshot. That method
 * restores the objects and asks an Android Java helper, on the UI thread, to offer the photo to
 * the user.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using Debug = UnityEngine.Debug;

public class Screenshot : MonoBehaviour 
{
    public string screenshotsFolder = string.Empty;
    public AudioClip photoShutterAudio;
    public GameObject[] gameObjectsToHide;

    private string screenshotsPath;

    private string screenshotInQueue;
    private bool screenshotDone;

    void Start() {
        // TakeScreenshot builds its directory and file paths from this value, so Start must run
        // first.
        screenshotsPath = Application.persistentDataPath + "/" + screenshotsFolder;
    }

    void Update() {
        // Both fields are cleared before the callback runs, so each finished capture is handled
        // once.
        if (screenshotInQueue != null && screenshotDone) {
            screenshotDone = false;
            String screenshotTemp = screenshotInQueue;
            screenshotInQueue = null;
            onCompleteScreenshot(screenshotTemp);
        }
    }

    public void TakeScreenshot()
    {
        if (!Directory.Exists(screenshotsPath)) {
            Directory.CreateDirectory(screenshotsPath);
            Debug.Log("Creating " + screenshotsPath);
        }
        // Names are precise only to the second, so two shots taken within the same second
        // overwrite one file.
        string filename = DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".png";
        foreach (GameObject go in gameObjectsToHide) {
            go.SetActive(false);
        }
        StartCoroutine(ScreenshotCoroutine(screenshotsPath + "/", filename, () => {
            AudioSource.PlayClipAtPoint(photoShutterAudio, transform.position);
        }, () => {
            screenshotInQueue = screenshotsPath + "/" + filename;
            screenshotDone = true;
        }));
    }

    IEnumerator ScreenshotCoroutine(string pathToSaveTo, string filename, Action GraphicFunction, Action onComplete) {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered frame, which no
        // longer shows the hidden objects.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        GraphicFunction();
        yield return 0;
        byte[] imageBytes = texture.EncodeToPNG();
        File.WriteAllBytes(pathToSaveTo + filename, imageBytes);
        Destroy(texture);
        onComplete();
    }

    void onCompleteScreenshot(String fullPath) {
        foreach (GameObject go in gameObjectsToHide) {
            go.SetActive(true);
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject objActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass screenshotClass = new AndroidJavaClass("com.dranebex.utilities.ScreenshotHelper");

        objActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                screenshotClass.CallStatic("startScreenshotHandling", objActivity, fullPath, "Foto effettuata", "La foto è stata effettuata. Vuoi aprirla o tornare all'app?", "Apri foto", "Torna a Mostrozzi");
            }));
    }
}
