/*
 * Drives a computer-controlled hook. Each call to UpdateAutoHook casts a ray from the hook head
 * along the hook's facing, and on a target-block hit it fires with a chance that rises as the red
 * score leads the blue one.
 */
using UnityEngine;

public class AutoHook
{

    private HookView AutoHookControl;

    private GameObject battleWindow;

    HpProxy hookHp;

    //难度系数为百分之几
    private int difficulty;

    //对手分数
    private float blueScore;

    //自己的分数
    private float redScore;

    public AutoHook(GameObject _gameObject, HookView _AutoHookControl, HpProxy _hookHp)
    {

        this.battleWindow = _gameObject;
        this.AutoHookControl = _AutoHookControl;
        this.hookHp = _hookHp;

        Random.InitState(System.DateTime.Now.Second);
    }

    public void UpdateAutoHook()
    {

        blueScore = BattleWindow.Instance.bluePlayer.GetRes();
        redScore = BattleWindow.Instance.redPlayer.GetRes();
        // The cast truncates toward zero. Red ahead by 500 gives 500/166.7 ≈ 2.99, truncated to 2,
        // so difficulty 95; blue ahead by 500 gives 99.
        difficulty = 97 - (int)((redScore - blueScore) / 166.7);

        if (difficulty > 98) {

            difficulty = 99;

        }
        if (difficulty < 96) {

            difficulty = 95;

        }

        // With int arguments the upper bound is excluded, giving 1..100, so difficulty 95 fires on
        // about 5 percent of hits and 99 on about 1 percent.
        int number = Random.Range(1, 101);

        Transform hookTransform = AutoHookControl.GetCurrentTransform();


        // Index 0 is the hook's own transform; index 1 is its first descendant.
        Transform hookHeadTransform = hookTransform.GetComponentsInChildren<Transform>()[1];

        Vector3 rayDirection = AutoHookControl.GetCurrentRotation() * new Vector3(5, 0, 0);


        RaycastHit2D hit2D = Physics2D.Raycast(hookHeadTransform.position, rayDirection, 5, 1 << LayerMask.NameToLayer("TargetBlocks"));

        // SetBlockChecked runs before Hook, and Hook ignores the call unless the hook is swinging.
        if (hit2D && number > difficulty)
        {

            AutoHookControl.SetBlockChecked();

            AutoHookControl.Hook();

        }

        Debug.DrawRay(hookHeadTransform.position, AutoHookControl.GetCurrentRotation() * new Vector3(5, 0, 0), Color.green, 0f);

    }

}
