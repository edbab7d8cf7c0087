// Replacement for the TouchKit gesture library (does the real work): a left-mouse drag of at least
// 50 pixels becomes a swipe for the registered recognizers. It keeps its own "TouchKit" object so
// the engine calls its Update every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour {
	// Shortest drag, in pixels, that counts as a swipe.
	public const float minimumSwipeDistance = 50f;

	static TouchKit instance;
	static readonly List<TKSwipeRecognizer> recognizers = new List<TKSwipeRecognizer>();

	bool dragging;
	float startX;
	float startY;

	public static void addGestureRecognizer(TKSwipeRecognizer recognizer) {
		if(instance == null) {
			GameObject go = new GameObject("TouchKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<TouchKit>();
		}
		recognizers.Add(recognizer);
	}

	public static void removeAllGestureRecognizers() {
		recognizers.Clear();
	}

	private void OnDestroy() {
		if(instance == this) {
			instance = null;
		}
	}

	private void Update() {
		if(Input.GetMouseButtonDown(0)) {
			dragging = true;
			startX = Input.mousePosition.x;
			startY = Input.mousePosition.y;
		}
		if(dragging && Input.GetMouseButtonUp(0)) {
			dragging = false;
			float dx = Input.mousePosition.x - startX;
			float dy = Input.mousePosition.y - startY;
			if(Math.Abs(dx) >= minimumSwipeDistance && Math.Abs(dx) > Math.Abs(dy)) {
				recognize(dx < 0 ? TKSwipeDirection.Left : TKSwipeDirection.Right);
			}
		}
	}

	static void recognize(TKSwipeDirection direction) {
		// A handler may clear the recognizers (the level screens do before loading a scene).
		foreach(TKSwipeRecognizer recognizer in new List<TKSwipeRecognizer>(recognizers)) {
			if(recognizers.Contains(recognizer)) {
				recognizer.recognize(direction);
			}
		}
	}
}
