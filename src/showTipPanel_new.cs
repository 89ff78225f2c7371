using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed tip panel of GameManager.showTip(id, showTime, cb): shows tip id from Data/TipInfo for
/// showTime seconds, then closes and calls cb. A new showTalk on the same panel shows the new tip
/// and starts the time again; the earlier callback is then dropped.
/// </summary>
public class showTipPanel_new : MonoBehaviour
{
	public delegate void OverCallback();

	Text tipText;

	void Awake()
	{
		tipText = transform.Find("root/Text").GetComponent<Text>();
	}

	public void showTalk(int id, float showTime, OverCallback cb)
	{
		var lines = readTextData.getLines("Data/TipInfo", id);
		tipText.text = lines.Count > 0 ? lines[0] : "";
		StopAllCoroutines();
		StartCoroutine(closeCoro(showTime, cb));
	}

	IEnumerator closeCoro(float showTime, OverCallback cb)
	{
		yield return new WaitForSeconds(showTime);
		Destroy(gameObject);
		if (cb != null)
		{
			cb();
		}
	}
}
