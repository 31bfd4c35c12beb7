// Stand-in for the Unity engine's Application on an Android phone. OpenURL and Quit print one line
// on standard output and are recorded for the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        public static int targetFrameRate;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability;
        public static string openedURL;
        public static bool quitRequested;

        static Application()
        {
            Reset();
        }

        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Set by the host; by default a folder under the user's home. It is made when first used.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void LoadLevel(string name)
        {
            PlayerLoop.RequestLevel(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opened URL " + url);
            openedURL = url;
        }

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            quitRequested = true;
        }

        internal static void Reset()
        {
            dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".arcade-flyer");
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevelName = string.Empty;
            openedURL = null;
            quitRequested = false;
        }
    }
}
