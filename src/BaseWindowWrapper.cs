using UnityEngine;

/// <summary>
/// Base of every window. Instance loads the window through WindowMgr the first time it is read, so
/// a window can be filled in before it opens. WindowMgr opens and closes it.
/// </summary>
public class BaseWindowWrapper<T> : MonoBehaviour where T : BaseWindowWrapper<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = WindowMgr.Instance.LoadWindow<T>();
                instance.InitCtrl();
            }
            return instance;
        }
    }

    internal void Open()
    {
        if (gameObject.activeSelf)
        {
            return;
        }
        InitMsg();
        OnPreOpen();
        gameObject.SetActive(true);
        OnOpen();
    }

    internal void Close()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        ClearMsg();
        gameObject.SetActive(false);
    }

    protected virtual void InitCtrl()
    {
    }

    protected virtual void OnPreOpen()
    {
    }

    protected virtual void OnOpen()
    {
    }

    protected virtual void InitMsg()
    {
    }

    protected virtual void ClearMsg()
    {
    }
}
