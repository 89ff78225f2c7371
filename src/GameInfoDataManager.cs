using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items kept through scene loads, in two stores kept apart:
/// the plain inventory is kept in PlayerPrefs ("Inventory" holds the names in the order they were
/// got, "Inventory_" + name the uses left); the "dont destroy" inventory is kept only in this
/// object, which is marked DontDestroyOnLoad (see HomeuiManager.GetItem).
/// </summary>
public class GameInfoDataManager : MonoBehaviour
{
	static private GameInfoDataManager instance;
	static public GameInfoDataManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GameInfoDataManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GameInfoDataManager>();
		}
		return instance;
	}

	List<string> dontDestoryItems = new List<string>();

	#region 存储中的道具
	List<string> GetInventoryNames()
	{
		List<string> names = new List<string>();
		foreach (string s in PlayerPrefs.GetString("Inventory", "").Split(','))
		{
			if (s != "")
				names.Add(s);
		}
		return names;
	}

	/// <summary>
	/// Adds times uses; a new item goes to the end of the list.
	/// </summary>
	public void saveInventory(string name, int times)
	{
		List<string> names = GetInventoryNames();
		if (!names.Contains(name))
		{
			names.Add(name);
			PlayerPrefs.SetString("Inventory", string.Join(",", names));
		}
		PlayerPrefs.SetInt("Inventory_" + name, PlayerPrefs.GetInt("Inventory_" + name, 0) + times);
	}

	/// <summary>
	/// Takes times uses; the item is dropped when none is left. False when it is not there.
	/// </summary>
	public bool useInventory(string name, int times)
	{
		List<string> names = GetInventoryNames();
		if (!names.Contains(name))
			return false;
		int left = PlayerPrefs.GetInt("Inventory_" + name, 0) - times;
		if (left > 0)
		{
			PlayerPrefs.SetInt("Inventory_" + name, left);
			return true;
		}
		names.Remove(name);
		PlayerPrefs.SetString("Inventory", string.Join(",", names));
		PlayerPrefs.DeleteKey("Inventory_" + name);
		return true;
	}
	#endregion

	#region 切换场景不销毁的道具
	/// <summary>
	/// Kept in this object only. An item already there is not listed twice; times is not needed,
	/// as using such an item removes it.
	/// </summary>
	public void saveDontDestoryInventory(string name, int times)
	{
		if (!dontDestoryItems.Contains(name))
			dontDestoryItems.Add(name);
	}

	/// <summary>
	/// Removes the item. False when it is not there.
	/// </summary>
	public bool useDontDestoryInventory(string name)
	{
		return dontDestoryItems.Remove(name);
	}

	/// <summary>
	/// Names in the order they were got, comma-separated; "" when there are none.
	/// </summary>
	public string GetAllDontDestoryInventory()
	{
		return string.Join(",", dontDestoryItems);
	}
	#endregion
}
