/*
 * Models one player's hook as a state machine stepped by UpdateHandle. In Rotate it swings back
 * and forth inside an angle range; Shoot stretches the line and head outward to a maximum width;
 * Back pulls them in and returns to Rotate; Wait, set by HitRes, matches no case and freezes it.
 * Hook starts a shot, HitLimit forces a retraction, and HitRes hands off to the battle window to
 * add a line. SetParent or Rebirth must run before updating, since they set the parent node and
 * swing range.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

public class HookView
{
    PlayerType playerType;
    GameObject gameObject;
    RectTransform transform;
    HookState m_hookState;
    Image imgHookLine;
    Image imgHookHead;
    public NodeView parentNode;
    float defaultRotation;
    float curRotation;
    private bool positiveFace = true;
    private float rangeHook = 45;
    float minRangeHook;
    float maxRangeHook;
    /// <summary>
    /// Degrees per second; at dt 0.02 the swing moves 3 degrees per frame.
    /// </summary>
    float rotationSpeed = 150;
    float defaultWidth = 50;
    float curWidth;
    float maxWidth = 1000;
    /// <summary>
    /// Width units per second. Going from 50 to 1000 takes 2.375 seconds, and retracting at the
    /// same speed takes as long.
    /// </summary>
    float shootSpeed = 400;
    float backSpeed = 400;

    /// <summary>
    /// 钩锁所属玩家
    /// </summary>
    public int sid;

    /// <summary>
    /// 钩子生命值
    /// </summary>
    public int defaultHp = 3;

    /// <summary>
    /// Stays 0 until Rebirth or another hp assignment sets it.
    /// </summary>
    int m_hp;

    public HookView(GameObject _gameObject, PlayerType _playerType)
    {
        gameObject = _gameObject;
        playerType = _playerType;

        transform = gameObject.GetComponent<RectTransform>();

        imgHookLine = gameObject.GetComponent<Image>();
        imgHookHead = Util.GetChildControl<Image>(gameObject, "imgHead");

        sid = BattleMgr.Instance.GetSid();
        TagHandle tagHandle = Util.AddMissingComponent<TagHandle>(imgHookHead);
        tagHandle.tagType = TagType.HookHead;
        // The head's tag carries the player type as an integer, not this hook's sid.
        tagHandle.sid = (int)_playerType;
    }

    public HookState hookState
    {
        get
        {
            return m_hookState;
        }
        set
        {
            m_hookState = value;
        }
    }
    public int hp
    {
        get
        {
            return m_hp;
        }
        // Runs on every assignment, including the reset in Rebirth and the decrement in
        // LinkView.BreakOtherLine. A value of zero or less plays the break effect at that side's
        // HP bar; the bar is then refreshed and an HpChange message is sent with the player type
        // and new value.
        set
        {
            m_hp = value;
            if (m_hp <= 0)
            {
                if (playerType == PlayerType.Blue)
                {
                    PoolMgr.Instance.PlayBreakHead(BattleWindow.Instance.cvsEffect, BattleWindow.Instance.blueHp.transform.position);
                }
                else
                {
                    PoolMgr.Instance.PlayBreakHead(BattleWindow.Instance.cvsEffect, BattleWindow.Instance.redHp.transform.position);
                }
            }

            if (playerType == PlayerType.Blue)
            {
                BattleWindow.Instance.blueHp.SetHp(m_hp);
            }
            else
            {
                BattleWindow.Instance.redHp.SetHp(m_hp);
            }
            Send.SendMsg(SendType.HpChange, new object[] { playerType, m_hp });
        }
    }

    public void SetParent(NodeView _parentNode, float startAngle,float endAngle)
    {

        parentNode = _parentNode;
        // Passing false keeps local values, so zeroing localPosition centres the hook on the node.
        // First sibling makes it draw beneath the node's other UI children.
        transform.SetParent(parentNode.gameObject.transform,false);
        transform.localPosition = Vector3.zero;
        transform.SetAsFirstSibling();
        ResetState();
        // The bounds are sorted, so red's (-135, -225) becomes min -225 and max -135, and the
        // swing starts at the midpoint, -180. That angle is applied on the next UpdateRotation.
        minRangeHook = Mathf.Min(startAngle, endAngle);
        maxRangeHook = Mathf.Max(startAngle, endAngle);

        curRotation = (startAngle + endAngle) / 2;
        positiveFace = true;


    }
    public void Rebirth(bool playAnim = true) {

        // CheckGrowingLink runs before hp is reset and the hook is reparented.
        BattleWindow.Instance.CheckGrowingLink(playerType);

        hp = defaultHp;

        if (playerType == PlayerType.Blue)
        {
            if (playAnim)
            {
                BattleWindow.Instance.bluePlayer.PlayAnim(AnimType.Angry);
            }

            SetParent(BattleWindow.Instance.bluePlayer, -45, 45);
            BattleWindow.Instance.blueHp.SetTran(BattleWindow.Instance.bluePlayer.gameObject.transform);


        }
        else
        {
            if (playAnim)
            {
                BattleWindow.Instance.redPlayer.PlayAnim(AnimType.Angry);
            }

            SetParent(BattleWindow.Instance.redPlayer, -135, -225);

            Vector3 tempDir = BattleWindow.Instance.redPlayer.gameObject.transform.right;
            // Mirrors the red player's right axis horizontally before handing it to the HP bar.
            tempDir = new Vector3(-tempDir.x, tempDir.y, tempDir.z);

            BattleWindow.Instance.redHp.SetTran(BattleWindow.Instance.redPlayer.gameObject.transform.position, 
                tempDir);


        }
    }
    public void SetNewPos(NodeView newNode)
    {

        // A -180..180 range lets the hook swing all the way round the new node, starting from 0.
        SetParent(newNode, -180, 180);

    }
    public void ResetState()
    {
        hookState = HookState.Rotate;
        SetHookWidth(defaultWidth);
    }

    public void UpdateHandle(float dt)
    {
        switch (hookState)
        {
            case HookState.Rotate:
                UpdateRotation(dt);
                break;
            case HookState.Shoot:
                UpdateShoot(dt);
                break;
            case HookState.Back:
                UpdateBack(dt);
                break;
        }
    }

    void UpdateRotation(float dt)
    {

        if (positiveFace == true)
        {

            curRotation += rotationSpeed * dt;

        }
        else
        {

            curRotation -= rotationSpeed * dt;

        }

        // Overshoot is clamped and the direction flips. At 44 degrees moving up with a 3-degree
        // step, 47 becomes 45 and the swing reverses.
        if (curRotation >= maxRangeHook)
        {

            curRotation = maxRangeHook;
            positiveFace = false;



        }

        if (curRotation <= minRangeHook)
        {

            curRotation = minRangeHook;
            positiveFace = true;

        }

        imgHookLine.transform.localEulerAngles = new Vector3(0, 0, curRotation);

    }

    void UpdateShoot(float dt)
    {

        curWidth += shootSpeed * dt;

        // Reaching the maximum switches to Back without any hit; the clamped width is still drawn
        // below.
        if (curWidth >= maxWidth)
        {
            curWidth = maxWidth;
            hookState = HookState.Back;
        }

        SetHookWidth(curWidth);

    }

    void SetHookWidth(float width)
    {

        curWidth = width;
        imgHookLine.rectTransform.sizeDelta = new Vector2(curWidth, imgHookLine.rectTransform.sizeDelta.y);

        // The head sits at the line's end, so it tracks every width change.
        imgHookHead.rectTransform.localPosition = new Vector3(curWidth, 0, 0);

    }

    void UpdateBack(float dt)
    {

        curWidth -= backSpeed * dt;
        // Reaching the default width returns the hook to swinging.
        if (curWidth <= defaultWidth)
        {
            curWidth = defaultWidth;
            hookState = HookState.Rotate;
        }
        SetHookWidth(curWidth);

    }

    public void Hook()
    {

        // Firing is ignored unless the hook is swinging.
        if (hookState != HookState.Rotate)
        {
            return;
        }


        hookState = HookState.Shoot;

        // Each shot starts from the default width.
        curWidth = defaultWidth;

        SetHookWidth(curWidth);

    }


    /// <summary>
    /// 碰到资源点
    /// </summary>
    public void HitRes(ResView resView)
    {

        // Wait matches no case in UpdateHandle, so the hook stays still until something else
        // changes its state.
        hookState = HookState.Wait;
        BattleWindow.Instance.AddLine(playerType, parentNode, resView);



        Vector2 pos = parentNode.gameObject.transform.position;
        Vector2 targetPos = resView.gameObject.transform.position;

        // Points the hook's x axis from its parent node toward the resource.
        gameObject.transform.right = (targetPos - pos).normalized;

    }


    /// <summary>
    /// 碰到边界墙
    /// </summary>
    public void HitLimit()
    {
        hookState = HookState.Back;
    }

    public Quaternion GetCurrentRotation()
    {
        // World rotation of the hook object. It includes the swing angle because the line image
        // sits on the same object; AutoHook turns it into its ray direction.
        return transform.rotation;
    }

    public void SetBlockChecked()
    {

        // AutoHook calls this just before firing; SetBlockUnchecked puts the node back on layer 8.
        parentNode.gameObject.layer = 2;

    }

    public void SetBlockUnchecked()
    {

        parentNode.gameObject.layer = 8;

    }


    public string GetParent()
    {

       return parentNode.gameObject.name;

    }

    public Transform GetCurrentTransform()
    {

        return gameObject.transform;

    }


}
