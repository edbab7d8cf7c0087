using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Moves this object's local position from one point to another over a time, then calls back once.
/// </summary>
public class Tween : MonoBehaviour {

	public void StartTween(Vector3 from, Vector3 to, float seconds, Action callback) {
		StartCoroutine(Move(from, to, seconds, callback));
	}

	IEnumerator Move(Vector3 from, Vector3 to, float seconds, Action callback) {
		float t = 0;
		while (t < seconds) {
			transform.localPosition = from + (to - from) * (t / seconds);
			yield return null;
			t += Time.deltaTime;
		}
		transform.localPosition = to;
		callback();
	}
}
