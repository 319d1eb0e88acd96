// A small working replacement for the iTween script: MoveTo with the keys the game passes
// (position, time, islocal, looptype pingPong, easetype linear).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the local position to "position" and back, linearly, one way each "time" seconds.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localPosition;
        tween.to = (Vector3)args["position"];
        tween.time = (float)args["time"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.PingPong(elapsed / time, 1);
        transform.localPosition = from + (to - from) * t;
    }
}
