using System.Collections;

/// <summary>
/// Runs coroutines for plain classes, on a behaviour that lasts the whole game.
/// </summary>
public class CoDelegator : SingletonMonoBehavior<CoDelegator>
{
    public static void Coroutine(IEnumerator routine)
    {
        Instance.StartCoroutine(routine);
    }
}
