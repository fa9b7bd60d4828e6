// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no Java VM here: the
// device side is a plain model of the few Android objects the scripts reach (the current activity, its
// clipboard service and the clips it holds).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly object[] values;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            values = args;
        }

        public void Call(string methodName, params object[] args) { AndroidDevice.Invoke(this, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)AndroidDevice.Invoke(this, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)AndroidDevice.Invoke(this, methodName, args); }
        public T GetStatic<T>(string fieldName) { return (T)AndroidDevice.Invoke(this, fieldName, new object[0]); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The device side: the Android members the scripts call, by class and name.</summary>
    static class AndroidDevice
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject("android.app.Activity");
        static readonly AndroidJavaObject clipboard = new AndroidJavaObject("android.content.ClipboardManager");
        static AndroidJavaObject primaryClip;

        internal static object Invoke(AndroidJavaObject target, string member, object[] args)
        {
            switch (target.className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return activity;
                case "android.app.Activity.getSystemService": return (string)args[0] == "clipboard" ? clipboard : null;
                case "android.content.ClipData.newPlainText": return new AndroidJavaObject("android.content.ClipData", args[1]);
                case "android.content.ClipData.getItemAt": return new AndroidJavaObject("android.content.ClipData$Item", target.values[(int)args[0]]);
                case "android.content.ClipData$Item.getText": return target.values[0];
                case "android.content.ClipboardManager.setPrimaryClip": primaryClip = (AndroidJavaObject)args[0]; return null;
                case "android.content.ClipboardManager.getPrimaryClip": return primaryClip;
            }
            throw new KeyNotFoundException("No such Android member: " + target.className + "." + member);
        }
    }
}
