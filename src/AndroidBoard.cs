using UnityEngine;

/// <summary>
/// Reads and writes the Android clipboard service of the current activity.
/// </summary>
class AndroidBoard : IBoard
{
	AndroidJavaObject Clipboard()
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
	}

	public void SetText(string value)
	{
		AndroidJavaObject clip = new AndroidJavaClass("android.content.ClipData").CallStatic<AndroidJavaObject>("newPlainText", "text", value);
		Clipboard().Call("setPrimaryClip", clip);
	}

	public string GetText()
	{
		AndroidJavaObject clip = Clipboard().Call<AndroidJavaObject>("getPrimaryClip");
		// No primary clip gives an empty string.
		if (clip == null) {
			return "";
		}
		// Only item 0 of the primary clip is read; any later items are ignored.
		return clip.Call<AndroidJavaObject>("getItemAt", 0).Call<string>("getText");
	}
}
