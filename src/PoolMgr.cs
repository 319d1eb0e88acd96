using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Break effects. Each fades out and hides itself, and a hidden one is used again.
/// </summary>
public class PoolMgr : Singleton<PoolMgr>
{
    Dictionary<string, List<FlashProxy>> pools = new Dictionary<string, List<FlashProxy>>();

    public void PlayBreakHead(Transform parent, Vector3 position)
    {
        Play("effBreakHead", parent, position);
    }

    public void PlayBreakLine(Transform parent, Vector3 position)
    {
        Play("effBreakLine", parent, position);
    }

    void Play(string name, Transform parent, Vector3 position)
    {
        if (!pools.ContainsKey(name))
        {
            pools[name] = new List<FlashProxy>();
        }
        FlashProxy effect = pools[name].Find(e => e != null && !e.gameObject.activeSelf);
        if (effect == null)
        {
            effect = GameObject.Instantiate(LocalAssetMgr.Instance.Load_Prefab(name)).GetComponent<FlashProxy>();
            pools[name].Add(effect);
        }
        effect.transform.SetParent(parent, false);
        effect.transform.position = position;
        effect.Flash();
    }
}
