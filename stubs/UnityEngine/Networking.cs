// Stand-in for Unity's web requests (WWW; UnityEngine.Networking): a file:// address or a local path (relative to the program's
// folder, where the start's data files are) reads that file; any other address, or a missing file, gives no bytes (no network).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Completes at once: yielding it does not wait.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public override bool keepWaiting { get { return false; } }
        public byte[] bytes { get; private set; }
        public int bytesDownloaded { get { return bytes.Length; } }

        public WWW(string url)
        {
            string path = url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath
                : url != null && !url.Contains("://") ? Path.Combine(AppContext.BaseDirectory, url) : null;
            bytes = path != null && File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>The bytes as an image; an unreadable image gives a small blank texture, as the engine does.</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The scripts import this namespace and call nothing from it.</summary>
    public class UnityWebRequest
    {
    }
}
