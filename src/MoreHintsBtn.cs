/*
 * Makes the object pulse by driving x and y scale with the cosine and sine of level time, a
 * quarter cycle apart. With the defaults, each axis swings between 0.9375 and 1.0625 about every
 * 0.79 seconds.
 */
using UnityEngine;

public class MoreHintsBtn : MonoBehaviour {
	public float scaleDelta = 0.0625f;
	public float timerSmooth = 8f;
	private Vector3 scale = new Vector3(1f, 1f, 1f);

	// Update is called once per frame
	void Update () {
		scale.x = 1f + Mathf.Cos(Time.timeSinceLevelLoad * timerSmooth) * scaleDelta;
		scale.y = 1f + Mathf.Sin(Time.timeSinceLevelLoad * timerSmooth) * scaleDelta;
		transform.localScale = scale;
	}
}
