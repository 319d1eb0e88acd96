// Stand-in for the Umeng analytics SDK: sends nothing, prints what it was asked to do.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Console.WriteLine("Umeng: start " + appKey + " on " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Console.WriteLine("Umeng: log " + value);
        }
    }
}
