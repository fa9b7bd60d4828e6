// Stand-in for the Unity engine (UnityEngine): plain members the scripts use, no rendering. Here: the inspector
// attributes, Debug and its log event, Application (an Android device; Quit and OpenURL are recorded for the start),
// Screen, SystemInfo, Handheld and the clipboard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }

    public enum LogType { Error, Log, Exception }

    /// <summary>Writes to standard output and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        [ThreadStatic] static bool raising;

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
            Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Raise(text, "", type);
        }

        static void Raise(string text, string stackTrace, LogType type)
        {
            if (raising) return;
            raising = true;
            try { Application.RaiseLog(text, stackTrace ?? "", type); }
            finally { raising = false; }
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// <summary>The app on an Android device. The start sets the data folder (SetDataPath) and may set the network state;
    /// Quit and OpenURL are recorded for it to read.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        static string dataPath;
        public static string persistentDataPath
        {
            get { return dataPath ?? (dataPath = Directory.CreateTempSubdirectory("drasarel-").FullName); }
            internal set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Load(); }
        }
        /// <summary>Sets the folder of the app's files and PlayerPrefs (and reloads the prefs from it). Until it is set,
        /// a new empty temporary folder.</summary>
        public static void SetDataPath(string path) { persistentDataPath = path; }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        /// <summary>This build has not been altered.</summary>
        public static bool genuine { get { return true; } }
        public static NetworkReachability internetReachability { get; set; }
        public static string identifier { get; set; }
        public static bool runInBackground { get; set; }

        /// <summary>Set by Quit: at the end of that frame the scripts get OnApplicationQuit and PlayerPrefs are saved;
        /// EngineLoop.Run/RunUntil run no further frame, and the start ends.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>Every url OpenURL was given, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        static Application() { Reset(); }

        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { openedUrls.Add(url); }

        internal static void RaiseLog(string text, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers != null) handlers(text, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            quitRequested = false;
            openedUrls.Clear();
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            identifier = "com.drasarel.game";
            runInBackground = false;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>A phone screen in landscape; the start may change it.</summary>
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 440f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "0123456789abcdef";
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }
}
