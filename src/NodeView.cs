using UnityEngine;

/// <summary>
/// A node that links start from or end at: a player or a resource node.
/// </summary>
public class NodeView
{
    public GameObject gameObject;
    public int sid;
}
