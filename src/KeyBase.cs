/*
 * Makes a button cycle through idle, playing and paused, calling the KeyboardController and
 * swapping the image between the stop sprite and the original play sprite. The first press passes
 * this key to the controller, which resets whichever key played before.
 */
using UnityEngine.UI;
using UnityEngine;

public class KeyBase : MonoBehaviour {

	public Sprite stop;

	private Sprite play;

	public KeyboardController controller;

	public int worldNumber = 0;

	private bool isPlaying = false;
	private bool isPaused = false;

	// Use this for initialization
	void Start () {
		// The sprite set on the button in the editor is kept as the play image to restore later.
		play = gameObject.GetComponent<Button> ().image.sprite;
	}


	public void Clicked () {
		if (isPlaying) {
			controller.Pause ();
			gameObject.GetComponent<Button> ().image.sprite = play;
			isPaused = true;
			isPlaying = false;
		} else if( isPaused ) {
			controller.Play ();
			gameObject.GetComponent<Button> ().image.sprite = stop;
			isPaused = false;
			isPlaying = true;
		} else {
			controller.Play (this);
			gameObject.GetComponent<Button> ().image.sprite = stop;
			isPaused = false;
			isPlaying = true;
		}
	}

	public void ResetStatus(){
		isPaused = false;
		isPlaying = false;
		gameObject.GetComponent<Button> ().image.sprite = play;
	}
}
