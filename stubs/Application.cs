// Stand-in for Unity's Application and Debug: save folder from a setting, the network reachable only
// through WWW_ORIGIN, device actions printed.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // The setting PERSISTENT_DATA_PATH, else "save" in the working directory; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Reachable only when WWW_ORIGIN points the downloads at a server of this machine.
        public static NetworkReachability internetReachability
        {
            get
            {
                return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_ORIGIN"))
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message == null ? "Null" : message.ToString());
        }
    }
}
