using System;
using System.Collections.Generic;
using Enums;

/// <summary>
/// Messages between battle pieces: each SendMsg reaches every handler registered for its type.
/// </summary>
public class Send
{
    static Dictionary<SendType, Action<object[]>> handlers = new Dictionary<SendType, Action<object[]>>();

    public static void RegisterMsg(SendType type, Action<object[]> handler)
    {
        handlers[type] = handlers.GetValueOrDefault(type) + handler;
    }

    public static void UnregisterMsg(SendType type, Action<object[]> handler)
    {
        handlers[type] = handlers.GetValueOrDefault(type) - handler;
    }

    public static void SendMsg(SendType type, object[] objs)
    {
        handlers.GetValueOrDefault(type)?.Invoke(objs);
    }
}
