// Stand-in for the Mobage SDK's Analytics: game events are kept in a list a test can read.
using System.Collections.Generic;

namespace Mobage
{
    public static class Analytics
    {
        public static readonly List<(string evid, string payload, string playerState)> Events = new List<(string, string, string)>();

        public static void reportGameEvent(string evid, string payload, string playerState)
        {
            Events.Add((evid, payload, playerState));
        }
    }
}
