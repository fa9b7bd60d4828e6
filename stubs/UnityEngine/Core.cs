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
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    /// <summary>Writes to standard output and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        [ThreadStatic] static bool raising;

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogError(object message, Object context) { Write(message, LogType.Error); }
        public static void LogErrorFormat(string format, params object[] args) { Write(string.Format(format, args), LogType.Error); }
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
            Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
        public static void Assert(bool condition) { if (!condition) Write("Assertion failed", LogType.Assert); }
        public static void Assert(bool condition, object message) { if (!condition) Write(message, LogType.Assert); }

        static void Write(object message, LogType type, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Raise(text, stackTrace, type);
        }

        static void Raise(string text, string stackTrace, LogType type)
        {
            if (raising) return;
            raising = true;
            try { Application.RaiseLog(text, stackTrace ?? "", type); }
            finally { raising = false; }
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Spanish = 34, Unknown = 42 }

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
        public static bool isEditor { get { return false; } }
        /// <summary>This build has not been altered.</summary>
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return true; } }
        public static NetworkReachability internetReachability { get; set; }
        public static string version { get; set; }
        public static string identifier { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        public static bool isPlaying { get { return true; } }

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
            version = "1.0";
            identifier = "com.drasarel.game";
            systemLanguage = SystemLanguage.Spanish;
            runInBackground = false;
            targetFrameRate = -1;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    /// <summary>A phone screen in landscape; the start may change it.</summary>
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 440f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "0123456789abcdef";
        public static string deviceModel = "Android Device";
        public static string deviceName = "Android";
        public static string operatingSystem = "Android OS 10";
    }

    public static class Handheld
    {
        /// <summary>Times the phone was made to vibrate.</summary>
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }
}
