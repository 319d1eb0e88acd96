/*
 * Shows the end-of-battle result. OpenWindow shows the blue or red win image, writes either the
 * score with the stored best or an encouragement message, and then opens itself through WindowMgr.
 * InitCtrl finds child controls by name, and InitMsg and ClearMsg attach and detach the button
 * handlers. Restart calls BattleWindow's Restart and closes this window, while back closes this
 * window and the battle window and opens the start window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWindow : BaseWindowWrapper<ResultWindow>
{
    Image imgBlue, imgRed;
    Button btnRestart, btnBack;
    Text ScoreText;
    protected override void InitCtrl()
    {
        imgBlue = Util.GetChildControl<Image>(gameObject, "blueWin");
        imgRed = Util.GetChildControl<Image>(gameObject, "redWin");
        btnRestart = Util.GetChildControl<Button>(gameObject, "btnRestart");
        btnBack = Util.GetChildControl<Button>(gameObject, "btnBack");
        ScoreText = Util.GetChildControl<Text>(gameObject, "ScoreText");
    }

    protected override void OnPreOpen()
    {
       
    }

    protected override void OnOpen()
    {
       
    }

    protected override void InitMsg()
    {
        btnRestart.onClick.AddListener(OnRestartClick);
        btnBack.onClick.AddListener(OnBackClick);
    }


    protected override void ClearMsg()
    {
        btnRestart.onClick.RemoveListener(OnRestartClick);
        btnBack.onClick.RemoveListener(OnBackClick);
    }


    void OnRestartClick()
    {
        BattleWindow.Instance.Restart();
        WindowMgr.Instance.CloseWindow<ResultWindow>();
    }

    void OnBackClick()
    {
        WindowMgr.Instance.CloseWindow<ResultWindow>();
        WindowMgr.Instance.CloseWindow<BattleWindow>();
        WindowMgr.Instance.OpenWindow<StartWindow>();
    }

    public void OpenWindow(bool blueWin,int score)
    {
        if (blueWin)
        {
            // Only a blue win can set a new best. A score of 120 against a stored 100 is saved
            // under "Score" and uploaded, while a tie or a lower score keeps the old best.
            if (score > PlayerPrefs.GetInt("Score", 0))
            {
                PlayerPrefs.SetInt("Score", score);
                LeaderboardManager.Instance.UploadScore(score);
            }
            

            Util.SetText(ScoreText, "本次得分："+ score + "  最高分："+ PlayerPrefs.GetInt("Score",0));
        }
        else
        {
            Util.SetText(ScoreText, "加油，操作没问题，下次干回来！");
            
        }        
        imgBlue.gameObject.SetActive(blueWin);
        imgRed.gameObject.SetActive(!blueWin);
        WindowMgr.Instance.OpenWindow<ResultWindow>();
    }
}
