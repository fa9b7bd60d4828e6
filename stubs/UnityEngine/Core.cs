// Stand-in for the Unity engine (UnityEngine): plain members the scripts use, no rendering.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    /// <summary>A loaded asset bundle: a blank placeholder.</summary>
    public class AssetBundle
    {
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }
}
