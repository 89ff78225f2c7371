/*
 * Acts as the game's single persistent hub. It stores progress, currency, tips and event flags in
 * PlayerPrefs. It opens UI prefabs through PanelManager under the "Canvas_ui/Root" or
 * "Canvas_scene" objects, starts purchases through PayManager, and reads two remote text files
 * with WWW coroutines. GetInstance creates the component on demand, and Start then keeps it alive
 * across scene loads and caches payManager, which the buy methods need. Static GameObject fields
 * stand for panels that are already open, so most show methods load a prefab only while their
 * field is null. Listeners subscribe to three delegates that fire after gold, tips or bought pages
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {


	/// <summary>
	/// Joined into the file names that both UploadConfig and UploadConfig1 request.
	/// </summary>
	public static string GameID = "625";


	public static string MoreGameURL = "http://203.0.113.10/android_google_1/";
	public static string updataURL = "http://203.0.113.10/android_updata/";

	/// <summary>
	/// UploadConfig fills this from the second line of the update file; it stays empty if that
	/// request fails.
	/// </summary>
	public static string updata_apkURL = "";
	public static bool isDbug = false;
	public static bool isChinaAPP = true;

	/// <summary>
	/// UploadConfig1 sets this to true only when the remote switch value is exactly 2; other values
	/// leave it unchanged.
	/// </summary>
	public static bool AHOW_IN_AD = false;
	

	/// <summary>
	/// Level held in memory. loadLevel also saves it to the "curLevel" pref, but goHome and
	/// passLevel_sly3 change or use it without saving, so it can differ from GetCurLevel.
	/// </summary>
	public static int cur_level = 1;

	/// <summary>
	/// loadLevel marks IsPassOver when the requested level is above this value.
	/// </summary>
	public static int Max_level = 1;

	public static float sceneAnimTime = 0.6f;


	public static int cur_scene = 1;

	private static GameManager instance = null;

	public static bool playVideo = false;

	public delegate void talkOverCallback();

	public delegate void GoldChangeCall();

	public delegate void TipsCountChange();

	/// <summary>
	/// Fired by addGold; subscribe through AddEvent_gold and DeleEvent_gold.
	/// </summary>
	public GoldChangeCall goldChangeCall;

	/// <summary>
	/// Fired by ChangeTipsCount.
	/// </summary>
	public TipsCountChange tipsCountChange;

	public delegate void BuyPageCountChange();

	/// <summary>
	/// Fired at the end of SetbuyPageCount.
	/// </summary>
	public BuyPageCountChange buyPageCountChange;

	/// <summary>
	/// These panel references double as "already open" checks. Unity compares a destroyed
	/// GameObject as equal to null, so a closed panel can be loaded again.
	/// </summary>
	public static GameObject helpPanelOBJ;

	public static GameObject waitingPanel;

	public static GameObject talkPanelOBJ;

	public static GameObject SelePanelOBJ;

	public static GameObject tipPanelOBJ;

	public static GameObject NoNetPanelOBJ;

	public static GameObject messageShowObj;

	public static GameObject BuyTip;

	/// <summary>
	/// Counts BuyTip panels opened by this instance; showBuyTip stops after two.
	/// </summary>
	int showTime;

	public static string xiaoGame = "";

	public static bool showGoToGameBtn = true;

	/// <summary>
	/// Handle of the repeating timer from upDataADTime, with 0 meaning none; showNextAD ignores
	/// callbacks whose id does not match.
	/// </summary>
	int TimerID;

	int NetTimeId;

	public static bool storeInitOk;

	public static Transform xiaoGameTR;

	/// <summary>
	/// The first call builds a GameObject named "GameManager" and adds this component; Unity then
	/// runs Start on it, which makes it survive scene loads.
	/// </summary>
	public static GameManager GetInstance()
	{
		if (instance == null)
		{
			instance = new GameObject
			{
				name = "GameManager"
			}.AddComponent(typeof(GameManager)) as GameManager;
		}
		return instance;
	}

	/// <summary>
	/// Only level 1 assigns HelpMaxPage (75). For any other level the current field value is
	/// returned unchanged, which is 0 if it was never set.
	/// </summary>
	public int setHelpMaxPage(int level)
	{
		if(level==1)
        {
			HelpMaxPage = 75;
        }
		
		return HelpMaxPage;
	}

	public void showFristPay()
	{
		// Nothing here sets "firstPay", so each call opens the panel again and increments the
		// counter.
		if (PlayerPrefs.GetInt("firstPay", 0) == 0)
		{
			PanelManager.GetInstance().LoadOther("Prefabs/public/FirstPayPanel", uiManager.instance.transform);
			showCount_fristPayPanel++;
		}
	}

	public List<bool> hasOverPage;





	/// <summary>
	/// Rebuilds the list so that index i holds page i+1. For example, level 2 at index 0 reads the
	/// key "PageOpOver2_1".
	/// </summary>
	public void setHaveOverPage()
	{
		setHelpMaxPage(cur_level);
		hasOverPage = new List<bool>();

		for(int i=0;i<HelpMaxPage;i++)
		{
			if (PlayerPrefs.GetInt("PageOpOver" + cur_level + "_" + (i + 1), 0) == 1)
				hasOverPage.Add(true);
			else
				hasOverPage.Add(false);
			
		}

	}

	public void showInAD(int second,Action over)
	{
		// Needs "Canvas_ui/Root" in the scene; otherwise Find returns null and reading transform
		// throws.
		PanelManager.GetInstance().LoadOther("Prefabs/public/InAdPanel",GameObject.Find ("Canvas_ui/Root").transform).GetComponent<InAdPanel>().showAD(second,over);
	}

	public List<int> buyPageCount;

	/// <summary>
	/// Collects the 1-based numbers of owned pages. If either all-tips flag is set at level 1,
	/// every page from 1 to 75 is added. Subscribers are notified even when the list is empty.
	/// </summary>
	public void SetbuyPageCount()
	{
		setHelpMaxPage(cur_level);
		buyPageCount = new List<int>();
		for (int i = 0; i < HelpMaxPage; i++)
		{
			// The key puts the page before the level ("Tips3_1" is page 3 of level 1), the same
			// format as GetLevelTips and the reverse of PageOpOver keys.
			if (PlayerPrefs.GetInt("Tips" + (i + 1)+ "_" + cur_level, 0) == 1 ||
				GetInstance().GetAllTip_allGame() ||
				GetInstance().GetAllTips(cur_level)
				)
			{
				buyPageCount.Add(i + 1);
			}
		}
		print("已经买的页数为---" + buyPageCount.Count);
		if (buyPageCountChange != null)
		{
			buyPageCountChange();
		}
	}



	public void AddEvent_gold(GoldChangeCall cb)
	{
		goldChangeCall += cb;
	}
	/// <summary>
	/// Removal only takes effect when the same delegate that was added is passed.
	/// </summary>
	public void DeleEvent_gold(GoldChangeCall cb)
	{
		goldChangeCall -= cb;
	}
	public void AddEvent_tip(TipsCountChange cb)
	{
		tipsCountChange += cb;
	}
	public void DeleEvent_tip(TipsCountChange cb)
	{
		tipsCountChange -= cb;
	}
	public void AddEvent_buyPage(BuyPageCountChange cb)
	{
		buyPageCountChange += cb;
	}
	public void DeleEvent_buyPage(BuyPageCountChange cb)
	{
		buyPageCountChange -= cb;
	}

	public void showSDPanel()
	{
		PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel",GameObject.Find ("Canvas_ui/Root").transform);
	}

	public void showVoicePanel()
	{
		PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", GameObject.Find("Canvas_ui/Root").transform);
	}



	public void goPJPanel()
	{
		goToPJ();
	}

	public void goHome()
	{
		// Stores 122 in cur_level without saving it to the "curLevel" pref.
		cur_level = 122;
		Application.LoadLevelAsync("loading");

	}

	void showNoNetPanel (int id,object obj){
		// Timer callback: stale ids are ignored, and the panel opens only when the device is
		// offline and no such panel is already shown.
		if (id != NetTimeId)return;
		if (!IsConentNet () && NoNetPanelOBJ==null )
			NoNetPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/NoNetPanel",GameObject.Find ("Canvas_ui/Root").transform);
	}

	public void showMessage(string tatil,string message)
	{
		// While a box is open, further messages are dropped, not queued.
		if (messageShowObj == null) {
			messageShowObj= PanelManager.GetInstance ().LoadOther ("Prefabs/public/messageBox", GameObject.Find ("Canvas_ui/Root").transform);
			messageShowObj.GetComponent<messageShow> ().showMessage (tatil, message);
		}

	}

	public void showMessageHaveCB(string tatil, string message, string btnText,  Action cb)
	{
		if (messageShowObj == null)
		{
			messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBoxHaveCB", GameObject.Find("Canvas_ui/Root").transform);
			messageShowObj.GetComponent<messageBoxHaveCB>().showMessage(tatil, message, btnText,cb);
		}
	}

	IEnumerator UploadConfig(){
		// The 14-digit yyyyMMddHHmmss stamp gives each request a distinct query string, so a
		// cached copy of the file is not reused.
		string dateForarmat=System.DateTime.Now.ToString ("yyyyMMddHHmmss");
		var w=new WWW(updataURL+"/"+GameID+".txt?v="+dateForarmat);
		yield return w;
		if(!string.IsNullOrEmpty (w.error)){
			print (w.error);
		} else {
			// Takes the trimmed second line of the response; a reply with a single line throws
			// IndexOutOfRangeException.
			updata_apkURL=w.text.Split('\n')[1].Trim();
		}
	} 


	void showChinaPanel(int id, object obj){
		// Saves the result as "isInChina" (1 or 0) whenever this runs, whichever branch is taken.
		if (checkInChina ()) {
			PlayerPrefs.SetInt ("isInChina", 1);
			showInChina ();
		} else {
			PlayerPrefs.SetInt ("isInChina", 0);
		}
	}

	void showInChina(){
		

		PanelManager.GetInstance().LoadOther("Prefabs/public/gotoChina",GameObject.Find ("Canvas_ui/Root").transform);
	}

	bool checkInChina(){
		// True only while "hasInit" is still 0 and the system language is Chinese or
		// ChineseSimplified.
		return PlayerPrefs.GetInt ("hasInit", 0) == 0&&(Application.systemLanguage==SystemLanguage.Chinese || Application.systemLanguage==SystemLanguage.ChineseSimplified);
	}


	bool IsConentNet(){
		// Only NotReachable counts as offline; reachability does not show whether a server
		// actually answers.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		}
		else{ 
			return true;
		}
		
	}


	IEnumerator UploadConfig1(){
		string dateForarmat=System.DateTime.Now.ToString ("yyyyMMddHHmmss");
		var w=new WWW(MoreGameURL+"/"+"KAIGUAN_"+GameID+".txt?v="+dateForarmat);
		yield return w;
		if(!string.IsNullOrEmpty (w.error)){
			print (w.error);
		} else {
			// int.Parse accepts surrounding whitespace but throws FormatException on a non-numeric
			// body, which ends the coroutine.
			var switchValue = int.Parse(w.text);
			print(switchValue);
            if (switchValue == 2)
            {
				AHOW_IN_AD = true;
            }
			
		}
	} 


	public static PayManager payManager;


	void Start () {
		// The switch fetch starts first and runs across frames while the rest of Start continues.
		StartCoroutine (UploadConfig1());
		// BuyAD, BuyProduct, buyHelp and buyAllHelp use this static field, so they need Start to
		// have run.
		payManager = global::GetInstance<PayManager>.Instance ();
		Application.targetFrameRate = 30;
		DontDestroyOnLoad (gameObject);
		// A value of -1 means "not stored yet". Random.Range with ints excludes the upper bound,
		// so the stored values lie in 0–3 and 0–4, and each is picked only once per install.
		int rundom_numb = PlayerPrefs.GetInt ("rundom_numb", -1);
		int rundom_numb_1 = PlayerPrefs.GetInt ("rundom_numb_1", -1);
		if (rundom_numb == -1) {
			rundom_numb=UnityEngine.Random.Range (0, 4);
			PlayerPrefs.SetInt ("rundom_numb",rundom_numb);
		}
		if (rundom_numb_1 == -1) {
			rundom_numb_1=UnityEngine.Random.Range (0, 5);
			PlayerPrefs.SetInt ("rundom_numb_1",rundom_numb_1);
		}
	}

	
	// Update is called once per frame
	void Update () {
	}



	public static bool CanShowFirstTip(){
		// Both flags must be 1; any other combination returns false.
		int lookVedio = PlayerPrefs.GetInt ("lookVedio", 0);
		int hasPJ = PlayerPrefs.GetInt ("hasPJ", 0);
		if (lookVedio == 1 && hasPJ == 1) {
			return true;
		}
		return false;
	} 

	int showUpdataCount;

	public int HelpMaxPage;
	

	public int showCount_fristPayPanel=0;

	public void showBuyTip(){
		// Checks the all-tips flag of level 1, whatever the current level is.
		if (GetInstance ().GetAllTips (1)) {
			return;
		}
		if (BuyTip == null&&showTime<2) {
			showTime++;
			BuyTip = PanelManager.GetInstance ().LoadOther ("Prefabs/public/BuyTip",GameObject.Find ("Canvas_ui/Root").transform);
		}

	}



	public string GetCurSceneTX(){
		// Scene keys use the saved pref level from GetCurLevel, not the static cur_level.
		return PlayerPrefs.GetString ("curSceneTX_" + GetCurLevel (), "");
	}
	public void SetCurSceneTX(string numb){
		PlayerPrefs.SetString ("curSceneTX_" + GetCurLevel (),numb);
	}


	

	public int GetCurScene(){
		// A level with no saved scene reports scene 27.
		return PlayerPrefs.GetInt ("curScene_" + GetCurLevel (),27);
	}
	public void SetCurScene(int numb){
		PlayerPrefs.SetInt ("curScene_" + GetCurLevel (),numb);
	}

	public int GetCurLevel(){
		return PlayerPrefs.GetInt ("curLevel", 1);
	}

	public void SetCurLevel(int level){
		PlayerPrefs.SetInt ("curLevel", level);
	}



	public int GetIsPassOver(){
		return PlayerPrefs.GetInt ("IsPassOver", 0);
	}

	public void SetIsPassOver(){
		// These flags only ever move from 0 to 1 here.
		PlayerPrefs.SetInt ("IsPassOver", 1);
	}


	public int GetIsPassOver_7(){
		return PlayerPrefs.GetInt ("IsPassOver_7", 0);
	}

	public void SetIsPassOver_7(){
		PlayerPrefs.SetInt ("IsPassOver_7", 1);
	}






	public void BuylevelUnlock() {
		if (seleLevelPanel.instance != null)
			seleLevelPanel.instance.Unlock ();
		// Closes the waiting panel even when no level selection panel exists.
		PanelManager.GetInstance ().closeWaiting ();
	}


	public static void passLevel(int level){
		// Unlocks the level after the static cur_level, not after the argument. For example, with
		// cur_level 3, passLevel(5) unlocks 4 and loads 5.
		UnlockLevel (cur_level + 1);
		GetInstance ().loadLevel (level);
	}

	public static void passLevel_sly3(int level)
	{
		UnlockLevel(cur_level + 1);
		Application.LoadLevelAsync("Passloading");
	}


	public void loadLevel(int level){
		// The comparison runs before cur_level is overwritten. A level above Max_level still loads
		// after the flag is set.
		if (level > Max_level) {
			SetIsPassOver ();
		}
		cur_level = level;
		SetCurLevel (cur_level);
		Application.LoadLevelAsync("loading");
	}


	public void loadOver(){
	}


	public void upDataADTime(){
		// Cancelling first keeps a single timer alive; the new one is created with 400-second
		// values.
		if (TimerID != 0) {
			timerManager.GetInstance().cancelTimer(TimerID);
		}
		TimerID=timerManager.GetInstance().addTimer (400.0f, 400.0f, showNextAD);
	}

	public void levelGameScene(){
		if (TimerID != 0) {
			timerManager.GetInstance().cancelTimer(TimerID);
			// Resetting to 0 stops a later upDataADTime from cancelling an id that is already
			// gone.
			TimerID=0;
		}
	}

	void showNextAD (int id,object obj){
		if (id != TimerID) {
			return;
		}
	}

	IEnumerator requestNextAD(){
		yield return new WaitForSeconds (10.0f);

		
	}

	public void clear(){
		// Advances "curPassLevel" by exactly one step. With a stored 2, clearing at cur_level 3
		// saves 3, while clearing at cur_level 5 changes nothing.
		if (PlayerPrefs.GetInt ("curPassLevel", 0) + 1 == cur_level) {
			PlayerPrefs.SetInt ("curPassLevel", cur_level);
		}
	}

	public void heidAD(){
	}

	public void showHeidAD(){

	}


	public Sprite loadUISprite(string path){
		return Resources.Load(path, typeof(Sprite)) as Sprite;

	}

	public Sprite loadUISpriteByCruLevel(string name){
		// Loads from a Resources folder named after the level number; for example, level 2 with
		// "bg" loads "2/bg". Returns null when the sprite is missing.
		return Resources.Load(cur_level + "/" + name, typeof(Sprite)) as Sprite;
	}

	public static bool GetPJState(){
		if (PlayerPrefs.GetInt ("hasPJ", 0) == 1) {
			return true;
		}
		return false;
	}

	public static void BuyAD(){
		// Shows a waiting panel that closes itself after 30 seconds in case no purchase callback
		// arrives.
		GameManager.GetInstance ().showWaiting (30);
		payManager.Buyproduct("kbyl_ads");
	}



	public static void SetPJState(){
		PlayerPrefs.SetInt ("hasPJ", 1);
	}

	public static int GetLevelState(int level){
		// Returns 1 for unlocked levels and 0 otherwise.
		return PlayerPrefs.GetInt ("levelUnlock"+level,0);
	}

	public static void UnlockLevel(int level){
		PlayerPrefs.SetInt ("levelUnlock" + level, 1);
	}

	public bool GetAllTips(int level ){
		if (PlayerPrefs.GetInt ("allTips" + level, 0) == 1) {
			return true;
		}
		return false;
	}

	public void RestoreAds(){
		PanelManager.GetInstance ().closeWaiting ();
		// Saves the ads flag before deleADS hides the ad background.
		PlayerPrefs.SetInt ("ads", 1);
		deleADS ();
	}

	public void deleADS(){
		PanelManager.GetInstance ().closeWaiting ();
		if (uiManager.instance != null) {
			uiManager.instance.HeidADBG();
		}
	}

	public bool GetFristTips(int level){
		int fristTip;
		// The first tip page of level 1 counts as owned by default; other levels default to not
		// owned. The key matches GetLevelTips(level, 1).
		if (level == 1) {
			fristTip= PlayerPrefs.GetInt ("Tips1_" + level, 1);
		} else {
			fristTip= PlayerPrefs.GetInt ("Tips1_" + level, 0);
		}
		if (fristTip == 1) {
			return true;
		}
		return false;
	}

	public bool GetAllTip_allGame(){
		if (PlayerPrefs.GetInt ("allTip" , 0) == 1) {
			return true;
		}
		return false;
	}

	public bool GetLevelTips(int level,int page){
		if (PlayerPrefs.GetInt ("Tips" + page + "_" + level, 0) == 1) {
			return true;
		}
		return false;
	}

	//打开帮助面板1-2关 
	public void reqHelp12(){
		// Opens the same help prefab as reqHelp, and only when none is open.
		if (helpPanelOBJ == null) {
			helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel",GameObject.Find ("Canvas_ui/Root").transform);
		}
	}

	public void reqHelp(){
		if(helpPanelOBJ==null){
			helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel",GameObject.Find ("Canvas_ui/Root").transform);
		}
	}

	public void reqHelp11(){
		reqHelp ();
	}
		

	public void showStore(){
		PanelManager.GetInstance().LoadOther ("Prefabs/public/storePanel",GameObject.Find ("Canvas_ui/Root").transform);
	}

	//普通购买方式
	public void BuyProduct(string productName)
	{
		GameManager.GetInstance().showWaiting(30);
		payManager.Buyproduct(productName);
	}

	//正常购买方式
	public void buyHelp(){
		GameManager.GetInstance().showWaiting(30);
		print(GameManager.GetInstance().GetCurLevel());
		// The product name comes from the saved "curLevel" pref through PayManager.GetProductName.
		payManager.Buyproduct(PayManager.GetProductName(GetInstance().GetCurLevel()));
	}

	public void buyAllHelp(){
		GetInstance().showWaiting(30);
		payManager.Buyproduct("kbyl_alltips");
	}

	public void Failed(){
		// Closes both PanelManager's waiting panel and the one from showWaiting.
		GetInstance ().closeWaiting ();
		closeWaiting_ ();
	}
	//购买成功的回调方法
	public void Buyhelp(){
		GetInstance ().closeWaiting ();
		reqHelp ();
	}

	//金币相关处理
	public int getGoldCount(){
		// A player with no saved gold starts with 20.
		return PlayerPrefs.GetInt ("goldCount",20);
	}

	/// <summary>
	/// Despite the name, the argument is a delta: stored 20 and setGoldCount(-5) saves 15. No lower
	/// bound is applied, so the total can go negative.
	/// </summary>
	public void setGoldCount(int addCount){
		int count = PlayerPrefs.GetInt ("goldCount",20);
		count +=  addCount;
		PlayerPrefs.SetInt ("goldCount",count);
		addGold (getGoldCount());
		if (homePanel.instance != null) {
			homePanel.instance.upDataGold ();
		}
	}

	public int getTipsCount(){
		// A player with no saved tips starts with 5; ChangeTipsCount adds a delta without bounds.
		return PlayerPrefs.GetInt ("TipsCount",5);
	}
	public void ChangeTipsCount(int addCount){
		int count = PlayerPrefs.GetInt ("TipsCount",5);
		count +=  addCount;
		PlayerPrefs.SetInt ("TipsCount",count);
		if (tipsCountChange != null) {
			tipsCountChange();
		}
	}

	/// <summary>
	/// The argument is not read. The label shows the saved count again, and only when cur_level is
	/// nonzero and a game scene is active, because the label path must exist.
	/// </summary>
	public void addGold(int gold){
		if (cur_level != 0&&gameSceneManager.instance!=null ) {
			GameObject.Find ("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text").GetComponent<Text> ().text =
				"X" + GetInstance ().getGoldCount ();
		}
		PanelManager.GetInstance ().closeWaiting ();
		if (goldChangeCall != null) {
			goldChangeCall ();
		}
	}

	public void closeWaiting(){
		PanelManager.GetInstance ().closeWaiting ();
		closeWaiting_ ();
	}

	//打开等待面板
	public void showWaiting(int second){
		// In the macOS editor no waiting panel is shown at all.
		if (Application.platform == RuntimePlatform.OSXEditor)
			return;
		// Any earlier panel is destroyed first, so at most one waiting panel exists.
		closeWaiting_ ();
		GameObject temp = Resources.Load ("Prefabs/public/waiting") as GameObject;
		temp = GameObject.Instantiate (temp);
		// Outside the game scene and the level selection panel, the panel is parented to
		// "Canvas_scene"; otherwise it goes under "Canvas_ui/Root".
		if(gameSceneManager.instance==null&&seleLevelPanel.instance==null)
			temp.transform.SetParent (GameObject.Find ("Canvas_scene").transform, false);
		else
			temp.transform.SetParent (GameObject.Find ("Canvas_ui/Root").transform, false);
		temp.gameObject.SetActive (true);
		waitingPanel = temp;
		// Passing 0 leaves the panel open until closeWaiting_ is called.
		if (second != 0) {
			StartCoroutine (closeCoro(second));
		}
	}
	//关闭等待面板
	public void closeWaiting_(){
		if (waitingPanel!=null) {
			GameObject.Destroy (waitingPanel);
			waitingPanel = null;
		}
	}

	public static int GetStep(int avatarType){
		// A step count that was never saved reads as 1 for each avatar type.
		return PlayerPrefs.GetInt ("step"+avatarType,1);
	}


	public static void SetStep(int count,int avatarType){
		PlayerPrefs.SetInt ("step"+avatarType, count);
	}

	//显示提示面板
	public void showTip(int id ){
		// The panel is loaded once and reused; each call only passes the new id to it.
		if (tipPanelOBJ == null) {
			tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel",GameObject.Find ("Canvas_ui/Root").transform);
		}
		tipPanelOBJ.GetComponent<showTipPanel> ().showTalk (id);
	}


	public void showTip(int id,float showTime,showTipPanel_new.OverCallback cb=null){
		if (tipPanelOBJ == null) {
			tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel_new",GameObject.Find ("Canvas_ui/Root").transform);
		}
		tipPanelOBJ.GetComponent<showTipPanel_new> ().showTalk (id,showTime,cb);
	}

	public static void SetPassLevel(int level){
		PlayerPrefs.SetInt ("isPassLevel" + level , 1);
	}

	public static bool GetPassLevel(int level){
		if (PlayerPrefs.GetInt ("isPassLevel" + level, 0) == 1) {
			return true;
		}
		return false;
	}

	public void showTalk(int id ,readMessagePanel.talkOverCallback CB=null,string root= "Canvas_scene/PanelRoot"){
		// In the Windows standalone player no talk panel is shown, and the callback runs at once.
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			if (CB != null) {
				CB ();
			}
			return;
		}

		// Unlike the other panels, an open talk panel is closed and replaced, so the newest talk
		// always wins.
		if (talkPanelOBJ != null) {
			talkPanelOBJ.GetComponent<readMessagePanel> ().close ();
			talkPanelOBJ = null;
		}
		talkPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/talkPanel",GameObject.Find (root).transform);
		talkPanelOBJ.GetComponent<readMessagePanel> ().showTalk (id,CB);
	}


	public void showSele(int id,readSeleInfoPanel.seleOverCallback CB=null){
		// Loads a new panel on every call and overwrites the stored reference.
		SelePanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/selePanel",GameObject.Find ("Canvas_scene/PanelRoot").transform);
		SelePanelOBJ.GetComponent<readSeleInfoPanel> ().showTalk (id,CB);

	}

	public void showUpdataSJ(){
		showUpdataCount++;

		PanelManager.GetInstance().LoadOther("Prefabs/public/UpdataSJ",GameObject.Find ("Canvas_ui/Root").transform);
		// Every second call resets the counter and restarts the timer in upDataADTime.
		if(showUpdataCount==2){
			showUpdataCount =0;
			upDataADTime ();
		}

	}

	public void showSelep(int id ,float time)
	{
		PanelManager.GetInstance().LoadOther("Prefabs/public/sleepPanel",GameObject.Find ("Canvas_ui/Root").transform);
		// The id travels as the timer's object argument, and showTipOBJ casts it back to int, so
		// it must stay an int.
		timerManager.GetInstance ().addTimer (time,showTipOBJ, id);
	}

	void showTipOBJ(int id, object obj)
	{
		showTip ((int)obj);
	}


	/// <summary>
	/// Started by showWaiting only when its second count is nonzero.
	/// </summary>
	IEnumerator closeCoro(int second){
		// Only the panel shown with this call is closed, not one shown again later.
		GameObject panel = waitingPanel;
		yield return new WaitForSeconds (second);
		if (waitingPanel == panel)
			closeWaiting_ ();
	}

	public void goToWB(){
		Application.OpenURL ("http://weibo.com/examplestudio");
	}

	public void goToPJ(){
		if (isChinaAPP) {
			Application.OpenURL ("https://www.3839.com/a/94703.htm");
		} else {
			Application.OpenURL ("https://www.3839.com/a/94703.htm");
		}
	}

	public void moGame(){
		// isChinaAPP chooses which of the two external pages opens.
		if (isChinaAPP) {
			Application.OpenURL ("http://www.studio.example");
		} else {
			Application.OpenURL ("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		}
	}

	public void setEventIsOk(string name){
		// Keeps a comma-separated list of names so that deleAllEvent can remove them. Setting "a"
		// and then "b" stores "a,b"; a repeated name is appended again.
		string allMessage = PlayerPrefs.GetString ("allEvent", "");
		if (allMessage == "") {
			allMessage += name;
		} else {
			allMessage += "," + name;
		}
		PlayerPrefs.SetString ("allEvent",allMessage);

		PlayerPrefs.SetInt (name,1);
	}


	public bool GetEventIsOk(string name){
		// A name that was never set reads as 0, so it reports false.
		if (PlayerPrefs.GetInt (name) != 0) {
			return true;
		}

		return false;
	}


	public void deleAllEvent(){
		string allMessage = PlayerPrefs.GetString ("allEvent", "");
		// A name containing a comma is split into parts, and those parts are what get deleted.
		string[] eventNames = allMessage.Split (',');
		for(int i=0;i<eventNames.Length;i++)
		{
			PlayerPrefs.DeleteKey (eventNames [i]);
		}
		PlayerPrefs.DeleteKey ("allEvent");
	}

	public void showDead(){
		// Clears the three saved positions and increments "deadTimer" before the death sequence
		// starts.
		PlayerPrefs.DeleteKey ("s16Position");
		PlayerPrefs.DeleteKey ("s5Position");
		PlayerPrefs.DeleteKey ("s6Position");
		int deadTimer = PlayerPrefs.GetInt ("deadTimer",0);
		deadTimer++;
		PlayerPrefs.SetInt ("deadTimer",deadTimer);



		PanelManager.GetInstance ().LoadOther ("Prefabs/public/deadheiping",GameObject.Find ("Canvas_ui/Root").transform);

		// Two seconds later gameSceneManager.instance must still exist to show "scene1"; talk 6
		// follows at four seconds.
		timerManager.GetInstance ().addTimer (2,(id,obj)=>{
			gameSceneManager.instance.showPanel("scene1",true,true);
		});

		timerManager.GetInstance ().addTimer (4,(id,obj)=>{
			showTalk(6,null,"Canvas_scene/PanelRoot");
		});
	}

}
