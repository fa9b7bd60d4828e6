/*
 * Each fact drives the game's main menu from a fresh first run. The tests tap the menu's handlers
 * by name through Partida and run frames after each tap so the scene can react. Friends and
 * challenges first need a registered team, which Registrarse creates through the Facebook login.
 * For challenges, a second PlayerIO connection acts as the friend's device in the shared
 * "mensajes" room and records what the menu sends it. The tests can then answer as the friend.
 * Results are checked through UI texts, raw database JSON, PlayerPrefs, the saved settings file,
 * the active scene's build index and the recorded analytics events.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DeltaDNA;
using Facebook.Unity;
using PlayerIOClient;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Drasarel.Tests.Partida;

namespace Drasarel.Tests
{
    /// <summary>The menu's friends, challenges, competitions, training, standings and settings, and the services'
    /// analytics, store prices and profile photo, through the scene the start builds.</summary>
    public class MenuSocialTests
    {
        const string Menu = "/MenuPrincipal";
        /// <summary>
        /// Hierarchy paths for GameObject.Find, rooted at the menu scene's top object; panel names
        /// are appended to Paneles.
        /// </summary>
        const string Paneles = "/MenuPrincipal/GUI/Paneles/";
        const string IdAmigo = Paneles + "VentanaNuevoAmigo/Ventana/EmailAmigo";
        const string AvisoAmigo = Paneles + "VentanaNuevoAmigo/Ventana/MensajeAvisoError";
        /// <summary>
        /// Friend rows are children of this container, named by their place in the list starting at
        /// "1", so Amigos + "1" is the first friend.
        /// </summary>
        const string Amigos = "/MenuPrincipal/GUI/PanelCentral/MenuRetar/PanelListaAmigos/Grid/Contenedor/";
        const string Aviso = Paneles + "PanelAvisoGenerico/Ventana/Texto";

        /// <summary>
        /// Taps a ControladorMenuPrincipal handler on the menu; Partida.Tocar throws if the tap's
        /// response is not empty, then runs the given seconds of frames (one by default).
        /// </summary>
        static void Tocar(string metodo, string argumento = null, float segundos = 1f)
        {
            Partida.Tocar(Menu, "ControladorMenuPrincipal." + metodo, argumento, segundos);
        }

        /// <summary>The guest at the menu registers with Facebook (friends and challenges need a registered team).</summary>
        static void Registrarse()
        {
            // The account is set before any tap so that the later Facebook login picks up these
            // credentials.
            FB.SetAccount("fb1", "Ana", "ana@fb.example", "token1");
            Tocar("BotonRegistrarPanelRegistrar", null, 5f);
            Partida.Tocar("/Sesion", "GestorSesion.BotonLoginFacebook", null, 3f);
            Partida.Tocar("/Sesion", "GestorSesion.AceptaRGPD", null, 3f);
            // The team name typed here comes back in the challenge message ("reto ... Halcones")
            // and on the match HUD, so tests compare against it.
            Program.Execute("type /Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo Halcones");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase2", null, 3f);
            // Declining the import, then waiting for the menu, leaves the new registered team at
            // the menu.
            Partida.Tocar("/Sesion", "GestorSesion.BotonNoPanelImportarAnonimo");
            EsperarMenu();
        }

        /// <summary>The friends menu, a new friend by id (accepted, then the frames of the search and the save).</summary>
        static void NuevoAmigo(string id)
        {
            Tocar("BotonNuevoAmigo");
            // With an empty id the command ends in a space and the field stays empty, which is how
            // the empty-id warning is reached.
            Program.Execute("type " + IdAmigo + " " + id);
            // Three seconds of frames let the lookup of the id and the save of the friend finish
            // before the list or the warning is read.
            Tocar("BotonAceptarNuevoAmigo", null, 3f);
        }

        static void MarcarAmigo(string fila)
        {
            // The row's Toggle is turned on and then the row's own handler is tapped, so both are
            // in place before BotonRetarAmigo or BotonEliminarAmigo reads the selection.
            GameObject.Find(Amigos + fila).GetComponent<Toggle>().isOn = true;
            Partida.Tocar(Amigos + fila, "GestorRegistroAmigo.AmigoMarcado");
        }

        /// <summary>The friend's device: its own PlayerIO client in the shared challenge room, keeping what it receives.</summary>
        static Connection Dispositivo(string equipo, List<Message> recibidos)
        {
            // Set from inside the join callback; it stays null if authentication or the room join
            // does not complete within the frames run below.
            Connection conexion = null;
            PlayerIO.Authenticate("drasarel", "public", new Dictionary<string, string> { { "userId", equipo } }, null,
                cliente => cliente.Multiplayer.CreateJoinRoom("mensajes", "bounce", true, null, null, c =>
                {
                    conexion = c;
                    // Every message this device receives is appended, so tests read the list with
                    // Single() or Last() to check what the menu sent.
                    c.OnMessage += (s, m) => recibidos.Add(m);
                }, null), null);
            // Half a second of frames lets the authentication and join callbacks run before the
            // connection is checked.
            EngineLoop.Run(0.5f);
            Assert.NotNull(conexion);
            return conexion;
        }

        /// <summary>A registered team with Real Chapa (T0002) as its selected friend, and T0002's device online.</summary>
        static Connection RetoPreparado(List<Message> recibidos)
        {
            Partida.HastaElMenu();
            Registrarse();
            // Past its first session, the team can be challenged once the menu's start-up (the category's offer) ends.
            OtraSesion();
            // A later session opens the menu on the category's offer panel, which is closed here
            // before the friends menu is used.
            Partida.Tocar(Paneles + "PanelesDinamicos/oferta_equipacion", "GestorPanelOferta.CerrarOferta");
            Tocar("MenuRetar", null, 3f);
            NuevoAmigo("T0002");
            // T0002 is the only friend added, so it is row "1".
            MarcarAmigo("1");
            return Dispositivo("T0002", recibidos);
        }

        /// <summary>The match scene is loaded for the competition and the match has started in that mode (1 training,
        /// 2 challenge, 4 competition; the mode is read back from the match, only for this check).</summary>
        static void EmpiezaElPartido(string competicion, int modo)
        {
            // Up to 30 seconds for the match scene's root object to appear, then one more second
            // for the match to start.
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("/Juego") != null, 30f), "no match");
            EngineLoop.Run(1f);
            // Scene 3 is the match scene here; the tests that stay in the menu assert index 2.
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(competicion, App().DameDatosCompeticion().nombre);
            // tipo_partido is a private instance field, read by reflection; its boxed int is
            // compared with the boxed modo, so equal values pass.
            FieldInfo tipo_partido = typeof(ControladorJuego).GetField("tipo_partido", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(modo, tipo_partido.GetValue(GameObject.Find("/Juego").GetComponent<ControladorJuego>()));
        }

        // ---- Friends ----

        [Fact]
        public void AFriendIsAddedByIdListedAndRemovedAndTheOwnIdIsCopied()
        {
            Partida.HastaElMenu();
            Registrarse();
            string id = Equipo().id_equipo;
            // The profile panel shows the same id as the team data, and copying puts it on the
            // clipboard.
            Assert.Equal(id, Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/TextoID"));
            Tocar("CopiarIDClipboard");
            Assert.Equal(id, UniClipboard.GetText());

            Tocar("MenuRetar", null, 3f);
            NuevoAmigo("T0002");
            // The friends node of the team is read as raw JSON; the entry's key and value are
            // matched as text.
            Assert.Contains("\"id_equipo_amigo\":\"T0002\"", Partida.Nodo("amigos/" + id));
            Assert.Equal("Real Chapa", Partida.Texto(Amigos + "1/TextoEquipo"));

            MarcarAmigo("1");
            Tocar("BotonEliminarAmigo");
            // The removal prompt ends with the friend's name after two line breaks.
            Assert.Equal("Eliminar a:\n\nReal Chapa", Partida.Texto(Paneles + "VentanaEliminarAmigo/Ventana/EliminarAmigo"));
            Tocar("BotonConfirmarEliminarAmigo", null, 3f);
            // A missing node comes back as null, so the friend entry has been removed from the
            // database.
            Assert.Null(Partida.Nodo("amigos/" + id));
            Assert.Null(GameObject.Find(Amigos + "1"));
        }

        [Fact]
        public void FriendsNeedARegisteredTeamAndTheIdOfAnotherTeamNotYetListed()
        {
            Partida.HastaElMenu();
            Tocar("MenuRetar", null, 3f);
            // An unregistered guest who opens the friends menu gets the registration panel
            // instead.
            Assert.True(Abierto("PanelRegistro"));

            Registrarse();
            string id = Equipo().id_equipo;
            Tocar("MenuRetar", null, 3f);
            NuevoAmigo("");
            Assert.Equal("Introduce el ID de tu amigo", Partida.Texto(AvisoAmigo));
            NuevoAmigo(id);
            Assert.Equal("Ese es tu ID", Partida.Texto(AvisoAmigo));
            NuevoAmigo("T9999");
            Assert.Equal("El ID no pertenece a un equipo registrado", Partida.Texto(AvisoAmigo));
            NuevoAmigo("T0002");
            // Adding the same id a second time must give the duplicate warning, and the regex
            // count below proves only one entry was stored.
            NuevoAmigo("T0002");
            Assert.Equal("Ese equipo ya está en la lista", Partida.Texto(AvisoAmigo));
            Assert.Single(Regex.Matches(Partida.Nodo("amigos/" + id), "id_equipo_amigo"));
        }

        // ---- Challenges ----

        [Fact]
        public void AChallengeThatTheFriendAcceptsStartsTheChallengeMatch()
        {
            var recibidos = new List<Message>();
            Connection amigo = RetoPreparado(recibidos);
            string id = Equipo().id_equipo;

            Tocar("BotonRetarAmigo");
            // The challenge carries the friend's id, the challenger's id and the challenger's team
            // name, in that order.
            Assert.Equal("reto T0002 " + id + " Halcones", recibidos.Select(m => m.Type + " " + m.GetString(0) + " " + m.GetString(1) + " " + m.GetString(2)).Single());
            Assert.True(Abierto("PanelEsperandoAmigo"));

            // The acceptance names the challenger first and the friend second; mode 2 is then
            // expected for the match.
            amigo.Send("reto_aceptado", id, "T0002");
            EmpiezaElPartido("Reto", 2);
        }

        [Fact]
        public void AChallengeFromAFriendIsShownAndAcceptingItStartsTheMatch()
        {
            var recibidos = new List<Message>();
            Connection amigo = RetoPreparado(recibidos);
            string id = Equipo().id_equipo;

            // An incoming challenge: the target (this team), the sender T0002 and the sender's
            // team name, which the challenge panel shows.
            amigo.Send("reto", id, "T0002", "Real Chapa");
            EngineLoop.Run(2f);
            Assert.True(Abierto("PanelReto"));
            Assert.Equal("Real Chapa", Partida.Texto(Paneles + "PanelReto/Ventana/TextoEquipoAmigo"));

            Tocar("BotonAceptarReto");
            // Accepting replies with the sender first and this team second, the reverse of the
            // incoming order.
            Assert.Equal("reto_aceptado T0002 " + id, recibidos.Select(m => m.Type + " " + m.GetString(0) + " " + m.GetString(1)).Single());
            EmpiezaElPartido("Reto", 2);

            // the challenger's device opens the room named by its team id; the game's join by that name finds it
            PhotonNetwork.RemoteJoin("T0002", "T0002");
            EngineLoop.Run(5f);
            // In the challenger's room, the friend's team is the local side and this team is the
            // visitor.
            Assert.Equal("T0002", PhotonNetwork.room.Name);
            Assert.Equal("Real Chapa", Partida.Texto("/Juego/GUI/HUD/PanelJugadores/PanelLocal/NombreLocal"));
            Assert.Equal("Halcones", Partida.Texto("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/NombreVisitante"));
        }

        [Fact]
        public void AChallengeEndsWithoutAMatchWhenTheFriendIsBusyOrEitherSideCancels()
        {
            var recibidos = new List<Message>();
            Connection amigo = RetoPreparado(recibidos);
            string id = Equipo().id_equipo;

            Tocar("BotonRetarAmigo");
            // The true flag marks the friend as busy in a match, which gives the "playing a match"
            // notice and clears the sent challenge.
            amigo.Send("reto_rechazado", id, "T0002", true);
            EngineLoop.Run(1f);
            Assert.Equal("Tu amigo está jugando un partido", Partida.Texto(Aviso));
            Assert.False(App().SiRetoEnviado());

            Tocar("BotonRetarAmigo");
            // Cancelling a sent challenge sends reto_anulado to the friend's device.
            Tocar("CancelarRetoEnviado");
            Assert.Equal("reto_anulado", recibidos.Last().Type);

            amigo.Send("reto", id, "T0002", "Real Chapa");
            EngineLoop.Run(2f);
            Tocar("BotonRechazarReto");
            Assert.Equal("reto_rechazado", recibidos.Last().Type);
            // A rejection by the player's tap carries false in the busy flag.
            Assert.False(recibidos.Last().GetBoolean(2));

            amigo.Send("reto", id, "T0002", "Real Chapa");
            EngineLoop.Run(2f);
            // The friend cancelling its own challenge gives the notice and clears the received
            // challenge; the menu scene (index 2) stays active.
            amigo.Send("reto_anulado", id, "T0002");
            EngineLoop.Run(1f);
            Assert.Equal("Tu amigo ha cancelado el reto", Partida.Texto(Aviso));
            Assert.False(App().SiRetoRecibido());
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void BackFromAMatchTheTeamCanChallengeItsFriendAgain()
        {
            var recibidos = new List<Message>();
            RetoPreparado(recibidos);
            // A training match left from the pause menu brings the team back to the menu before it
            // challenges again.
            Tocar("MenuEntrenar");
            Tocar("BotonJugarEntrenar", null, 10f);
            Partida.Tocar("/Juego", "ControladorJuego.BotonMenuPausaActivar");
            Partida.Tocar("/Juego", "ControladorJuego.AbandonarJuego", null, 5f);
            EsperarMenu();

            Tocar("MenuRetar", null, 3f);
            // The friend list is shown again after the return, so row "1" is selected anew.
            MarcarAmigo("1");
            Tocar("BotonRetarAmigo");
            // Single() shows the device received exactly one message, the challenge sent after the
            // return.
            Assert.Equal("reto", recibidos.Single().Type);
        }

        // ---- Competitions and training ----

        [Fact]
        public void ACompetitionTappedIsBroughtToTheCentreAndTappedAgainStartsItsMatch()
        {
            Partida.HastaElMenu();
            Tocar("BotonCompetir", null, 2f);
            // A first tap on a card that is off centre only moves it to the centre; the menu scene
            // stays active.
            Tocar("BotonJugarCompeticion", "Oso", 3f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            // Precision 0 rounds both values to whole numbers, so any x between -0.5 and 0.5
            // counts as centred.
            Assert.Equal(0f, GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso").transform.position.x, 0);

            // Tapped again while centred, the same card starts the competition's match in mode 4.
            Tocar("BotonJugarCompeticion", "Oso");
            EmpiezaElPartido("Oso", 4);
        }

        [Fact]
        public void TrainingForTheChosenMinutesStartsTheTrainingMatch()
        {
            Partida.HastaElMenu();
            Tocar("MenuEntrenar");
            // One tap on the duration button gives 4 minutes, which the match stores as 240
            // seconds (4 × 60).
            Tocar("BotonTiempoEntrenamiento");
            Assert.Equal("4 MIN.", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/DuracionPartido/TextoMinutos"));
            Tocar("BotonJugarEntrenar");
            EmpiezaElPartido("Entrenamiento", 1);
            Assert.Equal(240, App().DameDatosCompeticion().duracion_partido);
        }

        [Fact]
        public void AMatchNeedsTheEntryFeeAndEnergy()
        {
            Partida.HastaElMenu();
            Equipo().monedas = 24; // one short of the entry fee, 25
            Tocar("BotonCompetir", null, 2f);
            Tocar("BotonJugarCompeticion", "Cardenal");
            Assert.True(Abierto("PanelSinMonedas"));

            Equipo().monedas = 500;
            Equipo().energia = 0;
            // With enough coins but no energy, the competition opens the no-energy panel instead.
            Tocar("BotonJugarCompeticion", "Cardenal");
            Assert.True(Abierto("PanelSinEnergia"));
            Tocar("MenuEntrenar");
            // The trigger from the competition tap is cleared, so the check below proves the
            // training button set it again.
            GameObject.Find(Paneles + "PanelSinEnergia").GetComponent<Animator>().ResetTrigger("abrir_panel");
            Tocar("BotonJugarEntrenar", null, 3f);
            Assert.True(Abierto("PanelSinEnergia"));
            // Neither tap left the menu scene.
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }

        // ---- Standings, statistics, achievements, champions ----

        [Fact]
        public void TheStandingsStatisticsAchievementsAndChampionsShowTheSavedResults()
        {
            Partida.HastaElMenu();
            string id = Equipo().id_equipo;
            int jornada = App().DameDatosJornadaActual().id;
            // Another team's standing in the current matchday and category 1, with 7 points, so it
            // is listed at row 0.
            Escribir("clasificacion/" + jornada + "/1/T0001", "{\"id_equipo\":\"T0001\",\"nombre_equipo\":\"Los Chapas\",\"id_jornada\":" + jornada + ",\"puntuacion\":7,\"id_categoria\":1,\"nivel_equipo\":1,\"id_equipacion\":2}");
            Escribir("estadisticas/" + id + "/partidos_jugados", "3");
            Escribir("estadisticas/" + id + "/partidos_ganados", "2");
            // An achievement from the previous matchday with place 2, shown as "2ª Posición".
            Escribir("logros/" + id + "/" + (jornada - 1), "{\"id_jornada\":" + (jornada - 1) + ",\"id_categoria\":1,\"puesto\":2,\"puntuacion\":6,\"id_equipo\":\"" + id + "\",\"cantidad_divisa\":500,\"tipo_divisa\":1,\"nombre_equipo\":\"Mi equipo\",\"nombre_jornada\":\"" + (jornada - 1) + "\"}");
            // A new session reloads the menu, so it reads the values just written to the database.
            OtraSesion();

            Tocar("MenuClasificacion", null, 2f);
            string tabla = "/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Grid/Contenedor/";
            Assert.Equal("Los Chapas 7", Partida.Texto(tabla + "0/TextoEquipo") + " " + Partida.Texto(tabla + "0/TextoPuntos"));
            Assert.Equal(Equipo().nombre, Partida.Texto(tabla + "1/TextoEquipo"));

            Tocar("SubMenuEstadistica");
            Assert.Equal("3", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PJ/Jugados"));
            Assert.Equal("2", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PG/Ganados"));

            Tocar("SubMenuLogros", null, 2f);
            Assert.Equal("2ª Posición", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Grid/Contenedor/0/Posicion"));

            Tocar("AbrirVentanaCampeones", null, 2f);
            Assert.Equal("Mi equipo", Partida.Texto(Paneles + "PanelCampeones/Ventana/Grid/Contenedor/0/Equipo"));
        }

        // ---- Settings ----

        [Fact]
        public void AudioSettingsAreSavedOnLeavingAndTheLanguageReloadsTheMenu()
        {
            Partida.HastaElMenu();
            string audio = "/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/";
            Tocar("MenuOpciones");
            Tocar("ApilarEstadoMenu", "5");
            // The toggle is set off and then the handler tapped, so the handler reads the new
            // toggle state.
            GameObject.Find(audio + "Musica/Fondo/ToggleMusica").GetComponent<Toggle>().isOn = false;
            Tocar("ActivarMusica");
            // Slider.set_value sets the slider to -20 before the volume handler reads it.
            Partida.Tocar(audio + "EfectosDeSonido/Fondo/SliderEfectosSonido", "Slider.set_value", "-20");
            Tocar("VolumenEfectosSonido");
            // Leaving the settings saves the audio values both to PlayerPrefs and as JSON in
            // app_settings.dat.
            Tocar("BotonMenuVolverAtras", null, 3f);
            Assert.Equal(0, PlayerPrefs.GetInt("musica_activo"));
            Assert.Equal(-20f, PlayerPrefs.GetFloat("nivel_efectos"));
            OpcionesAjustes guardados = JsonUtility.FromJson<OpcionesAjustes>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "app_settings.dat")));
            Assert.False(guardados.musica_activo);
            Assert.Equal(-20f, guardados.nivel_efectos);

            // Switching to English reloads the menu; idioma becomes 2 and the music toggle keeps
            // its saved off state.
            Tocar("BotonIdiomaEnglish");
            EsperarMenu();
            Assert.Equal(2, PlayerPrefs.GetInt("idioma"));
            Assert.Equal("NEW FRIEND", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonNuevoAmigo/Texto"));
            Assert.False(GameObject.Find(audio + "Musica/Fondo/ToggleMusica").GetComponent<Toggle>().isOn);
        }

        // ---- Analytics, store prices, profile photo ----

        [Fact]
        public void AFirstRunRecordsTheTutorialStepsAndTheMenusWelcome()
        {
            // The count is taken first so only events recorded during this run are checked.
            int antes = DDNA.Instance.RecordedEvents.Count;
            Partida.HastaElMenu();
            List<GameEvent> eventos = DDNA.Instance.RecordedEvents.Skip(antes).ToList();
            Assert.True(DDNA.Instance.HasStarted);
            // Distinct keeps the order of first appearance, so the three names must first appear
            // in this order.
            Assert.Equal(new[] { "ftueLandmark", "ImportarUsuario", "BienvenidaInicio" }, eventos.Select(e => e.Name).Distinct());
            // The tutorial steps 1 to 7 are expected in order; they are cast to object because
            // event parameters are stored as objects.
            Assert.Equal(Enumerable.Range(1, 7).Cast<object>(), eventos.Where(e => e.Name == "ftueLandmark").Select(e => e.Parameters["ftueStepNumber"]));
            Assert.All(eventos, e => Assert.Equal("1.5.6", e.Parameters["clientVersion"]));
        }

        [Fact]
        public void TheShopShowsTheStoresPriceOfAProductSoldForMoney()
        {
            // The price the start's price list gives the product.
            Partida.HastaElMenu();
            Tocar("MenuTienda", null, 5f);
            // The store must have started before the price it gives can be shown.
            Assert.True(GameObject.Find("/App/GoogleStore").GetComponent<GoogleStore>().TiendaIniciada());
            Assert.Equal("0,99 €", Partida.Texto("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasBilletes/Contenedor/2/CantidadDivisa/Cantidad"));
        }

        [Fact]
        public void TheFacebookPictureIsStoredAtLoginAndRestoredOnADeviceWithoutIt()
        {
            Partida.HastaElMenu();
            Registrarse();
            string id = Equipo().id_equipo;
            // Logging out and back in with Facebook stores the picture's node under the team id.
            Tocar("CerrarSesion", null, 5f);
            Partida.Tocar("/Sesion", "GestorSesion.BotonLoginFacebook", null, 3f);
            EsperarMenu();
            Assert.Contains("\"id_equipo\":\"" + id + "\"", Partida.Nodo("fotos/" + id));

            Program.Execute("quit");
            string foto = Path.Combine(Application.persistentDataPath, "me_facebook.png");
            // The local picture is deleted and the app is rebuilt on the same data folder, so the
            // picture must be loaded again.
            File.Delete(foto);
            Program.BuildApp(Application.persistentDataPath, Program.DefaultDatabase);
            EsperarMenu();
            // A 200-pixel-wide texture and the file written again show the picture was restored.
            Assert.Equal(200, App().DameTexturaFotoPerfilFacebookPropia().width);
            Assert.True(File.Exists(foto));
        }
    }
}
