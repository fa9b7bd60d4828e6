// The start program: the engine's part and no more. It sets the data folder, loads the database file into the
// Firebase replacement, builds /App and declares the scenes, prefabs and animation clips (Escenas.cs), then runs
// the frame loop and hands the player's commands, read one a line from standard input, to the handlers.
//
//   dotnet run --project start [-- DATA_FOLDER [DATABASE_FILE]]
//   DATA_FOLDER: the app's files and PlayerPrefs (default: $DRASAREL_DATA, else ./data); a new folder is a first run.
//   DATABASE_FILE: the JSON tree the Firebase replacement starts from on a first run (default: database.json beside the
//   program). On quit the tree and the sign-in accounts are saved in the data folder (database.json, accounts.json),
//   and a later run on that folder starts from them. The store's prices are the price list precios.json beside the
//   program (product id: localized price).
//
// Commands:
//   PATH Component.Method [ARG]   a tap on a button wired to that handler (or an engine event), then a few frames
//   touch X Y down|move|up        a finger on the screen (and the mouse), in pixels from the bottom left
//   type PATH TEXT                the text typed into the input field at PATH (TEXT may hold spaces)
//   facebook ID EMAIL TOKEN NAME  the Facebook account signed in on the device, which the Facebook login answers for
//   wait SECONDS                  runs the frames of that much simulated time
//   show PATH                     prints the objects below PATH: active flags, texts, toggles, sliders, input fields
//   clipboard                     prints the text on the device's clipboard
//   rival join TEAM_ID            the other online player (named by its team id) joins the Photon room the game is in
//                                 (or waits in); with the game in no room, it opens the room named by its team id in
//                                 the game's lobby and waits there, as a challenger's device does
//   rival rpc METHOD [ARGS...]    it sends that RPC to the match's PhotonView; each argument an int (1), a float (0.5),
//                                 a bool (true) or a vector (x,y,z or x,y). The RPCs the game sends are in the log.
//   rival leave                   it leaves the room
//   friend TEAM_ID                the device of that team signs in to PlayerIO and joins the challenges' room; each
//                                 message it receives is printed
//   friend send TYPE [ARGS...]    it sends that message; each argument a string ("in quotes" with spaces) or a bool
//   quit                          (also at the end of the input): the app quits; PlayerPrefs, the database and the accounts are saved
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Storage;
using PlayerIOClient;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
    public static class Program
    {
        /// <summary>The environment variable naming the data folder when no argument does.</summary>
        public const string DataVariable = "DRASAREL_DATA";

        /// <summary>Frames run after a tap or a touch, so that what it starts takes effect.</summary>
        public static int FramesPerCommand = 10;

        /// <summary>The database file shipped beside the program.</summary>
        public static string DefaultDatabase { get { return Path.Combine(AppContext.BaseDirectory, "database.json"); } }

        public static int Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable(DataVariable);
            if (string.IsNullOrEmpty(data)) data = "data";
            BuildApp(Path.GetFullPath(data), args.Length > 1 ? args[1] : DefaultDatabase);
            EngineLoop.Run(1f);
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line.Trim());
                string answer;
                try { answer = Execute(line); }
                catch (Exception e) { answer = "error: " + e.Message; }
                if (!string.IsNullOrEmpty(answer)) Console.WriteLine(answer);
            }
            Execute("quit");
            return 0;
        }

        /// <summary>Clears the engine and the services, sets the data folder, loads the database file and builds /App
        /// with the scenes, prefabs and clips declared; the first frame then runs GestorApp's Start. Tests call it as
        /// the program does.</summary>
        public static void BuildApp(string dataFolder, string databaseFile)
        {
            Application.SetDataPath(dataFolder);
            EngineLoop.Reset();
            string savedDatabase = Path.Combine(dataFolder, "database.json"), savedAccounts = Path.Combine(dataFolder, "accounts.json");
            FirebaseDatabase.LoadFile(File.Exists(savedDatabase) ? savedDatabase : databaseFile);
            FirebaseAuth.Reset();
            if (File.Exists(savedAccounts)) FirebaseAuth.LoadFile(savedAccounts);
            FirebaseStorage.Reset();
            FirebaseStorage.Folder = Path.Combine(dataFolder, "storage");
            UnityPurchasing.LoadPrices(Path.Combine(AppContext.BaseDirectory, "precios.json"));
            PhotonNetwork.ResetServer();
            PlayerIO.ResetServer();
            rival = null;
            amigo = null;
            Escenas.Declarar();
            EngineLoop.Call(Escenas.CrearApp);
        }

        /// <summary>Runs one command line (see the top of this file) and answers what it prints.</summary>
        public static string Execute(string commandLine)
        {
            string[] parts = commandLine.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            switch (parts[0])
            {
                case "quit":
                    if (!Application.quitRequested) { Application.Quit(); EngineLoop.Frame(); }
                    FirebaseDatabase.SaveFile(Path.Combine(Application.persistentDataPath, "database.json"));
                    FirebaseAuth.SaveFile(Path.Combine(Application.persistentDataPath, "accounts.json"));
                    return "";
                case "wait":
                    EngineLoop.Run(Number(parts, 1));
                    return "";
                case "show":
                    return Show(parts.Length > 1 ? parts[1] : "/");
                case "facebook":
                    string[] f = commandLine.Trim().Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length < 4) return "usage: facebook ID EMAIL TOKEN NAME";
                    Facebook.Unity.FB.SetAccount(f[1], f.Length > 4 ? f[4] : f[1], f[2], f[3]);
                    return "";
                case "type":
                    Transform field = parts.Length > 1 ? Resolve(parts[1]) : null;
                    if (field == null || field.GetComponent<InputField>() == null) return "no input field at " + (parts.Length > 1 ? parts[1] : "");
                    field.GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
                    return "";
                case "clipboard":
                    AndroidJavaObject clip = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
                        .Call<AndroidJavaObject>("getSystemService", "clipboard").Call<AndroidJavaObject>("getPrimaryClip");
                    return "clipboard: " + (clip == null ? "" : clip.Call<AndroidJavaObject>("getItemAt", 0).Call<string>("getText"));
                case "rival":
                    return Rival(commandLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                case "friend":
                    return Friend(Regex.Matches(commandLine, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray());
                case "touch":
                    string[] t = commandLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length < 4) return "usage: touch X Y down|move|up";
                    return Touch(Number(t, 1), Number(t, 2), t[3]);
                default:
                    if (parts.Length < 2) return "unknown command: " + parts[0];
                    return Tap(parts[0], parts[1], parts.Length > 2 ? parts[2] : null);
            }
        }

        static PhotonPlayer rival;
        static Connection amigo;

        /// <summary>The other online player (see the top of this file): it joins the local player's room, sends an RPC
        /// to the match's PhotonView, or leaves; then a few frames run.</summary>
        static string Rival(string[] w)
        {
            switch (w.Length > 1 ? w[1] : "")
            {
                case "join":
                    if (w.Length < 3) return "usage: rival join TEAM_ID";
                    rival = PhotonNetwork.inRoom ? PhotonNetwork.RemoteJoin(w[2]) : PhotonNetwork.RemoteJoin(w[2], w[2]);
                    break;
                case "rpc":
                    Transform juego = Resolve("/Juego");
                    if (w.Length < 3 || juego == null || juego.GetComponent<PhotonView>() == null) return w.Length < 3 ? "usage: rival rpc METHOD [ARGS...]" : "no match";
                    PhotonNetwork.RemoteRpc(juego.GetComponent<PhotonView>(), w[2], w.Skip(3).Select(Argument).ToArray());
                    break;
                case "leave":
                    if (rival == null) return "no rival in the room";
                    PhotonNetwork.RemoteLeave(rival);
                    rival = null;
                    break;
                default:
                    return "usage: rival join TEAM_ID | rival rpc METHOD [ARGS...] | rival leave";
            }
            RunFrames(FramesPerCommand);
            return "";
        }

        /// <summary>An RPC argument: an int, a float, a bool, or a vector x,y,z (or x,y).</summary>
        static object Argument(string text)
        {
            int i;
            float f;
            bool b;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            if (bool.TryParse(text, out b)) return b;
            float[] v = text.Split(',').Select(c => float.Parse(c, CultureInfo.InvariantCulture)).ToArray();
            if (v.Length == 2) return new Vector2(v[0], v[1]);
            if (v.Length == 3) return new Vector3(v[0], v[1], v[2]);
            throw new ArgumentException("not an int, float, bool or vector: " + text);
        }

        /// <summary>A friend's device (see the top of this file): the team's device signs in to PlayerIO and joins the
        /// room the game's challenges use, printing each message it receives; or it sends a message. Then a few
        /// frames run.</summary>
        static string Friend(string[] w)
        {
            if (w.Length < 2 || (w[1] == "send" && w.Length < 3)) return "usage: friend TEAM_ID | friend send TYPE [ARGS...]";
            if (w[1] == "send")
            {
                if (amigo == null) return "no friend's device: friend TEAM_ID first";
                amigo.Send(w[2], w.Skip(3).Select(a => a == "true" || a == "false" ? (object)(a == "true") : a).ToArray());
            }
            else
            {
                string equipo = w[1];
                Callback<PlayerIOError> error = e => Console.WriteLine("friend " + equipo + ": " + e.Message);
                PlayerIO.Authenticate(GameObject.Find("/App").GetComponent<Drasarel.GestorApp>().DameGameId(), "public",
                    new Dictionary<string, string> { { "userId", equipo } }, null,
                    cliente => cliente.Multiplayer.CreateJoinRoom("mensajes", "bounce", true, null, null, c =>
                    {
                        amigo = c;
                        c.OnMessage += (s, m) => Console.WriteLine("friend " + equipo + " received: " + m);
                    }, error), error);
            }
            RunFrames(FramesPerCommand);
            return "";
        }

        static float Number(string[] parts, int i)
        {
            if (parts.Length <= i) throw new ArgumentException("a number is missing");
            return float.Parse(parts[i], CultureInfo.InvariantCulture);
        }

        /// <summary>Calls the handler Component.Method of the active object at path, as a button wired to it would
        /// (an exception is logged, as the engine does), then runs a few frames.</summary>
        public static string Tap(string path, string componentMethod, string argument)
        {
            int dot = componentMethod.LastIndexOf('.');
            if (dot <= 0) return "expected Component.Method, got " + componentMethod;
            string componentName = componentMethod.Substring(0, dot), methodName = componentMethod.Substring(dot + 1);
            Transform found = Resolve(path);
            GameObject target = found == null ? null : found.gameObject;
            if (target == null || !target.activeInHierarchy) return "no active object at " + path;
            Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == componentName);
            if (component == null) return "no " + componentName + " on " + path;
            MethodInfo method = null;
            object[] values = null;
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName || m.GetParameters().Length != (argument == null ? 0 : 1)) continue;
                if (argument == null) { method = m; break; }
                Type type = m.GetParameters()[0].ParameterType;
                try { values = new[] { type.IsEnum ? Enum.Parse(type, argument) : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) }; }
                catch (Exception) { continue; }
                method = m;
                break;
            }
            if (method == null) return "no " + methodName + (argument == null ? "()" : "(" + argument + ")") + " in " + componentName;
            EngineLoop.Call(() =>
            {
                try
                {
                    var routine = method.Invoke(component, values) as IEnumerator;
                    if (routine != null) ((MonoBehaviour)component).StartCoroutine(routine);
                }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            });
            RunFrames(FramesPerCommand);
            return "";
        }

        static Vector2 finger;

        /// <summary>A finger (finger 0, and the left mouse button) goes down, moves or lifts at x, y; the touch is
        /// reported in the next frame with its phase and then held (Stationary) until the next touch command.</summary>
        public static string Touch(float x, float y, string phase)
        {
            var position = new Vector2(x, y);
            var touch = new Touch(0, position, TouchPhase.Began);
            switch (phase)
            {
                case "down":
                    Input.SetMouse(new Vector3(x, y, 0f), 0, true);
                    break;
                case "move":
                    touch.phase = TouchPhase.Moved;
                    touch.deltaPosition = position - finger;
                    Input.SetMousePosition(new Vector3(x, y, 0f));
                    break;
                case "up":
                    touch.phase = TouchPhase.Ended;
                    Input.SetMouse(new Vector3(x, y, 0f), 0, false);
                    break;
                default:
                    return "usage: touch X Y down|move|up";
            }
            finger = position;
            Input.SetTouches(touch);
            EngineLoop.Frame();
            if (phase == "up") Input.SetTouches();
            else Input.SetTouches(new Touch(0, position, TouchPhase.Stationary));
            RunFrames(FramesPerCommand - 1);
            return "";
        }

        static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++) EngineLoop.Frame();
        }

        /// <summary>The objects below path, one a line, indented: the name, "(inactive)" when not active itself, and
        /// the state the scripts set: Text.text, InputField.text, Toggle.isOn, Slider.value.</summary>
        public static string Show(string path)
        {
            var text = new StringBuilder();
            string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0)
            {
                foreach (GameObject root in Roots()) Write(root.transform, 0, text);
                return text.ToString().TrimEnd();
            }
            Transform found = Resolve(path);
            if (found == null) return "nothing at " + path;
            Write(found, 0, text);
            return text.ToString().TrimEnd();
        }

        /// <summary>The object at a path from a root, without making missing ones (as GameObject.Find would).</summary>
        static Transform Resolve(string path)
        {
            string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0) return null;
            Transform found = Roots().Where(r => r.name == names[0]).Select(r => r.transform).FirstOrDefault();
            for (int i = 1; i < names.Length && found != null; i++)
                found = found.Cast<Transform>().FirstOrDefault(c => c.name == names[i]);
            return found;
        }

        static GameObject[] Roots()
        {
            GameObject app = GameObject.Find("/App");
            GameObject[] scene = SceneManager.GetActiveScene().GetRootGameObjects();
            return app == null ? scene : new[] { app }.Concat(scene.Where(g => g != app)).ToArray();
        }

        static void Write(Transform t, int depth, StringBuilder text)
        {
            GameObject go = t.gameObject;
            text.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf) text.Append(" (inactive)");
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) text.Append(" text=\"").Append(((Text)c).text.Replace("\n", "\\n")).Append('"');
                else if (c is InputField) text.Append(" input=\"").Append(((InputField)c).text).Append('"');
                else if (c is Toggle) text.Append(" isOn=").Append(((Toggle)c).isOn ? "true" : "false");
                else if (c is Slider) text.Append(" value=").Append(((Slider)c).value.ToString(CultureInfo.InvariantCulture));
            }
            text.Append('\n');
            foreach (Transform child in t) Write(child, depth + 1, text);
        }
    }
}
