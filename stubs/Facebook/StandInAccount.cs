// Stand-in for the Facebook SDK's IFacebook (src imports it as a namespace): the local Facebook
// account the FB stand-in logs in as, whether it is logged in (kept across starts), and its friends
// (settings: Friends, id -> name, none by default, or FACEBOOK_STANDIN_FRIENDS="id:name,id:name").
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace IFacebook
{
    public static class StandInAccount
    {
        public static readonly Dictionary<string, string> Friends = ReadFriends(Environment.GetEnvironmentVariable("FACEBOOK_STANDIN_FRIENDS"));

        public static string UserId { get; private set; }

        public static string UserName { get; private set; }

        static string Dir
        {
            get { return string.IsNullOrEmpty(Application.persistentDataPath) ? Path.GetTempPath() : Application.persistentDataPath; }
        }

        static string SessionPath
        {
            get { return Path.Combine(Dir, "facebook-standin-session.txt"); }
        }

        // A file in the settings folder while logged in, so the next start is logged in too.
        internal static bool LoggedIn
        {
            get
            {
                bool kept = File.Exists(SessionPath);
                if (kept)
                {
                    Load();
                }
                return kept;
            }
            set
            {
                if (value)
                {
                    Load();
                    File.WriteAllText(SessionPath, UserId);
                }
                else
                {
                    File.Delete(SessionPath);
                }
            }
        }

        // Made on the first login and kept in a file, so later runs log in as the same user.
        public static void Load()
        {
            if (UserId != null)
            {
                return;
            }
            string dir = Dir;
            string path = Path.Combine(dir, "facebook-standin-account.txt");
            string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            if (lines.Length < 2)
            {
                long id = System.Random.Shared.NextInt64(100000000000000, 1000000000000000);
                lines = new[] { id.ToString(), "Player " + (id % 10000) };
                Directory.CreateDirectory(dir);
                File.WriteAllLines(path, lines);
            }
            UserId = lines[0];
            UserName = lines[1];
        }

        static Dictionary<string, string> ReadFriends(string setting)
        {
            var friends = new Dictionary<string, string>();
            foreach (string entry in (setting ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(new[] { ':' }, 2);
                friends[parts[0].Trim()] = parts.Length > 1 ? parts[1].Trim() : parts[0].Trim();
            }
            return friends;
        }
    }
}
