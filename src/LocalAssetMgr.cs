using UnityEngine;

public class LocalAssetMgr : Singleton<LocalAssetMgr>
{
    public GameObject Load_Prefab(string name)
    {
        return Resources.Load<GameObject>(name);
    }
}
