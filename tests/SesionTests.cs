/*
 * End-to-end tests of the game's start-up and session flows, driven through the running scene:
 * taps go through Partida.Tocar and typed text through Program.Execute, and results are read from
 * scene objects, PlayerPrefs and Firebase database nodes. Most tests start from
 * Partida.HastaElMenu, so a guest team already exists, and then walk the session screen opened
 * from the main menu. Escribir, RegistroFase1 and RegistroFase2 chain the registration steps in
 * the order the windows open, so a test can stop between the two phases to check a refusal. Each
 * test checks both the screen shown and the account data left behind.
 */
using System;
using System.IO;
using Facebook.Unity;
using Firebase.Auth;
using Firebase.Database;
using Start;
using UnityEngine;
using Xunit;
using static Drasarel.Tests.Partida;

namespace Drasarel.Tests
{
    /// <summary>The start-up and session jobs: later runs, forced update, no connection, guest, e-mail registration and
    /// login, Facebook, password reset, sign out and account deletion; then the rules their checks rest on.</summary>
    public class SesionTests
    {
        /// <summary>
        /// Scene path of the login and registration window; the input fields and the warning label
        /// are found under it.
        /// </summary>
        const string VENTANA = "/Sesion/GUI/Identificacion/VentanaLoginRegistro/";
        /// <summary>
        /// Warning label inside the login and registration window, where e-mail, password and
        /// account errors appear.
        /// </summary>
        const string AVISO = VENTANA + "MensajeAvisoError";
        /// <summary>
        /// Warning label on the start window, which the guest-account and team-name checks below
        /// read instead of AVISO.
        /// </summary>
        const string AVISO_INICIO = "/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError";

        static void Escribir(string ruta, string texto)
        {
            // The type command returns empty output when the text reached the field, so any other
            // output fails the step at once.
            Assert.Equal("", Program.Execute("type " + VENTANA + ruta + " " + texto));
        }

        static void Sesion(string boton)
        {
            Partida.Tocar("/MenuPrincipal", "ControladorMenuPrincipal." + boton, null, 5f);
            // The session scene must exist after the button, or every later path under /Sesion
            // would fail to resolve.
            Assert.NotNull(GameObject.Find("/Sesion"));
        }

        /// <summary>From the session screen: the e-mail login window, its register link, the privacy policy, the e-mail
        /// and password.</summary>
        static void RegistroFase1(string email, string password)
        {
            // Order matters: each tap opens the window the next step writes into, and the policy
            // must be accepted before phase one's fields are used.
            Partida.Tocar("/Sesion", "GestorSesion.BotonIdentificar");
            Partida.Tocar("/Sesion", "GestorSesion.RegistroDrasarel");
            Partida.Tocar("/Sesion", "GestorSesion.AceptaRGPD");
            Escribir("VentanaRegistroFase1/EmailRegistro", email);
            Escribir("VentanaRegistroFase1/PasswordRegistro", password);
            // The repeat field gets the same password, so only the e-mail and password rules can
            // refuse this phase.
            Escribir("VentanaRegistroFase1/RepitePasswordRegistro", password);
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase1", null, 5f);
        }

        /// <summary>Then the team name, and whether the guest's progress is imported, up to the menu.</summary>
        static void RegistroFase2(string nombre, bool importar)
        {
            Escribir("VentanaRegistroFase2/NombreEquipo", nombre);
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase2", null, 3f);
            // The answer to the import question decides whether the guest's progress carries over
            // to the new account.
            Partida.Tocar("/Sesion", importar ? "GestorSesion.BotonSiPanelImportarAnonimo" : "GestorSesion.BotonNoPanelImportarAnonimo");
            EsperarMenu();
        }

        [Fact]
        public void ALaterRunSignsInAgainAndOpensTheMenuOfTheSameTeam()
        {
            Partida.HastaElMenu();
            // Remember the guest id so the later run can be checked against it.
            string usuario = PlayerPrefs.GetString("user_id");
            OtraSesion();
            Assert.Equal(usuario, PlayerPrefs.GetString("user_id"));
            Assert.False(GameObject.Find("/App/Paneles/PanelAvisoSinConexion").activeSelf);
            // The coin label keeps its padding and separators, so the exact string is compared.
            Assert.Equal("  500 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
        }

        [Fact]
        public void ABuildOlderThanTheAppsShowsTheUpdatePanelAndGoesNoFurther()
        {
            Partida.Arrancar();
            // The store link is read back from the URL the app opens when the update is accepted.
            FirebaseDatabase.DefaultInstance.GetReference("app/link_app_google_play").SetRawJsonValueAsync("\"market://drasarel\"");
            // A build number that the test expects to be newer than the running build, which
            // should block start-up.
            FirebaseDatabase.DefaultInstance.GetReference("app/compilacion").SetRawJsonValueAsync("145");
            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            EngineLoop.Run(10f);
            Assert.True(GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").activeSelf);
            // The main menu must never load while the update panel is shown.
            Assert.Null(GameObject.Find("/MenuPrincipal"));

            Partida.Tocar("/App", "GestorApp.BotonContinuarVentanaActualizarVersion");
            // The first URL opened must be the store link written above, followed by a request to
            // quit.
            Assert.Equal("market://drasarel", Application.openedUrls[0]);
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void WithoutConnectionTheNoConnectionPanelShowsAndARestoredConnectionGoesOn()
        {
            Partida.Arrancar();
            // Start with no network so the app stops at the no-connection panel before any session
            // scene.
            Application.internetReachability = NetworkReachability.NotReachable;
            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            EngineLoop.Run(10f);
            Assert.True(GameObject.Find("/App/Paneles/PanelAvisoSinConexion").activeSelf);
            Assert.Null(GameObject.Find("/Sesion"));

            // Restoring the connection alone must let start-up continue to the menu, with no tap
            // needed.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            EsperarMenu();
            Assert.False(GameObject.Find("/App/Paneles/PanelAvisoSinConexion").activeSelf);
        }

        [Fact]
        public void TheGuestCounterWrapsAfter999AndSkipsANameAlreadyTaken()
        {
            Partida.Arrancar();
            // Guest names are "A" plus today's UTC date as yyMMdd plus a three-digit number, so
            // the expected names are built the same way.
            string hoy = "A" + DateTime.UtcNow.ToString("yyMMdd");
            FirebaseDatabase.DefaultInstance.GetReference("contador").SetRawJsonValueAsync("999");
            // With the counter at 999 the next number wraps to 001; this team already holds that
            // name, so the guest is expected to get 002 and the counter to end at 2.
            FirebaseDatabase.DefaultInstance.GetReference("equipos/T0009").SetRawJsonValueAsync("{\"id_equipo\":\"T0009\",\"nombre\":\"" + hoy + "001\"}");
            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            EsperarMenu();
            Assert.Contains("\"nombre\":\"" + hoy + "002\"", Partida.Nodo("equipos/" + PlayerPrefs.GetString("user_id")));
            Assert.Equal("2", Partida.Nodo("contador"));
        }

        [Fact]
        public void AGuestAccountThatCannotBeMadeShowsTheErrorAndTheGuestCanTryAgain()
        {
            Partida.Arrancar();
            // The address that the first guest's account is given is taken already.
            FirebaseAuth.DefaultInstance.CreateUserWithEmailAndPasswordAsync("U00000002@players.example", "secreto").Wait();
            Program.Execute("/App GestorApp.BotonIdiomaSpanish");
            EngineLoop.Run(10f);
            // The intermediate screen must be hidden again once the failure is reported.
            Assert.False(GameObject.Find("/App/PantallaIntermedia").activeSelf);
            Assert.Equal("Error de conexión. Inténtalo de nuevo", Partida.Texto(AVISO_INICIO));
            // Retrying as a guest must then reach the menu, so the first failure leaves no
            // blocking state.
            Partida.Tocar("/Sesion", "GestorSesion.RegistrarInvitado");
            EsperarMenu();
        }

        [Fact]
        public void AnEmailRegistrationWithImportKeepsTheGuestsProgressAndAddsTheWelcomePack()
        {
            Partida.HastaElMenu();
            string invitado = PlayerPrefs.GetString("user_id");
            Sesion("BotonRegistrarPanelRegistrar");
            RegistroFase1("Ana@Example.com", "clave123");
            // Phase two opens only when every phase-one check passed.
            Assert.True(GameObject.Find(VENTANA + "VentanaRegistroFase2").activeSelf);
            RegistroFase2("Los Leones", true);

            // The node is read under the new user id, which differs from the guest's.
            string equipo = Partida.Nodo("equipos/" + PlayerPrefs.GetString("user_id"));
            Assert.NotEqual(invitado, PlayerPrefs.GetString("user_id"));
            Assert.Equal(2, PlayerPrefs.GetInt("user_type"));
            Assert.Contains("\"nombre\":\"Los Leones\"", equipo);
            // The e-mail was typed with capitals but is stored in lower case.
            Assert.Contains("\"email\":\"ana@example.com\"", equipo);
            // The guest's coins; the registered welcome pack's count up when it is collected.
            Assert.Equal("  500 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
            // Collecting the pack waits long because the coin count animates upward.
            Partida.Tocar("/MenuPrincipal", "ControladorMenuPrincipal.RecogerPackBienvenida", null, 60f);
            // 500 guest coins plus the 1 000 of the welcome pack gives 1 500.
            Assert.Equal(" 1 500 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
            // Nodo returns null for a missing node; the empty-string fallback keeps the assertion
            // from getting null when there is no ranking at all.
            Assert.DoesNotContain(invitado, Partida.Nodo("clasificacion") ?? "");
        }

        [Fact]
        public void SigningOutShowsTheSessionScreenAndAnEmailLoginOpensThatTeamsMenu()
        {
            Partida.HastaElMenu();
            Sesion("BotonRegistrarPanelRegistrar");
            RegistroFase1("ana@example.com", "clave123");
            RegistroFase2("Leones", false);
            string registrado = PlayerPrefs.GetString("user_id");

            Sesion("CerrarSesion");
            // Signing out must return to the start window of the session scene.
            Assert.True(GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio").activeInHierarchy);
            Partida.Tocar("/Sesion", "GestorSesion.BotonIdentificar");
            // Mixed case here still finds the account registered in lower case.
            Escribir("VentanaLogin/EmailLogin", "Ana@Example.com");
            Escribir("VentanaLogin/PasswordLogin", "clave123");
            Partida.Tocar("/Sesion", "GestorSesion.BotonLogin");
            EsperarMenu();
            Assert.Equal(registrado, PlayerPrefs.GetString("user_id"));
            // With no import the registered team's own 1 000 coins show, not the guest's 500.
            Assert.Equal(" 1 000 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
        }

        [Fact]
        public void AFacebookRegistrationThenAFacebookLoginFindTheSameTeam()
        {
            Partida.HastaElMenu();
            // Sets the Facebook account that the login button will receive, so both taps below
            // sign in as the same person.
            FB.SetAccount("fb7", "Ana", "ana@fb.example", "token7");
            Sesion("BotonRegistrarPanelRegistrar");
            Partida.Tocar("/Sesion", "GestorSesion.BotonLoginFacebook", null, 3f);
            // A Facebook registration skips the e-mail phase, so only the policy is accepted
            // before the team name.
            Partida.Tocar("/Sesion", "GestorSesion.AceptaRGPD", null, 3f);
            RegistroFase2("Halcones", false);
            string equipo = PlayerPrefs.GetString("user_id");
            Assert.Equal(3, PlayerPrefs.GetInt("user_type"));
            // Either key order is accepted, since the order of fields in the stored JSON is not
            // fixed.
            Assert.Matches("\"tipo_cuenta\":3,.*\"nombre\":\"Halcones\"|\"nombre\":\"Halcones\",.*\"tipo_cuenta\":3", Partida.Nodo("equipos/" + equipo));

            Sesion("CerrarSesion");
            // A second Facebook login with the same account must find the team registered above,
            // with no registration steps.
            Partida.Tocar("/Sesion", "GestorSesion.BotonLoginFacebook", null, 3f);
            EsperarMenu();
            Assert.Equal(equipo, PlayerPrefs.GetString("user_id"));
        }

        [Fact]
        public void APasswordResetIsSentForAWellFormedAddress()
        {
            Partida.HastaElMenu();
            Sesion("CerrarSesion");
            Partida.Tocar("/Sesion", "GestorSesion.BotonIdentificar");
            // A malformed address is refused before any reset is sent.
            Escribir("VentanaLogin/EmailLogin", "ana@");
            Partida.Tocar("/Sesion", "GestorSesion.RecuperarPassword");
            Assert.Equal("Error en email", Partida.Texto(AVISO));
            // The guest's stored e-mail is well formed, so the reset is reported as sent.
            Escribir("VentanaLogin/EmailLogin", PlayerPrefs.GetString("user_email"));
            Partida.Tocar("/Sesion", "GestorSesion.RecuperarPassword");
            Assert.Equal("Te hemos enviado un email para que restablezcas tu contraseña", Partida.Texto(AVISO));
        }

        [Fact]
        public void DeletingTheAccountRemovesTheTeamAndItsSignInThenStartsANewGuest()
        {
            Partida.HastaElMenu();
            string borrado = PlayerPrefs.GetString("user_id");
            Partida.Tocar("/MenuPrincipal", "ControladorMenuPrincipal.BotonConfirmarEliminarCuenta", null, 5f);
            EsperarMenu();
            Assert.NotEqual(borrado, PlayerPrefs.GetString("user_id"));
            // The team, its inventory and its statistics must all be gone, not just the team node.
            Assert.Null(Partida.Nodo("equipos/" + borrado));
            Assert.Null(Partida.Nodo("inventario/" + borrado));
            Assert.Null(Partida.Nodo("estadisticas/" + borrado));
            Assert.NotNull(Partida.Nodo("equipos/" + PlayerPrefs.GetString("user_id")));
            // Quitting first, then reading the saved accounts file, checks that the deleted id is
            // not kept on disk.
            Program.Execute("quit");
            Assert.DoesNotContain(borrado, File.ReadAllText(Path.Combine(Application.persistentDataPath, "accounts.json")));
        }

        [Fact]
        public void RegistrationRefusesABadEmailAWeakOrUnrepeatedPasswordAndAnEmailAlreadyRegistered()
        {
            Partida.HastaElMenu();
            Sesion("BotonRegistrarPanelRegistrar");
            RegistroFase1("ana@example.com", "clave123");
            RegistroFase2("Leones", false);
            Sesion("CerrarSesion");
            RegistroFase1("ana@example", "clave123");
            Assert.Equal("Error en formato email", Partida.Texto(AVISO));
            // Four weak passwords: too short, letters only, digits only, and one with a space;
            // each must be refused by the same message prefix.
            foreach (string password in new[] { "clave", "claveclave", "12345678", "clave 123" })
            {
                Escribir("VentanaRegistroFase1/EmailRegistro", "eva@example.com");
                Escribir("VentanaRegistroFase1/PasswordRegistro", password);
                Escribir("VentanaRegistroFase1/RepitePasswordRegistro", password);
                Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase1");
                Assert.StartsWith("Error en contraseña.", Partida.Texto(AVISO));
            }
            // A valid password with a different repeat isolates the mismatch check.
            Escribir("VentanaRegistroFase1/PasswordRegistro", "clave123");
            Escribir("VentanaRegistroFase1/RepitePasswordRegistro", "clave124");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase1");
            Assert.Equal("Las contraseñas no coinciden", Partida.Texto(AVISO));

            Escribir("VentanaRegistroFase1/EmailRegistro", "Ana@Example.com");
            // The repeat field still holds "clave124" from the step before, so the passwords match
            // and the check reaches the already-registered address.
            Escribir("VentanaRegistroFase1/PasswordRegistro", "clave124");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase1", null, 3f);
            Assert.Equal("Email ya registrado", Partida.Texto(AVISO));
            // With the original password the same address is reported as an existing account, and
            // phase two stays closed.
            Escribir("VentanaRegistroFase1/PasswordRegistro", "clave123");
            Escribir("VentanaRegistroFase1/RepitePasswordRegistro", "clave123");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase1", null, 3f);
            Assert.Equal("Cuenta ya registrada", Partida.Texto(AVISO));
            Assert.False(GameObject.Find(VENTANA + "VentanaRegistroFase2").activeSelf);
        }

        [Fact]
        public void ATeamNameMustBeFreeWellFormedAndDecent()
        {
            Partida.HastaElMenu();
            Sesion("BotonRegistrarPanelRegistrar");
            RegistroFase1("ana@example.com", "clave123");
            // An already taken name is refused before its form is checked.
            Escribir("VentanaRegistroFase2/NombreEquipo", "los chapas");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase2", null, 3f);
            Assert.Equal("Ese nombre de equipo ya existe", Partida.Texto(AVISO));
            // Too short, an underscore, and only spaces; each must get the message giving the
            // 5-to-20 rule.
            foreach (string nombre in new[] { "Leo", "Leo_nes", "   " })
            {
                Escribir("VentanaRegistroFase2/NombreEquipo", nombre);
                Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase2", null, 3f);
                Assert.StartsWith("Nombre de equipo incorrecto. Utiliza entre 5 y 20", Partida.Texto(AVISO_INICIO));
            }
            Escribir("VentanaRegistroFase2/NombreEquipo", "Mierda FC");
            Partida.Tocar("/Sesion", "GestorSesion.BotonRegistroFase2", null, 3f);
            Assert.Equal("Nombre de equipo incorrecto. No utilices palabras malsonantes.", Partida.Texto(AVISO_INICIO));
            // The import panel's animator flag stays false, so no refused name ever reaches the
            // import question.
            Assert.False(GameObject.Find(VENTANA + "PanelImportarAnonimo").GetComponent<Animator>().GetBool("abrir_panel"));
        }

        [Fact]
        public void TheLoginRefusesAWrongPasswordAnUnknownAccountAndABadAddress()
        {
            Partida.HastaElMenu();
            string usuario = PlayerPrefs.GetString("user_id");
            Sesion("CerrarSesion");
            Partida.Tocar("/Sesion", "GestorSesion.BotonIdentificar");
            // The guest's own address with a wrong password and an unknown address must get the
            // same message, so the response does not tell which case occurred.
            foreach (string email in new[] { PlayerPrefs.GetString("user_email"), "nadie@example.com" })
            {
                Escribir("VentanaLogin/EmailLogin", email);
                Escribir("VentanaLogin/PasswordLogin", "clave123");
                Partida.Tocar("/Sesion", "GestorSesion.BotonLogin", null, 2f);
                Assert.Equal("Error en identificación o no existe esa cuenta", Partida.Texto(AVISO));
            }
            Escribir("VentanaLogin/EmailLogin", "nadie@");
            Partida.Tocar("/Sesion", "GestorSesion.BotonLogin");
            Assert.Equal("Error en formato email", Partida.Texto(AVISO));
            Assert.NotNull(GameObject.Find("/Sesion"));
            // No failed login may replace the stored user id.
            Assert.Equal(usuario, PlayerPrefs.GetString("user_id"));
        }

        [Fact]
        public void TheVerifiedLoginRefusesAnAddressNotYetVerified()
        {
            Partida.HastaElMenu();
            UsuariosFirebase uf = GameObject.Find("/App/Firebase").GetComponent<UsuariosFirebase>();
            string usuario = uf.DameUserId();
            // The call is made on the engine loop, and RunUntil then polls OperacionCompleta for
            // up to five seconds; false means the operation never finished.
            EngineLoop.Call(() => uf.LoginPorEmailVerificado(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password")));
            Assert.True(EngineLoop.RunUntil(uf.OperacionCompleta, 5f));
            // The guest's address was never verified, so the verified login must end in ERROR and
            // leave the signed-in user unchanged.
            Assert.Equal(UsuariosFirebase.Estados.ERROR, uf.CodigoOperacion());
            Assert.Equal(usuario, uf.DameUserId());
        }
    }
}
