using System;
using System.IO;
using Firebase.Database;
using Start;
using UnityEngine;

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
            if (!EngineLoop.RunUntil(() => GameObject.Find("/MenuPrincipal") != null, 60f)) throw new TimeoutException("no menu");
            EngineLoop.Run(5f);
        }

        /// <summary>Taps the handler (see start/Program.cs), then runs the given seconds of frames.</summary>
        public static void Tocar(string ruta, string componenteMetodo, string argumento = null, float segundos = 1f)
        {
            string respuesta = Program.Tap(ruta, componenteMetodo, argumento);
            if (respuesta != "") throw new InvalidOperationException(respuesta);
            EngineLoop.Run(segundos);
        }

        /// <summary>The database node at path as raw JSON (null when missing).</summary>
        public static string Nodo(string ruta)
        {
            return FirebaseDatabase.DefaultInstance.GetReference(ruta).GetValueAsync().Result.GetRawJsonValue();
        }

        public static string Texto(string ruta)
        {
            return GameObject.Find(ruta).GetComponent<UnityEngine.UI.Text>().text;
        }
    }
}
