/*
 * Builds one page dot per five levels and highlights the selected one by toggling each dot's
 * second child.
 */
using UnityEngine;

public class PageDots : MonoBehaviour {
	public Transform dotPrefab;

	// Use this for initialization
	void Awake () {
		// Rounded up, so 23 levels give 5 dots, placed from x = -3 in steps of 0.375.
		var levels = Mathf.Ceil (LevelData.levels.Count / 5f);
		var x = -3f;
		for (int i=0; i<levels; i++) {
			var obj = (Transform)Instantiate(dotPrefab,Vector3.zero,Quaternion.identity);
			obj.parent = transform;
			obj.localPosition = new Vector3(x,0,0);
			x+= 0.375f;
		}
	}
	
	public void Refresh(int sel) {
		for (var i=0; i<transform.childCount; i++) {
			if (sel == i) {
				transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
			} else {
				transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
		}
	}
}
