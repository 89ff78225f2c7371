/*
 * Lets the player page back through the hints already bought for the current level. Page p shows
 * the hint numbered buyPageCount[p-1], so no credit is spent here. The current page is saved per
 * level under new_showPage_buy, so the panel reopens where it was left.
 */
using UnityEngine;
using UnityEngine.UI;


public class helpPanel_buy : MonoBehaviour
{
	public static helpPanel_buy instance;
	//当前TIPS帮助页面 ，关卡
	static int cur_page;
	static int cur_level;
	static int maxPag;
		
	private Text pageInfoText;

	public Transform item1;
	public Transform return_btn;
	public Transform lastBtn;
	public Transform next_btn;
	public Transform jdRoot;

	public Transform root;
	public Transform FreeGoldBtn;

	//改变当前打开的TIPS页面
	private void changeCurPage(int page){
		PlayerPrefs.SetInt("new_showPage_buy"+GameManager.cur_level,page);
	}

	//GET当前打开的TIPS页面
	private int GetCurPage (){
		return PlayerPrefs.GetInt("new_showPage_buy"+GameManager.cur_level,1);
	}
	//初始化最大值
	private static void initMaxPage(){
		// maxPag is the number of bought hints, not the level's total page count.
		maxPag = GameManager.GetInstance().buyPageCount.Count;
	}
	void Start()
	{
		instance = this;
		//初始化数据
		cur_page = GetCurPage ();
		cur_level = GameManager.cur_level;
		pageInfoText = transform.Find("root/infoText").GetComponent<Text>();
		//绑定按钮事件
		EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(lastBtn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(next_btn.gameObject, gameObject, "Click", "onClick");
		EventInterface.AddOnEvent(FreeGoldBtn.gameObject, gameObject, "Click", "onClick");
		initMaxPage();
		//显示 对应当前的TIPS
		showPage(cur_page);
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
		// With one bought hint both arrows hide, overriding the checks above.
		if (maxPag==1)
		{
			lastBtn.gameObject.SetActive(false);
			next_btn.gameObject.SetActive(false);
		}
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
		else if (item == FreeGoldBtn) {
			GameManager.GetInstance().showSDPanel();
		}
		//上一页
		else if (item == lastBtn){
			if (showPage(cur_page -1)) {
				cur_page--;
				changeCurPage(cur_page);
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
			// showPage always succeeds, so each move saves the new page through changeCurPage.
			if (showPage (cur_page +1)) {
				cur_page++;
				changeCurPage(cur_page);
				lastBtn.gameObject.SetActive(true);
			}
			if (cur_page >= maxPag)
			{
				cur_page = maxPag;
				next_btn.gameObject.SetActive(false);
			}
		}
	}
	//显示 当前page
	private bool showPage(int page){
		initPage(cur_level,page);
		return true;
	}
	//初始化page
	private void initPage(int level,int page){
		jdRoot.GetChild(0).GetComponent<Text>().text = page+"/"+maxPag;
		// Example: buyPageCount [3, 5] and page 2 give the label "2/2" and load help/{level}/5
		// with the text for hint 5.
		int num  = GameManager.GetInstance().buyPageCount[page-1];
		Sprite sp = Resources.Load("help/"+level+"/"+num,typeof(Sprite)) as Sprite;
		if (sp==null)
		{
			print("没有找到资源");
			return ;
		}
		item1.GetComponent<Image>().sprite = sp;
		item1.gameObject.SetActive(true);
		pageInfoText.text=readTipData.getInfo(level,num);
	}
}
