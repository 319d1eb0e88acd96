/*
 * Lets the player switch the language between Chinese and English. InitCtrl finds the two buttons,
 * InitMsg and ClearMsg add and remove their click handlers as a pair, and each handler plays the
 * click sound, sets RefLanguage.CurLang and closes this window.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : BaseWindowWrapper<SettingWindow>
{
    Button btnChinese;
    Button btnEnglish;

    protected override void InitCtrl()
    {
        btnChinese = Util.GetChildControl<Button>(gameObject, "btnChinese");
        btnEnglish = Util.GetChildControl<Button>(gameObject, "btnEnglish");
    }

    protected override void OnPreOpen()
    {

    }

    protected override void OnOpen()
    {

    }

    protected override void InitMsg()
    {
        btnChinese.onClick.AddListener(OnChineseClick);
        btnEnglish.onClick.AddListener(OnEnglishClick);
    }

    protected override void ClearMsg()
    {
        btnChinese.onClick.RemoveListener(OnChineseClick);
        btnEnglish.onClick.RemoveListener(OnEnglishClick);
    }

    /// <summary>
    /// The two handlers differ only in the language they set; the window closes right after the
    /// choice.
    /// </summary>
    void OnChineseClick()
    {
        SoundManager.Instance.PlaySound("click");
        RefLanguage.CurLang = SystemLanguage.Chinese;
        WindowMgr.Instance.CloseWindow<SettingWindow>();
    }

    void OnEnglishClick()
    {
        SoundManager.Instance.PlaySound("click");
        RefLanguage.CurLang = SystemLanguage.English;
        WindowMgr.Instance.CloseWindow<SettingWindow>();
    }
}
