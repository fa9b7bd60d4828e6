using System;
using System.Reflection;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Drasarel.Tests.Partida;

namespace Drasarel.Tests
{
    /// <summary>The match jobs, from the menu through the scene the start builds: a match started in each mode, a turn
    /// aimed and shot with touches, a goal and the kick-off, the turn and match clocks, the computer opponent; then the
    /// rules they rest on.</summary>
    public class PartidoTests
    {
        const string GUI = "/Juego/GUI/";
        const string HUD = GUI + "HUD/PanelJugadores/";
        /// <summary>A point in the away goal, beside its middle, out of the away keeper's way.</summary>
        static readonly Vector3 PorteriaVisitante = new Vector3(1.5f, 0f, -12.5f);

        static void Menu(string metodo, string argumento = null) { Partida.Tocar("/MenuPrincipal", "ControladorMenuPrincipal." + metodo, argumento); }
        static bool Activo(string ruta) { GameObject o = GameObject.Find(ruta); return o != null && o.activeSelf; }
        static string Digito(string ruta) { return GameObject.Find(HUD + ruta).GetComponent<Image>().sprite.name; }

        /// <summary>The match state, read only to wait for a moment of the match.</summary>
        static object Juego(string campo)
        {
            GameObject juego = GameObject.Find("/Juego");
            return juego == null ? null : typeof(ControladorJuego).GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(juego.GetComponent<ControladorJuego>());
        }

        /// <summary>Runs until the match waits for a cap of that side (10 home, 20 away) to be picked.</summary>
        static void HastaTurno(int equipo, float segundos = 40f)
        {
            Assert.True(EngineLoop.RunUntil(() => "ESPERANDO_SELECCION_JUGADOR".Equals(Juego("estado_partido") + "") && equipo.Equals(Juego("equipo_turno")), segundos), "no turn of " + equipo);
        }

        /// <summary>From the menu: the training screen (two minutes, as it opens), play.</summary>
        static void Entrenamiento()
        {
            Partida.HastaElMenu();
            Menu("MenuEntrenar");
            Menu("BotonJugarEntrenar");
        }

        static GameObject Chapa(int equipo, int i) { return GameObject.Find("/Juego/Equipos").GetComponent<ControladorEquipos>().DameJugador(equipo, i); }

        [Fact]
        public void ATrainingMatchStartsFromTheMenuWithBothTeamsKitsAndFormations()
        {
            Partida.HastaElMenu();
            DatosEquipo equipo = Equipo();
            int monedas = equipo.monedas, energia = equipo.energia;
            Menu("MenuEntrenar");
            Menu("BotonJugarEntrenar");

            Assert.True(EngineLoop.RunUntil(() => Activo(GUI + "EfectoVersus"), 20f), "no versus screen");
            Assert.Equal(equipo.nombre, Partida.Texto(GUI + "EfectoVersus/PanelLocal/NombreLocal"));
            Assert.Equal("Visitante", Partida.Texto(GUI + "EfectoVersus/PanelVisitante/NombreVisitante"));
            HastaTurno(10);
            Assert.False(Activo(GUI + "EfectoVersus"));
            // The kit chosen for both sides (the team's only one): the away side wears it reversed; the formation's spots,
            // mirrored for the away side.
            Assert.Equal("equipacion_1", Chapa(10, 0).transform.Find("Chapa").GetComponent<MeshRenderer>().material.mainTexture.name);
            Assert.Equal("equipacion_1_invertido", Chapa(20, 0).transform.Find("Chapa").GetComponent<MeshRenderer>().material.mainTexture.name);
            Assert.Equal(new Vector3(-3f, 0.3f, 5f), Chapa(10, 1).transform.position);
            Assert.Equal(new Vector3(-3f, 0.3f, -5f), Chapa(20, 1).transform.position);
            // Training costs no coins and one energy.
            Assert.Contains("\"monedas\":" + monedas + ",", Partida.Nodo("equipos/" + equipo.id_equipo));
            Assert.Contains("\"energia\":" + (energia - 1) + ",", Partida.Nodo("equipos/" + equipo.id_equipo));
        }

        [Fact]
        public void ACompetitionWithNobodyOnlineIsPlayedAgainstABotAfterSixSeconds()
        {
            Partida.HastaElMenu();
            DatosEquipo equipo = Equipo();
            int monedas = equipo.monedas, energia = equipo.energia;
            Menu("BotonJugarCompeticion", "Cardenal");

            Assert.True(EngineLoop.RunUntil(() => Activo("/App/PantallaBuscandoAdversario"), 5f), "not searching");
            EngineLoop.Run(4f);
            Assert.Equal("ESPERAR_CONTRARIO", Juego("estado_partido") + "");
            Assert.True(EngineLoop.RunUntil(() => Activo(GUI + "EfectoVersus"), 8f), "no versus screen");
            string bot = Partida.Texto(GUI + "EfectoVersus/PanelVisitante/NombreVisitante");
            Assert.Contains("\"nombre\":\"" + bot + "\"", Partida.Nodo("equipos_bot"));
            Assert.Equal(equipo.nombre, Partida.Texto(GUI + "EfectoVersus/PanelLocal/NombreLocal"));
            HastaTurno(10);
            // The entry fee and one energy are charged.
            Assert.Contains("\"monedas\":" + (monedas - 25) + ",", Partida.Nodo("equipos/" + equipo.id_equipo));
            Assert.Contains("\"energia\":" + (energia - 1) + ",", Partida.Nodo("equipos/" + equipo.id_equipo));
        }

        [Fact]
        public void TheFirstMatchTutorialStartsFromItsPanelWithoutCharging()
        {
            Partida.HastaElMenu();
            DatosEquipo equipo = Equipo();
            string antes = Partida.Nodo("equipos/" + equipo.id_equipo);
            Menu("BotonComenzarPanelFTUE");

            HastaTurno(10);
            Assert.True(Activo(GUI + "PanelFTUE"));
            Assert.Equal(antes, Partida.Nodo("equipos/" + equipo.id_equipo));
        }

        [Fact]
        public void ATurnIsAimedAndShotWithTouchesAndASecondFingerCurvesTheAim()
        {
            Entrenamiento();
            HastaTurno(10);
            // A straight shot: the cap picked, dragged back from the ball 1.5 units and let go.
            GameObject chapa = Chapa(10, 3);
            Vector3 inicio = chapa.transform.position, atras = Plano(inicio + (inicio - Vector3.zero).normalized * 1.5f);
            Dedo(inicio, "down");
            Assert.True(Activo("/Juego/EfectosCampo/CirculoChapaSeleccionada"));
            Dedo(atras, "move");
            Assert.True(GameObject.Find("/Juego/EfectosCampo/LineaPotenciaDisparo").GetComponent<LineRenderer>().enabled);
            Dedo(atras, "up");
            Vector3 v = chapa.GetComponent<Rigidbody>().velocity;
            Assert.True(v.magnitude > 1f, "the cap does not move");
            Assert.True(Vector3.Angle(Plano(v), Plano(inicio) - atras) < 1f, "shot toward " + v);

            // The away turn: the cap tapped and let go picks an outer start point, touched on the pitch; a second finger
            // moved across bends the aiming line; then all fingers lift and the cap is shot along the aim.
            HastaTurno(20);
            chapa = Chapa(20, 3);
            Dedo(chapa.transform.position, "down");
            Dedo(chapa.transform.position, "up");
            Vector3 punto = Plano(chapa.transform.position) + new Vector3(0f, 0f, -1f), dedo = punto + new Vector3(0f, 0f, -1.5f);
            Dedo(punto, "down");
            Dedo(dedo, "move");
            Transform flecha = GameObject.Find("/Juego/EfectosCampo/PuntaLineaDireccionDisparo").transform;
            Quaternion recta = flecha.rotation;
            Vector2 d0 = Camera.main.WorldToScreenPoint(dedo), d1 = Camera.main.WorldToScreenPoint(dedo + new Vector3(3f, 0f, 0f));
            Vector2 d2 = Camera.main.WorldToScreenPoint(dedo + new Vector3(3f, 0f, 2f));
            Input.SetTouches(new Touch(0, d0, TouchPhase.Stationary), new Touch(1, d1, TouchPhase.Began));
            EngineLoop.Run(0.1f);
            Input.SetTouches(new Touch(0, d0, TouchPhase.Stationary), new Touch(1, d2, TouchPhase.Moved));
            EngineLoop.Run(0.5f);
            Assert.True(Quaternion.Angle(recta, flecha.rotation) > 45f, "the aim does not curve");
            Input.SetTouches();
            EngineLoop.Run(0.2f);
            Assert.True(Vector3.Angle(Plano(chapa.GetComponent<Rigidbody>().velocity), Vector3.forward) < 1f, "not shot along the aim");
        }

        [Fact]
        public void AGoalCountsWhenTheBallEntersAGoalAndPlayRestartsFromTheKickOff()
        {
            Entrenamiento();
            HastaTurno(10);
            // The home keeper goes up behind the ball, the away side lets its turn pass, and the keeper shoots the ball
            // past the away keeper into the away goal (IPV).
            GameObject portero = Chapa(10, 0);
            Vector3 sitio = portero.transform.position;
            Colocar(portero, PorteriaVisitante);
            HastaTurno(20);
            HastaTurno(10, 20f);
            Remate(portero, PorteriaVisitante);
            // The home side scored: the floating score, then the kick-off goes to the side that conceded, from the
            // formation, ball in the centre.
            Assert.True(EngineLoop.RunUntil(() => Activo(GUI + "EfectoGolMarcado"), 5f), "no goal");
            HastaTurno(20, 15f);
            Assert.Equal("digito_1", Digito("PanelLocal/MarcadorLocal"));
            Assert.Equal("digito_0", Digito("PanelVisitante/MarcadorVisitante"));
            Assert.Equal(sitio, portero.transform.position);
            Assert.Equal(new Vector3(0f, 0.3f, 0f), GameObject.Find("/Juego/Balon").transform.position);

            // The same from the away side into the home goal (IPL): the away side scores, the home side kicks off.
            portero = Chapa(20, 0);
            Colocar(portero, -PorteriaVisitante);
            HastaTurno(10);
            HastaTurno(20, 20f);
            Remate(portero, -PorteriaVisitante);
            HastaTurno(10, 20f);
            Assert.Equal("digito_1", Digito("PanelVisitante/MarcadorVisitante"));
        }

        [Fact]
        public void TheTurnClockPassesTheTurnAndTheMatchClockEndsTheMatch()
        {
            Entrenamiento();
            HastaTurno(10);
            Assert.True(Activo(HUD + "PanelLocal/TurnoChapaLocal"));
            // Nobody plays: after the 15 s of the turn the away side has the turn.
            EngineLoop.Run(14f);
            Assert.Equal(10, Juego("equipo_turno"));
            HastaTurno(20, 2f);
            Assert.True(Activo(HUD + "PanelVisitante/TurnoChapaVisitante"));
            Assert.False(Activo(HUD + "PanelLocal/TurnoChapaLocal"));
            // The two minutes of the match run out: the end banner, then the result screen.
            Assert.True(EngineLoop.RunUntil(() => Activo(GUI + "MensajesPartido/FinDelPartido"), 120f), "the match does not end");
            Assert.Equal("00:00", Partida.Texto(GUI + "HUD/TiempoPartido"));
            Assert.True(EngineLoop.RunUntil(() => Activo(GUI + "PantallaResultadoPartidoEntrenamiento"), 5f), "no result screen");
            Assert.Equal("0", Partida.Texto(GUI + "PantallaResultadoPartidoEntrenamiento/PanelLocal/MarcadorLocal"));
        }

        [Fact]
        public void TheComputerOpponentPicksACapAndShoots()
        {
            Partida.HastaElMenu();
            Menu("BotonJugarCompeticion", "Cardenal");
            HastaTurno(10);
            Vector3[] sitios = new Vector3[5];
            for (int i = 0; i < 5; i++) sitios[i] = Chapa(20, i).transform.position;
            // The player lets the turn clock run out; the computer plays the away turn, then the turn comes back.
            Assert.True(EngineLoop.RunUntil(() => 20.Equals(Juego("equipo_turno")), 20f), "the turn does not pass");
            HastaTurno(10, 30f);
            int movidas = 0;
            for (int i = 0; i < 5; i++) if (Vector3.Distance(Chapa(20, i).transform.position, sitios[i]) > 1f) movidas++;
            Assert.Equal(1, movidas);
        }

        [Fact]
        public void ShotPowerGrowsWithTheDragUpToTwoUnitsAndAShortDragDoesNotShoot()
        {
            Entrenamiento();
            // Power = 2 × (drag − 0.5) / 2, the drag capped at 2; the shot is ten times the power, and by the end of the
            // finger's lift the cap's drag has taken seven steps of 2 % off it.
            float[] arrastres = { 1f, 2f, 3f };
            float[] velocidades = { 5f, 15f, 15f };
            for (int i = 0; i < arrastres.Length; i++)
            {
                int equipo = i % 2 == 0 ? 10 : 20;
                HastaTurno(equipo);
                GameObject chapa = Chapa(equipo, i / 2);
                Vector3 sitio = chapa.transform.position, atras = new Vector3(0f, 0f, equipo == 10 ? 1f : -1f) * arrastres[i];
                Tiro(chapa, sitio + atras);
                Assert.Equal(velocidades[i] * Math.Pow(0.98, 7), chapa.GetComponent<Rigidbody>().velocity.magnitude, 1);
                HastaTurno(30 - equipo);
            }
            // Half a unit or less: no shot, the finger then picks an outer start point.
            GameObject corta = Chapa(20, 4);
            Tiro(corta, corta.transform.position + new Vector3(0f, 0f, -0.4f));
            EngineLoop.Run(1f);
            Assert.Equal(Vector3.zero, corta.GetComponent<Rigidbody>().velocity);
            Assert.Equal("DEFINIENDO_POTENCIA_DISPARO_EXTERNO", Juego("estado_partido") + "");
        }
    }
}