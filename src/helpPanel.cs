/*
 * Shows the current level's hint pages one at a time, with a label for the remaining tip credits.
 * On open it jumps to the first page not yet viewed and marks the pages before it as bought. A
 * page shows for free when the whole game, the level or that page is unlocked; otherwise moving to
 * it spends one tip credit. Without credits, the next button opens an ad panel instead. Viewed
 * pages are recorded in GameManager.hasOverPage and in PlayerPrefs through the static
 * changeCurPage.
 */
using UnityEngine;
using UnityEngine.UI;


public class helpPanel : MonoBehaviour
{
	public static helpPanel instance;
	//当前TIPS帮助页面 ，关卡
	static int cur_page;
	static int cur_level;
	/// <summary>
	/// Page count for maxPagLevel; these static fields keep their values after the panel is
	/// destroyed.
	/// </summary>
	static int maxPag;
	static int maxPagLevel;
		
	private Text pageInfoText;

	public Transform item1;
	public Text myGold;
	public Transform return_btn;
	public Transform lastBtn;
	public Transform next_btn;
	public Transform jdRoot;

	public Transform root;
	public Transform FreeGoldBtn;

	//改变当前打开的TIPS页面
	public static void changeCurPage(int page){
		initMaxPage();
		// page is 1-based: page 3 sets hasOverPage[2] and saves PageOpOver{level}_3 as 1.
		// initMaxPage runs first, so hasOverPage is set up for this level before it is indexed.
		GameManager.GetInstance().hasOverPage[page-1]=true;
		print("PageOpOver"+GameManager.cur_level +"_"+ page);
		PlayerPrefs.SetInt("PageOpOver"+GameManager.cur_level +"_"+ page,1);
	}

	//GET当前打开的TIPS页面
	public static int GetCurPage (){
		return PlayerPrefs.GetInt("new_showPage"+GameManager.cur_level,1);
	}
	//初始化最大值
	private static void initMaxPage(){
		// maxPag of 0 means not yet computed; another level computes it and its viewed pages again.
		if (maxPag!=0 && maxPagLevel==GameManager.cur_level)
		{
			return;
		}
		maxPagLevel = GameManager.cur_level;
		maxPag = GameManager.GetInstance().setHelpMaxPage(GameManager.cur_level);
		GameManager.GetInstance().setHaveOverPage();
	}
	void Start()
	{
		instance = this;
		pageInfoText = transform.Find("root/infoText").GetComponent<Text>();
		//绑定按钮事件
		EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(lastBtn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(next_btn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(FreeGoldBtn.gameObject, gameObject, "Click", "onClick");
		//初始化数据
		cur_level = GameManager.cur_level;
		initMaxPage();
		//查找到没有浏览到的page ，并且浏览过后，清除之前的购买记录
		for (int i = 0; i < GameManager.GetInstance().hasOverPage.Count; i++)
		{
			if (GameManager.GetInstance().hasOverPage[i]==false)
			{
				// cur_page becomes the first unviewed page, counted from 1. If every page has been
				// viewed, it keeps its value from the last time the panel was open.
				cur_page = i+1;
				break ;
			}
		}
		for (int a = cur_page-1; a >= 0; a--)
		{
			// Example: cur_page 3 sets Tips2, Tips1 and Tips0 for this level to 1.
			PlayerPrefs.SetInt("Tips" + a + "_" + cur_level, 1);
		}
		
		//显示 对应当前的TIPS  如果不显示  购买对应tips
		if (!showPage(cur_page)) {
			// When the page cannot be shown for lack of credits, the page before it is shown
			// instead, for example page 2 when cur_page is 3.
			GameManager.GetInstance().SetbuyPageCount();
			initPage (cur_level, cur_page-1);
		}
		// Keeps the credit label in step with changes; OnDestroy removes the same handler.
		GameManager.GetInstance().AddEvent_tip(upDataGoldShow);
		upDataGoldShow();
		if (cur_page <= 1)
		{
			lastBtn.gameObject.SetActive(false);
			next_btn.gameObject.SetActive(true);
		}
		else if(cur_page >= maxPag)
		{
			lastBtn.gameObject.SetActive(true);
			next_btn.gameObject.SetActive(false);
		}
		else
		{
			lastBtn.gameObject.SetActive(true);
			next_btn.gameObject.SetActive(true);
		}
	}

    private void OnDestroy()
    {
		GameManager.GetInstance().DeleEvent_tip(upDataGoldShow);
    }
	public void upDataGoldShow(){
		myGold.text = GameManager.GetInstance().getTipsCount()+"";
	}
	public void Click(GameObject go)
	{
		audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
		Transform item = go.transform;
		//关闭界面
		if (item == return_btn)
		{
			Destroy(gameObject);
		}
		//显示tips
		else if (item == FreeGoldBtn)
		{
			PanelManager.GetInstance().LoadOther("Prefabs/public/lookADPanel",transform);
		}
		//上一页
		else if (item == lastBtn){
			if (showPage(cur_page -1)) {
				cur_page--;
				next_btn.gameObject.SetActive(true);
			}
			if (cur_page <= 1)
			{
				cur_page = 1;
				initPage (cur_level, cur_page);
				lastBtn.gameObject.SetActive(false);
			}
			else
			{
				initPage(cur_level, cur_page);
			}
		}
		//下一页
		else if (item == next_btn) {
			if (showPage (cur_page +1)) {
				cur_page++;
				lastBtn.gameObject.SetActive(true);
			}else{
				PanelManager.GetInstance().LoadOther("Prefabs/public/lookADPanel",transform);
			}
			if (cur_page >= maxPag)
			{
				cur_page = maxPag;
				next_btn.gameObject.SetActive(false);
			}
		}
	}
	//购买当前 TIPS
	private bool buyPage(int page){
		//从SP 读取物品数量
		if (GameManager.GetInstance().getTipsCount()>=1)
		{
			//数量-1
			GameManager.GetInstance().ChangeTipsCount(-1);
			//保存 购买的结果
			PlayerPrefs.SetInt("Tips"+page+"_"+cur_level,1);
			GameManager.GetInstance().SetbuyPageCount();
			return true;
		}else{
			return false;
		}
	}
	//显示 当前page如果有购买 or 发过奖励 否则返回FALSE
	private bool showPage(int page){
		// Checks run from the widest unlock to the narrowest. Only when all of them fail does
		// buyPage spend one credit: with 2 credits and page 4 not bought, 1 credit is left and
		// Tips4_{level} is set.
		if (GameManager.GetInstance().GetAllTip_allGame())
		{
			print(1);
			initPage(cur_level,page);
			return true;
		}
		//如果当前页面 已经购买 or这一关已经全部购买
		if (GameManager.GetInstance().GetLevelTips(cur_level,page)||GameManager.GetInstance().GetAllTips(cur_level))
		{
			initPage(cur_level,page);
			return true;
		}else {
			//如果购买成功
			if (buyPage(page)){
				initPage(cur_level,page);
				return true;
			}
		}
		return false;
	}
	//初始化page
	private void initPage(int level,int page){
		// The page label updates even when the sprite is missing; in that case the previous image
		// and text stay.
		jdRoot.GetChild(0).GetComponent<Text>().text = page+"/"+maxPag;
		Sprite sp = Resources.Load("help/"+level+"/"+page,typeof(Sprite)) as Sprite;
		if (sp==null)
		{
			print("没有找到资源");
			return ;
		}
		item1.GetComponent<Image>().sprite = sp;
		item1.gameObject.SetActive(true);
		pageInfoText.text=readTipData.getInfo(level,page);
	}
}
