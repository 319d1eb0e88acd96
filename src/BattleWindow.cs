/*
 * Runs one match between a blue and a red player on a shared field of resource nodes: hooks land
 * on nodes, links grow between nodes, and each active link that ends on a resource drains it into
 * its owner's store. Message handlers registered in InitMsg react to hook and link events, while
 * Update advances players, hooks and links each frame, runs the AutoHook controller built on red's
 * hook, moves resources and reads keys. linkList and resList are shared by every method, and after
 * each finished link CheckNoRootLink breaks whatever is cut off from both players. StartMatch
 * clears links and resets all values, and the cloud coroutine sets pause and calls GameOver once a
 * side passes 499.9.
 */
using Enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleWindow : BaseWindowWrapper<BattleWindow>
{
    /// <summary>
    /// Amount moved per frame from one linked resource to its owner; with the 0.0084 liquid step
    /// per take, 500 resource lifts the liquid by 500 / 0.035 × 0.0084 = 120, from its -120 start
    /// up to 0.
    /// </summary>
    private const float PER_TAKE_RES = 0.035f;

    RectTransform cvsBattle;

    [HideInInspector] public PlayerView bluePlayer;
    Text blueRes;
    Image blueLiquid;
    [HideInInspector] public HookView blueHook;
    [HideInInspector] public PlayerView redPlayer;
    Text redRes;
    Image redLiquid;
    [HideInInspector] public HookView redHook;

    RectTransform cvsRes;
    RectTransform cvsLine;
    [HideInInspector] public RectTransform cvsEffect;

    [HideInInspector]
    public List<ResView> resList = new List<ResView>();
    /// <summary>
    /// Filled only by AddLine; links are removed from the list only by StartMatch, and the loops
    /// below skip those whose state is None.
    /// </summary>
    List<LinkView> linkList = new List<LinkView>();

    GameObject linePrefab;

    [HideInInspector]
    public HpProxy blueHp;

    [HideInInspector]
    public HpProxy redHp;

    [HideInInspector]
    public RectTransform cvsBg;

    Image imgCloudLeft;
    Image imgCloudRight;

    /// <summary>
    /// While true, Update does nothing; within this class only MoveCloud changes it, once its
    /// animation ends.
    /// </summary>
    public bool pause = false;

    [HideInInspector]
    public AutoHook AutoController;

    protected override void InitCtrl()
    {
        // Controls are found by hierarchy path under this window; each hook is found under its own
        // player's object rather than under the window.
        cvsBattle = Util.GetChildControl<RectTransform>(gameObject, "cvsBattle");
        cvsRes = Util.GetChildControl<RectTransform>(gameObject, "cvsBattle/cvsRes");
        cvsLine = Util.GetChildControl<RectTransform>(gameObject, "cvsBattle/cvsLine");
        cvsEffect = Util.GetChildControl<RectTransform>(gameObject, "cvsBattle/cvsEffect");

        cvsBg = Util.GetChildControl<RectTransform>(gameObject, "cvsBattle/cvsBg");

        //init blue
        bluePlayer = new PlayerView(Util.GetChildControl<Transform>(gameObject, "cvsBattle/cvsRes/cvsPlayer1").gameObject, PlayerType.Blue);
        blueHook = new HookView(Util.GetChildControl<Transform>(bluePlayer.gameObject, "imgHook").gameObject, PlayerType.Blue);
        blueRes = Util.GetChildControl<Text>(gameObject, "cvsBattle/cvsRes/cvsPlayer1/playerRes/ResText");
        blueLiquid = Util.GetChildControl<Image>(gameObject, "cvsBattle/cvsRes/cvsPlayer1/playerRes/ResMask/Liquid");

        //init red
        redPlayer = new PlayerView(Util.GetChildControl<Transform>(gameObject, "cvsBattle/cvsRes/cvsPlayer2").gameObject, PlayerType.Red);
        redHook = new HookView(Util.GetChildControl<Transform>(redPlayer.gameObject, "imgHook").gameObject, PlayerType.Red);
        redRes = Util.GetChildControl<Text>(gameObject, "cvsBattle/cvsRes/cvsPlayer2/playerRes/ResText");
        redLiquid = Util.GetChildControl<Image>(gameObject, "cvsBattle/cvsRes/cvsPlayer2/playerRes/ResMask/Liquid");

        linePrefab = LocalAssetMgr.Instance.Load_Prefab("linePrefab");

        blueHp = Util.GetChildControl<HpProxy>(gameObject, "cvsBattle/cvsHead/cvsBlueHp");
        redHp = Util.GetChildControl<HpProxy>(gameObject, "cvsBattle/cvsHead/cvsRedHp");
        imgCloudLeft = Util.GetChildControl<Image>(gameObject, "imgCloudLeft");
        imgCloudRight = Util.GetChildControl<Image>(gameObject, "imgCloudRight");


        // Red's hook and HP bar go to AutoHook, which Update drives each frame. InitRes fills
        // resList here, so resources are added once per window, not once per match.
        AutoController = new AutoHook(gameObject, redHook, redHp);
        InitRes();
    }

    protected override void OnPreOpen()
    {
        // Each opening starts a fresh match through the same reset that Restart uses.
        StartMatch();
    }

    void StopMatch()
    {
        CoDelegator.Coroutine(MoveCloud(false));
    }

    /// <summary>
    /// Slides the two cloud images apart (start true, 0 to 1920) or together (false, 1920 to 0)
    /// over two seconds of frame time, mirrored on x. Positions are snapped to the end after the
    /// loop because the accumulated time rarely lands on exactly 2.
    /// </summary>
    IEnumerator MoveCloud(bool start)
    {
        float totalTime = 2;
        float curTime = 0;
        float startPos = start ? 0 : 1920;
        float endPos = start ? 1920 : 0;

        while (curTime <= totalTime)
        {
            float curPos = Mathf.Lerp(startPos, endPos, curTime / totalTime);
            imgCloudLeft.transform.localPosition = new Vector3(-curPos, 0, 0);
            imgCloudRight.transform.localPosition = new Vector3(curPos, 0, 0);

            curTime += Time.deltaTime;
            yield return null;
        }

        imgCloudLeft.transform.localPosition = new Vector3(-endPos, 0, 0);
        imgCloudRight.transform.localPosition = new Vector3(endPos, 0, 0);
        // Acts only when pause still equals start: opening clears pause, closing sets it and calls
        // GameOver, so a second closing does not call GameOver again; at the first StartMatch
        // pause is already false, so nothing changes.
        if(pause == start)
        {
            pause = !start;
            if (!start)
            {
                AdManager.Instance.GameOver();
            }
        }
    }



    protected override void OnOpen()
    {
        // Refreshes each resource node's background every time the window is shown.
        for (int i = 0; i < resList.Count; i++)
        {
            ResView resView = resList[i];
            resView.SetBgIndex();
        }
    }

    public void Restart()
    {
        StartMatch();
    }

    protected override void InitMsg()
    {
        // ClearMsg removes the same five handlers, so the two lists must stay in step.
        Send.RegisterMsg(Enums.SendType.HookHeadHitRes, OnHookHeadHitRes);
        Send.RegisterMsg(Enums.SendType.CraftHeadHitLine, OnCraftHeadHitLine);
        Send.RegisterMsg(Enums.SendType.HookHeadHitLimit, OnHookHeadHitLimit);

        Send.RegisterMsg(Enums.SendType.LinkEnd, OnLinkEnd);
        Send.RegisterMsg(Enums.SendType.LinkStart, OnLinkStart);
    }
    protected override void ClearMsg()
    {
        Send.UnregisterMsg(Enums.SendType.HookHeadHitRes, OnHookHeadHitRes);
        Send.UnregisterMsg(Enums.SendType.CraftHeadHitLine, OnCraftHeadHitLine);
        Send.UnregisterMsg(Enums.SendType.HookHeadHitLimit, OnHookHeadHitLimit);

        Send.UnregisterMsg(Enums.SendType.LinkEnd, OnLinkEnd);
        Send.UnregisterMsg(Enums.SendType.LinkStart, OnLinkStart);
    }

    void OnHookHeadHitRes(object[] objs)
    {
        // objs[0] is the player id as an int and objs[1] the TagHandle of the struck resource; an
        // unknown sid logs an error in GetResView and the hit is ignored.
        int playerId = (int)objs[0];
        TagHandle target = (TagHandle)objs[1];

        ResView resView = GetResView(target.sid);
        if(resView == null)
        {
            return;
        }

        // An id matching neither side is ignored; a resource hit plays Happy, while a limit hit
        // below plays Angry.
        if (playerId == (int)PlayerType.Blue)
        {
            blueHook.HitRes(resView);
            bluePlayer.PlayAnim(Enums.AnimType.Happy);
        }
        else if (playerId == (int)PlayerType.Red)
        {
            redHook.HitRes(resView);
            redPlayer.PlayAnim(Enums.AnimType.Happy);
        }
    }

    void OnCraftHeadHitLine(object[] objs)
    {
        TagHandle source = (TagHandle)objs[0];
        TagHandle target = (TagHandle)objs[1];

        LinkView sLink = GetLinkView(source.sid);
        LinkView tLink = GetLinkView(target.sid);

        // The crossed link breaks only if both links exist, belong to different sides, and the
        // crossed link neither starts nor ends at the node where the crossing link ends.
        if (sLink == null || tLink == null)
            return;
        if (sLink.playerType == tLink.playerType)
            return;
        if (sLink.endNode.sid == tLink.endNode.sid || sLink.endNode.sid == tLink.startNode.sid)
            return;

        sLink.BreakOtherLine(tLink);
    }

    /// <summary>
    /// Linear search by sid; returns the first match, or null after logging an error.
    /// </summary>
    ResView GetResView(int sid)
    {
        for (int i = 0; i < resList.Count; i++)
        {
            if (resList[i].sid == sid)
            {
                return resList[i];
            }
        }
        Debug.LogError("resView is null:" + sid);
        return null;
    }

    /// <summary>
    /// Same linear search over linkList, returning null after logging when no link has the sid.
    /// </summary>
    LinkView GetLinkView(int sid)
    {
        for (int i = 0; i < linkList.Count; i++)
        {
            if (linkList[i].sid == sid)
            {
                return linkList[i];
            }
        }
        Debug.LogError("resView is null:" + sid);
        return null;
    }

    void OnHookHeadHitLimit(object[] objs)
    {
        // objs[0] is the player id; an id matching neither side is ignored.
        int playerId = (int)objs[0];
        if (playerId == (int)PlayerType.Blue)
        {
            blueHook.HitLimit();
            bluePlayer.PlayAnim(Enums.AnimType.Angry);
        }
        else if (playerId == (int)PlayerType.Red)
        {
            redHook.HitLimit();
            redPlayer.PlayAnim(Enums.AnimType.Angry);
        }
    }

    void OnLinkStart(object[] objs)
    {
        LinkView link = (LinkView)objs[0];
        NodeView startView = (NodeView)objs[1];
        PlayerType playerType = (PlayerType)objs[2];

        HookView curHook = null;
        HookView otherHook = null;
        // Sets the hook of the side in objs[2] to Wait; any side other than Blue is treated as
        // Red.
        if (playerType == PlayerType.Blue)
        {
            curHook = blueHook;
            otherHook = redHook;
        }
        else
        {
            curHook = redHook;
            otherHook = blueHook;
        }

        curHook.hookState = HookState.Wait;
        Debug.Log("HookState.Wait");
    }

    void OnLinkEnd(object[] objs)
    {
        LinkView link = (LinkView)objs[0];
        NodeView startView = (NodeView)objs[1];
        // objs holds the link, a node and the side; the finishing hook is moved to that node
        // further down.
        PlayerType playerType = (PlayerType)objs[2];

        HookView curHook = null;
        HookView otherHook = null;
        if (playerType == PlayerType.Blue)
        {
            curHook = blueHook;
            otherHook = redHook;
        }
        else
        {
            curHook = redHook;
            otherHook = blueHook;
        }

        // The finishing hook resumes rotating before the collision checks below.
        curHook.hookState = HookState.Rotate;


        // If the other hook sits on this node, a hook not waiting respawns, while a waiting one
        // trades HP, both losing the smaller value: blue 3 and red 5 become 0 and 2.
        if (otherHook.parentNode.sid == startView.sid)
        {
            if (otherHook.hookState != HookState.Wait)
            {
                otherHook.Rebirth(true);
            }
            else
            {
                int value = Mathf.Min(blueHook.hp, redHook.hp);
                blueHook.hp -= value;
                redHook.hp -= value;
            }
        }

        // Any hook left at 0 HP or below respawns; when it is the finishing side, its new link is
        // also broken instead of taking the node.
        if (otherHook.hp <= 0)
        {
            otherHook.Rebirth(true);
        }

        if (curHook.hp <= 0)
        {
            curHook.Rebirth(true);
            link.Break(true, true);
        }
        else
        {
            // Otherwise the finishing side takes the node: active links of the other side that
            // start or end there are broken, then the hook moves onto it.
            for (int i = 0; i < linkList.Count; i++)
            {
                LinkView tl = linkList[i];
                if (tl.linkState != LinkState.Active)
                    continue;
                if (tl.playerType == playerType)
                    continue;
                if (tl.startNode.sid == startView.sid || tl.endNode.sid == startView.sid)
                {
                    tl.Break(true, true);
                }
            }
            Debug.Log(startView.gameObject.name);
            curHook.SetNewPos(startView);
        }

        // Breaking links above can cut others off from both players, so reachability is rechecked
        // after every finished link.
        CheckNoRootLink();
    }

    void UpdateResTransfer()
    {
        //先判定是否胜利
        // Decided once: the result stays shown, and nothing more is drained, until Restart or Back.
        if (ResultWindow.Instance.gameObject.activeSelf)
        {
            return;
        }

        // A win is checked before any transfer, blue first; a blue win passes 1000 minus red's
        // store, e.g. red at 120 gives 880, while a red win passes 0.
        if (bluePlayer.GetRes() > 499.9)
        {
            StopMatch();
            ResultWindow.Instance.OpenWindow(true, 1000 - (int)redPlayer.GetRes());
            return;
        }

        if (redPlayer.GetRes() > 499.9)
        {
            StopMatch();
            ResultWindow.Instance.OpenWindow(false, 0);
            return;
        }

        // Each resource is counted once per side however many active links of that side end on it,
        // so two blue links into one node still drain 0.035 per frame; a resource can sit in both
        // maps and be drained by both sides.
        Dictionary<int, ResView> tempRedList = new Dictionary<int, ResView>();
        Dictionary<int, ResView> tempBlueList = new Dictionary<int, ResView>();

        for (int i = 0; i < linkList.Count; i++)
        {
            LinkView view = linkList[i];
            ResView resNode = view.endNode as ResView;

            if (view.GetPlayerType() == PlayerType.Blue && view.linkState == LinkState.Active)
            {
                if (!tempBlueList.ContainsKey(resNode.sid))
                {
                    tempBlueList.Add(resNode.sid, resNode);
                }
            }

            if (view.GetPlayerType() == PlayerType.Red && view.linkState == LinkState.Active)
            {
                if (!tempRedList.ContainsKey(resNode.sid))
                {
                    tempRedList.Add(resNode.sid, resNode);
                }
            }
        }

        foreach (var item in tempBlueList)
        {
            ResView v = item.Value;
            // The store takes nothing once it equals exactly 500 or the node reads exactly 0; the
            // text is refreshed for every linked node, even when nothing moved.
            if (bluePlayer.GetRes() != 500 && v.GetCurrentResource() != 0)
            {
                bluePlayer.AddRes(PER_TAKE_RES);
                Util.SetPosY(blueLiquid.rectTransform, blueLiquid.rectTransform.localPosition.y + 0.0084f);
                v.RemoveRes(PER_TAKE_RES);
            }
            Util.SetText(blueRes, string.Format("{0:f0}", bluePlayer.GetRes()) + "/500");
        }

        foreach (var item in tempRedList)
        {
            ResView v = item.Value;
            if (redPlayer.GetRes() != 500 && v.GetCurrentResource() != 0)
            {
                redPlayer.AddRes(PER_TAKE_RES);
                Util.SetPosY(redLiquid.rectTransform, redLiquid.rectTransform.localPosition.y + 0.0084f);
                v.RemoveRes(PER_TAKE_RES);
            }
            Util.SetText(redRes, string.Format("{0:f0}", redPlayer.GetRes()) + "/500");
        } 
    }

    /// <summary>
    /// Floods outward from both player nodes over unbroken links in either direction. Any unbroken
    /// link not reached is broken, and a hook whose node was not reached respawns. The flood
    /// ignores sides, so a link joined to the other player's network counts as rooted.
    /// </summary>
    void CheckNoRootLink()
    {
        // nodeDic holds nodes reached so far, tempNodeList those found in the current pass, and
        // linkDic every link touching a reached node.
        Dictionary<int, NodeView> nodeDic = new Dictionary<int, NodeView>();
        Dictionary<int, NodeView> tempNodeList = new Dictionary<int, NodeView>();
        Dictionary<int, LinkView> linkDic = new Dictionary<int, LinkView>();

        nodeDic.Add(bluePlayer.sid, bluePlayer);
        nodeDic.Add(redPlayer.sid, redPlayer);

        tempNodeList.Add(bluePlayer.sid, bluePlayer);
        tempNodeList.Add(redPlayer.sid, redPlayer);

        // Each pass scans all links once and the loop ends on the first pass that finds no new
        // node, so a chain of n links from a player takes n + 1 passes.
        while (tempNodeList.Count > 0)
        {
            tempNodeList.Clear();
            for (int i = 0; i < linkList.Count; i++)
            {
                LinkView link = linkList[i];
                // Only links in state None are treated as absent; every other state, including
                // Grow, carries the flood.
                if (link.linkState == LinkState.None)
                    continue;

                if (nodeDic.ContainsKey(link.startNode.sid))
                {
                    if (!nodeDic.ContainsKey(link.endNode.sid) && !tempNodeList.ContainsKey(link.endNode.sid))
                    {
                        tempNodeList.Add(link.endNode.sid, link.endNode);
                    }
                    if (!linkDic.ContainsKey(link.sid))
                    {
                        linkDic.Add(link.sid, link);
                    }
                }

                if (nodeDic.ContainsKey(link.endNode.sid))
                {
                    if (!nodeDic.ContainsKey(link.startNode.sid) && !tempNodeList.ContainsKey(link.startNode.sid))
                    {
                        tempNodeList.Add(link.startNode.sid, link.startNode);
                    }
                    if (!linkDic.ContainsKey(link.sid))
                    {
                        linkDic.Add(link.sid, link);
                    }
                }
            }

            foreach (var item in tempNodeList)
            {
                nodeDic.Add(item.Key, item.Value);
            }
        }

        // Breaking happens after the flood is done, so links broken here do not change which nodes
        // were counted as reached.
        for (int i = 0; i < linkList.Count; i++)
        {
            LinkView link = linkList[i];
            if (link.linkState == LinkState.None)
                continue;

            if (!linkDic.ContainsKey(link.sid))
            {
                link.Break(true, true);
            }
        }


        // Only resource nodes are checked: a hook whose parent node is an unreached resource
        // respawns, and hooks on player nodes count as reached since both players seed the flood.
        for (int i = 0; i < resList.Count; i++)
        {
            ResView resView = resList[i];
            if (!nodeDic.ContainsKey(resView.sid))
            {
                if (resView.sid == blueHook.parentNode.sid)
                {
                    blueHook.Rebirth(true);
                }
                if (resView.sid == redHook.parentNode.sid)
                {
                    redHook.Rebirth(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns true if following links backwards by start node reaches a player. Broken links are
    /// skipped.
    /// </summary>
    bool LinkRoot(LinkView curLink)
    {
        // Recursion stops at a link starting on a player; otherwise each unbroken link ending at
        // this link's start is followed in turn.
        if (curLink.startNode is PlayerView)
        {
            return true;
        }

        for (int i = 0; i < linkList.Count; i++)
        {
            LinkView tempLink = linkList[i];
            if (tempLink.linkState == LinkState.None)
                continue;
            if (tempLink.endNode.sid == curLink.startNode.sid)
            {
                if (LinkRoot(tempLink))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Red's automatic hook runs after both hooks update and before transfers. Nothing runs while
    /// paused.
    /// </summary>
    private void Update()
    {
        if (pause)
        {
            return;
        }

        bluePlayer.UpdateHandle(Time.deltaTime);
        blueHook.UpdateHandle(Time.deltaTime);
        redPlayer.UpdateHandle(Time.deltaTime);
        redHook.UpdateHandle(Time.deltaTime);

        AutoController.UpdateAutoHook();

        UpdateResTransfer();

        // Links advance after transfers, so a link changing state this frame first affects
        // transfers on the next frame.
        for (int i = 0; i < linkList.Count; i++)
        {
            linkList[i].UpdateHandle(Time.deltaTime);
        }

        // Keyboard controls: S or DownArrow launch blue's or red's hook, blue first calling
        // SetBlockUnchecked; W or UpArrow respawn a hook only while it is waiting.
        if (Input.GetKeyDown(KeyCode.S))
        {
            blueHook.SetBlockUnchecked();
            blueHook.Hook();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            redHook.Hook();
        }

        if(Input.GetKeyDown(KeyCode.W))
        {
            if(blueHook.hookState == HookState.Wait)
            {
                blueHook.Rebirth(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (redHook.hookState == HookState.Wait)
            {
                redHook.Rebirth(false);
            }
        }
    }

    void StartMatch()
    {
        // Link objects are deactivated before Destroy so they vanish at once, since Unity destroys
        // them only at the end of the frame; the list is then emptied.
        for (int i = 0; i < linkList.Count; i++)
        {
            linkList[i].gameObject.SetActive(false);
            GameObject.Destroy(linkList[i].gameObject);
        }

        linkList.Clear();
        blueHook.Rebirth(false);
        redHook.Rebirth(false);

        for (int i = 0; i < resList.Count; i++)
        {
            resList[i].ResetData();
        }

        bluePlayer.SetRes();
        redPlayer.SetRes();

        redHook.Rebirth(false);
        blueHook.Rebirth(false);

        bluePlayer.PlayAnim(Enums.AnimType.Idle);
        redPlayer.PlayAnim(Enums.AnimType.Idle);

        // Liquid returns to -120 and the text to 0/500 to match the reset stores; the clouds then
        // open, and pause is cleared only if it was set.
        Util.SetPosY(blueLiquid.rectTransform, -120);
        Util.SetPosY(redLiquid.rectTransform, -120);

        Util.SetText(blueRes, "0/500");
        Util.SetText(redRes, "0/500");

        CoDelegator.Coroutine(MoveCloud(true));
    }

    void InitRes()
    {
        // Resources are the 19 children resPrefab1 to resPrefab19, each moved to layer 8 and
        // wrapped once in a ResView.
        int resCount = 19;
        for (int j = 0; j < resCount; j++)
        {
            GameObject res = Util.GetChildControl<Transform>(gameObject, "cvsBattle/cvsRes/resPrefab" + (j + 1)).gameObject;
            res.layer = 8;
            ResView resView = new ResView(res);
            resList.Add(resView);
        }
    }

    

    /// <summary>
    /// A link joining the same two nodes as an existing unbroken link is dropped when it arrives.
    /// This applies in either direction and whichever side owns the existing link.
    /// </summary>
    public void AddLine(PlayerType playerType, NodeView startView, NodeView endView)
    {
        // The line object is parented under cvsLine with worldPositionStays false, so it keeps its
        // prefab's local layout.
        GameObject line = GameObject.Instantiate(linePrefab);
        line.transform.SetParent(cvsLine.transform, false);
        bool deleteWhenEnd = false;
        //检查线头是否已经被相同线头的其他线所经过了
        for (int i = 0; i < linkList.Count; i++)
        {
            LinkView view = linkList[i];
            if (view.linkState == LinkState.None)
                continue;
            // A match is the same unordered pair of nodes, e.g. A to B against B to A; the new
            // link is still created and listed, only flagged.
            if ((view.startNode.sid == startView.sid && view.endNode.sid == endView.sid) ||
                (view.startNode.sid == endView.sid && view.endNode.sid == startView.sid))
            {
                deleteWhenEnd = true;
                break;
            }
        }

        LinkView l = new LinkView(line);
        l.SetData(playerType, startView, endView, deleteWhenEnd);
        linkList.Add(l);
    }

    /// <summary>
    /// Breaks every link of the given side still in the Grow state; links of the other side and
    /// links in other states are left alone.
    /// </summary>
    public void CheckGrowingLink(PlayerType playerType)
    {
        for (int i = 0; i < linkList.Count; i++)
        {
            LinkView view = linkList[i];
            if(view.linkState != LinkState.Grow)
            {
                continue;
            }

            if(view.playerType == playerType)
            {
                view.Break(false, true);
            }
        }
    }

    /// <summary>
    /// Touch input for blue only: "s" acts like the S key and "w" like the W key in Update; any
    /// other string does nothing.
    /// </summary>
    public void TouchController(string key)
    {
        if(key == "s")
        {
            blueHook.SetBlockUnchecked();
            blueHook.Hook();
        }

        if(key == "w")
        {
            if (blueHook.hookState == HookState.Wait)
            {
                blueHook.Rebirth(false);
            }
        }
    }
}
