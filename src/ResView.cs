using Enums;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A resource node. Its resPrefab gives the full amount, the picture's size and the background.
/// </summary>
public class ResView : NodeView
{
    resPrefab data;
    Image imgRes;
    float curResource;

    public ResView(GameObject _gameObject)
    {
        gameObject = _gameObject;
        sid = BattleMgr.Instance.GetSid();

        // A hook head that reaches this node names it by this sid.
        TagHandle tagHandle = Util.AddMissingComponent<TagHandle>(gameObject);
        tagHandle.tagType = TagType.Res;
        tagHandle.sid = sid;

        data = gameObject.GetComponent<resPrefab>();
        imgRes = gameObject.GetComponent<Image>();
        // Scales the picture only, so a hook parked on the node keeps its length.
        imgRes.rectTransform.sizeDelta = imgRes.rectTransform.sizeDelta * data.size;
        ResetData();
    }

    public void ResetData()
    {
        curResource = data.Resource;
    }

    public float GetCurrentResource()
    {
        return curResource;
    }

    public void RemoveRes(float value)
    {
        curResource = Mathf.Max(0, curResource - value);
    }

    public void SetBgIndex()
    {
        RefIcon.SetUISprite(imgRes, "resBg" + data.type);
    }
}
