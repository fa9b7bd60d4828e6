// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in answers for the one account the start or a test sets, and the Graph calls answer from that account; callbacks run on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        internal AccessToken(string tokenString, string userId) { TokenString = tokenString; UserId = userId; }
    }

    class Resultado : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        static string cuentaId, cuentaNombre, cuentaEmail, cuentaToken;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>The one Facebook account the login answers for (null id: no account, the login is cancelled).</summary>
        public static void SetAccount(string id, string name, string email, string token)
        {
            cuentaId = id; cuentaNombre = name; cuentaEmail = email; cuentaToken = token;
            AccessToken.CurrentAccessToken = null;
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Post(delegate { IsInitialized = true; if (onInitComplete != null) onInitComplete(); });
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Post(delegate
            {
                var r = new Resultado();
                if (cuentaId == null)
                {
                    r.Cancelled = true;
                    r.RawResult = "{\"cancelled\":true}";
                    r.ResultDictionary = new Dictionary<string, object> { { "cancelled", true } };
                }
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(cuentaToken, cuentaId);
                    r.AccessToken = AccessToken.CurrentAccessToken;
                    r.ResultDictionary = new Dictionary<string, object> { { "user_id", cuentaId }, { "access_token", cuentaToken } };
                    r.RawResult = JsonSerializer.Serialize(r.ResultDictionary);
                }
                if (callback != null) callback(r);
            });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>Answers "/me" (the fields asked for, with the id) and "/me/picture" (a blank picture) for the signed-in account.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Post(delegate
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
                    r.ResultDictionary = datos;
                    r.RawResult = JsonSerializer.Serialize(datos);
                }
                else if (ruta == "/me/picture")
                {
                    r.Texture = new Texture2D(200, 200);
                    r.ResultDictionary = new Dictionary<string, object>();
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

        /// <summary>Runs the callback on the engine's frame loop (after Update), logging its exception as the engine does.</summary>
        static void Post(Action action)
        {
            EngineLoop.Call(delegate
            {
                SynchronizationContext.Current.Post(_ =>
                {
                    try { action(); }
                    catch (Exception e) { Debug.LogException(e); }
                }, null);
            });
        }
    }
}
