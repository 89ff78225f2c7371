using UnityEngine;

/// <summary>
/// Level select panel; only what GameManager uses. instance is set while the panel lives, so
/// GameManager can tell the level select apart from the other screens.
/// </summary>
public class seleLevelPanel : MonoBehaviour
{
	public static seleLevelPanel instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// After the level unlock purchase (GameManager.BuylevelUnlock): every level up to Max_level
	/// is unlocked.
	/// </summary>
	public void Unlock()
	{
		for (int i = 1; i <= GameManager.Max_level; i++)
		{
			GameManager.UnlockLevel(i);
		}
	}
}
