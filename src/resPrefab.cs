/*
 * Holds a type, a resource amount and a size as inspector-editable fields.
 */
using UnityEngine;

public class resPrefab : MonoBehaviour
{
    public int type = 1;
    public float Resource = 100;
    public float size = 1;      //体积图片大小控制
}
