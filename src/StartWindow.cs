/*
 * The start screen window. InitCtrl finds the child button named "Button", InitMsg and ClearMsg
 * attach and detach its click handler, and a click starts the battle through BattleMgr, then
 * closes this window.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartWindow : BaseWindowWrapper<StartWindow>
{
    Button btnStart;
    protected override void InitCtrl()
    {
        btnStart = Util.GetChildControl<Button>(gameObject, "Button");
    }

    protected override void OnPreOpen()
    {
        
    }

    protected override void OnOpen()
    {
       
    }

    protected override void InitMsg()
    {
        btnStart.onClick.AddListener(OnStartClick);
    }


    protected override void ClearMsg()
    {
        btnStart.onClick.RemoveListener(OnStartClick);
    }

    void OnStartClick()
    {        
        BattleMgr.Instance.StartBattle();
        WindowMgr.Instance.CloseWindow<StartWindow>();       
    }
}
