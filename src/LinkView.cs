/*
 * Models one player's line between two nodes, stepped by UpdateHandle through three states.
 * SetData places the line at the start node, aims it at the end node, sends LinkStart and enters
 * Grow. Grow widens the line until it spans the distance, then sends LinkEnd and either breaks the
 * line or enters Active, where a resource icon slides from the end back to the start with pauses
 * between trips. Break drops to None, where the line shrinks and flashes before its object is
 * deactivated. BreakOtherLine lets this line cut another and costs the owner's hook one hp.
 */
using Enums;
using UnityEngine;
using UnityEngine.UI;

public class LinkView 
{
    public GameObject gameObject;
    public RectTransform rect;
    Image imgLine;
    Image imgHead;
    Image imgRes;
    public LinkState linkState;
    Image imgLight;
    public PlayerType playerType;
    
    public NodeView startNode;
    public NodeView endNode;

    float distance;
    float curWidth;

    BoxCollider2D boxCollider;

    /// <summary>
    /// 连杆唯一id
    /// </summary>
    public int sid;

    /// <summary>
    /// When true, a fully grown line breaks instead of becoming Active.
    /// </summary>
    bool deleteWhenEnd;

    float curResPos;
    float curDelay;
    ResState resState;

    float growSpeed = 500;
    float resSpeed = 200;
    float resDelay = 3;
    float curHideTime;
    /// <summary>
    /// 隐藏时间
    /// </summary>
    float hideTime = 0.2f;
    /// <summary>
    /// 长按光效最大透明度
    /// </summary>
    float lightTargetAlpha = 180 / 255f;
    /// <summary>
    /// 连杆长度
    /// </summary>
    float defaultHeight;

    /// <summary>
    /// Vertical world scale, read once in the constructor. Dividing world distances by it gives
    /// local width units, so a world gap of 2 at scale 0.01 is 200 units.
    /// </summary>
    float globalScale;

    public LinkView(GameObject _gameObject)
    {

        gameObject = _gameObject;
        rect = gameObject.GetComponent<RectTransform>();

        globalScale = rect.lossyScale.y;
       

        imgLine = gameObject.GetComponent<Image>();
        imgHead = Util.GetChildControl<Image>(gameObject, "imgHead");
        imgRes = Util.GetChildControl<Image>(gameObject, "imgRes");
        imgLight = Util.GetChildControl<Image>(gameObject, "imgLight");
        linkState = LinkState.None;

        boxCollider = Util.AddMissingComponent<BoxCollider2D>(gameObject);
        boxCollider.isTrigger = true;

        sid = BattleMgr.Instance.GetSid();
        // The line's tag carries this sid; SetData later tags the head the same way and adds the
        // player type.
        TagHandle tagHandle = Util.AddMissingComponent<TagHandle>(gameObject);
        tagHandle.tagType = TagType.Line;
        tagHandle.sid = sid;

        defaultHeight = rect.sizeDelta.y;


    }


    public void SetData(PlayerType _playerType, NodeView _startNode, NodeView _endNode, bool _deleteWhenEnd)
    {
        playerType = _playerType;
        startNode = _startNode;
        endNode = _endNode;
        deleteWhenEnd = _deleteWhenEnd;

        // Measured once here, so nodes moving afterwards don't change the target width.
        distance = Vector3.Distance(startNode.gameObject.transform.position, endNode.gameObject.transform.position) / globalScale;
        // Starting at width 0 also re-anchors the line and that player's HP bar at the start node.
        SetWidth(0);

        Debug.Log(_startNode.gameObject.transform.position);

        rect.position = _startNode.gameObject.transform.position;

        Vector2 pos = startNode.gameObject.transform.position;
        Vector2 targetPos = endNode.gameObject.transform.position;

        gameObject.transform.right = (targetPos - pos).normalized;

        RefIcon.SetUISprite(imgLine, "resLine" + _playerType);
        RefIcon.SetUISprite(imgHead, "bit" + _playerType);


        TagHandle tagHandle = Util.AddMissingComponent<TagHandle>(imgHead);
        tagHandle.tagType = TagType.CraftHead;
        tagHandle.sid = sid;
        tagHandle.playerType = _playerType;



        SetResStop();
        // Restores the height that HideHandle shrinks to zero, so a reused line shows again.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x,defaultHeight);

        Send.SendMsg(SendType.LinkStart, new object[] { this, endNode, playerType });

        // The state is set last, after the LinkStart message has gone out.
        linkState = LinkState.Grow;


    }



    public void SetWidth(float _width)
    {
        curWidth = _width;
        // Every width change re-anchors the line at the start node, moves the head to the line end
        // and resizes the trigger collider to match. It also makes that player's HP bar follow the
        // head.
        rect.sizeDelta = new Vector2(curWidth, rect.sizeDelta.y);
        rect.position = startNode.gameObject.transform.position;

        imgHead.transform.localPosition = new Vector2(curWidth, 0);

        boxCollider.size = rect.sizeDelta;
        boxCollider.offset = new Vector2(rect.sizeDelta.x/2, rect.sizeDelta.y);


        if(playerType == PlayerType.Blue)
        {
            BattleWindow.Instance.blueHp.SetTran(imgHead.transform);
        }
        else
        {
            BattleWindow.Instance.redHp.SetTran(imgHead.transform);
        }


    }

    public void UpdateHandle(float dt)
    {
        switch (linkState)
        {
            case LinkState.Grow:

                // Grow and None hide the resource icon every frame and keep its delay at zero.
                SetResStop();

                GrowHandle(dt);
                break;
            case LinkState.Active:
                ActiveHandle(dt);
                break;
            case LinkState.None:
                SetResStop();
                HideHandle(dt);
                break;
        }
   
    }

    void HideHandle(float dt)
    {
        // Mathf.Lerp clamps its factor, so once curHideTime passes hideTime the height stays 0.
        float height = Mathf.Lerp(defaultHeight, 0, curHideTime / hideTime);

        float alpha = 0;
        float half = hideTime / 2;

        // The glow fades in over the first half and out over the second. With hideTime 0.2, alpha
        // at 0.05 is half of 180/255, about 0.35, and at 0.15 it is that value again on the way
        // down.
        if (curHideTime <= half)
        {
            alpha = Mathf.Lerp(0, lightTargetAlpha, curHideTime / half);
        }
        else
        {
            alpha = Mathf.Lerp(lightTargetAlpha, 0, (curHideTime - half) / half);
        
        }


        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
        Util.SetAlpha(imgLight, alpha);

        curHideTime += dt;
        // After hideTime has elapsed the whole line object is hidden.
        if(curHideTime >= hideTime){

            gameObject.SetActive(false);

        }
    
    }


   void GrowHandle(float dt)
    {
        // At 500 units per second a 300-unit distance takes 0.6 seconds. The width is not clamped,
        // so the last step can pass the distance.
        curWidth += dt * growSpeed;

        SetWidth(curWidth);


        if (curWidth >= distance)
        {
            if (deleteWhenEnd)
            {
                // Passing needCheck as false keeps Break from rebirthing the hook for a line meant
                // to end here.
                Break(true, false);
                Send.SendMsg(SendType.LinkEnd, new object[] { this, endNode, playerType });
            }
            else
            {
                SetWidth(curWidth);
                linkState = LinkState.Active;
                Send.SendMsg(SendType.LinkEnd, new object[] { this, endNode, playerType });

                // Once the line is active, its growing head is hidden.
                imgHead.gameObject.SetActive(false);
                SetResMove();
            }
        }
    }

    void ActiveHandle(float dt)
    {

        if (resState == ResState.Move)
        {

            // The icon starts at the line end (curWidth) and moves toward the start node at 200
            // units per second. A 300-unit line takes 1.5 seconds, then SetResStop begins a
            // 3-second wait before SetResMove sends it again.
            curResPos -= resSpeed * dt;

            imgRes.transform.localPosition = new Vector2(curResPos, 0);

            if (curResPos <= 0)
            {
                SetResStop();
            }

        }
        else
        {

            curDelay += dt;
            if (curDelay >= resDelay)
            {

                SetResMove();

            }

        }


    }


    void SetResStop()
    {
        imgRes.gameObject.SetActive(false);
        resState = ResState.Stop;
        // Resetting the delay makes each pause last the full resDelay.
        curDelay = 0;

    }

    void SetResMove()
    {

        resState = ResState.Move;
        imgRes.gameObject.SetActive(true);
        curResPos = curWidth;
        imgRes.transform.localPosition = new Vector2(curResPos, 0);
    }

    /// <summary>
    /// 断掉自己
    /// </summary>
    public void Break(bool needCheck = true,bool playAnim = true)
    {
        // The previous state is kept so the Grow check below sees what the line was before
        // breaking.
        LinkState oldState = linkState;
        linkState = LinkState.None;
        // Restarts the hide animation that None runs.
        curHideTime = 0;
        // A growing link that breaks sends its owner's hook home.
        if (oldState == LinkState.Grow && needCheck)
        {
            if (playerType == PlayerType.Blue)
            {
                BattleWindow.Instance.blueHook.Rebirth();
            }
            else
            {
                BattleWindow.Instance.redHook.Rebirth();
            }
        }


        if (playAnim)
        {
            // The break effect plays at the midpoint between the two nodes.
            PoolMgr.Instance.PlayBreakLine(BattleWindow.Instance.cvsEffect, (startNode.gameObject.transform.position + endNode.gameObject.transform.position) / 2);
        }
    }

    /// <summary>
    /// 断掉其他人的线
    /// </summary>
    public void BreakOtherLine(LinkView linkView)
    {
        Debug.Log("BreakOtherLine");
        // The other line breaks with checks on, so if it was still growing, its owner's hook is
        // reborn.
        linkView.Break(true,true);

        HookView hook = null;
        if (playerType == PlayerType.Blue)
        {
            hook = BattleWindow.Instance.blueHook;
            BattleWindow.Instance.bluePlayer.PlayAnim(AnimType.Happy);
            BattleWindow.Instance.redPlayer.PlayAnim(AnimType.Angry);

        }
        else
        {
            hook = BattleWindow.Instance.redHook;
            BattleWindow.Instance.redPlayer.PlayAnim(AnimType.Happy);
            BattleWindow.Instance.bluePlayer.PlayAnim(AnimType.Angry);

        }
        // Goes through the hp setter, which refreshes the HP bar and sends HpChange. At zero or
        // less, this hook is reborn with full hp and this line breaks too.
        hook.hp -= 1;
        if (hook.hp <= 0)
        {
            hook.Rebirth();
            Break(true,true);
        }




    }

    public PlayerType GetPlayerType()
    {
        return playerType;
    }




}
