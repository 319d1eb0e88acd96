using UnityEngine;

/// <summary>
/// The scene's instance of a behaviour, else a new object carrying it.
/// </summary>
public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
