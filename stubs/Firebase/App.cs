// Stand-in for Firebase App (Firebase): the app object and its dependency check, always available here.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public sealed class FirebaseApp
    {
        static readonly FirebaseApp instance = new FirebaseApp();

        public static FirebaseApp Create() { return instance; }

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
