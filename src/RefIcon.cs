using UnityEngine;
using UnityEngine.UI;

public class RefIcon
{
    public static void SetUISprite(Image image, string name)
    {
        image.sprite = Resources.Load<Sprite>(name);
    }
}
