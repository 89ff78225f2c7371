/*
 * Loads a remote list of other games and their icons once per app run. GetInstance creates the
 * single component on demand; DownLoadConfig registers one callback, fetches and parses
 * config.txt, then downloads one icon per entry, and calls back when every icon has arrived or the
 * fetch fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoreGameManager : MonoBehaviour {

	private static GameObject obj;

	private static MoreGameManager instance;

	public delegate void EventHandler(bool value);
	/// <summary>
	/// Holds at most the latest caller's callback, since DownLoadConfig clears it first.
	/// </summary>
	public static event EventHandler downLodeOver;
	//下载的链接
	public Dictionary<string , string> urlList = new Dictionary<string , string>();
    //下载的是否成功
    public bool isHaveInfo;
    //存储图片
    public Dictionary<int , Sprite> iconInfo = new Dictionary<int , Sprite>();

	void Start() {

		DontDestroyOnLoad(gameObject);
		
	}
    void OnDestroy()
    {
    }

	public static MoreGameManager GetInstance() 
	{
		if (instance == null)
		{
			obj = new GameObject();
			obj.name = "MoreGameManager";
			instance = obj.AddComponent (typeof(MoreGameManager)) as MoreGameManager;
		}
		return instance;
	}

	//下载配置文件的函数
	public void DownLoadConfig(EventHandler callbc = null)
	{
		// Earlier subscribers are dropped, so only callbc hears about this request.
		downLodeOver = null;

		downLodeOver += callbc;

		//看是否存在数据，存在就使用，不存在就去网络下载
		if(urlList.Count > 0) 
		{
			if(downLodeOver != null) {
                downLodeOver(isHaveInfo);
            }
		}
		else
		{
			//去配置文件服务器下载配置文件
			StartCoroutine (UploadConfig());
		}
	}

    public void deleCall(EventHandler callbc)
    {

        downLodeOver -= callbc;

    }


    IEnumerator UploadConfig()
	{
        // Used only as a cache-busting query value.
        string timeDay = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        WWW www = new WWW(GameManager.MoreGameURL + "/config.txt"+"?v=" + timeDay);

         yield return www;
		
		if(!string.IsNullOrEmpty(www.error))
		{

            print(www.error);
            isHaveInfo = false;
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
		}
		else
		{
            isHaveInfo = true;
            string[] lines = www.text.Split('\n');
			
			//解析配置表,把下载配置放到集合里面
			for (int i = 0; i < lines.Length; i++) {
				//去掉下载配置文件里读取的\r
				string line = lines [i].Replace ("\r", "");

                print(line);
				
				string[] fields = line.Split('|');
                // A line needs at least three |-separated fields: fields[1] becomes the key,
                // fields[0] the value, and a line whose third field equals GameManager.GameID is
                // left out.
                if (fields.Length < 3)
                {
                    continue;
                }
                if (fields[2] != GameManager.GameID)
                {
                    urlList.Add(fields[1], fields[0]);
                }
			}

            configDownLoadOver();
		}
	}

	//配置表下载完成下载图标
	void configDownLoadOver() {
		foreach(string index in urlList.Keys) {
			StartCoroutine (downLoadImage(index));
		}
	}
	
	//通过配置表去下载图标
	IEnumerator downLoadImage(string index) {
        string timeDay = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        WWW www = new WWW(GameManager.MoreGameURL + index + ".PNG"+"?v=" + timeDay);
		yield return www;

		Texture2D tex = www.texture;
		www.Dispose();

        Sprite s = Sprite.Create(tex, new Rect(0 , 0 , tex.width , tex.height) , new Vector2(0.5f , 0.5f));

        // The key is both the icon's file name and, parsed as int, its iconInfo key.
        iconInfo.Add(int.Parse(index) , s);

        // Icons finish in any order; the callback fires when the last lands, e.g. the third of
        // three entries.
        if (iconInfo.Count == urlList.Count)
        {
            isHaveInfo = true;

            if (downLodeOver != null)
            {
                downLodeOver( isHaveInfo);
            }

        }
		
	}

	
}
