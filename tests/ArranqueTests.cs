/*
 * Drives a first launch end to end: the language panel shows, the Spanish button is run through
 * Program.Execute, and the loop steps until the main menu's root object exists.
 */
using System;
using Start;
using UnityEngine;
using Xunit;

namespace Drasarel.Tests
{
    /// <summary>The start-up job, through the scene the start builds.</summary>
    public class ArranqueTests
    {
        [Fact]
        public void AFirstRunInSpanishCreatesAGuestTeamAndOpensTheMenu()
        {
            Partida.Arrancar();
            Assert.True(GameObject.Find("/App/Paneles/PanelIdioma").activeInHierarchy);

            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("/MenuPrincipal") != null, 60f));

            string equipos = Partida.Nodo("equipos");
            // The guest team is expected as A, today's UTC date as yyMMdd, then 001.
            string invitado = "A" + DateTime.UtcNow.ToString("yyMMdd") + "001";
            Assert.Matches("\"nombre\":\"" + invitado + "\"", equipos);
            Assert.Equal(1, PlayerPrefs.GetInt("idioma"));
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("user_id")));
        }
    }
}
