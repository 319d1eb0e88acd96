/*
 * On start, snaps the object to local fromVec, then iTween moves it linearly to toVec and back
 * without end.
 */
using UnityEngine;

public class SpriteMove : MonoBehaviour
{
    public Vector3 fromVec;
    public Vector3 toVec;
    public float animTime = 1f;

    void Start()
    {
        transform.localPosition = fromVec;
        iTween.MoveTo(gameObject, iTween.Hash("position", toVec, "time", animTime,
           "islocal", true, "looptype", "pingPong", "easetype", "linear"));
    }
}
