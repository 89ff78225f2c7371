/*
 * Runs one scene panel. Its numbered btn_N children open sub-panels by name, and items under
 * getItemRoot or inside opened cabinets are picked up by click. Start finds the child objects,
 * fills default panel names, wires the click handlers and calls initData. Each later OnEnable
 * calls initData again, so the visible buttons, cabinets and items follow the progress that
 * SQLManager stores for the current level and this scene. The Over methods save a finished slot,
 * set the matching isOver field and raise its valueChange event for subscribers. A black mask
 * fades out on each enable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class scenePanel_common : MonoBehaviour
{
    /// <summary>
    /// Scene number of this panel. Every SQLManager read and write here is keyed by it, OnEnable
    /// copies it to GameManager, and initStr builds default panel names from it.
    /// </summary>
    public int Cur_scene;
    /// <summary>
    /// Panel names that Click opens for btn_1 to btn_21, matched by number. initStr fills the empty
    /// ones except str7, str8 and str9, so those three keep whatever the Inspector gives them.
    /// </summary>
    public string str1;
    public string str2;
    public string str3;
    public string str4;
    public string str5;
    public string str6;
    public string str7;
    public string str8;
    public string str9;
    public string str10;
    public string str11;
    public string str12;
    public string str13;
    public string str14;
    public string str15;
    public string str16;
    public string str17;
    public string str18;
    public string str19;
    public string str20;
    public string str21;
    private Transform btn_1;
    private Transform btn_10;
    private Transform btn_11;
    private Transform btn_12;
    private Transform btn_13;
    private Transform btn_14;
    private Transform btn_15;
    private Transform btn_16;
    private Transform btn_17;
    private Transform btn_18;
    private Transform btn_19;
    private Transform btn_2;
    private Transform btn_20;
    private Transform btn_21;
    private Transform btn_3;
    private Transform btn_4;
    private Transform btn_5;
    private Transform btn_6;
    private Transform btn_7;
    private Transform btn_8;
    private Transform btn_9;
    /// <summary>
    /// Finished flags for the numbered slots. initData and ChangeValueToFlase set them by
    /// reflection on the name "isOver" plus the number, so renaming one breaks those lookups. No
    /// fields exist for 7, 8 and 9.
    /// </summary>
    public bool isOver1;
    public bool isOver10;
    public bool isOver11;
    public bool isOver12;
    public bool isOver13;
    public bool isOver14;
    public bool isOver15;
    public bool isOver16;
    public bool isOver17;
    public bool isOver18;
    public bool isOver19;
    public bool isOver2;
    public bool isOver20;
    public bool isOver21;
    public bool isOver3;
    public bool isOver4;
    public bool isOver5;
    public bool isOver6;
    /// <summary>
    /// Set at the end of Start. It lets OnEnable skip initData on the first enable, which Unity
    /// runs before Start has found the child objects.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// initData reloads eventOver1 to eventOver4 from saved data. eventOver5 changes only through
    /// OverEvent5.
    /// </summary>
    public bool eventOver1;
    public bool eventOver2;
    public bool eventOver3;
    public bool eventOver4;
    public bool eventOver5;
    private Transform maskObj;
    /// <summary>
    /// Level passed to GameManager.passLevel_sly3 when btn_21 is clicked.
    /// </summary>
    public int nextLevel;
    /// <summary>
    /// Last transform handed to Click, stored before any panel is opened.
    /// </summary>
    public Transform NewClickBtn;

    /// <summary>
    /// Comma-separated button numbers whose NewEventInterface component Start removes. For example,
    /// "3,12" stops btn_3 and btn_12 from reacting to clicks.
    /// </summary>
    public string noEventList;

    /// <summary>
    /// Listeners receive a slot's finished state: true from an Over method, false from
    /// ChangeValueToFlase, or the saved value during initData.
    /// </summary>
    public delegate void EventHandler(bool value);

    public event EventHandler valueChange1;

    public event EventHandler valueChange2;

    public event EventHandler valueChange3;

    public event EventHandler valueChange4;

    public event EventHandler valueChange5;

    public event EventHandler valueChange6;

    public event EventHandler valueChange10;

    public event EventHandler valueChange11;

    public event EventHandler valueChange12;

    public event EventHandler valueChange13;

    public event EventHandler valueChange14;

    public event EventHandler valueChange15;

    public event EventHandler valueChange16;

    public event EventHandler valueChange17;

    public event EventHandler valueChange18;

    public event EventHandler valueChange19;

    public event EventHandler valueChange20;

    public event EventHandler valueChange21;

    public event EventHandler valueChange22;

    private Transform sceneOBJ1;
    private Transform sceneOBJ2;
    private Transform sceneOBJ3;
    private Transform sceneOBJ4;
    private Transform sceneOBJ5;
    private Transform sceneOBJ6;
    private Transform sceneOBJ7;
    private Transform sceneOBJ8;
    private Transform showOBJ;

    void Awake()
    {
        // Unity appends "(Clone)" to instantiated objects. Stripping it lets a prefab named X be
        // registered as X whether it was placed in the scene or instantiated.
        string objName = this.gameObject.name;
        objName = objName.Replace("(Clone)", "");
        gameSceneManager.instance.registerGlobalOBJ(objName,this.gameObject);
    }
    //开始
    private void Start()
    {
        btn_1 = transform.Find("btn_1");
        btn_2 = transform.Find("btn_2");
        btn_3 = transform.Find("btn_3");
        btn_4 = transform.Find("btn_4");
        btn_5 = transform.Find("btn_5");
        btn_6 = transform.Find("btn_6");
        btn_7 = transform.Find("btn_7");
        btn_8 = transform.Find("btn_8");
        btn_9 = transform.Find("btn_9");
        btn_10 = transform.Find("btn_10");
        btn_11 = transform.Find("btn_11");
        btn_12 = transform.Find("btn_12");
        btn_13 = transform.Find("btn_13");
        btn_14 = transform.Find("btn_14");
        btn_15 = transform.Find("btn_15");
        btn_16 = transform.Find("btn_16");
        btn_17 = transform.Find("btn_17");
        btn_18 = transform.Find("btn_18");
        btn_19 = transform.Find("btn_19");
        btn_20 = transform.Find("btn_20");
        btn_21 = transform.Find("btn_21");
        showOBJ = transform.Find("showOBJ");
        maskObj = transform.Find("mask");
        // The mask image stops catching raycasts, so clicks pass through it while it fades.
        maskObj.GetComponent<Image>().raycastTarget = false;
        // init and initStr must run before initData and before any click, because Click, UseItem
        // and initData read the fields they fill.
        init();
        initStr();

        // Every numbered button sends its clicks to the one Click handler, which tells them apart
        // by comparing transforms.
        Transform[] buttons = new Transform[]
        {
            btn_1, btn_2, btn_3, btn_4, btn_5, btn_6, btn_7,
            btn_8, btn_9, btn_10, btn_11, btn_12, btn_13, btn_14,
            btn_15, btn_16, btn_17, btn_18, btn_19, btn_20, btn_21
        };
        foreach (Transform button in buttons)
        {
            NewEventInterface.AddOnEvent(button, Click, "onClick");
        }
        // Items lying loose in the scene, and those in its opened cabinets, are picked up with a
        // click.
        Transform getItemRoot = transform.Find("getItemRoot");
        for (int i = 0; i < getItemRoot.childCount; i++)
        {
            NewEventInterface.AddOnEvent(getItemRoot.GetChild(i), getItemClick, "onClick");
        }
        // Each child of openGuiziRoot is one opened cabinet, and that child's own children are the
        // items inside it.
        Transform openGuiziRoot = transform.Find("openGuiziRoot");
        for (int y = 0; y < openGuiziRoot.childCount; y++)
        {
            for (int z = 0; z < openGuiziRoot.GetChild(y).childCount; z++)
            {
                NewEventInterface.AddOnEvent(openGuiziRoot.GetChild(y).GetChild(z), getItemClick, "onClick");
            }
        }

        initData();

        // Runs after all handlers are attached. Each listed number maps to the child "btn_" plus
        // that number, whose NewEventInterface component is destroyed.
        if (noEventList != "")
        {
            string[] array = noEventList.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < array.Length; i++)
            {
                Destroy(transform.Find("btn_" + array[i]).GetComponent<NewEventInterface>());
            }
        }
        isInit = true;
    }

    private void OnEnable()
    {
        // Publishes this scene as the current one, both as a static field and through the manager
        // instance.
        GameManager.cur_scene = Cur_scene;
        GameManager.GetInstance().SetCurScene(Cur_scene);
        // On first activation OnEnable runs before Start, so the mask may not have been looked up
        // yet.
        if (maskObj == null)
        {
            maskObj = transform.Find("mask");
        }
        maskObj.gameObject.SetActive(true);
        // The mask starts fully black and fades to transparent over one second. OnKill hides it,
        // and DOTween kills the tween when it completes with its default auto-kill.
        maskObj.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        maskObj.GetComponent<Image>().DOFade(0f, 1f).OnKill(delegate()
        {
            maskObj.gameObject.SetActive(false);
        });
        // On the first enable Start calls initData itself once the children are cached. Later
        // enables refresh here.
        if(isInit)
        {
            initData();
        }



    }

    private void OnDisable()
    {

        // Sets the mask alpha back to 1 at once through a zero-duration tween.
        maskObj.GetComponent<Image>().DOFade(1f, 0f);

    }
    private void initData()
    {
        // Loads slots 1 to 21. A saved value of exactly 1 means finished, and any other value
        // gives false. Indexes 7, 8 and 9 are skipped because the class has no isOver field for
        // them.
        for (int i = 1; i < 22; i++)
        {
            int num = SQLManager.GetInstance().GetOverGuiZi(GameManager.cur_level, Cur_scene, i);
            bool b = false;
            if (num == 1)
            {
                b = true;
            }
            if(i != 7 && i != 8 && i != 9)
            {
            this.GetType().GetField("isOver" + i).SetValue(this, b);
            }
            
        }

        // An opened cabinet is shown only when its saved state, looked up by the child's name, is
        // above zero. Inside it, only items not yet picked up are shown.
        Transform openGuiziRoot = transform.Find ("openGuiziRoot");
        for (int y = 0; y < openGuiziRoot.childCount; y++)
        {
            if(SQLManager.GetInstance().GetGuiZiState(openGuiziRoot.GetChild(y).name,GameManager.cur_level,Cur_scene)>0)
            {



                openGuiziRoot.GetChild(y).gameObject.SetActive(true);



            }else
            {


                openGuiziRoot.GetChild(y).gameObject.SetActive(false);

            }


            if(openGuiziRoot.GetChild(y).childCount > 0)
            {
            for (int z = 0; z < openGuiziRoot.GetChild(y).childCount; z++)
            {



                
                    // The pickup state is queried by item name and level with no scene number,
                    // unlike the cabinet state above.
                    bool pickedUp = SQLManager.GetInstance().GetGetItemState(openGuiziRoot.GetChild(y).GetChild(z).name,GameManager.cur_level);

                if(!pickedUp)
                {
                    openGuiziRoot.GetChild(y).GetChild(z).gameObject.SetActive(true);

                }else
                {
                    openGuiziRoot.GetChild(y).GetChild(z).gameObject.SetActive(false);

                }
                    

            }

            }
      
        }

        // Loads event flags 1 to 4 only. Each one is passed to changeValueEvent with the same
        // index, which reaches the valueChange1 to valueChange4 listeners.
        for (int i = 1; i < 5; i++)
        {
            int num = SQLManager.GetInstance().GetOverEvent(GameManager.cur_level, Cur_scene, i);
            bool b = false;
            if (num == 1)
            {
                b = true;
            }
            this.GetType().GetField("eventOver" + i).SetValue(this, b);
            changeValueEvent(i,b);
        }

        // Re-shows items placed into sceneOBJ1 to sceneOBJ8. A child whose saved state is false is
        // left as it is, not hidden.
        for (int i = 1; i < 9; i++)
        {
            Transform obj = transform.Find ("sceneOBJ" + i);
            if (obj.childCount > 0)
            {
                for (int b = 0; b < obj.childCount; b++)
                {
                    if (SQLManager.GetInstance ().GetPutItemState (obj.GetChild (b).name, GameManager.cur_level, Cur_scene))
                    {
                        obj.GetChild (b).gameObject.SetActive (true);
                    }

                }
            }
        }


        // Loose items stay visible until picked up. Once getItemClick has saved a pickup, the item
        // stays hidden on every later enable.
        Transform getItemRoot = transform.Find("getItemRoot");
                if (getItemRoot.childCount > 0)
                {
                    for (int b = 0; b < getItemRoot.childCount; b++)
                    {
                        bool pickedUp = SQLManager.GetInstance().GetGetItemState(getItemRoot.GetChild(b).name, GameManager.cur_level);

                        if (!pickedUp)
                        {
                            getItemRoot.GetChild(b).gameObject.SetActive(true);
                        }
                        else
                        {
                            getItemRoot.GetChild(b).gameObject.SetActive(false);
                        }
                    }
                }


        // The saved openable buttons are shown first and the saved blocked ones hidden after, so a
        // button named in both lists ends up hidden.
        changeOpenGuizi(SQLManager.GetInstance().GetAllCanOpenName(GameManager.cur_level,Cur_scene));
        changeDontOpenGuizi(SQLManager.GetInstance().GetAllDontCanOpenName(GameManager.cur_level,Cur_scene));

    }
    /// <summary>
    /// Caches the eight containers used by UseItem1 to UseItem8. transform.Find returns null for a
    /// missing child, and the matching UseItem call then throws.
    /// </summary>
    private void init()
    {

        sceneOBJ1 = transform.Find("sceneOBJ1");
        sceneOBJ2 = transform.Find("sceneOBJ2");
        sceneOBJ3 = transform.Find("sceneOBJ3");
        sceneOBJ4 = transform.Find("sceneOBJ4");
        sceneOBJ5 = transform.Find("sceneOBJ5");
        sceneOBJ6 = transform.Find("sceneOBJ6");
        sceneOBJ7 = transform.Find("sceneOBJ7");
        sceneOBJ8 = transform.Find("sceneOBJ8");
    }





    /// <summary>
    /// Fills each empty name as "s" plus the scene plus "_guizi" plus the number. For example, with
    /// Cur_scene 3 an empty str4 becomes "s3_guizi4". Only "" counts as empty.
    /// </summary>
    private void initStr()
    {
        if (str1 == "")
        {
            str1 = "s" + Cur_scene + "_guizi1";
        }
        if (str2 == "")
        {
            str2 = "s" + Cur_scene + "_guizi2";
        }
        if (str3 == "")
        {
            str3 = "s" + Cur_scene + "_guizi3";
        }
        if (str4 == "")
        {
            str4 = "s" + Cur_scene + "_guizi4";
        }
        if (str5 == "")
        {
            str5 = "s" + Cur_scene + "_guizi5";
        }
        if (str6 == "")
        {
            str6 = "s" + Cur_scene + "_guizi6";
        }


        if (str10 == "")
        {
            str10 = "s" + Cur_scene + "_guizi10";
        }
        if (str11 == "")
        {
            str11 = "s" + Cur_scene + "_guizi11";
        }
        if (str12 == "")
        {
            str12 = "s" + Cur_scene + "_guizi12";
        }
        if (str13 == "")
        {
            str13 = "s" + Cur_scene + "_guizi13";
        }
        if (str14 == "")
        {
            str14 = "s" + Cur_scene + "_guizi14";
        }
        if (str15 == "")
        {
            str15 = "s" + Cur_scene + "_guizi15";
        }
        if (str16 == "")
        {
            str16 = "s" + Cur_scene + "_guizi16";
        }
        if (str17 == "")
        {
            str17 = "s" + Cur_scene + "_guizi17";
        }
        if (str18 == "")
        {
            str18 = "s" + Cur_scene + "_guizi18";
        }
        if (str19 == "")
        {
            str19 = "s" + Cur_scene + "_guizi19";
        }
        if (str20 == "")
        {
            str20 = "s" + Cur_scene + "_guizi20";
        }
        if (str21 == "")
        {
            str21 = "s" + Cur_scene + "_guizi21";
        }
    }
    /// <summary>
    /// The picked-up item flies into the bar, and its pickup is saved for this level, so initData
    /// keeps it hidden.
    /// </summary>
    private void getItemClick(Transform tr)
    {
        gameSceneManager.instance.getItem(tr, tr.name);
        SQLManager.GetInstance().ChangeGetItemState(tr.name, GameManager.cur_level, true);
        // Hidden at once, because initData, which hides picked-up items, only runs on start and
        // enable.
        tr.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the mask and hides it again after 0.3 seconds through timerManager calling heidMask.
    /// </summary>
    public void openMask()
    {
        maskObj.gameObject.SetActive(true);
        timerManager.GetInstance().addTimer(0.3f, heidMask);


    }

    /// <summary>
    /// Matches the timer callback signature. Both arguments are ignored.
    /// </summary>
    private void heidMask(int id, object obj)
    {
        maskObj.gameObject.SetActive(false);

    }


    /// <summary>
    /// Returns the second '_'-separated part, or the whole string when there is no '_'. For
    /// example, "item_key_2" gives "key" and "apple" gives "apple".
    /// </summary>
    private string GetItemIndex(string str)
    {
        string[] parts = str.Split(new char[]
        {
            '_'
        });
        string result = "";
        if (parts.Length > 1)
        {
            result = parts[1];
        }
        else
        {
            result = parts[0];
        }
        return result;
    }


    /// <summary>
    /// Hides each btn_N named in a comma-separated list; for example, "4,10" hides btn_4 and
    /// btn_10. "-1" and "" change nothing, and numbers with no such child are skipped.
    /// </summary>
    public void changeDontOpenGuizi(string Overed_Dont_Open_guizi)
    {
        if (Overed_Dont_Open_guizi == "-1")
        {
            return;
        }
        if (Overed_Dont_Open_guizi != "")
        {
            string[] array = Overed_Dont_Open_guizi.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < array.Length; i++)
            {
                if (transform.Find("btn_" + array[i]) != null)
                {
                    transform.Find("btn_" + array[i]).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Uses the same list format and "-1" rule as changeDontOpenGuizi, but activates the named
    /// buttons.
    /// </summary>
    public void changeOpenGuizi(string Overed_Open_guizi)
    {
        if (Overed_Open_guizi == "-1")
        {
            return;
        }
        if (Overed_Open_guizi != "")
        {
            string[] array = Overed_Open_guizi.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < array.Length; i++)
            {
                if (transform.Find("btn_" + array[i]) != null)
                {
                    transform.Find("btn_" + array[i]).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Hides the children of showOBJ named in a comma-separated list. Each name must exist under
    /// showOBJ, since the result of Find is used without a null check.
    /// </summary>
    public void heidShowOBJ(string heidShowOBJName)
    {
        if (heidShowOBJName != "")
        {
            string[] array = heidShowOBJName.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < array.Length; i++)
            {
                showOBJ.Find(array[i]).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reverses an Over call: saves 0 for the slot, clears the field by reflection and tells
    /// listeners false. The index must have an isOver field, so 7, 8 and 9 do not work here.
    /// </summary>
    public void ChangeValueToFlase(int index)
    {
        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,index,0);
        this.GetType().GetField("isOver" + index).SetValue(this, false);
        changeValueEvent(index, false);
    }
    /// <summary>
    /// Steps back a panel, loads PJPanel under Canvas_scene/PanelRoot and plays the door sound.
    /// </summary>
    public void openDoor()
    {



        gameSceneManager.instance.lastPanel(false, true);

        {

            PanelManager.GetInstance().LoadOther ("Prefabs/public/PJPanel", GameObject.Find("Canvas_scene/PanelRoot").transform); 
            audioManager.GetInstance().PlaySoundEffect("music/openDoor");

        }
        // btn_21 replaces btn_20. Clicking btn_21 advances to nextLevel instead of opening a
        // panel.
        btn_20.gameObject.SetActive(false);
        btn_21.gameObject.SetActive(true);


    }


    /// <summary>
    /// Each UseItem method only activates the named child of its sceneOBJ container and saves
    /// nothing. initData shows that child again only when GetPutItemState reports it as placed.
    /// </summary>
    public void UseItem1(string str)
    {
        sceneOBJ1.Find(str).gameObject.SetActive(true);
    }
    public void UseItem2(string str)
    {
        sceneOBJ2.Find(str).gameObject.SetActive(true);
    }
    public void UseItem3(string str)
    {
        sceneOBJ3.Find(str).gameObject.SetActive(true);
    }
    public void UseItem4(string str)
    {
        sceneOBJ4.Find(str).gameObject.SetActive(true);
    }
    public void UseItem5(string str)
    {
        sceneOBJ5.Find(str).gameObject.SetActive(true);
    }
    public void UseItem6(string str)
    {
        sceneOBJ6.Find(str).gameObject.SetActive(true);
    }
    public void UseItem7(string str)
    {
        sceneOBJ7.Find(str).gameObject.SetActive(true);
    }
    public void UseItem8(string str)
    {
        sceneOBJ8.Find(str).gameObject.SetActive(true);
    }


    /// <summary>
    /// The OverEvent methods set the in-memory flag only and save nothing. initData overwrites
    /// eventOver1 to eventOver4 from SQLManager on the next enable.
    /// </summary>
    public void OverEvent2()
    {
        eventOver2 = true;
    }

    public void OverEvent1()
    {
        eventOver1 = true;
    }

    public void OverEvent3()
    {
        eventOver3 = true;
    }

    public void OverEvent4()
    {
        eventOver4 = true;
    }

    public void OverEvent5()
    {
        eventOver5 = true;
    }

    /// <summary>
    /// Raises valueChangeN for index N when it has subscribers. Indexes 7, 8 and 9, and any index
    /// outside 1 to 6 and 10 to 21, raise nothing.
    /// </summary>
    private void changeValueEvent(int index, bool value)
    {
        switch (index)
        {
            case 1:
                {
                    if (valueChange1 != null)
                        valueChange1(value);
                }
                break;
            case 2:
                {
                    if (valueChange2 != null)
                        valueChange2(value);
                }
                break;
            case 3:
                {
                    if (valueChange3 != null)
                        valueChange3(value);
                }
                break;
            case 4:
                {
                    if (valueChange4 != null)
                        valueChange4(value);
                }
                break;
            case 5:
                {
                    if (valueChange5 != null)
                        valueChange5(value);
                }
                break;
            case 6:
                {
                    if (valueChange6 != null)
                        valueChange6(value);
                }
                break;
            case 10:
                {
                    if (valueChange10 != null)
                        valueChange10(value);
                }
                break;
            case 11:
                {
                    if (valueChange11 != null)
                        valueChange11(value);
                }
                break;
            case 12:
                {
                    if (valueChange12 != null)
                        valueChange12(value);
                }
                break;
            case 13:
                {
                    if (valueChange13 != null)
                        valueChange13(value);
                }
                break;
            case 14:
                {
                    if (valueChange14 != null)
                        valueChange14(value);
                }
                break;
            case 15:
                {
                    if (valueChange15 != null)
                        valueChange15(value);
                }
                break;
            case 16:
                {
                    if (valueChange16 != null)
                        valueChange16(value);
                }
                break;
            case 17:
                {
                    if (valueChange17 != null)
                        valueChange17(value);
                }
                break;
            case 18:
                {
                    if (valueChange18 != null)
                        valueChange18(value);
                }
                break;
            case 19:
                {
                    if (valueChange19 != null)
                        valueChange19(value);
                }
                break;
            case 20:
                {
                    if (valueChange20 != null)
                        valueChange20(value);
                }
                break;
            case 21:
                {
                    if (valueChange21 != null)
                        valueChange21(value);
                }
                break;
        }
    }

    /// <summary>
    /// Each OverN saves 1 for slot N under the current level and this scene, sets isOverN and
    /// raises valueChangeN with true.
    /// </summary>
    public void Over1()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,1,1);
        isOver1 = true;
        changeValueEvent(1, isOver1);
    }
    public void Over2()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,2,1);
        isOver2 = true;
        changeValueEvent(2, isOver2);

    }
    public void Over3()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,3,1);
        isOver3 = true;
        changeValueEvent(3, isOver3);
    }

    public void Over4()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,4,1);
        isOver4 = true;
        changeValueEvent(4, isOver4);
    }

    public void Over5()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,5,1);
        isOver5 = true;
        changeValueEvent(5, isOver5);
    }

    public void Over6()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,6,1);
        isOver6 = true;
        changeValueEvent(6, isOver6);
    }

    public void Over10()
    {


        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,10,1);
        isOver10 = true;
        changeValueEvent(10, isOver10);
    }
    public void Over11()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,11,1);
        isOver11 = true;
        changeValueEvent(11, isOver11);

    }
    public void Over12()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,12,1);
        isOver12 = true;
        changeValueEvent(12, isOver12);
    }

    public void Over13()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,13,1);
        isOver13 = true;
        changeValueEvent(13, isOver13);
    }

    public void Over14()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,14,1);
        isOver14 = true;
        changeValueEvent(14, isOver14);
    }

    public void Over15()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,15,1);
        isOver15 = true;
        changeValueEvent(15, isOver15);
    }

    public void Over16()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,16,1);
        isOver16 = true;
        changeValueEvent(16, isOver16);
    }

    public void Over17()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,17,1);
        isOver17 = true;
        changeValueEvent(17, isOver17);
    }

    public void Over18()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,18,1);
        isOver18 = true;
        changeValueEvent(18, isOver18);
    }

    public void Over19()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,19,1);
        isOver19 = true;
        changeValueEvent(19, isOver19);
    }
    public void Over20()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,20,1);
        isOver20 = true;
        changeValueEvent(20, isOver20);
    }
    public void Over21()
    {

        SQLManager.GetInstance().SaveOverGuiZi(GameManager.cur_level,Cur_scene,21,1);
        isOver21 = true;
        changeValueEvent(21, isOver21);
    }

    /// <summary>
    /// The GetOver methods return the in-memory flags, which follow saved data after initData or an
    /// Over call.
    /// </summary>
    public bool GetOver1()
    {
        return isOver1;
    }
    public bool GetOver2()
    {
        return isOver2;
    }
    public bool GetOver3()
    {
        return isOver3;
    }
    public bool GetOver4()
    {
        return isOver4;
    }
    public bool GetOver5()
    {
        return isOver5;
    }
    public bool GetOver6()
    {
        return isOver6;
    }
    public bool GetOver10()
    {
        return isOver10;
    }
    public bool GetOver11()
    {
        return isOver11;
    }
    public bool GetOver12()
    {
        return isOver12;
    }
    public bool GetOver13()
    {
        return isOver13;
    }
    public bool GetOver14()
    {
        return isOver14;
    }
    public bool GetOver15()
    {
        return isOver15;
    }
    public bool GetOver16()
    {
        return isOver16;
    }
    public bool GetOver17()
    {
        return isOver17;
    }
    public bool GetOver18()
    {
        return isOver18;
    }
    public bool GetOver19()
    {
        return isOver19;
    }
    public bool GetOver20()
    {
        return isOver20;
    }
    public bool GetOver21()
    {
        return isOver21;
    }

    /// <summary>
    /// The event flags can differ from saved data, because the OverEvent methods do not save.
    /// </summary>
    public bool GetOverEvent1()
    {
        return eventOver1;
    }

    public bool GetOverEvent2()
    {
        return eventOver2;
    }
    public bool GetOverEvent3()
    {
        return eventOver3;
    }
    public bool GetOverEvent4()
    {
        return eventOver4;
    }



    public bool GetOverEvent5()
    {
        return eventOver5;
    }
    /// <summary>
    /// Stores the clicked transform, then finds the matching button by reference. A transform that
    /// matches no button does nothing.
    /// </summary>
    public void Click(Transform tr)
    {
        NewClickBtn = tr;
        if (tr == btn_1)
        {
            gameSceneManager.instance.showPanel(str1, true, false);
            return;
        }
        if (tr == btn_2)
        {
            gameSceneManager.instance.showPanel(str2, true, false);
            return;
        }
        if (tr == btn_3)
        {
            gameSceneManager.instance.showPanel(str3, true, false);
            return;
        }
        if (tr == btn_4)
        {
            gameSceneManager.instance.showPanel(str4, true, false);
            return;
        }
        if (tr == btn_5)
        {
            gameSceneManager.instance.showPanel(str5, true, false);
            return;
        }
        if (tr == btn_6)
        {
            gameSceneManager.instance.showPanel(str6, true, false);
            return;
        }
        // btn_7 and btn_8 pass true as the third showPanel argument, unlike every other button.
        if (tr == btn_7)
        {
            gameSceneManager.instance.showPanel(str7,true,true);
            return;
        }
        if (tr == btn_8)
        {
            gameSceneManager.instance.showPanel(str8,true,true);
            return;
        }
        // When str9 is empty, btn_9 steps back through lastPanel instead of opening a panel.
        if (tr == btn_9)
        {
            if (str9 == "")
            {
                gameSceneManager.instance.lastPanel(true, false);
                return;
            }
            gameSceneManager.instance.showPanel(str9, true, false);
            return;
        }
        if (tr == btn_10)
        {
            gameSceneManager.instance.showPanel(str10, true, false);
            return;
        }
        if (tr == btn_11)
        {
            gameSceneManager.instance.showPanel(str11, true, false);
            return;
        }
        if (tr == btn_12)
        {
            gameSceneManager.instance.showPanel(str12, true, false);
            return;
        }
        if (tr == btn_13)
        {
            gameSceneManager.instance.showPanel(str13, true, false);
            return;
        }
        if (tr == btn_14)
        {
            gameSceneManager.instance.showPanel(str14, true, false);
            return;
        }
        if (tr == btn_15)
        {
            gameSceneManager.instance.showPanel(str15, true, false);
            return;
        }
        if (tr == btn_16)
        {
            gameSceneManager.instance.showPanel(str16, true, false);
            return;
        }
        if (tr == btn_17)
        {
            gameSceneManager.instance.showPanel(str17, true, false);
            return;
        }
        if (tr == btn_18)
        {
            gameSceneManager.instance.showPanel(str18, true, false);
            return;
        }
        if (tr == btn_19)
        {
            gameSceneManager.instance.showPanel(str19, true, false);
            return;
        }
        if (tr == btn_20)
        {
            gameSceneManager.instance.showPanel(str20, true, false);
            return;
        }
        if (tr == btn_21)
        {
            GameManager.passLevel_sly3(nextLevel);
            return;
        }
    }

}
