/*
 * Runs the start-up sequence. It picks one of five languages from the system language, falling
 * back to English, and stores the enum index under the Language PlayerPrefs key on every launch.
 * It then calls StoreManager.Init, fills ItemData.items from the item XML and LevelData.levels
 * from the chosen language's level XML, and calls StarCount.RefreshCount. Three seconds later it
 * loads the Intro scene. ParseLevelData reads currentLanguage, so the language must be chosen
 * before it runs.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Preloader : MonoBehaviour {

	public enum AllLanguages{
		English,
		French,
		Italian,
		German,
		Spanish
	};
	public AllLanguages currentLanguage;
	public TextAsset itemData;
	public TextAsset levelDataEnglish;
	public TextAsset levelDataFrench;
	public TextAsset levelDataItalian;
	public TextAsset levelDataGerman;
	public TextAsset levelDataSpanish;
	public SendEmailData emailData;
	private void Start() {

		if (Application.systemLanguage == SystemLanguage.English) {
			currentLanguage = AllLanguages.English;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.English);
			PlayerPrefs.Save ();
		} else if (Application.systemLanguage == SystemLanguage.French) {
			currentLanguage = AllLanguages.French;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.French);
			PlayerPrefs.Save ();
		}else if (Application.systemLanguage == SystemLanguage.Italian) {
			currentLanguage = AllLanguages.Italian;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.Italian);
			PlayerPrefs.Save ();
		}
		else if (Application.systemLanguage == SystemLanguage.German) {
			currentLanguage = AllLanguages.German;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.German);
			PlayerPrefs.Save ();
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish) {
			currentLanguage = AllLanguages.Spanish;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.Spanish);
			PlayerPrefs.Save ();
		}
		else {
			currentLanguage = AllLanguages.English;
			PlayerPrefs.SetInt ("Language", (int)AllLanguages.English);
			PlayerPrefs.Save ();
		}
		StoreManager.Init (); 
		ParseItemData ();

		ParseLevelData ();
		StarCount.RefreshCount ();
		StartCoroutine (LoadIntro ());
	}
	IEnumerator LoadIntro() {
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("Intro");
		
	}

	void OnEnable (){
		print ("On Enabled");
	}
	void OnDisable(){
	}

	/// <summary>
	/// The document's first node is taken as the root. Each of its children becomes one dictionary
	/// in ItemData.items, keyed by the items' name attributes, and Dictionary.Add throws if a name
	/// repeats within a list.
	/// </summary>
	void ParseItemData(){
		// These tick prints bracket the XML load and the whole parse for timing.
		print (System.DateTime.Now.Ticks);
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (itemData.text);
		print (System.DateTime.Now.Ticks);
		ItemData.items = new List<Dictionary<string, ItemData>> ();

		for (int i = 0; i < xmlDoc.ChildNodes [0].ChildNodes.Count; i++) {
			XmlNode list = xmlDoc.ChildNodes [0].ChildNodes [i];
			Dictionary<string, ItemData> newList = new Dictionary<string, ItemData> ();
			ItemData.items.Add (newList);

			foreach (XmlNode item in list.ChildNodes) {
				ItemData newItem = new ItemData ();
				// Children are read by position: 0 holds imgPath, 1 thumbPath, 2 the x, y, z
				// position, and every child from 3 on is a sub-item with path, x, y and z. For
				// example, an item with five children yields two sub-items.
				newItem.thumbPath = item.ChildNodes [1].Attributes ["value"].Value;

				// Items in the list at index 1 are not given an image path or position, though
				// their children from 3 on still become sub-items.
				if (i != 1) {
					newItem.imgPath = item.ChildNodes [0].Attributes ["value"].Value;
					if (item.ChildNodes.Count >= 3) {
						newItem.position.x = float.Parse (item.ChildNodes [2].Attributes ["x"].Value);
						newItem.position.y = float.Parse (item.ChildNodes [2].Attributes ["y"].Value);
						newItem.position.z = float.Parse (item.ChildNodes [2].Attributes ["z"].Value);
					}
				}
				if(item.ChildNodes.Count>3){
					newItem.subItems = new List<ItemData>();
					for (int j = 3; j < item.ChildNodes.Count; j++) {
						ItemData newSubItem = new ItemData ();
						newSubItem.imgPath = item.ChildNodes [j].Attributes ["path"].Value;
						newSubItem.position.x = float.Parse(item.ChildNodes [j].Attributes ["x"].Value);
						newSubItem.position.y = float.Parse(item.ChildNodes [j].Attributes ["y"].Value);
						newSubItem.position.z = float.Parse(item.ChildNodes [j].Attributes ["z"].Value);
						newItem.subItems.Add(newSubItem);
					}
				}

				newList.Add (item.Attributes ["name"].Value, newItem);
			}
		}
		print (System.DateTime.Now.Ticks);
	}

	void ParseLevelData(){
		XmlDocument xmlDoc = new XmlDocument ();

		if (currentLanguage == AllLanguages.English) {
			xmlDoc.LoadXml (levelDataEnglish.text);
		} else if (currentLanguage == AllLanguages.French) {
			xmlDoc.LoadXml (levelDataFrench.text);
		}else if (currentLanguage == AllLanguages.Italian) {
			xmlDoc.LoadXml (levelDataItalian.text);
		}else if (currentLanguage == AllLanguages.German) {
			xmlDoc.LoadXml (levelDataGerman.text);
		}else if (currentLanguage == AllLanguages.Spanish) {
			xmlDoc.LoadXml (levelDataSpanish.text);
		}
			
			LevelData.levels = new List<LevelData> ();
			// GetElementsByTagName finds level elements at any depth, in document order, so
			// levelIndex is each level's 0-based position in that order.
			XmlNodeList levelsnode = xmlDoc.GetElementsByTagName ("level");
			foreach (XmlNode item in levelsnode) {
				LevelData newLevel = new LevelData ();
				// Name, hint and description come from the first three children by position, not
				// by tag.
				newLevel.levelName = item.ChildNodes [0].InnerText;
				newLevel.hint = item.ChildNodes [1].InnerText;
				newLevel.description = item.ChildNodes [2].InnerText;
				newLevel.levelIndex = LevelData.levels.Count;
				// int.Parse throws on a missing or non-numeric attribute, which ends Start before
				// the Intro scene is scheduled.
				newLevel.star1Score = int.Parse (item.Attributes ["star1"].Value);
				newLevel.star2Score = int.Parse (item.Attributes ["star2"].Value);
				newLevel.guideChar = int.Parse (item.Attributes ["guidechar"].Value);
				newLevel.hintChar = int.Parse(item.Attributes ["hintChar"].Value);
				// Split on commas without trimming, so "3,7,12" gives 3, 7 and 12, while "3, 7"
				// keeps the space in " 7".
				newLevel.itemIds = item.Attributes ["items"].Value.Split (',');
				LevelData.levels.Add (newLevel);
			}
	}
}
