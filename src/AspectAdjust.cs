/*
 * Snaps this object's local position to one of six Inspector-set vectors, chosen by the screen's
 * width-to-height ratio. The ratio is classified into the static curAspectRatio, which every
 * instance shares, so only the first Awake computes it and later instances reuse the result. Each
 * Awake then applies the matching vector. In the editor a coroutine re-classifies the ratio and
 * re-applies the vector every second, so resizing the Game view is picked up.
 */
using UnityEngine;
using System.Collections;

public class AspectAdjust : MonoBehaviour {
	public static ScreenAspect curAspectRatio = ScreenAspect.None;
	public Vector3 pos5_4;
	public Vector3 pos4_3;
	public Vector3 pos3_2;
	public Vector3 pos16_10;
	public Vector3 pos5_3;
	public Vector3 pos16_9;

	/// <summary>
	/// Tests the known ratios in order and falls back to 16:9 for anything unmatched. For example,
	/// 1024x768 gives 1.3333 and matches 4:3, while 1920x1080 gives 1.7778, matches none of the
	/// tested ratios and lands in the last branch.
	/// </summary>
	static void CalculateAspect(){
		if (IsApproxEqual (((float)Screen.width / (float)Screen.height), 5.0f / 4.0f)) {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_5_4;
		}
		else if (IsApproxEqual (((float)Screen.width / (float)Screen.height), 4.0f / 3.0f)) {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_4_3;
		}
		else if (IsApproxEqual (((float)Screen.width / (float)Screen.height), 3.0f / 2.0f)) {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_3_2;
		}
		else if (IsApproxEqual (((float)Screen.width / (float)Screen.height), 16.0f / 10.0f)) {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_16_10;
		}
		else if (IsApproxEqual (((float)Screen.width / (float)Screen.height), 5.0f /3.0f)) {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_5_3;
		}
		else {
			AspectAdjust.curAspectRatio = ScreenAspect.ASPECT_16_9;
		}
	}
	static bool IsApproxEqual (float a, float b) {
		float diff = a - b;
		// Compares the squared difference, so values within about 0.0032 of each other match. The
		// closest pair tested, 1.6 and 1.6667, are well apart, so no ratio can match two branches.
		if ((diff * diff) <= 0.00001f) {
			return true;
		} else {
			return false;
		}
	}
	void Awake () {
		if (AspectAdjust.curAspectRatio == ScreenAspect.None) {
			CalculateAspect ();
		}
		ChangePosition ();
		if (Application.isEditor) {
			StartCoroutine (HandleAspectChange ());
		}

	}
	IEnumerator HandleAspectChange(){
		while (true) {
			yield return new WaitForSeconds (1);
			CalculateAspect ();
			ChangePosition ();
		}

	}
	void ChangePosition(){
		switch (AspectAdjust.curAspectRatio) {
		case ScreenAspect.ASPECT_5_4:
			transform.localPosition = pos5_4;
			break;
		case ScreenAspect.ASPECT_4_3:
			transform.localPosition = pos4_3;
			break;
		case ScreenAspect.ASPECT_3_2:
			transform.localPosition = pos3_2;
			break;
		case ScreenAspect.ASPECT_16_10:
			transform.localPosition = pos16_10;
			break;
		case ScreenAspect.ASPECT_5_3:
			transform.localPosition = pos5_3;
			break;
		case ScreenAspect.ASPECT_16_9:
			transform.localPosition = pos16_9;
			break;
		default:
			break;
		}
	}
}
