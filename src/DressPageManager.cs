/*
 * Shows one page of a set and its first tab. Each page has a button that is hidden while its own
 * page is open, and each page has two tab pairs, Selected1/Tab1 and Selected2/Tab2.
 */
using UnityEngine;

public class DressPageManager : MonoBehaviour {

	Transform curPage;
	public GameObject[] pages;
	public GameObject[] btns;
	// Use this for initialization
	void Start () {
		ChangePage("0");
		ChangeTab("1");
	}
	
	void ChangePage(string idS)
	{
		// The id comes as a string, and int.Parse throws if the text is not a number.
		int id=int.Parse(idS);

		for(int i=0;i<pages.Length;i++)
		{
			pages[i].SetActive(false);
			// Indexes btns with the page index, so btns needs at least as many entries as pages.
			btns[i].SetActive(true);
		}
		pages[id].SetActive(true);
		btns[id].SetActive(false);

		curPage=pages[id].transform;
		ChangeTab("1");
	}

	void ChangeTab(string idS)
	{
		curPage.FindChild("Selected"+idS).gameObject.SetActive(true);
		curPage.FindChild("Tab"+idS).gameObject.SetActive(true);

		// Any id other than "1" hides pair 1. For example, "2" shows Selected2 and Tab2 and hides
		// Selected1 and Tab1.
		curPage.FindChild("Selected"+(idS=="1"?"2":"1")).gameObject.SetActive(false);
		curPage.FindChild("Tab"+(idS=="1"?"2":"1")).gameObject.SetActive(false);
	}
}
