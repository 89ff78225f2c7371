using UnityEngine;

/// <summary>
/// The ad panel on screen; PayManager closes it once ads are bought away. instance is set while
/// the panel lives.
/// </summary>
public class NowShowADPanel : MonoBehaviour
{
	public static NowShowADPanel instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void close()
	{
		Destroy(gameObject);
	}
}
