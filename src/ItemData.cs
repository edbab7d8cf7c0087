using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One clothing item of the item data. items holds one dictionary per category, keyed by item id.
/// </summary>
public class ItemData {

	public static List<Dictionary<string, ItemData>> items = new List<Dictionary<string, ItemData>>();

	public string thumbPath;
	public string imgPath;
	public Vector3 position;
	public List<ItemData> subItems;
}
