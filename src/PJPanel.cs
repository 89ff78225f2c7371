/*
 * Shows a prompt that asks the player to rate the game, with three buttons under bg. Close and
 * refuse just destroy the panel, while goto destroys it and calls GameManager.goToPJ. Start looks
 * up the buttons, animates bg to full scale, wires each button's clicks to Click through
 * EventInterface and fills the texts for the device language. The four Text fields are not looked
 * up in code, so they must be assigned on the object, or changeText fails on its first assignment.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PJPanel : MonoBehaviour
{
    private Transform jujue_btn;
    private Transform pj_btn;
    private Transform close_btn;
    public Text tex1;
    public Text tex2;
    public Text btnText1;
    public Text btnText2;

    // Start is called before the first frame update
    void Start()
    {
        jujue_btn = transform.Find("bg/jujue");
        pj_btn = transform.Find("bg/goto");
        close_btn = transform.Find("bg/close");
        // DOTween animates bg's scale from whatever it starts at to (1,1,1) over 0.5 seconds, so
        // the panel pops in instead of appearing at once.
        transform.Find("bg").DOScale(new Vector3(1,1,1),0.5f);
        EventInterface.AddOnEvent(pj_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(jujue_btn.gameObject, this.gameObject, "Click", "onClick");
        changeText();
    }
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform btnTransform = go.transform;
        // Buttons are told apart by comparing the clicked object's Transform with the ones cached
        // in Start; a click from any other object passes both checks and only plays the sound.
        if (btnTransform == close_btn|| btnTransform==jujue_btn)
        {
            Destroy(this.gameObject);
        }
        if (btnTransform == pj_btn)
        {
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so this call still runs after the
            // panel has been marked for destruction.
            GameManager.GetInstance().goToPJ();
        }
    }

    private void changeText(){
        // The enum name is matched as a string, e.g. SystemLanguage.French gives "French". Chinese
        // and ChineseSimplified get identical simplified text and ChineseTraditional gets its own,
        // while any language not listed, such as Spanish, falls to the English default.
        switch(Application.systemLanguage.ToString()){
            case "ChineseSimplified":
                
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case "Korean":
                tex1.text = "우리의 게임을 다운로드 해 주셔서 감사합니다\n\n성실한 초대 평가할";
                tex2.text = "무시이 평가되었다";
                btnText1.text = "거부";
                btnText2.text = "평가";
                break;
            case "Chinese":
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case "English":
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
            case "French":
                tex1.text = "Merci de télécharger nos jeux\n\nUne invitation sincère à évaluer";
                tex2.text = "Il a été évalué Ignorer";
                btnText1.text = "refuser";
                btnText2.text = "évaluer";
                break;
            case "German":
                tex1.text = "Vielen Dank für das Herunterladen unserer Spiele\n\nEine aufrichtige Einladung zu bewerten";
                tex2.text = "Es wurde Ignorieren bewertet";
                btnText1.text = "abschlagen";
                btnText2.text = "bewerten";
                break;
            case "Japanese":
                tex1.text = "私たちのゲームをダウンロードしていただき、ありがとうございます\n\n評価する誠実な招待状";
                tex2.text = "無視することが評価されました";
                btnText1.text = "断ります";
                btnText2.text = "評価します";
                break;
            case "Russian":
                tex1.text = "Благодарим Вас за загрузку наших игр\n\nИскреннее приглашение оценить";
                tex2.text = "Это было оценено Игнорируйте";
                btnText1.text = "отказываться";
                btnText2.text = "оценивать";
                break;
            case "ChineseTraditional":
                tex1.text = "感謝您下載我們的遊戲\n\n誠懇的邀請給個評價";
                tex2.text = "已評價請忽略";
                btnText1.text = "拒絕";
                btnText2.text = "評價";
                break;
            default:
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
        }
    }
    
}
