using System;
using System.Linq;
using System.Reflection;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Drasarel.Tests.Partida;

namespace Drasarel.Tests
{
    /// <summary>The match's parts through the scene the start builds: the online match (the other player's part played
    /// through the Photon stand-in), the rewards, the in-match menus and skills, the tutorial and the cameras.</summary>
    public class PartidoOnlineTests
    {
        const string Menu = "/MenuPrincipal";
        const string Gui = "/Juego/GUI/";
        const string Rival = "T0002";

        // ---- the player's and the other player's part ----

        static ControladorJuego Juego() { GameObject j = GameObject.Find("/Juego"); return j == null ? null : j.GetComponent<ControladorJuego>(); }
        static object Campo(object o, string nombre) { return o.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o); }
        static string Estado() { return Campo(Juego(), "estado_partido").ToString(); }
        static bool MiTurno() { ControladorJuego j = Juego(); return j != null && (int)Campo(j, "equipo_turno") == (int)Campo(j, "IDJugador") && Estado() == "ESPERANDO_SELECCION_JUGADOR"; }
        static bool Activo(string ruta) { GameObject g = GameObject.Find(ruta); return g != null && g.activeInHierarchy; }
        static int Enviados(string rpc) { return PhotonNetwork.SentRpcs.Count(r => r.methodName == rpc); }
        static PhotonView Vista() { return GameObject.Find("/Juego").GetComponent<PhotonView>(); }
        static void Tocar(string metodo, string argumento = null, float segundos = 1f) { Partida.Tocar("/Juego", "ControladorJuego." + metodo, argumento, segundos); }

        /// <summary>The first competition of the menu's carousel.</summary>
        static DatosCompeticion Liga()
        {
            DatosFirebase bd = Datos();
            for (int n = 0; n < bd.DameNumCompeticiones(); n++)
                if (bd.DameDatosCompeticion(n).carrusel && bd.DameDatosCompeticion(n).tipo != 0) return bd.DameDatosCompeticion(n);
            throw new InvalidOperationException("no competition in the carousel");
        }

        /// <summary>The player plays the carousel's first competition from the menu; with a rival, the other player joins
        /// the room the search opened, and the match runs up to the player's first turn.</summary>
        static PhotonPlayer Competir(bool conRival)
        {
            Partida.Tocar(Menu, "ControladorMenuPrincipal.BotonJugarCompeticion", Liga().nombre);
            PhotonPlayer rival = null;
            if (conRival)
            {
                Assert.True(EngineLoop.RunUntil(() => PhotonNetwork.inRoom, 20f));
                rival = PhotonNetwork.RemoteJoin(Rival);
            }
            Assert.True(EngineLoop.RunUntil(MiTurno, 40f));
            return rival;
        }

        /// <summary>Picks the own cap nearest the ball and pulls back from it, with the finger, as a player shoots.</summary>
        static GameObject Disparar()
        {
            ControladorEquipos equipos = GameObject.Find("/Juego/Equipos").GetComponent<ControladorEquipos>();
            Transform balon = GameObject.Find("/Juego/Balon").transform;
            int equipo = (int)Campo(Juego(), "equipo_turno");
            GameObject chapa = Enumerable.Range(0, (int)Campo(equipos, "chapasPorEquipo")).Select(i => equipos.DameJugador(equipo, i))
                .OrderBy(c => Vector3.Distance(c.transform.position, balon.position)).First();
            Vector3 atras = balon.position - chapa.transform.position;
            atras.y = 0f;
            Vector3 desde = Camera.main.WorldToScreenPoint(chapa.transform.position);
            Vector3 hasta = Camera.main.WorldToScreenPoint(chapa.transform.position - atras.normalized * 1.8f);
            Program.Touch(desde.x, desde.y, "down");
            Program.Touch(hasta.x, hasta.y, "move");
            Program.Touch(hasta.x, hasta.y, "up");
            return chapa;
        }

        /// <summary>A point in the away goal, beside its middle.</summary>
        static readonly Vector3 Porteria = new Vector3(1.5f, 0f, -12.5f);

        /// <summary>The keeper of the side whose turn it is.</summary>
        static GameObject Portero() { return GameObject.Find("/Juego/Equipos").GetComponent<ControladorEquipos>().DameJugador((int)Campo(Juego(), "equipo_turno"), 0); }

        /// <summary>The other player's turn over RPCs: it picks its cap 0, shoots, and sends the ball's final state.</summary>
        static void TurnoDelRival()
        {
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_E", 0);
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_I");
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_M", GameObject.Find("/Juego/Balon").transform.position, Vector3.zero, 1000 + Enviados("PUNRPC_J"));
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_D", 0f);
        }

        /// <summary>Runs the match until the condition: the player shoots on each of its turns (the shot given, else
        /// Disparar), and the
        /// other player, when there is one, acknowledges the end of each play (PUNRPC_J) and plays its own turns.</summary>
        static bool Jugar(Func<bool> hasta, float segundos, bool conRival, Action<int> disparo = null)
        {
            float fin = Time.time + segundos;
            int disparos = 0, finales = Enviados("PUNRPC_D"), respuestas = Enviados("PUNRPC_J");
            bool rivalJugando = false;
            while (Time.time < fin)
            {
                EngineLoop.Run(0.25f);
                if (hasta()) return true;
                ControladorJuego juego = Juego();
                if (juego == null || (bool)Campo(juego, "finPartido")) continue;
                if (MiTurno())
                {
                    if (disparo != null) disparo(++disparos);
                    else Disparar();
                }
                if (!conRival) continue;
                if (Enviados("PUNRPC_D") > finales) { finales = Enviados("PUNRPC_D"); PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_J"); }
                if (Enviados("PUNRPC_J") > respuestas) { respuestas = Enviados("PUNRPC_J"); rivalJugando = false; }
                if (!rivalJugando && (int)Campo(juego, "equipo_turno") != (int)Campo(juego, "IDJugador") && Estado() == "ESPERANDO")
                {
                    rivalJugando = true;
                    TurnoDelRival();
                }
            }
            return false;
        }

        // ---- online match over Photon ----

        [Fact]
        public void AnOnlineMatchPassesTheTurnsOverRpcs()
        {
            Partida.HastaElMenu();
            Competir(true);
            Assert.Equal("Real Chapa", Partida.Texto(Gui + "HUD/PanelJugadores/PanelVisitante/NombreVisitante"));

            // The player's turn: the other player sees the pick, the shot and, once the play stops, its final state.
            Disparar();
            Assert.True(EngineLoop.RunUntil(() => Enviados("PUNRPC_D") == 1, 20f));
            Assert.True(Enviados("PUNRPC_E") == 1 && Enviados("PUNRPC_I") == 1);
            Assert.True(Activo(Gui + "HUD/PanelJugadores/PanelLocal/TurnoChapaLocal"));

            // The other player has the final state: the turn passes to it, and it plays.
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_J");
            Assert.True(EngineLoop.RunUntil(() => Activo(Gui + "HUD/PanelJugadores/PanelVisitante/TurnoChapaVisitante"), 5f));
            Assert.False(Activo(Gui + "HUD/PanelJugadores/PanelLocal/TurnoChapaLocal"));
            TurnoDelRival();

            // Its play over, the turn is the player's again and the other player is told.
            Assert.True(EngineLoop.RunUntil(MiTurno, 20f));
            Assert.Equal(1, Enviados("PUNRPC_J"));
            Assert.True(Activo(Gui + "HUD/PanelJugadores/PanelLocal/TurnoChapaLocal"));
        }

        [Fact]
        public void AnOpponentWhoLeavesAndDoesNotComeBackLosesByAbandonment()
        {
            Partida.HastaElMenu();
            int monedas = Equipo().monedas;
            App().DameEstadisticaEquipo().goles_favor = 4;
            PhotonPlayer rival = Competir(true);

            // Back within 15 seconds: the match goes on, and the player, whose turn it is, resynchronises the other.
            PhotonNetwork.RemoteLeave(rival);
            EngineLoop.Run(2f);
            Assert.True(Activo(Gui + "MensajesPartido/MensajesDurantePartido/Contenedor/OponenteReconectando"));
            rival = PhotonNetwork.RemoteJoin(Rival);
            EngineLoop.Run(3f);
            Assert.False(Activo(Gui + "MensajesPartido/MensajesDurantePartido/Contenedor/OponenteReconectando"));
            Assert.Equal(1, Enviados("PUNRPC_Q"));
            Assert.False(Activo(Gui + "PantallaContrarioAbandona"));

            // Gone for good: after 15 seconds the player wins by abandonment.
            PhotonNetwork.RemoteLeave(rival);
            Assert.False(EngineLoop.RunUntil(() => Activo(Gui + "PantallaContrarioAbandona"), 13f));
            Assert.True(EngineLoop.RunUntil(() => Activo(Gui + "PantallaContrarioAbandona"), 5f));
            EngineLoop.Run(1f);
            Assert.Equal("GANAS EL PARTIDO POR\nABANDONO DEL CONTRARIO", Partida.Texto(Gui + "PantallaContrarioAbandona/Ventana/TextoExplicativo2"));
            Assert.Equal("Real Chapa", Partida.Texto(Gui + "PantallaContrarioAbandona/Ventana/NombreEquipo"));
            string id = Equipo().id_equipo;
            Assert.Contains("\"partidos_ganados\":1", Partida.Nodo("estadisticas/" + id));
            Assert.Contains("\"monedas\":" + (monedas - Liga().monedas_entrada + Liga().monedas_premio) + ",", Partida.Nodo("equipos/" + id));
            // The standing gains this match's goals, not the team's goals of all its matches.
            Assert.Contains("\"goles_favor\":0", Partida.Nodo("clasificacion/" + App().DameDatosJornadaActual().id + "/" + Equipo().id_categoria + "/" + id));

            Tocar("BotonContinuarPantallaResultadoPartido", null, 5f);
            Assert.NotNull(GameObject.Find(Menu));
            Assert.False(PhotonNetwork.inRoom);
        }

        // ---- rewards ----

        [Fact]
        public void ADrawAndAWinGiveTheirRewardsShownOnTheResultScreen()
        {
            // A team past its first session (its menu opens on its category's offer).
            Partida.HastaElMenu();
            OtraSesion();
            Partida.Tocar(Menu + "/GUI/Paneles/PanelesDinamicos/oferta_equipacion", "GestorPanelOferta.CerrarOferta");
            DatosCompeticion liga = Liga();
            string id = Equipo().id_equipo, resultado = Gui + "PantallaResultadoPartido/";
            int monedas = Equipo().monedas;

            // A draw: the stake is lost, the draw's XP and points.
            PhotonPlayer rival = Competir(true);
            Assert.True(Jugar(() => Activo(Gui + "PantallaResultadoPartido"), liga.duracion_partido + 30, true));
            PhotonNetwork.RemoteLeave(rival);
            EngineLoop.Run(3f);
            Assert.Equal("0", Partida.Texto(resultado + "PanelLocal/MarcadorLocal"));
            Assert.False(Activo(resultado + "PanelLocal/CoronaLocal") || Activo(resultado + "PanelVisitante/CoronaVisitante"));
            Assert.Equal(liga.monedas_premio.ToString(), Partida.Texto(resultado + "AnimacionMonedas/ApuestaTotal/Cantidad"));
            Assert.Contains("\"partidos_jugados\":1,\"partidos_ganados\":0,\"partidos_empatados\":1", Partida.Nodo("estadisticas/" + id));
            string equipo = Partida.Nodo("equipos/" + id);
            Assert.Contains("\"monedas\":" + (monedas - liga.monedas_entrada) + ",", equipo);
            Assert.Contains("\"xp\":" + liga.xp_empate + ",", equipo);
            Assert.Matches("\"puntuacion\":" + liga.puntos_empate + ",", Partida.Nodo("clasificacion"));
            Tocar("BotonContinuarPantallaResultadoPartido", null, 5f);
            Assert.NotNull(GameObject.Find(Menu));

            // A win (the other player in the first formation; the keeper goes up behind the ball, then shoots it past the
            // other keeper into the away goal; later turns pass): the prize, the winner's XP and points, the crown.
            Escribir("equipos/" + Rival + "/id_formacion", "1");
            Competir(true);
            Assert.True(Jugar(() => Activo(Gui + "PantallaResultadoPartido"), liga.duracion_partido + 30, true, n => { if (n == 1) Colocar(Portero(), Porteria); else if (n == 2) Remate(Portero(), Porteria); }));
            EngineLoop.Run(8f);
            Assert.Equal("1", Partida.Texto(resultado + "PanelLocal/MarcadorLocal"));
            Assert.True(Activo(resultado + "PanelLocal/CoronaLocal"));
            Assert.Contains("\"partidos_jugados\":2,\"partidos_ganados\":1,\"partidos_empatados\":1,\"partidos_perdidos\":0,\"goles_favor\":1", Partida.Nodo("estadisticas/" + id));
            equipo = Partida.Nodo("equipos/" + id);
            Assert.Contains("\"monedas\":" + (monedas - 2 * liga.monedas_entrada + liga.monedas_premio) + ",", equipo);
            Assert.Contains("\"xp\":" + (liga.xp_empate + liga.xp_ganador) + ",", equipo);
            Assert.Matches("\"puntuacion\":" + (liga.puntos_empate + liga.puntos_ganador) + ",\"id_categoria\"", Partida.Nodo("clasificacion"));

            // Back to the menu: the XP window, then the coins won count up to the new balance.
            Tocar("BotonContinuarPantallaResultadoPartido", null, 5f);
            Assert.Equal((monedas - 2 * liga.monedas_entrada).ToString("# ### ### "), Partida.Texto(Menu + "/GUI/PanelSuperior/Monedas/Cantidad"));
            Assert.True(Abierto("PanelXP"));
            Partida.Tocar(Menu, "ControladorMenuPrincipal.BotonCerrarPanelMonetizacion", null, 10f);
            Assert.Equal((monedas - 2 * liga.monedas_entrada + liga.monedas_premio).ToString("# ### ### "), Partida.Texto(Menu + "/GUI/PanelSuperior/Monedas/Cantidad"));
        }

        [Fact]
        public void LeavingABotMatchIsALossAndTheBotLevelsUp()
        {
            Partida.HastaElMenu();
            // The category's bot with the least XP has the XP of its next level.
            Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("equipos_bot/B0001/xp").SetRawJsonValueAsync("100");
            Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("equipos_bot/B0002/xp").SetRawJsonValueAsync("150");

            // Nobody online: the bot plays, one level up.
            Competir(false);
            Assert.Equal("Rayo CF", Partida.Texto(Gui + "HUD/PanelJugadores/PanelVisitante/NombreVisitante"));
            Assert.Contains("\"nivel\":2,\"xp\":0,", Partida.Nodo("equipos_bot/B0001"));

            // The player leaves from the pause menu: a loss for the player, the win's points and one XP for the bot.
            Tocar("BotonMenuPausaActivar");
            Tocar("AbandonarJuego", null, 5f);
            Assert.NotNull(GameObject.Find(Menu));
            string id = Equipo().id_equipo;
            Assert.Contains("\"partidos_jugados\":1,\"partidos_ganados\":0,\"partidos_empatados\":0,\"partidos_perdidos\":1", Partida.Nodo("estadisticas/" + id));
            Assert.Contains("\"nivel\":2,\"xp\":1,", Partida.Nodo("equipos_bot/B0001"));
            DatosJornada jornada = App().DameDatosJornadaActual();
            Assert.Contains("\"puntuacion\":" + Liga().puntos_ganador + ",", Partida.Nodo("clasificacion/" + jornada.id + "/1/B0001"));
        }

        [Fact]
        public void ANewTeamWhoseFirstMatchIsALossIsCheeredUpInTheMenu()
        {
            Partida.HastaElMenu();
            Partida.Tocar(Menu, "ControladorMenuPrincipal.RecogerPackBienvenida", null, 25f);
            // Two training matches, left at once and not counted, take the menu past the new team's tutorial windows.
            for (int i = 0; i < 2; i++)
            {
                Partida.Tocar(Menu, "ControladorMenuPrincipal.MenuEntrenar");
                Partida.Tocar(Menu, "ControladorMenuPrincipal.BotonJugarEntrenar", null, 10f);
                Tocar("BotonMenuPausaActivar");
                Tocar("AbandonarJuego", null, 10f);
            }
            Competir(false);
            Tocar("BotonMenuPausaActivar");
            Tocar("AbandonarJuego", null, 20f);
            Assert.Equal("¡Ánimo! No siempre se gana. ¿Entrenamos?", Partida.Texto(Menu + "/GUI/Paneles/PanelAvisoGenerico/Ventana/Texto"));
        }

        // ---- pause menu, formation, emoticons, the pump skill, audio ----

        [Fact]
        public void ThePauseMenuEmoticonsAndThePumpSkillInAMatch()
        {
            Partida.HastaElMenu();
            string id = Equipo().id_equipo;
            // The team owns a second formation.
            Datos().AgregarDatosInventario(new DatosInventario { id_equipo = id, tipo_producto = 1, id_producto = 2, cantidad_producto = 1 });
            Competir(true);

            // The pump: armed from the skills menu, spent when the shot cap hits the ball, and switched off.
            GameObject.Find(Gui + "HUDBotones/BotonHabilidades").GetComponent<Toggle>().isOn = true;
            Tocar("BotonMenuHabilidadesActivar");
            string bombear = Gui + "Habilidades/Menu/Grid/Contenedor/Bombear";
            Toggle habilidad = GameObject.Find(bombear).GetComponent<Toggle>();
            habilidad.isOn = true;
            Partida.Tocar(bombear, "ControladorHabilidad.Pulsado");
            Assert.Equal("BOMBEAR BALÓN", Partida.Texto(Gui + "HUDBotones/TextoTipoHabilidad"));
            Disparar();
            EngineLoop.Run(1f);
            Assert.Equal("2", Partida.Texto(bombear + "/Disponibles"));
            Assert.Contains("\"tipo_producto\":6,\"id_producto\":1,\"cantidad_producto\":2,", Partida.Nodo("inventario/" + id));
            Assert.False(habilidad.isOn);

            // Pause menu: music volume and off, formation 2; closing it saves the settings and tells the other player.
            Tocar("BotonMenuPausaActivar");
            Assert.True(GameObject.Find("/Juego/GUI").GetComponent<Animator>().GetBool("activar_menu_pausa"));
            Partida.Tocar(Gui + "Pausa/SubMenu/MenuAudio/Musica/Fondo/SliderMusica", "Slider.set_value", "-20");
            Tocar("VolumenMusica");
            GameObject.Find(Gui + "Pausa/SubMenu/MenuAudio/Musica/Fondo/ToggleMusica").GetComponent<Toggle>().isOn = false;
            Tocar("ActivarMusica");
            GameObject.Find(Gui + "Pausa/SubMenu/MenuFormacion/GridFormacion/Contenedor/2").GetComponent<Toggle>().isOn = true;
            Tocar("CambioEnFormacion");
            Tocar("BotonCerrarMenu");
            float volumen;
            Assert.True(((UnityEngine.Audio.AudioMixer)Campo(App(), "audio_mixer")).GetFloat("Musica", out volumen) && volumen == -20f);
            Assert.True(PlayerPrefs.GetFloat("nivel_musica") == -20f && PlayerPrefs.GetInt("musica_activo") == 0);
            Assert.Equal(2, Equipo().id_formacion);
            Assert.Equal(2, PhotonNetwork.SentRpcs.Last(r => r.methodName == "PUNRPC_B").parameters[0]);

            // Emoticons: the player's shows on its side and reaches the other player; the other's shows on the far side.
            GameObject.Find(Gui + "HUDBotones/BotonEmoticonos").GetComponent<Toggle>().isOn = true;
            Tocar("BotonMenuEmoticonosActivar");
            Tocar("MostrarEmoticonoSeleccionado", "3");
            Assert.Equal("Emoticono_3", GameObject.Find(Gui + "ChatLocal/EmoticonoSeleccionadoLocal").GetComponent<Image>().sprite.name);
            Assert.Equal(3, PhotonNetwork.SentRpcs.Last(r => r.methodName == "PUNRPC_C").parameters[0]);
            PhotonNetwork.RemoteRpc(Vista(), "PUNRPC_C", 5);
            EngineLoop.Run(6f);
            Assert.Equal("Emoticono_5", GameObject.Find(Gui + "ChatVisitante/EmoticonoSeleccionadoVisitante").GetComponent<Image>().sprite.name);
            Assert.False(GameObject.Find(Gui + "HUDBotones/BotonEmoticonos").GetComponent<Toggle>().isOn);
        }

        // ---- the first-match tutorial ----

        [Fact]
        public void TheTutorialRepeatsAMissAndPassesItsThreeLevelsOnGoals()
        {
            Partida.HastaElMenu();
            Partida.Tocar(Menu, "ControladorMenuPrincipal.BotonComenzarPanelFTUE", null, 2f);
            // Each level places the ball at its own spot (x) and waits for the player's shot.
            Func<float, bool> nivel = x => EngineLoop.RunUntil(() => MiTurno() && Math.Abs(GameObject.Find("/Juego/Balon").transform.position.x - x) < 0.01f, 30f);

            // Level 1, in the top view; a shot away from the ball misses the goal: the error, and the level again.
            Assert.True(nivel(-1.5f));
            Assert.Equal("CamaraCenital", Camera.main.name);
            Tiro(Portero(), GameObject.Find("/Juego/Balon").transform.position);
            Assert.False(MiTurno());
            Assert.True(nivel(-1.5f));

            // A goal in the far goal passes each level; the third shows the pump skill.
            foreach (float x in new[] { 3.3f, 0f })
            {
                Remate(Portero(), new Vector3(0f, 0f, -12.5f));
                Assert.True(nivel(x));
            }
            // The third, in the centred view, puts a wall of caps before the goal: the pump lifts over it a ball hit off its middle.
            string bombear = Gui + "Habilidades/Menu/Grid/Contenedor/Bombear";
            Assert.True(Activo(Gui + "HUDBotonesFTUE") && Activo(bombear));
            Assert.Equal("CamaraLibre", Camera.main.name);
            GameObject.Find(bombear).GetComponent<Toggle>().isOn = true;
            Partida.Tocar(bombear, "ControladorHabilidad.Pulsado");
            Remate(Portero(), new Vector3(1.85f, 0f, -12.5f));

            // After the third level the tutorial closes, and its last button goes back to the menu.
            Assert.True(EngineLoop.RunUntil(() => !Activo(Gui + "PanelFTUE/Contenedor"), 30f));
            Assert.False(Activo(Gui + "HUDBotonesFTUE") || Activo(Gui + "PanelFTUE/BotonSaltarPaso"));
            Assert.Contains("tutorial_fin_01", GameObject.Find(Gui + "PanelFTUE").GetComponent<Animator>().triggers);
            Tocar("BotonFinalizarTFUE", "True", 5f);
            Assert.NotNull(GameObject.Find(Menu));

            // The menu's tutorial pages: "next" stops at the sixth, "previous" goes back one.
            string paginas = Menu + "/GUI/PanelCentral/SubMenuTutorial";
            for (int i = 0; i < 6; i++) Partida.Tocar(paginas, "AnimacionTutoriales.SiguienteTutorial", null, 0.1f);
            Assert.True(Activo(paginas + "/Contenedor/Tutorial6"));
            Assert.False(GameObject.Find(paginas + "/Contenedor/BotonSiguiente").GetComponent<Button>().interactable);
            Partida.Tocar(paginas, "AnimacionTutoriales.TutorialAnterior", null, 0.1f);
            Assert.True(Activo(paginas + "/Contenedor/Tutorial5") && !Activo(paginas + "/Contenedor/Tutorial6"));
            Assert.True(GameObject.Find(paginas + "/Contenedor/BotonSiguiente").GetComponent<Button>().interactable);
        }

        // ---- the cameras ----

        [Fact]
        public void TheCameraFliesInToTheKickOffAndTheButtonCyclesTheViews()
        {
            Partida.HastaElMenu();
            Partida.Tocar(Menu, "ControladorMenuPrincipal.BotonJugarCompeticion", Liga().nombre);
            Assert.True(EngineLoop.RunUntil(() => Camera.main != null && Camera.main.name == "CamaraInicial", 30f));
            Assert.False(Activo(Gui + "MensajesPartido/ComienzaElPartido"));

            // The fly-in ends on the centred view, and the kick-off message follows.
            Assert.True(EngineLoop.RunUntil(() => Camera.main.name == "CamaraLibre", 20f));
            Assert.Equal("CENTRADA", Partida.Texto(Gui + "HUDBotones/TextoTipoCamara"));
            Assert.True(Activo(Gui + "MensajesPartido/ComienzaElPartido"));
            Assert.True(EngineLoop.RunUntil(MiTurno, 10f));

            // The view button cycles overhead, goal and centred views.
            foreach (string[] vista in new[] { new[] { "CamaraCenital", "CENITAL" }, new[] { "CamaraPorteria", "PORTERÍA" }, new[] { "CamaraLibre", "CENTRADA" } })
            {
                Tocar("BotonCambiarCamara");
                Assert.Equal(vista[0], Camera.main.name);
                Assert.Equal(vista[1], Partida.Texto(Gui + "HUDBotones/TextoTipoCamara"));
            }
        }
    }
}
