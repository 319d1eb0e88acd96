using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hook's hp widget. It follows the hook's node or its growing link's tip.
/// </summary>
public class HpProxy : MonoBehaviour
{
    public void SetHp(int hp)
    {
        Util.SetText(GetComponent<Text>(), hp.ToString());
    }

    public void SetTran(Transform tran)
    {
        transform.position = tran.position;
    }

    public void SetTran(Vector3 position, Vector3 direction)
    {
        transform.position = position;
        transform.right = direction;
    }
}
