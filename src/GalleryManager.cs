using UnityEngine;
using UnityEngine.UI;

public class GalleryManager : MonoBehaviour {

	public RawImage photo;

	// Use this for initialization
	void Start () {
		// Opens the album picker as soon as the scene starts, naming the file albumImage.jpg.
		EtceteraAndroid.promptForPictureFromAlbum("albumImage.jpg");
	}
	
	// Update is called once per frame
	void Update () {
		// Escape returns to LevelEnd.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("LevelEnd");
		}
	}
}
