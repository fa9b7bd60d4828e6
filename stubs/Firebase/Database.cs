// Stand-in for Firebase Realtime Database (Firebase.Database).
namespace Firebase.Database
{
    public class DatabaseReference
    {
    }
}
