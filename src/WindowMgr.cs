using UnityEngine;

/// <summary>
/// Loads each window from the prefab named like its class, under the UI root, and opens and closes
/// it.
/// </summary>
public class WindowMgr : Singleton<WindowMgr>
{
    Transform uiRoot;

    /// <summary>
    /// The window comes back hidden; its InitCtrl is for the caller to run once.
    /// </summary>
    public T LoadWindow<T>() where T : BaseWindowWrapper<T>
    {
        if (uiRoot == null)
        {
            // The camera canvas: 100 layout units make one world unit.
            uiRoot = new GameObject("UIRoot").transform;
            uiRoot.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }
        GameObject window = GameObject.Instantiate(LocalAssetMgr.Instance.Load_Prefab(typeof(T).Name));
        window.name = typeof(T).Name;
        window.transform.SetParent(uiRoot, false);
        window.SetActive(false);
        return Util.AddMissingComponent<T>(window);
    }

    /// <summary>
    /// InitMsg, OnPreOpen, show, OnOpen; nothing if the window is already open.
    /// </summary>
    public void OpenWindow<T>() where T : BaseWindowWrapper<T>
    {
        BaseWindowWrapper<T>.Instance.Open();
    }

    /// <summary>
    /// ClearMsg, hide; nothing if the window is not open.
    /// </summary>
    public void CloseWindow<T>() where T : BaseWindowWrapper<T>
    {
        BaseWindowWrapper<T>.Instance.Close();
    }
}
