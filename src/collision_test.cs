/*
 * Visual test of ToolMgr.IsIntersect. Each frame, the segment from a's start position to dv, which
 * grows 0.01 units along a's right axis, is tested against the fixed segment b–c. It is drawn red
 * on intersection and green otherwise, and d marks the moving end.
 */
using UnityEngine;

public class collision_test : MonoBehaviour
{
    public GameObject a;
    public GameObject b;
    public GameObject c;
    public GameObject d;
    Vector3 av, bv, cv, dv;
    public GameObject r;
    Color color = Color.green;
    // Use this for initialization
    void Start()
    {
        av = a.transform.position;
        bv = b.transform.position;
        cv = c.transform.position;
        // av, bv and cv are read once here, so moving a, b or c later does not change the tested
        // segments.
        dv = av + a.transform.rotation * Vector3.right * 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        d.transform.position = dv;
        if (ToolMgr.Instance.IsIntersect(av, dv, bv, cv))
        {
            color = Color.red;
        }
        else
        {
            color = Color.green;
        }
        Debug.DrawLine(bv, cv, Color.blue);
        Debug.DrawLine(av, dv, color);
        dv += a.transform.rotation * Vector3.right * 0.01f;
    }
}
