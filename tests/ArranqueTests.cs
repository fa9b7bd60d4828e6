using System;
using System.IO;
using Firebase.Database;
using Start;
using UnityEngine;
using Xunit;

namespace Drasarel.Tests
{
    /// <summary>The start-up job, through the scene the start builds.</summary>
    public class ArranqueTests
    {
        static string CarpetaNueva()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "drasarel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        [Fact]
        public void AFirstRunInSpanishCreatesAGuestTeamAndOpensTheMenu()
        {
            Program.BuildApp(CarpetaNueva(), Program.DefaultDatabase);
            EngineLoop.Run(1f);
            Assert.True(GameObject.Find("/App/Paneles/PanelIdioma").activeInHierarchy);

            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("/MenuPrincipal") != null, 60f));

            string equipos = FirebaseDatabase.DefaultInstance.GetReference("equipos").GetValueAsync().Result.GetRawJsonValue();
            string invitado = "A" + DateTime.UtcNow.ToString("yyMMdd") + "001";
            Assert.Matches("\"nombre\":\"" + invitado + "\"", equipos);
            Assert.Equal(1, PlayerPrefs.GetInt("idioma"));
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("user_id")));
        }
    }
}
