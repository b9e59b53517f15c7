/*
 * Shows a localized level-start banner for three seconds each time this object is enabled, then
 * hides it. OnEnable picks the infinity-mode or the normal text from
 * ApplicationController.levelInfinity and restarts the timer, and Update turns the whole
 * GameObject off once three seconds have passed, so enabling it again replays the banner. Both
 * text setters hide the two text objects first and then show one: the legacy UI Text for the
 * Chinese and Korean branches, or the TextMeshPro object for every other language.
 */
using UnityEngine;
using TMPro;
using PathologicalGames;
using UnityEngine.UI;

public class GameStartText : MonoBehaviour
{
    public GameObject m_GameStartTextObj;
    public GameObject m_GameStartTextLocalObj;
    public TextMeshProUGUI m_GameStartText;
    public Text m_GameStartLocalText;
    /// <summary>
    /// Seconds since the banner was enabled; it is reset in OnEnable, so each showing gets a full
    /// three seconds.
    /// </summary>
    private float m_Timer;

    // Use this for initialization
	void OnEnable ()
    {
        if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT)
        {
            SetInfinityGameStartText();
        }
        else
        {
            SetGameStartText();
        }
        m_Timer = 0f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        m_Timer += Time.deltaTime;
        // Turning the GameObject off also stops Update, so the timer freezes here until the next
        // OnEnable resets it.
        if (m_Timer >= 3f)
        {
            gameObject.SetActive(false);
        }
	}

    // ゲームスタート時のテキストをセット
    private void SetGameStartText()
    {
        // Both objects are hidden first, so that if the language changed since the last showing
        // the previously used object does not stay visible next to the new one.
        m_GameStartTextObj.SetActive(false);
        m_GameStartTextLocalObj.SetActive(false);
        if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED)
        {
            // 中文简体
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text = "开始级别 " + ApplicationController.stageLevel.ToString();
        }
        else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL)
        {
            // 中文繁體
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text ="開始級別 " + ApplicationController.stageLevel.ToString();
        }
        else if (ApplicationController.language == Const.Language.KOREAN)
        {
            // 한국어
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text = "레벨 " + ApplicationController.stageLevel.ToString() + "\n스타트";
        }
        else
        {
            // 英語
            m_GameStartTextObj.SetActive(true);
            // Any language not matched above falls through to English; for example, stage level 3
            // gives "LEVEL 3", a line break, then "START".
            m_GameStartText.text = "LEVEL " + ApplicationController.stageLevel.ToString() + "\nSTART";
        }
    }

    // インフィニティモードゲームスタート時のテキストをセット
    private void SetInfinityGameStartText()
    {
        // The infinity text has no level number, and it uses the same hide-then-show order as
        // SetGameStartText.
        m_GameStartTextObj.SetActive(false);
        m_GameStartTextLocalObj.SetActive(false);
        if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED)
        {
            // 中文简体
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text ="游戏开始";
        }
        else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL)
        {
            // 中文繁體
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text ="遊戲開始";
        }
        else if (ApplicationController.language == Const.Language.KOREAN)
        {
            // 한국어
            m_GameStartTextLocalObj.SetActive(true);
            m_GameStartLocalText.text = "시작 레벨 무한대";
        }
        else
        {
            // 英語
            m_GameStartTextObj.SetActive(true);
            m_GameStartText.text = "INFINITY\nSTART";
        }
    }
}
