// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in answers for the one account the start or a test sets, and the Graph calls answer from that account; callbacks run on the engine's frame loop.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        internal AccessToken(string tokenString) { TokenString = tokenString; }
    }

    class Resultado : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        static string cuentaId, cuentaNombre, cuentaEmail, cuentaToken;
        /// <summary>The account id of each token issued: a token stays valid when a newer one is issued.</summary>
        static readonly Dictionary<string, string> cuentasPorToken = new Dictionary<string, string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>The one Facebook account the login answers for (null id: no account, the login is cancelled).</summary>
        public static void SetAccount(string id, string name, string email, string token)
        {
            cuentaId = id; cuentaNombre = name; cuentaEmail = email; cuentaToken = token;
            AccessToken.CurrentAccessToken = null;
            if (id != null && token != null) cuentasPorToken[token] = id;
        }

        /// <summary>The id of the Facebook account a token was issued to (null: not a token issued here), as a
        /// service that checks a token with Facebook learns it.</summary>
        internal static string UserIdOfToken(string token)
        {
            string id;
            return token != null && cuentasPorToken.TryGetValue(token, out id) ? id : null;
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            EngineLoop.Post(delegate { IsInitialized = true; if (onInitComplete != null) onInitComplete(); });
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            EngineLoop.Post(delegate
            {
                var r = new Resultado();
                if (cuentaId == null) r.RawResult = "{\"cancelled\":true}";
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(cuentaToken);
                    r.RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "user_id", cuentaId }, { "access_token", cuentaToken } });
                }
                if (callback != null) callback(r);
            });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>Answers "/me" (the fields asked for, with the id) and "/me/picture" (a blank picture) for the signed-in account.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            EngineLoop.Post(delegate
            {
                var r = new Resultado();
                string ruta = query.Split('?')[0].TrimEnd('/');
                if (!IsLoggedIn) r.Error = "No user is signed in.";
                else if (ruta == "/me")
                {
                    var datos = new Dictionary<string, object> { { "id", cuentaId } };
                    foreach (string campo in Campos(query))
                        if (campo == "name") datos["name"] = cuentaNombre;
                        else if (campo == "email" && cuentaEmail != null) datos["email"] = cuentaEmail;
                    r.RawResult = JsonSerializer.Serialize(datos);
                }
                else if (ruta == "/me/picture")
                {
                    r.Texture = new Texture2D(200, 200);
                    r.RawResult = "";
                }
                else r.Error = "Unsupported Graph call: " + query;
                if (callback != null) callback(r);
            });
        }

        static IEnumerable<string> Campos(string query)
        {
            int q = query.IndexOf('?');
            if (q < 0) return new[] { "name" };
            foreach (string par in query.Substring(q + 1).Split('&'))
                if (par.StartsWith("fields=")) return par.Substring(7).Split(',').Select(c => c.Trim());
            return new[] { "name" };
        }
    }
}
