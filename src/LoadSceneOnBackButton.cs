using UnityEngine;

public class LoadSceneOnBackButton : MonoBehaviour {

    public string sceneToLoad;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
            // sceneToLoad must name a scene that is included in the build.
            Application.LoadLevel(sceneToLoad);
        }
	}
}
