/*
 * Runs one interactive panel that, once its step is completed through onOpen, open_ or a paid
 * skip, applies a configured batch of side effects in OtherCheck. Those effects show and hide
 * objects, write progress flags through SQLManager, message a caller object, grant and consume
 * items, and schedule an auto-close. GetCanOp gates the step: when isCheck is set, it needs either
 * GameManager.GetAllTips(1) or all four configured checks to pass, read either from saved values
 * (GetSaveData) or from live scene-panel flags (GetSceneData). Awake fills the level and scene
 * indices, finds the caller object and wires the return, pass and background clicks, and Update
 * and OtherCheck look the caller up again while it is missing. A panel with xiaoGameIdKey runs a
 * timer from OnEnable that keeps offering the paid skip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class baseGuizi : MonoBehaviour
{
	/// <summary>
	/// A nonzero value is passed to helpPanel.changeCurPage in OtherCheck; 0 leaves the page
	/// unchanged.
	/// </summary>
	[Header("被激活后将攻略页码定位到多少页上")]
	public int OverChangeHelpPage;
	/// <summary>
	/// When true, setLevelInGame does not fill sceneInGame from GameManager.cur_scene, so the
	/// configured value is kept.
	/// </summary>
	public bool isItemPanelShow;

	/// <summary>
	/// Written through ChangeGuiZiState when another baseGuizi opens this object in OtherCheck, and
	/// by this panel's own guiziPath and Over_close_guiziPath handling.
	/// </summary>
	[Tooltip("保存柜子打开与否的关键词")]
	public string GuiziName;

	/// <summary>
	/// Looked up by GetOBJ through PanelManager.GetPanel, or through GameObject.Find when
	/// customPath is set; empty turns off all caller interaction.
	/// </summary>
	public string CallObjName;
	public string CallOverMethod;

	/// <summary>
	/// Read as "level,scene,index": the value 1 is saved for those three, and if the object
	/// "scene"+scene exists and the level is current it is sent "Over"+index. Example "2,3,5" saves
	/// (2,3,5,1) and, on level 2, sends "Over5" to "scene3".
	/// </summary>
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string CallOverMethodString;

	/// <summary>
	/// A nonzero index is sent to CallObj as the argument of "ChangeValueToFlase"; 0 sends nothing.
	/// </summary>
	public int CallOverChange_flase_value_index;
	public bool customPath;
	/// <summary>
	/// Cached caller; while it is null and CallObjName is set, Update retries the lookup every
	/// frame.
	/// </summary>
	protected GameObject CallObj;

	[Tooltip("该操作完成后是否隐藏这个Gameobject")]
	public bool 完成后是否隐藏自己;

	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ;

	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ2;

	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要打开的OBJ3;

	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要关闭的OBJ;

	[Tooltip("该操作完成后需要显示的GameObject")]
	public GameObject 完成后要关闭的OBJ2;
	/// <summary>
	/// In OnDisable each non-null entry is hidden, and if it carries a baseGuizi with a
	/// saveOpenInfoKey, that key's state is set false under this panel's level and scene.
	/// </summary>
	public GameObject[] 关闭后页会关闭的物体列表;
	/// <summary>
	/// playAudio and openVoice are read by the panel that opens this one: it plays
	/// "music/"+openVoice, or "music/guizi" when openVoice is empty.
	/// </summary>
	public bool playAudio;
	public string openVoice;
	public bool isCheck;
	public bool readSaveData;

	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString1;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString2;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString3;
	[Tooltip("游戏id=当前游戏ID，当前场景，需要检查的值索引")]
	public string checkString4;
	/// <summary>
	/// checkTransN names a panel for PanelManager.GetPanel and checkboolN names the flag getbool
	/// reads on it; an empty checkTransN counts as passed.
	/// </summary>
	public string checkTrans1;

	public string checkTrans2;

	public string checkTrans3;

	public string checkTrans4;

	public string checkbool1;

	public string checkbool2;

	public string checkbool3;

	public string checkbool4;

	/// <summary>
	/// Granted through getItem in OtherCheck with GetItemDontDestory, passing 1 as the last
	/// argument.
	/// </summary>
	public string overGetItemName;

	/// <summary>
	/// Comma-separated list; OtherCheck passes each name to useItem(name, true).
	/// </summary>
	public string overDesotryItemName;
	public bool GetItemDontDestory;
	/// <summary>
	/// Path under CallObj that OtherCheck activates; Over_close_guiziPath is deactivated the same
	/// way.
	/// </summary>
	public string guiziPath;

	public string Over_close_guiziPath;

	/// <summary>
	/// State key set false whenever this panel is closed by the return button, a background click,
	/// self-hide or a parent's OnDisable, and set true by a panel that opens it.
	/// </summary>
	[Tooltip("保存操作步骤的打开与否的关键字")]
	public string saveOpenInfoKey;
	public bool DefaultValue;
	/// <summary>
	/// These two are passed to CallObj's scenePanel_common and saved under this panel's scene and
	/// level; without that component only a message is printed.
	/// </summary>
	public string Overed_Dont_Open_guizi;
	public string Overed_Open_guizi;

	/// <summary>
	/// Parsed as entries name~scene~level joined by '|', split on the ASCII '~'. Example "a~2~1"
	/// records "a" for scene 2, level 1, and if level 1 is current, toggles child "btn_a" of object
	/// "scene2".
	/// </summary>
	[Tooltip("要关闭其他level没有初试过的对象，格式：柜子index～所在sceneIndex～所在levelIndex|")]
	public string Overed_Dont_Open_guizi_string;

	[Tooltip("要关闭其他level没有初试过的对象，格式：柜子index～所在sceneIndex～所在levelIndex|")]
	public string Overed_Open_guizi_string;
	public string 需要隐藏的遮挡物;

	/// <summary>
	/// Schedules aotoClose after over_Aoto_time seconds; a time of 0 is replaced with 0.3.
	/// </summary>
	public bool over_Aoto_close;

	public float over_Aoto_time;

	/// <summary>
	/// Adds click handlers on this object and its "bg" child; only a click on this object closes
	/// it. Along with closeBtnClose, it also tells an opening panel to play the pop-in animation.
	/// </summary>
	public bool isCanClose;

	public bool closeBtnClose;

	/// <summary>
	/// A value of 0 in sceneInGame or LevelInGame means unset, and setLevelInGame fills it in
	/// Awake.
	/// </summary>
	public int sceneInGame;

	public int LevelInGame = 0;

	/// <summary>
	/// Three comma-separated integers passed in order to SaveOverGuiZi with the value 1.
	/// </summary>
	[Tooltip("改变 其他场景下的值：level+scene+index")]
	public string overChangeValue_inOtherScene;

	/// <summary>
	/// Children named "return" and "pass"; either may be absent.
	/// </summary>
	Transform closeBtn;
	Transform passButton;
    /// <summary>
    /// Entries "key", "key,scene" or "key,scene,level" joined by '|'; missing parts default to this
    /// panel's scene and level. Example "k,4" sets ChangeOPState("k", LevelInGame, 4, true).
    /// </summary>
    [Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]
    public string OverOpenOtherGUiziChild;
    [Tooltip("改变 其他特写下的子物体：存储key,scene,level|存储key,scene,level|..scene和level相同不用填")]
    public string OverCloseOtherGUiziChild;

    /// <summary>
    /// Suffix of the PlayerPrefs key "xiaoGamePass"+key; a stored value of 1 lets the pass button
    /// complete the step at once.
    /// </summary>
    public string xiaoGameIdKey;
	/// <summary>
	/// Seconds timed so far; OnEnable does not reset it, so time carries over across re-enables.
	/// </summary>
	float xiaoyouxiTime;
	bool xiaoyouxiJiShi = false;
	/// <summary>
	/// Set once OtherCheck runs, so re-enabling a finished panel never restarts the timer.
	/// </summary>
	bool xiaoyouxiOver = false;
	public delegate void EventHandler();
	/// <summary>
	/// Raised near the end of OtherCheck, after auto-close is scheduled and before the panel hides
	/// itself.
	/// </summary>
	public event EventHandler OverEvent;
	// Use this for initialization
	void Awake()
	{
		// Level and scene are filled first because every save key written later uses them.
		setLevelInGame();
		GetOBJ();
		closeBtn = transform.Find("return");
		passButton = transform.Find("pass");
		if (closeBtn)
		{
			NewEventInterface.AddOnEvent(closeBtn, returnBtnClose, "onClick");
		}
		if (passButton)
		{
			NewEventInterface.AddOnEvent(passButton, passButton_click, "onClick");
		}

		if (isCanClose)
		{
			// The "bg" child gets the same handler, but Click_base ignores any transform other
			// than this one.
			NewEventInterface.AddOnEvent(transform, Click_base, "onClick");

			Transform bg = transform.Find("bg");
			if (bg)
			{
				NewEventInterface.AddOnEvent(bg, Click_base, "onClick");
			}

		}
	}

	public void OnEnable()
	{
		initXiaoYouxiByOnEnable();
	}

	/// <summary>
	/// The skip button starts hidden every time the panel is enabled, and showPassBtn decides
	/// whether it appears again. A mini-game panel (one with a xiaoGameIdKey) starts its skip
	/// offer timer until its step is done.
	/// </summary>
	public void initXiaoYouxiByOnEnable()
	{
		// Timing only runs when a key is set and the step is unfinished; xiaoyouxiTime keeps its
		// old value.
		xiaoyouxiJiShi = xiaoGameIdKey != "" && !xiaoyouxiOver;
		if (passButton)
		{
			passButton.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		// The child's key is cleared under this panel's LevelInGame and sceneInGame, not the
		// child's own.
		if (关闭后页会关闭的物体列表.Length != 0)
		{
			for (int i = 0; i < 关闭后页会关闭的物体列表.Length; i++)
			{
				if (关闭后页会关闭的物体列表[i] != null)
				{
					string tmpSaveIfno = "";
					if (关闭后页会关闭的物体列表[i].GetComponent<baseGuizi>() != null)
					{
						tmpSaveIfno = 关闭后页会关闭的物体列表[i].GetComponent<baseGuizi>().saveOpenInfoKey;
					}
                    if (tmpSaveIfno != "")
                    {
						SQLManager.GetInstance().ChangeOPState(tmpSaveIfno, this.LevelInGame, this.sceneInGame, false);
					}
					关闭后页会关闭的物体列表[i].gameObject.SetActive(false);
				}
			}
		}
	}

	//显示跳关按钮
	public void showPassBtn()
	{
		if (passButton == null)
		{
			return;
		}
		// Visibility follows GetCanOp at call time, so a panel whose checks fail keeps the button
		// hidden.
		if (GetCanOp())
		{
			passButton.gameObject.SetActive(true);
		}
		else
		{
			passButton.gameObject.SetActive(false);
		}
	}

	void passButton_click(Transform tr)
	{
		// A stored pass flag of 1 skips the purchase and completes the step directly.
		if (PlayerPrefs.GetInt("xiaoGamePass" + this.xiaoGameIdKey) == 1)
		{
			onOpen();
		}
		else
		{
			if (xiaoGameIdKey != "")
			{
				if (GetCanOp())
				{

					// The key and this transform are stored in GameManager statics before the
					// purchase starts, together with showWaiting(30) and the "kbyl_gamepass"
					// product id.
					GameManager.xiaoGame = xiaoGameIdKey;
					GameManager.xiaoGameTR = transform;
					GameManager.GetInstance().showWaiting(30);
					GameManager.payManager.Buyproduct("kbyl_gamepass");

				}
				else
				{
					// When the checks fail, showTip(22) is shown instead of a purchase.
					GameManager.GetInstance().showTip(22);
				}
			}
		}
	}

	void returnBtnClose(Transform tr)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		gameObject.SetActive(false);
		SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
	}
	//初试化level，sceneIngame
	public void setLevelInGame()
	{
		// Example: LevelInGame 0 with GameManager.cur_level 3 becomes 3; a configured nonzero
		// value is kept.
		if (LevelInGame == 0)
		{
			LevelInGame = GameManager.cur_level;
		}
		if (!isItemPanelShow&&sceneInGame==0)
		{
			sceneInGame = GameManager.cur_scene;
		}
	}

	void Click_base(Transform tr)
	{
		if (tr == transform)
		{
			// Shrinks to 0 over 0.3 s with InBack; the hide and state clear run in OnKill, so they
			// follow the tween's end.
			transform.DOScale(0, 0.3f).SetEase(Ease.InBack).OnKill(()=> {
				gameObject.SetActive(false);
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
			});
			// Requires an Image on this object; the fade finishes slightly before the shrink.
			transform.GetComponent<Image>().DOFade(0, 0.25f);
		}
	}

	public void GetOBJ()
	{
		if (CallObjName != "")
		{
			if (!customPath)
			{
				Transform tmpCallObj = PanelManager.GetInstance().GetPanel(CallObjName);
				if (tmpCallObj != null)
				{
					CallObj = tmpCallObj.gameObject;
				}
			}
			else
			{
				CallObj = GameObject.Find(CallObjName);
			}
			// Failure only prints; Update and OtherCheck retry while CallObj stays null.
			if (CallObj == null)
			{
				print("没有找到需要调用的物体");
			}
		}
		if (isCheck)
		{
			if (CallObjName == "")
			{
				print("请添加需要校验的物体--" + transform.name);
			}
		}
	}

	void Update()
	{
		if (CallObjName != "")
		{
			if (CallObj == null)
			{
				GetOBJ();
			}
		}
		if (xiaoyouxiJiShi)
		{
			xiaoyouxiTime += Time.deltaTime;
			// Every 240 accumulated seconds the counter resets to 0 and the skip prompt is shown
			// again, and its callback runs passButton_click.
			if (xiaoyouxiTime > 240)//解锁时间4分钟
			{
				xiaoyouxiTime = 0;
				GameManager.GetInstance().showMessageHaveCB("提示", "被困住了？花一元跳过吧", "一元跳过", ()=> {
					passButton_click(transform);
				});
			}
		}
	}

	public bool GetCanOp()
	{
		// Without isCheck the step is always allowed; otherwise GetAllTips(1) allows it before any
		// stored or scene checks are read.
		if (!isCheck)
		{
			return true;
		}
		else
		{
			if (GameManager.GetInstance().GetAllTips(1))
			{
				return true;
			}
			else
			{
				if (readSaveData)
				{
					return GetSaveData();
				}
				else
				{
					return GetSceneData();
				}
			}
		}
	}

	bool GetSaveData()
	{
		bool passA;
		bool passB;
		bool passC;
		bool passD;
		object valueA;
		// Two parts are read as scene,index under the current level; any other count is read as
		// level,scene,index, so fewer parts throw on indexing, and text that is not a number
		// throws in int.Parse.
		if (checkString1 != "")
		{
			string[] tmpA = checkString1.Split(',');
			int levelNameA;
			int sceNameA;
			int objNameA;

			if (tmpA.Length == 2)
			{
				levelNameA = GameManager.cur_level;
				sceNameA = int.Parse(tmpA[0]);
				objNameA = int.Parse(tmpA[1]);
			}
			else
			{
				levelNameA = int.Parse(tmpA[0]);
				sceNameA = int.Parse(tmpA[1]);
				objNameA = int.Parse(tmpA[2]);
			}
			valueA = SQLManager.GetInstance().GetOverGuiZi(levelNameA, sceNameA, objNameA);
		}
		else
		{
			// Empty check strings default to 1, which passes the threshold below.
			valueA = 1;
			print("没有校验参数！！");
		}

		object valueB;
		if (checkString2 != "")
		{
			string[] tmpB = checkString2.Split(',');
			int levelNameB;
			int sceNameB;
			int objNameB;

			if (tmpB.Length == 2)
			{
				levelNameB = GameManager.cur_level;
				sceNameB = int.Parse(tmpB[0]);
				objNameB = int.Parse(tmpB[1]);
			}
			else
			{
				levelNameB = int.Parse(tmpB[0]);
				sceNameB = int.Parse(tmpB[1]);
				objNameB = int.Parse(tmpB[2]);
			}
			valueB = SQLManager.GetInstance().GetOverGuiZi(levelNameB, sceNameB, objNameB);
		}
		else
		{
			valueB = 1;
		}

		object valueC;
		if (checkString3 != "")
		{
			string[] tmpC = checkString3.Split(',');
			int levelNameC;
			int sceNameC;
			int objNameC;

			if (tmpC.Length == 2)
			{
				levelNameC = GameManager.cur_level;
				sceNameC = int.Parse(tmpC[0]);
				objNameC = int.Parse(tmpC[1]);
			}
			else
			{
				levelNameC = int.Parse(tmpC[0]);
				sceNameC = int.Parse(tmpC[1]);
				objNameC = int.Parse(tmpC[2]);
			}
			valueC = SQLManager.GetInstance().GetOverGuiZi(levelNameC, sceNameC, objNameC);
		}
		else
		{
			valueC = 1;
			print("没有校验参数！！");
		}

		object valueD;
		if (checkString4 != "")
		{
			string[] tmpD = checkString4.Split(',');
			int levelNameD;
			int sceNameD;
			int objNameD;

			if (tmpD.Length == 2)
			{
				levelNameD = GameManager.cur_level;
				sceNameD = int.Parse(tmpD[0]);
				objNameD = int.Parse(tmpD[1]);
			}
			else
			{
				levelNameD = int.Parse(tmpD[0]);
				sceNameD = int.Parse(tmpD[1]);
				objNameD = int.Parse(tmpD[2]);
			}
			valueD = SQLManager.GetInstance().GetOverGuiZi(levelNameD, sceNameD, objNameD);
		}
		else
		{
			valueD = 1;
			print("没有校验参数！！");
		}

		// The casts unbox, so GetOverGuiZi must return a boxed int; any value of 1 or more passes,
		// and all four must pass.
		if ((int)valueA < 1)
		{
			passA = false;
		}
		else
		{
			passA = true;
		}

		if ((int)valueB < 1)
		{
			passB = false;
		}
		else
		{
			passB = true;
		}

		if ((int)valueC < 1)
		{
			passC = false;
		}
		else
		{
			passC = true;
		}

		if ((int)valueD < 1)
		{
			passD = false;
		}
		else
		{
			passD = true;
		}
		if (passA && passB && passC && passD)
		{
			return true;
		}
		return false;
	}

	bool GetSceneData()
	{
		bool passA;
		bool passB;
		bool passC;
		bool passD;
		if (checkTrans1 != "")
		{
			// A panel that is not found gives null, which getbool turns into false.
			passA = this.getbool(PanelManager.GetInstance().GetPanel(checkTrans1), checkbool1);
		}
		else
		{
			passA = true;
		}

		if (checkTrans2 != "")
		{
			passB = this.getbool(PanelManager.GetInstance().GetPanel(checkTrans2), checkbool2);
		}
		else
		{
			passB = true;
		}

		if (checkTrans3 != "")
		{
			passC = this.getbool(PanelManager.GetInstance().GetPanel(checkTrans3), checkbool3);
		}
		else
		{
			passC = true;
		}

		if (checkTrans4 != "")
		{
			passD = this.getbool(PanelManager.GetInstance().GetPanel(checkTrans4), checkbool4);
		}
		else
		{
			passD = true;
		}

		if (passA && passB && passC && passD)
		{
			return true;
		}
		return false;
	}

	public bool getbool(Transform tr, string value)
	{
		// A missing panel fails the check; a flag name not in the switch, such as isOver7, also
		// returns false.
		if (tr == null)
		{
			print("未赋值！或还没有打开相应scene");
			return false;
		}
		switch (value)
		{
			case "isOver1":
				{
					// Each name maps to one scenePanel_common getter on the given panel.
					return tr.GetComponent<scenePanel_common>().GetOver1();
				}
			case "isOver2":
				{
					return tr.GetComponent<scenePanel_common>().GetOver2();
				}
			case "isOver3":
				{
					return tr.GetComponent<scenePanel_common>().GetOver3();
				}
			case "isOver4":
				{
					return tr.GetComponent<scenePanel_common>().GetOver4();
				}
			case "isOver5":
				{
					return tr.GetComponent<scenePanel_common>().GetOver5();
				}
			case "isOver6":
				{
					return tr.GetComponent<scenePanel_common>().GetOver6();
				}
			case "isOver10":
				{
					return tr.GetComponent<scenePanel_common>().GetOver10();
				}
			case "isOver11":
				{
					return tr.GetComponent<scenePanel_common>().GetOver11();
				}
			case "isOver12":
				{
					return tr.GetComponent<scenePanel_common>().GetOver12();
				}
			case "isOver13":
				{
					return tr.GetComponent<scenePanel_common>().GetOver13();
				}
			case "isOver14":
				{
					return tr.GetComponent<scenePanel_common>().GetOver14();
				}
			case "isOver15":
				{
					return tr.GetComponent<scenePanel_common>().GetOver15();
				}
			case "isOver16":
				{
					return tr.GetComponent<scenePanel_common>().GetOver16();
				}
			case "isOver17":
				{
					return tr.GetComponent<scenePanel_common>().GetOver17();
				}
			case "isOver18":
				{
					return tr.GetComponent<scenePanel_common>().GetOver18();
				}
			case "isOver19":
				{
					return tr.GetComponent<scenePanel_common>().GetOver19();
				}
			case "isOver20":
				{
					return tr.GetComponent<scenePanel_common>().GetOver20();
				}
			case "isOver21":
				{
					return tr.GetComponent<scenePanel_common>().GetOver21();
				}
			case "eventOver1":
				{
					return tr.GetComponent<scenePanel_common>().GetOverEvent1();
				}
			case "eventOver2":
				{
					return tr.GetComponent<scenePanel_common>().GetOverEvent2();
				}
			case "eventOver3":
				{
					return tr.GetComponent<scenePanel_common>().GetOverEvent3();
				}
			case "eventOver4":
				{
					return tr.GetComponent<scenePanel_common>().GetOverEvent4();
				}
			case "eventOver5":
				{
					return tr.GetComponent<scenePanel_common>().GetOverEvent5();
				}
		}
		return false;
	}

	void open_(int id, object obj)
	{
		// Same (int, object) shape as aotoClose; both arguments are ignored.
		OtherCheck();
	}
	//narmal操作完成时调用不需要处理panel
	public void onOpen()
	{
		OtherCheck();
	}


	public void OtherCheck()
	{
		// Stops the skip timer for good and marks the panel finished.
		xiaoyouxiJiShi = false;
		xiaoyouxiOver = true;
		if (OverChangeHelpPage!=0)
		{
			helpPanel.changeCurPage(OverChangeHelpPage);

		}
		if (overChangeValue_inOtherScene != "")
		{
			string[] tmpA = overChangeValue_inOtherScene.Split(',');
			SQLManager.GetInstance().SaveOverGuiZi(int.Parse(tmpA[0]), int.Parse(tmpA[1]),int.Parse(tmpA[2]),1);
		}
		//完成步骤后开启柜子
		if (完成后要打开的OBJ != null)
		{
			// Activates the target and then records its GuiziName and saveOpenInfoKey as opened
			// under this panel's level and scene.
			完成后要打开的OBJ.gameObject.SetActive(true);
			string openedGuiziName = "";
			string openedInfoKey = "";
			//子节点柜子保存打开状态
			if (完成后要打开的OBJ.GetComponent<baseGuizi>() != null)
			{
				if (完成后要打开的OBJ.GetComponent<baseGuizi>().isCanClose ||
					    完成后要打开的OBJ.GetComponent<baseGuizi>().closeBtnClose)
				{
					// Scale and alpha snap to 0 instantly, then grow to 1 over 0.5 s with OutBack
					// and fade to 0.6 over 0.4 s; the target needs an Image.
					完成后要打开的OBJ.transform.DOScale(0, 0);
					完成后要打开的OBJ.GetComponent<Image>().DOFade(0, 0);
					完成后要打开的OBJ.GetComponent<Image>().DOFade(0.6f, 0.4f);
					完成后要打开的OBJ.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
				}
				openedGuiziName = 完成后要打开的OBJ.GetComponent<baseGuizi>().GuiziName;
				openedInfoKey = 完成后要打开的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;
				if (完成后要打开的OBJ.GetComponent<baseGuizi>().playAudio){
					if (完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice != ""){
						audioManager.GetInstance().PlaySoundEffect("music/" + 完成后要打开的OBJ.GetComponent<baseGuizi>().openVoice);
					}else{
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}
				}
			}
			if (openedGuiziName != "")
			{
				SQLManager.GetInstance().ChangeGuiZiState(openedGuiziName, LevelInGame, sceneInGame, true);
			}
			if (openedInfoKey != "")
			{
				SQLManager.GetInstance().ChangeOPState(openedInfoKey, LevelInGame, sceneInGame, true);
			}
		}
		if (完成后要打开的OBJ2 != null)
		{
			// Same sequence as the first object to open.
			完成后要打开的OBJ2.gameObject.SetActive(true);
			string openedGuiziName = "";
			string openedInfoKey = "";
			if (完成后要打开的OBJ2.GetComponent<baseGuizi>() != null)
			{
				if (完成后要打开的OBJ2.GetComponent<baseGuizi>().isCanClose ||
					    完成后要打开的OBJ2.GetComponent<baseGuizi>().closeBtnClose)
				{
					完成后要打开的OBJ2.transform.DOScale(0, 0);
					完成后要打开的OBJ2.GetComponent<Image>().DOFade(0, 0);
					完成后要打开的OBJ2.GetComponent<Image>().DOFade(0.6f, 0.4f);
					完成后要打开的OBJ2.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
				}
				openedGuiziName = 完成后要打开的OBJ2.GetComponent<baseGuizi>().GuiziName;
				openedInfoKey = 完成后要打开的OBJ2.GetComponent<baseGuizi>().saveOpenInfoKey;
				if (完成后要打开的OBJ2.GetComponent<baseGuizi>().playAudio)
				{
					if (完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice != "")
					{
						audioManager.GetInstance().PlaySoundEffect("music/" + 完成后要打开的OBJ2.GetComponent<baseGuizi>().openVoice);
					}
					else
					{
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}
				}
			}
			if (openedGuiziName != "")
			{
				SQLManager.GetInstance().ChangeGuiZiState(openedGuiziName, LevelInGame, sceneInGame, true);
			}
			if (openedInfoKey != "")
			{
				SQLManager.GetInstance().ChangeOPState(openedInfoKey, LevelInGame, sceneInGame, true);
			}
		}
		if (完成后要打开的OBJ3 != null)
		{
			// Same sequence as the first object to open.
			完成后要打开的OBJ3.gameObject.SetActive(true);
			string openedGuiziName = "";
			string openedInfoKey = "";

			if (完成后要打开的OBJ3.GetComponent<baseGuizi>() != null)
			{
				if (完成后要打开的OBJ3.GetComponent<baseGuizi>().isCanClose ||
					    完成后要打开的OBJ3.GetComponent<baseGuizi>().closeBtnClose)
				{
					完成后要打开的OBJ3.transform.DOScale(0, 0);
					完成后要打开的OBJ3.GetComponent<Image>().DOFade(0, 0);
					完成后要打开的OBJ3.GetComponent<Image>().DOFade(0.6f, 0.4f);
					完成后要打开的OBJ3.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
				}
				openedGuiziName = 完成后要打开的OBJ3.GetComponent<baseGuizi>().GuiziName;
				openedInfoKey = 完成后要打开的OBJ3.GetComponent<baseGuizi>().saveOpenInfoKey;
				if (完成后要打开的OBJ3.GetComponent<baseGuizi>().playAudio)
				{
					if (完成后要打开的OBJ3.GetComponent<baseGuizi>().openVoice != "")
					{
						audioManager.GetInstance().PlaySoundEffect("music/" + 完成后要打开的OBJ3.GetComponent<baseGuizi>().openVoice);
					}
					else
					{
						audioManager.GetInstance().PlaySoundEffect("music/guizi");
					}
				}
			}

			if (openedGuiziName != "")
			{
				SQLManager.GetInstance().ChangeGuiZiState(openedGuiziName, LevelInGame, sceneInGame, true);
			}
			if (openedInfoKey != "")
			{
				SQLManager.GetInstance().ChangeOPState(openedInfoKey, LevelInGame, sceneInGame, true);
			}
		}
		if (完成后要关闭的OBJ != null)
		{
			// Clears the target's saved open state, then deactivates it.
			string tmpvalue = "";
			if (完成后要关闭的OBJ.GetComponent<baseGuizi>() != null)
			{
				tmpvalue = 完成后要关闭的OBJ.GetComponent<baseGuizi>().saveOpenInfoKey;
			}
			if (tmpvalue != "")
			{
				SQLManager.GetInstance().ChangeOPState(tmpvalue, LevelInGame, sceneInGame, false);
			}

			完成后要关闭的OBJ.gameObject.SetActive(false);
		}
		if (完成后要关闭的OBJ2 != null)
		{
			string tmpvalue = "";

			if (完成后要关闭的OBJ2.GetComponent<baseGuizi>() != null)
			{
				tmpvalue = 完成后要关闭的OBJ2.GetComponent<baseGuizi>().saveOpenInfoKey;
			}
			if (tmpvalue != "")
			{
				SQLManager.GetInstance().ChangeOPState(tmpvalue, LevelInGame, sceneInGame, false);
			}

			完成后要关闭的OBJ2.gameObject.SetActive(false);
		}
		if (CallObjName != "")
		{
			// CallObj is looked up again here, before the caller steps below use it.
			if (CallObj == null)
			{
				GetOBJ();
			}
		}
		if (CallOverMethodString != "")
		{
			string[] tmp = CallOverMethodString.Split(',');
			SQLManager.GetInstance().SaveOverGuiZi(int.Parse(tmp[0]), int.Parse(tmp[1]),int.Parse(tmp[2]),1);
			GameObject tmpObj = gameSceneManager.instance.FindGlobalOBJ("scene" + int.Parse(tmp[1]));
			if (tmpObj != null)
			{
				// Progress is saved for any level; the live "Over" message is only sent when that
				// level is current.
				if (int.Parse(tmp[0]) == GameManager.GetInstance().GetCurLevel())
				{
					tmpObj.SendMessage("Over" + int.Parse(tmp[2]));
				}
			}
		}
		// All caller steps are skipped when the lookup still fails.
		if (CallObj != null)
		{
			if (CallOverMethod != "")
			{
				CallObj.SendMessage(CallOverMethod);
			}
			if (CallOverChange_flase_value_index != 0)
			{
				CallObj.SendMessage("ChangeValueToFlase", CallOverChange_flase_value_index);
			}
			if (guiziPath != "")
			{
				// guiziPath is a path relative to CallObj, given to Transform.Find.
				Transform tmp = CallObj.transform.Find(guiziPath);
				if (tmp != null)
				{
					tmp.gameObject.SetActive(true);
					if (this.GuiziName != null)
					{
						SQLManager.GetInstance().ChangeGuiZiState(GuiziName, LevelInGame, sceneInGame, true);
					}
				}
				else
				{
					print("请添加柜子物体--" + guiziPath);
				}
			}

			if (Over_close_guiziPath != "")
			{
				Transform tmp2 = CallObj.transform.Find(Over_close_guiziPath);
				if (tmp2 != null)
				{
					tmp2.gameObject.SetActive(false);
					if (this.GuiziName != null)
					{
						SQLManager.GetInstance().ChangeGuiZiState(GuiziName, LevelInGame, sceneInGame, false);
					}
				}
				else
				{
					print("请添加柜子物体--" + guiziPath);
				}
			}
		}
		if (overGetItemName != "")
		{
			gameSceneManager.instance.getItem(null, overGetItemName, GetItemDontDestory,1);
		}

		if (overDesotryItemName != "")
		{
			// Example "a,b" calls useItem("a", true) then useItem("b", true).
			string[] tmp = overDesotryItemName.Split(',');
			for (int i = 0; i < tmp.Length; i++)
			{
				gameSceneManager.instance.useItem(tmp[i], true);
			}
		}
		if (Overed_Dont_Open_guizi_string != "")
		{
			string[] tmp = Overed_Dont_Open_guizi_string.Split('|');
			for (int i = 0; i < tmp.Length; i++)
			{
				string[] tmpguizi = tmp[i].Split('~');
				int tmpscene = int.Parse(tmpguizi[1]);
				int tmplevel = int.Parse(tmpguizi[2]);
				string tmpname = tmpguizi[0];
				SQLManager.GetInstance().addDontCanOpenName(tmpname, tmpscene, tmplevel);
				GameObject go = gameSceneManager.instance.FindGlobalOBJ("scene" + tmpscene);
				if (go != null)
				{
					// Objects on other levels are not touched here; only the saved list changes.
					if (tmplevel == GameManager.GetInstance().GetCurLevel())
					{
						go.transform.Find("btn_" + tmpname).gameObject.SetActive(false);
					}
				}
			}
		}
		if (Overed_Open_guizi_string != "")
		{
			string[] tmp = Overed_Open_guizi_string.Split('|');
			for (int i = 0; i < tmp.Length; i++)
			{
				string[] tmpguizi = tmp[i].Split('~');
				int tmpscene = int.Parse(tmpguizi[1]);
				int tmplevel = int.Parse(tmpguizi[2]);
				string tmpname = tmpguizi[0];
				SQLManager.GetInstance().addCanOpenName(tmpname, tmpscene, tmplevel);
				GameObject go = gameSceneManager.instance.FindGlobalOBJ("scene" + tmpscene);
				if (go != null)
				{
					if (tmplevel == GameManager.GetInstance().GetCurLevel())
					{
						go.transform.Find("btn_" + tmpname).gameObject.SetActive(true);
					}
				}
			}
		}
		//自动关闭会创建匿名本地公共倒计时执行该方法
		if (over_Aoto_close)
		{
			// The replacement is written back to the field, so later runs also use 0.3.
			if (over_Aoto_time == 0)
			{
				over_Aoto_time = 0.3f;
			}

			// This transform is handed back to aotoClose as its object argument.
			timerManager.GetInstance().addTimer(over_Aoto_time, aotoClose, transform);
		}
		if (OverEvent != null)
		{
			OverEvent();
		}
		//完成后隐藏自已
		if (完成后是否隐藏自己)
		{
			// Hiding here also runs this panel's OnDisable, which closes the objects in its close
			// list.
			gameObject.SetActive(false);
			if (saveOpenInfoKey != "")
			{
				SQLManager.GetInstance().ChangeOPState(saveOpenInfoKey, LevelInGame, sceneInGame, false);
			}
		}

		if (Overed_Open_guizi != "")
		{
			if (CallObj != null && CallObj.GetComponent<scenePanel_common>() != null)
			{
				CallObj.GetComponent<scenePanel_common>().changeOpenGuizi(Overed_Open_guizi);
				// Saved as name, scene, level, the same order used for the '|'-separated strings
				// above.
				SQLManager.GetInstance().addCanOpenName(Overed_Open_guizi, sceneInGame, LevelInGame);
			}
			else
			{
				print("Overed_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
			}

		}
		if (Overed_Dont_Open_guizi != "")
		{
			if (CallObj != null && CallObj.GetComponent<scenePanel_common>() != null)
			{
				CallObj.GetComponent<scenePanel_common>().changeDontOpenGuizi(Overed_Dont_Open_guizi);
				SQLManager.GetInstance().addDontCanOpenName(Overed_Dont_Open_guizi, sceneInGame, LevelInGame);
			}
			else
			{
				print("Overed_Dont_Open_guizi---CallObj 为空 或 调用的物体不是主场景！！");
			}
		}
		//保存子节点操作信息
		if (OverOpenOtherGUiziChild != "")
		{
			string[] tmpStr = OverOpenOtherGUiziChild.Split('|');
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] chidStrin = tmpStr[i].Split(',');
				int tmpLevel = LevelInGame;
				int tmpSec = sceneInGame;
                // Example "k,4,2": level 2, scene 4; "k" alone keeps this panel's own level and
                // scene.
                if (chidStrin.Length == 2)
                {
					tmpSec = int.Parse(chidStrin[1]);
				}
                else if (chidStrin.Length == 3)
                {
					tmpLevel = int.Parse(chidStrin[2]);
					tmpSec = int.Parse(chidStrin[1]);
				}
				SQLManager.GetInstance().ChangeOPState(chidStrin[0], tmpLevel, tmpSec, true);
			}

		}
		if (OverCloseOtherGUiziChild != "")
		{
			string[] tmpStr = OverCloseOtherGUiziChild.Split('|');
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] chidStrin = tmpStr[i].Split(',');
				int tmpLevel = LevelInGame;
				int tmpSec = sceneInGame;
                // Same parsing as the open list, but sets the keys false.
                if (chidStrin.Length == 2)
                {
					tmpSec = int.Parse(chidStrin[1]);
				}
                else if (chidStrin.Length == 3)
                {
					tmpLevel = int.Parse(chidStrin[2]);
					tmpSec = int.Parse(chidStrin[1]);
				}
				SQLManager.GetInstance().ChangeOPState(chidStrin[0], tmpLevel, tmpSec, false);
			}
		}
	}

	void destroyOverItem(int id, object obj)
	{
		// Passes the whole overDesotryItemName string, without splitting on commas.
		gameSceneManager.instance.useItem(overDesotryItemName, true);
	}

	public void aotoClose(int id, System.Object obj)
	{
		// obj is the transform given when the timer was added; null ends the call.
		if (obj == null)
		{
			return;
		}
		Transform tr = (Transform)obj;
		guiziContl gt = tr.parent.GetComponent<guiziContl>();
		// A guiziContl on the parent is clicked through its "return" child, but only while the
		// parent is active.
		if (gt != null)
		{
			if (tr.parent.gameObject.activeSelf)
			{
				Transform closeBTR = tr.parent.Find("return");
				gt.Click(closeBTR);
			}
		}
		else
		{
			// Otherwise an Event_guiziContl is looked for two levels up and clicked the same way.
			Event_guiziContl egt = tr.parent.parent.GetComponent<Event_guiziContl>();
			if (egt != null)
			{
				if (tr.parent.parent.gameObject.activeSelf)
				{
					Transform closeBTR = tr.parent.parent.Find("return");
					egt.Click(closeBTR);
				}

			}
		}

	}
}
