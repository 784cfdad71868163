/*
 * Picks one of four background clips at random on start and plays it on this object's audio
 * source.
 */
using UnityEngine;

public class BackgroundPlayer : MonoBehaviour {

	public AudioClip[] backgrounds;
	private AudioSource background;

	// Use this for initialization
	static int lastInt = 666;

	void Start () {
		background = GetComponent<AudioSource> ();
		System.Random rand = new System.Random();
		int newRand = rand.Next(4);
		// lastInt is static, so the previous pick carries over to later instances; reroll until
		// the index differs from it.
		while (newRand == lastInt) {
			newRand = rand.Next(4);
		}
		lastInt = newRand;
		this.background.audio.clip = backgrounds[newRand];
		background.Play ();
	}
}
