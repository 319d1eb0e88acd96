using UnityEngine;

public class ToolMgr : Singleton<ToolMgr>
{
    /// <summary>
    /// Whether segment ab crosses segment cd in the xy plane; touching counts.
    /// </summary>
    public bool IsIntersect(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        float d1 = Cross(c, d, a);
        float d2 = Cross(c, d, b);
        float d3 = Cross(a, b, c);
        float d4 = Cross(a, b, d);
        if (d1 * d2 > 0 || d3 * d4 > 0)
        {
            return false;
        }
        if (d1 == 0 && d2 == 0)
        {
            // On one line: they meet only if their spans overlap.
            return Mathf.Max(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)) <= Mathf.Min(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x))
                && Mathf.Max(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y)) <= Mathf.Min(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
        }
        return true;
    }

    /// <summary>
    /// Which side of line op the point q lies on: positive left, negative right, 0 on it.
    /// </summary>
    float Cross(Vector3 o, Vector3 p, Vector3 q)
    {
        return (p.x - o.x) * (q.y - o.y) - (p.y - o.y) * (q.x - o.x);
    }
}
