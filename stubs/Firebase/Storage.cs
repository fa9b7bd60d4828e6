// Stand-in for Firebase Storage (Firebase.Storage): bytes kept by path, each also written as a file whose file:// address is the download URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    /// <summary>
    /// Keeps uploaded bytes in a static dictionary by slash path and mirrors each one to a file
    /// under Folder; every call finishes before its task is returned, unlike the networked service.
    /// </summary>
    public sealed class FirebaseStorage
    {
        static readonly FirebaseStorage instance = new FirebaseStorage();
        internal static readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        /// <summary>Folder where stored files are written (the start may point it into its data folder).</summary>
        public static string Folder = Path.Combine(Path.GetTempPath(), "firebase-storage");

        public static FirebaseStorage DefaultInstance { get { return instance; } }

        public StorageReference RootReference { get { return new StorageReference(""); } }

        /// <summary>Forgets every stored file.</summary>
        public static void Reset()
        {
            lock (Files) Files.Clear();
        }
    }

    public sealed class StorageMetadata
    {
    }

    public sealed class StorageReference
    {
        readonly string path;

        internal StorageReference(string path) { this.path = path; }

        string FilePath { get { return Path.Combine(FirebaseStorage.Folder, path.Replace('/', Path.DirectorySeparatorChar)); } }

        public StorageReference Child(string child)
        {
            return new StorageReference(string.Join("/", (path + "/" + child).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        public Task<StorageMetadata> PutBytesAsync(byte[] bytes)
        {
            lock (FirebaseStorage.Files) FirebaseStorage.Files[path] = (byte[])bytes.Clone();
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllBytes(FilePath, bytes);
            return Task.FromResult(new StorageMetadata());
        }

        public Task<Uri> GetDownloadUrlAsync()
        {
            lock (FirebaseStorage.Files)
                if (!FirebaseStorage.Files.ContainsKey(path))
                    return Task.FromException<Uri>(new InvalidOperationException("Object does not exist: " + path));
            return Task.FromResult(new Uri(Path.GetFullPath(FilePath)));
        }

        public Task DeleteAsync()
        {
            lock (FirebaseStorage.Files)
                if (!FirebaseStorage.Files.Remove(path))
                    return Task.FromException(new InvalidOperationException("Object does not exist: " + path));
            File.Delete(FilePath);
            return Task.CompletedTask;
        }
    }
}
