// Stand-in for LeanTween: an LTRect, and a move that tweens it linearly over the frames that follow.
using System;
using System.Collections;
using UnityEngine;

public class LTRect {
	public Rect rect;

	public LTRect(float x, float y, float width, float height) {
		rect = new Rect(x, y, width, height);
	}
}

public static class LeanTween {

	// The optional settings (easing and the like) are not used.
	public static void move(LTRect ltRect, Vector2 to, float time, Hashtable optional) {
		LTMove tween = new GameObject("LeanTween move").AddComponent<LTMove>();
		tween.ltRect = ltRect;
		tween.from = new Vector2(ltRect.rect.x, ltRect.rect.y);
		tween.to = to;
		tween.time = time;
	}
}

public class LTMove : MonoBehaviour {
	public LTRect ltRect;
	public Vector2 from, to;
	public float time;
	private float passed;

	void Update() {
		passed += Time.deltaTime;
		float part = Math.Min(passed / time, 1);
		ltRect.rect.x = from.x + (to.x - from.x) * part;
		ltRect.rect.y = from.y + (to.y - from.y) * part;
		if (part >= 1) {
			Destroy(gameObject);
		}
	}
}
