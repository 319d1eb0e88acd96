using UnityEngine;
using UnityEngine.UI;

public class Util
{
    /// <summary>
    /// The T on the child at path ("a/b/c") below go, or null.
    /// </summary>
    public static T GetChildControl<T>(GameObject go, string path) where T : Component
    {
        Transform child = go.transform.Find(path);
        return child == null ? null : child.GetComponent<T>();
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }

    public static T AddMissingComponent<T>(Component component) where T : Component
    {
        return AddMissingComponent<T>(component.gameObject);
    }

    public static void SetText(Text text, string value)
    {
        text.text = value;
    }

    public static void SetPosY(Transform tran, float y)
    {
        Vector3 pos = tran.localPosition;
        pos.y = y;
        tran.localPosition = pos;
    }

    public static void SetAlpha(Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
