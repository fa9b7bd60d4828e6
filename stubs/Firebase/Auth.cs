// Stand-in for Firebase Authentication (Firebase.Auth): a plain sign-in service with its accounts kept in memory (and in a file, by SaveFile and LoadFile).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public sealed class FirebaseAuth
    {
        static readonly FirebaseAuth instance = new FirebaseAuth();
        internal static readonly List<FirebaseUser> Users = new List<FirebaseUser>();
        static int lastId;
        FirebaseUser current;

        public static FirebaseAuth DefaultInstance { get { return instance; } }

        /// <summary>Forgets every account and signs out.</summary>
        public static void Reset()
        {
            lock (Users) { Users.Clear(); lastId = 0; instance.current = null; }
        }

        /// <summary>Writes every account to the JSON file at path, which LoadFile reads back.</summary>
        public static void SaveFile(string path)
        {
            lock (Users)
            {
                var users = new JsonArray();
                foreach (FirebaseUser u in Users)
                    users.Add(new JsonObject { ["id"] = u.UserId, ["email"] = u.Email, ["password"] = u.Password, ["facebook"] = u.FacebookId, ["token"] = u.FacebookToken, ["verified"] = u.IsEmailVerified });
                File.WriteAllText(path, new JsonObject { ["last"] = lastId, ["users"] = users }.ToJsonString());
            }
        }

        /// <summary>Replaces every account with those of the file that SaveFile wrote; nobody is signed in.</summary>
        public static void LoadFile(string path)
        {
            JsonNode saved = JsonNode.Parse(File.ReadAllText(path));
            Reset();
            lock (Users)
            {
                lastId = (int)saved["last"];
                foreach (JsonNode u in saved["users"].AsArray())
                    Users.Add(new FirebaseUser((string)u["id"]) { Email = (string)u["email"], Password = (string)u["password"], FacebookId = (string)u["facebook"], FacebookToken = (string)u["token"], IsEmailVerified = (bool)u["verified"] });
            }
        }

        internal static Exception Fail(string message) { return new InvalidOperationException(message); }

        internal static FirebaseUser ByEmail(string email)
        {
            return Users.FirstOrDefault(u => u.Email != null && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The Facebook account a token belongs to, as the service learns it from Facebook; a token it
        /// checked in an earlier run (which the Facebook stand-in doesn't keep) is known by the account that used it.</summary>
        internal static string FacebookIdOf(string token)
        {
            string id = Facebook.Unity.FB.UserIdOfToken(token);
            if (id != null) return id;
            FirebaseUser user = Users.FirstOrDefault(u => u.FacebookToken == token);
            return user == null ? null : user.FacebookId;
        }

        internal static Exception CheckNewEmail(string email, string password, FirebaseUser owner)
        {
            if (string.IsNullOrEmpty(email) || email.IndexOf('@') <= 0) return Fail("The email address is badly formatted.");
            if (password != null && password.Length < 6) return Fail("The password must be 6 characters long or more.");
            FirebaseUser other = ByEmail(email);
            if (other != null && other != owner) return Fail("The email address is already in use by another account.");
            return null;
        }

        /// <summary>
        /// The returned task has already completed, unlike Firebase, whose sign-in tasks complete
        /// only after the server answers.
        /// </summary>
        Task<FirebaseUser> SignIn(FirebaseUser user)
        {
            current = user;
            return Task.FromResult(user);
        }

        FirebaseUser NewUser()
        {
            // Account ids are sequential here, U00000001 for the first account after Reset, unlike
            // the random ids Firebase generates; lastId is saved with the accounts, so a later run
            // keeps counting from it.
            FirebaseUser user = new FirebaseUser("U" + (++lastId).ToString("D8"));
            Users.Add(user);
            return user;
        }

        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            lock (Users) return SignIn(NewUser());
        }

        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            lock (Users)
            {
                Exception error = CheckNewEmail(email, password ?? "", null);
                if (error != null) return Task.FromException<FirebaseUser>(error);
                FirebaseUser user = NewUser();
                user.Email = email;
                user.Password = password;
                return SignIn(user);
            }
        }

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            lock (Users)
            {
                FirebaseUser user = ByEmail(email);
                if (user == null) return Task.FromException<FirebaseUser>(Fail("There is no user record corresponding to this identifier."));
                if (user.Password != password) return Task.FromException<FirebaseUser>(Fail("The password is invalid."));
                return SignIn(user);
            }
        }

        /// <summary>A Facebook credential signs in the account linked to the Facebook account its token belongs to,
        /// made on first use.</summary>
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            lock (Users)
            {
                if (credential.Token != null)
                {
                    string facebookId = FacebookIdOf(credential.Token);
                    if (facebookId == null) return Task.FromException<FirebaseUser>(Fail("The supplied auth credential is malformed or has expired."));
                    FirebaseUser user = Users.FirstOrDefault(u => u.FacebookId == facebookId);
                    if (user == null) { user = NewUser(); user.FacebookId = facebookId; }
                    user.FacebookToken = credential.Token;
                    return SignIn(user);
                }
                return SignInWithEmailAndPasswordAsync(credential.Email, credential.Password);
            }
        }

        /// <summary>Accepted for a known address; the mail itself goes nowhere.</summary>
        public Task SendPasswordResetEmailAsync(string email)
        {
            lock (Users)
                return ByEmail(email) == null
                    ? Task.FromException(Fail("There is no user record corresponding to this identifier."))
                    : Task.CompletedTask;
        }

        public void SignOut()
        {
            current = null;
        }

        internal void Forget(FirebaseUser user)
        {
            if (current == user) current = null;
        }
    }

    public sealed class FirebaseUser
    {
        internal string Email;
        internal string Password;
        internal string FacebookId;
        internal string FacebookToken;

        internal FirebaseUser(string id) { UserId = id; }

        public string UserId { get; private set; }

        public bool IsEmailVerified { get; internal set; }

        /// <summary>
        /// Empty in this stub, unlike Firebase, which refreshes the user's profile, such as the
        /// verified flag, from the server.
        /// </summary>
        public Task ReloadAsync() { return Task.CompletedTask; }

        /// <summary>Removes the account; a signed-in session of it ends.</summary>
        public Task DeleteAsync()
        {
            lock (FirebaseAuth.Users) FirebaseAuth.Users.Remove(this);
            FirebaseAuth.DefaultInstance.Forget(this);
            return Task.CompletedTask;
        }

        /// <summary>The verification mail is taken as followed at once: the address becomes verified.</summary>
        public Task SendEmailVerificationAsync()
        {
            if (Email == null) return Task.FromException(FirebaseAuth.Fail("The user has no email address."));
            IsEmailVerified = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Neither this, UpdatePasswordAsync nor DeleteAsync asks for a recent sign-in here, unlike
        /// Firebase, which can refuse them with a requires-recent-login error.
        /// </summary>
        public Task UpdateEmailAsync(string email)
        {
            lock (FirebaseAuth.Users)
            {
                Exception error = FirebaseAuth.CheckNewEmail(email, null, this);
                if (error != null) return Task.FromException(error);
                if (!string.Equals(Email, email, StringComparison.OrdinalIgnoreCase)) IsEmailVerified = false;
                Email = email;
                return Task.CompletedTask;
            }
        }

        public Task UpdatePasswordAsync(string password)
        {
            if (password == null || password.Length < 6)
                return Task.FromException(FirebaseAuth.Fail("The password must be 6 characters long or more."));
            Password = password;
            return Task.CompletedTask;
        }

        /// <summary>An e-mail credential gives this account that address and password; a Facebook one links the
        /// Facebook account its token belongs to.</summary>
        public Task<FirebaseUser> LinkWithCredentialAsync(Credential credential)
        {
            lock (FirebaseAuth.Users)
            {
                if (credential.Token != null)
                {
                    string facebookId = FirebaseAuth.FacebookIdOf(credential.Token);
                    if (facebookId == null) return Task.FromException<FirebaseUser>(FirebaseAuth.Fail("The supplied auth credential is malformed or has expired."));
                    if (FirebaseAuth.Users.Any(u => u != this && u.FacebookId == facebookId))
                        return Task.FromException<FirebaseUser>(FirebaseAuth.Fail("This credential is already associated with a different user account."));
                    FacebookId = facebookId;
                    FacebookToken = credential.Token;
                    return Task.FromResult(this);
                }
                if (Email != null) return Task.FromException<FirebaseUser>(FirebaseAuth.Fail("User has already been linked to the given provider."));
                Exception error = FirebaseAuth.CheckNewEmail(credential.Email, credential.Password ?? "", this);
                if (error != null) return Task.FromException<FirebaseUser>(error);
                Email = credential.Email;
                Password = credential.Password;
                return Task.FromResult(this);
            }
        }
    }

    public class Credential
    {
        internal string Email;
        internal string Password;
        internal string Token;
    }

    public static class EmailAuthProvider
    {
        public static Credential GetCredential(string email, string password)
        {
            return new Credential { Email = email, Password = password };
        }
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken)
        {
            return new Credential { Token = accessToken };
        }
    }
}
