public class BattleMgr : Singleton<BattleMgr>
{
    int sid;

    public void StartBattle()
    {
        WindowMgr.Instance.OpenWindow<BattleWindow>();
    }

    /// <summary>
    /// A new id, unique among all nodes, hooks and links.
    /// </summary>
    public int GetSid()
    {
        return ++sid;
    }
}
