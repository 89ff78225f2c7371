/*
 * Drives an open/close toggle in which a close button and an open button swap visibility while a
 * "root" container is shown or hidden. Start restores the saved open state through SQLManager,
 * then shows or hides each child of root that has its own save key, and then calls onOpen. Each
 * click writes the new state back and, when The_GuiZiName is set, saves it under that name and
 * mirrors it onto the matching object under CallObj's "openGuiziRoot". A click can also play a
 * sound.
 */
using UnityEngine;

public class canOpen_closeGuiziRoot : baseGuizi {
    Transform close_btn;
    Transform open_btn;
    Transform root;

    public string The_GuiZiName;
    public string saveRootInfo;
    public bool openOrCloseVoice;
    public string VoiceName;

    void Start() {
        close_btn = transform.Find("close_btn");
        open_btn = transform.Find("open_btn");
        root = transform.Find("root");
        NewEventInterface.AddOnEvent(close_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(open_btn, Click, "onClick");

        // The last argument is passed as true here, in the slot where initChildRoot passes each
        // child's DefaultValue; open_btn and close_btn are always set opposite, so only one is
        // visible.
        if (SQLManager.GetInstance().GetOPState(saveRootInfo, LevelInGame, sceneInGame, true)) {
            root.gameObject.SetActive(true);
            open_btn.gameObject.SetActive(false);
            close_btn.gameObject.SetActive(true);
        }
        else {
            root.gameObject.SetActive(false);
            open_btn.gameObject.SetActive(true);
            close_btn.gameObject.SetActive(false);
        }

        initChildRoot();

        onOpen();
    }

    void initChildRoot() {
        // Children without a baseGuizi, or with an empty saveOpenInfoKey, keep whatever active
        // state they already have.
        for (int i = 0; i < root.childCount; i++) {
            baseGuizi childGuizi = root.GetChild(i).GetComponent<baseGuizi>();
            if (childGuizi != null) {
                if (childGuizi.saveOpenInfoKey != "") {
                    if (SQLManager.GetInstance().GetOPState(childGuizi.saveOpenInfoKey, LevelInGame, sceneInGame, childGuizi.DefaultValue)) {
                        root.GetChild(i).gameObject.SetActive(true);
                    }
                    else {
                        root.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void Click(Transform tr) {
        if (tr == close_btn) {
            if (saveRootInfo != "") {
                SQLManager.GetInstance().ChangeOPState(saveRootInfo, LevelInGame, sceneInGame, false);
            }
            root.gameObject.SetActive(false);
            open_btn.gameObject.SetActive(true);
            close_btn.gameObject.SetActive(false);

            // An empty The_GuiZiName skips both the saved state and the mirrored object, and a
            // missing "openGuiziRoot/<name>" child is tolerated.
            if (The_GuiZiName != "") {
                SQLManager.GetInstance().ChangeGuiZiState(The_GuiZiName, LevelInGame, sceneInGame, false);
                Transform thingObj = CallObj.transform.Find("openGuiziRoot/" + The_GuiZiName);
                if (thingObj != null) {
                    thingObj.gameObject.SetActive(false);
                }
            }
        }
        else if (tr == open_btn) {
            if (saveRootInfo != "") {
                SQLManager.GetInstance().ChangeOPState(saveRootInfo, LevelInGame, sceneInGame, true);
            }
            root.gameObject.SetActive(true);
            open_btn.gameObject.SetActive(false);
            close_btn.gameObject.SetActive(true);

            if (The_GuiZiName != "") {
                SQLManager.GetInstance().ChangeGuiZiState(The_GuiZiName, LevelInGame, sceneInGame, true);
                Transform thingObj = CallObj.transform.Find("openGuiziRoot/" + The_GuiZiName);
                if (thingObj != null) {
                    thingObj.gameObject.SetActive(true);
                }
            }
        }

        // The sound plays after either branch; an empty VoiceName falls back to "music/guizi", and
        // otherwise "music/" + VoiceName is used, e.g. "door" gives "music/door".
        if (openOrCloseVoice) {
            if (VoiceName == "") {
                audioManager.GetInstance().PlaySoundEffect("music/guizi");
            }
            else {
                audioManager.GetInstance().PlaySoundEffect("music/" + VoiceName);
            }
        }
    }
}
