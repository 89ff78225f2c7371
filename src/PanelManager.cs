using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板管理：场景面板（scene、柜子特写、Event 面板）都放在 Canvas_scene/PanelRoot 下。
/// One panel is current (the last one shown). The panel queue lists, oldest first, the panels
/// opened with aotodestory; lastPanel goes back to the newest queued panel other than the current
/// one. Kept across scene loads like timerManager; the panels themselves go with the scene, and
/// every call first drops the destroyed ones from the manager's lists.
/// </summary>
public class PanelManager : MonoBehaviour
{
	static PanelManager instance;

	//已加载的面板 <名字(不带Clone), 面板>
	Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
	//面板队列，lastPanel 按它返回
	List<GameObject> panelQueue = new List<GameObject>();
	//当前面板
	GameObject curPanel;

	static public PanelManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("PanelManager");
			instance = go.AddComponent(typeof(PanelManager)) as PanelManager;
			DontDestroyOnLoad(go);
		}
		return instance;
	}

	/// <summary>
	/// 打开面板：Resources 里的 folder + name，放在 Canvas_scene/PanelRoot 下。
	/// A panel already loaded under that name is shown again instead of made anew. heidLastPanel:
	/// the current panel is hidden (never the panel being opened). aotodestory: the panel goes on
	/// top of the panel queue (moved there if already queued). The panel becomes current, drawn
	/// last, and its name is saved with GameManager.SetCurSceneTX. A missing prefab gives null and
	/// changes nothing.
	/// </summary>
	public GameObject Load(string folder, string name, bool heidLastPanel = true, bool aotodestory = true)
	{
		clearDead();
		GameObject panel;
		panels.TryGetValue(name, out panel);
		GameObject prefab = null;
		if (panel == null)
		{
			prefab = Resources.Load(folder + name, typeof(GameObject)) as GameObject;
			if (prefab == null)
			{
				print("没有找到面板--" + folder + name);
				return null;
			}
		}
		// The old panel is hidden before the new one wakes, so its OnDisable runs first.
		if (heidLastPanel && curPanel != null && curPanel != panel)
		{
			curPanel.SetActive(false);
		}
		if (panel == null)
		{
			GameObject root = GameObject.Find("Canvas_scene/PanelRoot");
			if (root == null)
			{
				print("没有找到 Canvas_scene/PanelRoot");
			}
			panel = Instantiate(prefab, root != null ? root.transform : null, false);
			panels[name] = panel;
		}
		panel.SetActive(true);
		panel.transform.SetAsLastSibling();
		if (aotodestory)
		{
			panelQueue.Remove(panel);
			panelQueue.Add(panel);
		}
		curPanel = panel;
		GameManager.GetInstance().SetCurSceneTX(name);
		return panel;
	}

	/// <summary>
	/// Makes the prefab at path under parent and returns it; each call makes a new one. These
	/// panels (messages, store, help...) are not tracked. A missing prefab gives null.
	/// </summary>
	public GameObject LoadOther(string path, Transform parent)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			print("没有找到面板--" + path);
			return null;
		}
		return Instantiate(prefab, parent, false);
	}

	/// <summary>
	/// A panel loaded with Load, by the name it was loaded with (hidden ones too); null if none.
	/// </summary>
	public Transform GetPanel(string name)
	{
		clearDead();
		GameObject panel;
		if (panels.TryGetValue(name, out panel))
		{
			return panel.transform;
		}
		return null;
	}

	/// <summary>
	/// 返回上一个面板：the current panel is hidden (destroyed when dele, so the next Load makes it
	/// anew) and leaves the queue; the newest queued panel other than it is shown and becomes
	/// current, and its name is saved. showInit: that panel is shown afresh even when it was still
	/// visible, so its OnEnable runs again (a scene re-reads its saved progress). With no panel to go
	/// back to nothing changes.
	/// </summary>
	public void lastPanel(bool showInit, bool dele)
	{
		clearDead();
		GameObject back = null;
		for (int i = panelQueue.Count - 1; i >= 0; i--)
		{
			if (panelQueue[i] != curPanel)
			{
				back = panelQueue[i];
				break;
			}
		}
		if (back == null)
		{
			print("没有可以返回的面板");
			return;
		}
		if (curPanel != null)
		{
			closePanel(curPanel, dele);
		}
		if (showInit && back.activeSelf)
		{
			back.SetActive(false);
		}
		back.SetActive(true);
		curPanel = back;
		GameManager.GetInstance().SetCurSceneTX(panelName(back));
	}

	/// <summary>
	/// Hides the current panel (destroys it when dele) and takes it off the queue without showing
	/// another; no panel is current after it, and "" is saved as the shown panel. A later lastPanel
	/// shows the newest queued panel.
	/// </summary>
	public void heidPanel(bool dele)
	{
		clearDead();
		if (curPanel == null)
		{
			return;
		}
		closePanel(curPanel, dele);
		curPanel = null;
		GameManager.GetInstance().SetCurSceneTX("");
	}

	/// <summary>
	/// Closes the waiting panel that GameManager.showWaiting put up, if any.
	/// </summary>
	public void closeWaiting()
	{
		GameManager.GetInstance().closeWaiting_();
	}

	void closePanel(GameObject panel, bool dele)
	{
		panelQueue.Remove(panel);
		panel.SetActive(false);
		if (dele)
		{
			panels.Remove(panelName(panel));
			Destroy(panel);
		}
	}

	string panelName(GameObject panel)
	{
		foreach (KeyValuePair<string, GameObject> kv in panels)
		{
			if (kv.Value == panel)
			{
				return kv.Key;
			}
		}
		return panel.name.Replace("(Clone)", "");
	}

	//去掉已销毁的面板（切换场景时面板随场景销毁）
	void clearDead()
	{
		panelQueue.RemoveAll(p => p == null);
		List<string> dead = new List<string>();
		foreach (KeyValuePair<string, GameObject> kv in panels)
		{
			if (kv.Value == null)
			{
				dead.Add(kv.Key);
			}
		}
		for (int i = 0; i < dead.Count; i++)
		{
			panels.Remove(dead[i]);
		}
		if (curPanel == null)
		{
			curPanel = null;
		}
	}
}
