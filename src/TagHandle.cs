using Enums;
using UnityEngine;

/// <summary>
/// Tells the battle what a hook head or a link head has run into.
/// </summary>
public class TagHandle : MonoBehaviour
{
    public TagType tagType;
    public int sid;
    public PlayerType playerType;

    void OnTriggerEnter2D(Collider2D other)
    {
        TagHandle target = other.GetComponent<TagHandle>();
        if (target == null)
        {
            return;
        }

        // A hook head's sid is its player's number.
        if (tagType == TagType.HookHead && target.tagType == TagType.Res)
        {
            Send.SendMsg(SendType.HookHeadHitRes, new object[] { sid, target });
        }
        else if (tagType == TagType.HookHead && target.tagType == TagType.Limit)
        {
            Send.SendMsg(SendType.HookHeadHitLimit, new object[] { sid });
        }
        else if (tagType == TagType.CraftHead && target.tagType == TagType.Line)
        {
            Send.SendMsg(SendType.CraftHeadHitLine, new object[] { this, target });
        }
    }
}
