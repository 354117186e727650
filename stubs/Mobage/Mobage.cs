// Stand-in for the Mobage SDK (Mobage.Mobage): the platform UI notification and the folder where
// the stand-in keeps its session and paid transactions on this machine.
using System;
using System.IO;
using UnityEngine;

namespace Mobage
{
    public static class Mobage
    {
        public class MobageUIVisibleNotification
        {
            public MobageUIVisibleNotification(bool visible)
            {
                this.visible = visible;
            }

            public bool visible { get; private set; }
        }

        public delegate void MobageUIVisibleNotificationDelegate(MobageUIVisibleNotification notification);

        public static event MobageUIVisibleNotificationDelegate MobageUIVisible;

        // MOBAGE_STANDIN_DIR (shared with the backend stand-in) or the engine's persistent data folder.
        public static string StandInDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MOBAGE_STANDIN_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = string.IsNullOrEmpty(Application.persistentDataPath) ? Path.GetTempPath() : Application.persistentDataPath;
                    dir = Path.Combine(dir, "mobage-standin");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // A platform dialog shown headless: it opens and is closed at once.
        internal static void ShowDialog()
        {
            if (MobageUIVisible != null)
            {
                MobageUIVisible(new MobageUIVisibleNotification(true));
            }
            if (MobageUIVisible != null)
            {
                MobageUIVisible(new MobageUIVisibleNotification(false));
            }
        }
    }
}
