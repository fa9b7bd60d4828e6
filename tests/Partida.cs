using System;
using System.IO;
using Firebase.Database;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Drasarel.Tests
{
    /// <summary>The scene the start builds, and the player's part in it, for the tests.</summary>
    static class Partida
    {
        public static string CarpetaNueva()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "drasarel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>A first run on a new data folder: the app is built and one second of frames runs.</summary>
        public static void Arrancar()
        {
            Program.BuildApp(CarpetaNueva(), Program.DefaultDatabase);
            EngineLoop.Run(1f);
        }

        /// <summary>A first run in Spanish up to the main menu, with a new guest team.</summary>
        public static void HastaElMenu()
        {
            Arrancar();
            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            EsperarMenu();
        }

        /// <summary>Runs until the main menu is loaded, then five seconds more for it to open.</summary>
        public static void EsperarMenu()
        {
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("/MenuPrincipal") != null, 60f), "no menu");
            EngineLoop.Run(5f);
        }

        /// <summary>The app quits and starts again on the same data folder (a later session), up to the menu.</summary>
        public static void OtraSesion()
        {
            Program.Execute("quit");
            Program.BuildApp(Application.persistentDataPath, Program.DefaultDatabase);
            EsperarMenu();
        }

        /// <summary>Taps the handler (see start/Program.cs), then runs the given seconds of frames.</summary>
        public static void Tocar(string ruta, string componenteMetodo, string argumento = null, float segundos = 1f)
        {
            string respuesta = Program.Tap(ruta, componenteMetodo, argumento);
            if (respuesta != "") throw new InvalidOperationException(respuesta);
            EngineLoop.Run(segundos);
        }

        public static GestorApp App() { return GameObject.Find("/App").GetComponent<GestorApp>(); }
        public static DatosEquipo Equipo() { return App().DameDatosEquipo(); }
        public static DatosFirebase Datos() { return GameObject.Find("/App/Firebase").GetComponent<DatosFirebase>(); }

        /// <summary>Whether the menu's panel was told to open.</summary>
        public static bool Abierto(string panel) { return GameObject.Find("/MenuPrincipal/GUI/Paneles/" + panel).GetComponent<Animator>().triggers.Contains("abrir_panel"); }

        /// <summary>The database node at path as raw JSON (null when missing).</summary>
        public static string Nodo(string ruta)
        {
            return FirebaseDatabase.DefaultInstance.GetReference(ruta).GetValueAsync().Result.GetRawJsonValue();
        }

        /// <summary>Writes the raw JSON at the database path.</summary>
        public static void Escribir(string ruta, string json) { FirebaseDatabase.DefaultInstance.GetReference(ruta).SetRawJsonValueAsync(json).Wait(); }

        /// <summary>A finger (finger 0) on a point of the world, through the start's touch command.</summary>
        public static void Dedo(Vector3 mundo, string fase)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(mundo);
            Assert.Equal("", Program.Touch(p.x, p.y, fase));
        }

        public static Vector3 Plano(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        /// <summary>Picks the cap, drags to the point of the pitch and lifts the finger there.</summary>
        public static void Tiro(GameObject chapa, Vector3 suelo)
        {
            Dedo(chapa.transform.position, "down");
            Dedo(Plano(suelo), "move");
            Dedo(Plano(suelo), "up");
        }

        /// <summary>A slow shot of the cap that stops it two units behind the ball, on the line from the point through
        /// the ball (the shot is ten times the drag less half a unit, and the cap travels 0.98 of it).</summary>
        public static void Colocar(GameObject chapa, Vector3 destino)
        {
            Vector3 balon = GameObject.Find("/Juego/Balon").transform.position;
            Vector3 camino = Plano(balon - Plano(destino - balon).normalized * 2f - chapa.transform.position);
            Tiro(chapa, chapa.transform.position - camino.normalized * (camino.magnitude / 9.8f + 0.5f));
        }

        /// <summary>Shoots the cap at full power into the ball, so that the ball leaves toward the point.</summary>
        public static void Remate(GameObject chapa, Vector3 destino)
        {
            Vector3 balon = GameObject.Find("/Juego/Balon").transform.position;
            Vector3 camino = Plano(balon - Plano(destino - balon).normalized * 0.65f - chapa.transform.position);
            Tiro(chapa, chapa.transform.position - camino.normalized * 2f);
        }

        public static string Texto(string ruta)
        {
            return GameObject.Find(ruta).GetComponent<UnityEngine.UI.Text>().text;
        }
    }
}
