/*
 * On Start, shows the promo image downloaded by Inters_YoyoImageCache as a centre-pivoted sprite
 * covering the whole texture, or hides yoyoObject if that download has not succeeded; the check is
 * made only once.
 */
using UnityEngine;

public class Inter_YoyoHeadImage : MonoBehaviour {
	public GameObject yoyoObject;
	// Use this for initialization
	void Start () {
		if (Inters_YoyoImageCache.bUrlLoad == true) {
			Texture2D mytexture = Inters_YoyoImageCache.wwwUrl.texture;
			Sprite mySprite = Sprite.Create(mytexture,new Rect(0,0,mytexture.width,mytexture.height),new Vector2(0.5f,0.5f));
			GetComponent<SpriteRenderer>().sprite = mySprite;

		}
		else {
			yoyoObject.SetActive(false);	
		}
	}
}
