/*
 * Runs the sign-in scene. It handles guest, email and Facebook login and registration, and each of
 * these runs as a step-by-step flow that Update advances once per frame. A button handler or SDK
 * callback records the inputs, arms one flow flag, sets the step number cfase and starts the first
 * asynchronous request on UsuariosFirebase or DatosFirebase. On later frames Update checks whether
 * that request is complete, reads its status code, starts the next request and moves the step on.
 * Registration flows write the team, its statistics, its inventory rows and a classification row,
 * then pass a DatosSesion to GestorApp.FinSesion. The flags, the step number and the pending team
 * data are shared by every flow, and Update's else-if chain runs only the first armed flag, so one
 * flow at a time is expected.
 */
using DeltaDNA;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Threading.Tasks;
using Facebook.Unity;

namespace Drasarel {
    /// <summary>
    /// MonoBehaviour for the sign-in scene. Unity calls Awake, Start and Update, and UI buttons
    /// call the public handlers. Each flow ends in one of two ways: an on-screen warning with its
    /// own flag cleared, or a call to ga.FinSesion. That call gets true after a registration and
    /// false after a plain login.
    /// </summary>
    public class GestorSesion : MonoBehaviour {

        /// <summary>
        /// Sub-windows of the login/registration panel. The Mostrar* methods switch them with
        /// SetActive so that only the window for the current mode is showing.
        /// </summary>
        private GameObject ventana_login;
        private GameObject ventana_registro_fase_1;
        private GameObject ventana_registro_fase_2;
        private GameObject ventana_anonimo;
        /// <summary>
        /// Warning label inside the login/registration panel.
        /// MostrarMensajeAvisoVentanaLoginRegistro shows it with a text; LimpiarMensajeAviso
        /// empties it and hides it again.
        /// </summary>
        private GameObject mensaje_aviso_login_registro;
        /// <summary>
        /// Scene background. Start hides it, and MostrarPantallaIdentificacion turns it back on
        /// when the user returns to the identification screen.
        /// </summary>
        private GameObject fondo;
        /// <summary>
        /// Grid container that receives one toggle per listed kit during step 5 of the registration
        /// flow. The ToggleGroup on this same object makes those toggles exclusive.
        /// </summary>
        private GameObject panelSeleccion;
        /// <summary>
        /// Panel that asks whether a guest's progress should move into the new account. Step 6 of
        /// the registration flow opens it through its Animator trigger when PlayerPrefs says the
        /// device user is type 1.
        /// </summary>
        GameObject panel_import_player;

        /// <summary>
        /// Animator on the GUI root. Its bool activar_ventana_login_registro opens or closes the
        /// whole login/registration panel, and every screen switch sets it.
        /// </summary>
        Animator gui;
        /// <summary>
        /// Registration form fields. BotonRegistroFase1 trims their text before validation, and
        /// MostrarPantallaRegistroFase1 empties them and makes them editable again.
        /// </summary>
        InputField email_registro;
        InputField password_registro;
        InputField cpassword_registro;

        /// <summary>
        /// Login form fields. They are emptied each time MostrarPantallaLogin opens the login
        /// window.
        /// </summary>
        InputField email_login;
        InputField password_login;             
        
        /// <summary>
        /// Team-name field read by BotonRegistroFase2.
        /// </summary>
        InputField nombre_equipo;
        
        /// <summary>
        /// Group shared by every kit toggle created in the registration kit list, so switching one
        /// on switches the others off.
        /// </summary>
        ToggleGroup toggleGroup;

        /// <summary>
        /// Managers found under /App in Awake. df and uf are two components on the same
        /// /App/Firebase object, and their OperacionCompleta and CodigoOperacion are polled
        /// separately by Update.
        /// </summary>
        private GestorApp ga;
        private DatosFirebase df;
        private GestorEfectosSonidos ges;
        private GestorDeltaDNA gd;
        private UsuariosFirebase uf;

        /// <summary>
        /// Parsed reply of the Graph email query. Its email becomes email_fase_2 and also the
        /// session email of Facebook accounts, in the Facebook login flow and in step 20 of
        /// registration.
        /// </summary>
        DatosConsultaEmailFacebook datos_email_facebook;

        /// <summary>
        /// Flow flags, tested by Update in this order: guest creation, email/Facebook registration,
        /// stored-credential login, email login, Facebook login. Only the first true one runs in a
        /// frame. Each flow clears its own flag when it stops to wait for the user or finishes, so
        /// leaving a stale flag set would block every later flow in the chain.
        /// </summary>
        Boolean crear_anonimo = false;
        Boolean login_registro_email_fase_1 = false;
        /// <summary>
        /// Registration sub-flag for the email sign-up path. Steps 1 and 20 of the registration
        /// flow branch on it; step 7 derives the account type from the Facebook sub-flag instead.
        /// </summary>
        Boolean login_registro_email_fase_2 = false;
        /// <summary>
        /// Armed by BotonLogin for a typed email login that also requires an existing team.
        /// </summary>
        Boolean login_registro_email = false;
        /// <summary>
        /// Armed by FotoLoginFacebook once the token sign-in has been started.
        /// </summary>
        Boolean login_facebook = false;
        /// <summary>
        /// Registration sub-flag for the Facebook sign-up path. It makes step 7 store account type
        /// 3 and step 20 build a token-based session.
        /// </summary>
        Boolean login_facebook_fase_2 = false;
        /// <summary>
        /// Armed for a login with credentials saved in PlayerPrefs, either by BotonAnonimo or by
        /// step 0 of the guest flow.
        /// </summary>
        Boolean login_email_fase_1 = false;
        /// <summary>
        /// Set by the import panel buttons. When true, step 7 merges the guest team's values and
        /// the flow copies the guest inventory in steps 12, 13, 16 and 17 instead of creating fresh
        /// rows.
        /// </summary>
        Boolean importar_anonimo = false;

        /// <summary>
        /// Lower-cased email of the current flow. It holds the address typed at registration or
        /// login, the address read from the Graph reply for Facebook, or the address a password
        /// reset goes to.
        /// </summary>
        string email_fase_2;
        /// <summary>
        /// Trimmed password from the registration or login form. It stays null in a Facebook
        /// sign-up, so Facebook sessions store no password.
        /// </summary>
        string rpassword_fase_2;
        /// <summary>
        /// Team name as typed and trimmed in the fase 2 window. It is reset to null whenever that
        /// window opens, and step 7 copies it into the new team.
        /// </summary>
        string nombre_fase_2;
        /// <summary>
        /// Token string from the SDK after a successful login. It is passed to the token sign-in
        /// and kept as the session token of Facebook accounts.
        /// </summary>
        string access_token_facebook;
        /// <summary>
        /// Step number within the armed flow. A handler sets it to the step that must wait for the
        /// request it has just started. Update then moves it forward, or back in the guest
        /// name-collision loop, after reading each result.
        /// </summary>
        int cfase;

        /// <summary>
        /// Id of the kit chosen in the registration list. Start sets it to 1. Step 5 overwrites it
        /// with the kit at list position 0 when that kit is shown, and SeleccionEquipacion
        /// overwrites it whenever a toggle changes.
        /// </summary>
        int cidequipacion;

        // Internal
        int ci_equipacion;
        /// <summary>
        /// Position in df's inventory list while the guest inventory is copied. Each copied row
        /// gets this position plus 1 as its id, so position 0 becomes row id 1.
        /// </summary>
        int ci_inventario;
        /// <summary>
        /// Current mode: 1 for guest, 2 for email, 3 for Facebook. BotonVolver, AceptaRGPD,
        /// BotonRegistroFase2 and the import panel buttons read it to choose their branch.
        /// </summary>
        int fase_login_registro;
        /// <summary>
        /// 1 selects Spanish texts and any other value English. It comes from the PlayerPrefs key
        /// idioma, and 0 (also what GetInt returns for a missing key) is mapped to 2.
        /// </summary>
        int IdiomaActual;

        // Datos
        DatosEquipo cde;
        /// <summary>
        /// App settings loaded from df. Every welcome amount of coins, notes and the two skills is
        /// read from here, with separate fields for guest teams and registered teams.
        /// </summary>
        DatosApp cda;
        /// <summary>
        /// Session record built at the end of each flow and passed to ga.FinSesion together with
        /// the registration flag.
        /// </summary>
        DatosSesion csesion;
        #region METODO IDIOMA
        /// <summary>
        /// Writes every label, placeholder and button text of the sign-in UI for the language c.
        /// Each object is looked up by its absolute hierarchy path. Renaming or moving one in the
        /// scene makes its GameObject.Find return null, and the GetComponent call on that line then
        /// throws. Both branches address the same set of objects, so a new label has to be added to
        /// both.
        /// </summary>
        private void Idiomatizar(int c) {
            if (c == 1) // es-ES
            {
                // Start window: its title and the captions of the Facebook, email and guest
                // buttons.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/TituloVentana").GetComponent<Text>().text = "SESIÓN";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonFacebook/TextoExplicativo").GetComponent<Text>().text = "Iniciar sesión con Facebook";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonDrasarel/TextoExplicativo").GetComponent<Text>().text = "Iniciar sesión con email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonInvitado/TextoExplicativo").GetComponent<Text>().text = "Iniciar sesión como invitado";

                // Email login window. The register link at BotonRegistrar holds its Text component
                // on the button object itself rather than on a Texto child.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/Titulo").GetComponent<Text>().text = "INICIO DE SESIÓN CON TU EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/EmailLogin/Placeholder").GetComponent<Text>().text = "Introduce tu email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/PasswordLogin/Placeholder").GetComponent<Text>().text = "Introduce tu contraseña";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonRegistrar").GetComponent<Text>().text = "¿Aún no tienes cuenta?\nPulsa aquí para registrarte";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/PasswordLogin/Titulo").GetComponent<Text>().text = "CONTRASEÑA";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonRecuperarContrasena/Texto").GetComponent<Text>().text = "RECUPERAR\nCONTRASEÑA";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonVolver/Texto").GetComponent<Text>().text = "CANCELAR";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonLogin/Texto").GetComponent<Text>().text = "ACEPTAR";

                // First registration window, where email, password and repeated password are
                // entered.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/Titulo").GetComponent<Text>().text = "INTRODUCE TU EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/EmailRegistro/Placeholder").GetComponent<Text>().text = "Registro con email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/EmailRegistro/Email").GetComponent<Text>().text = "EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/PasswordRegistro/Placeholder").GetComponent<Text>().text = "Introduce tu contraseña";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/PasswordRegistro/Password").GetComponent<Text>().text = "CONTRASEÑA";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/RepitePasswordRegistro/Placeholder").GetComponent<Text>().text = "Repite la contraseña";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/RepitePasswordRegistro/RepitePassword").GetComponent<Text>().text = "REPITE LA CONTRASEÑA";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/BotonVolver/Texto").GetComponent<Text>().text = "CANCELAR";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/BotonRegistroFase1/Texto").GetComponent<Text>().text = "ACEPTAR";

                // Second registration window, where the team name and kit are chosen.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/Titulo").GetComponent<Text>().text = "EQUIPO";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo/Placeholder").GetComponent<Text>().text = "Nombre de tu equipo";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo/NombreTexto").GetComponent<Text>().text = "NOMBRE";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/SeleccionEquipo/EquipoTexto").GetComponent<Text>().text = "EQUIPACIÓN";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/BotonVolver/Texto").GetComponent<Text>().text = "CANCELAR";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/BotonRegistroFase2/Texto").GetComponent<Text>().text = "ACEPTAR";

                // Guest warning window shown by MostrarPantallaAnonimo before a new guest account
                // is made.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Ventana/TextoExplicativo").GetComponent<Text>().text = "Si te registras podrás acceder a todo el contenido";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Ventana/TextoInformacion").GetComponent<Text>().text = "¡Consigue más monedas y billetes!\n¡Juega en cualquier dispositivo!\n¡Podrás retar a tus amigos!\n¡Accede a más regalos!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Titulo").GetComponent<Text>().text = "INICIAR SESIÓN";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/TextoExplicativo").GetComponent<Text>().text = "ATENCIÓN: Como equipo invitado no podrás\ndar nombre a tu equipo ni disfrutar de otras ventajas.";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/BotonCancelar/Texto").GetComponent<Text>().text = "CANCELAR";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/BotonAceptar/Texto").GetComponent<Text>().text = "CONTINUAR";

                // Panel asking whether the guest's progress should be imported, opened from step 6
                // of the registration flow.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/Titulo").GetComponent<Text>().text = "¡ATENCIÓN!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/Texto").GetComponent<Text>().text = "¿QUIERES IMPORTAR LOS LOGROS Y COMPRAS\nQUE HAS CONSEGUDO COMO INVITADO A ESTA NUEVA CUENTA?";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/BotonSi/Texto").GetComponent<Text>().text = "SI";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/BotonNo/Texto").GetComponent<Text>().text = "NO";

                // Confirmation panel that BotonVolver opens in email and Facebook modes.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/Titulo").GetComponent<Text>().text = "¡ATENCIÓN!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/Texto").GetComponent<Text>().text = "VAS A CANCELAR TU REGISTRO\n¿ESTÁS SEGURO?";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/BotonSi/Texto").GetComponent<Text>().text = "SI";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/BotonNo/Texto").GetComponent<Text>().text = "NO";

                // Privacy panel opened by RegistroDrasarel, and by the Facebook login flow when
                // the account has no team.
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/Titulo").GetComponent<Text>().text = "Política de Privacidad";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/InformacionGeneral/Contenedor/Texto").GetComponent<Text>().text = "Con el objeto de proteger tu privacidad, te informamos que los datos personales que recabamos, utilizamos y almacenamos son:\n- La dirección de correo electrónico que indiques en el formulario de registro o esté asociada a la información de tu perfil en redes sociales que utilices durante el registro.\n- La imagen asociada a la información de tu perfil en redes sociales que utilices durante el registro.\n\nTus datos personales serán utilizados única y exclusivamente para identificar tu cuenta en el sistema al iniciar sesión, para mostrar tu imagen de perfil a los jugadores con los que inicies y mantengas una sesión de juego, para identificar a tu equipo en los retos con otros jugadores y para informarte acerca de los cambios que puedan producirse en la Política de Privacidad.\n\nNo compartimos tus datos personales, excepto para cumplir con la ley.\n\nAl pulsar el botón ACEPTAR quedas informado acerca de esta Política de Privacidad, expresas tu deseo de mantener este acuerdo hasta que quieras ejercer tu derecho de supresión y tu consentimiento para que los datos personales mencionados sean recopilados, utilizados, gestionados y almacenados por STUDIO KESTREL, sólo como se describe en esta Política de Privacidad.\n\nSi eres menor de trece años es necesario el consentimiento de tus padres o tutores para el tratamiento de tus datos personales.\n\nPodrás ejercer tus derechos de acceso, rectificación, supresión, limitación, oposición y  portabilidad, a través del Delegado de protección de datos en la dirección de correo electrónico privacy@kestrelstudio.example\n";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "ACEPTAR";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/BotonRechazar/Texto").GetComponent<Text>().text = "RECHAZAR";

            } else {
                // Any value other than 1, including the default 2, gets the English texts.
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/TituloVentana").GetComponent<Text>().text = "SESSION";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonFacebook/TextoExplicativo").GetComponent<Text>().text = "Login with Facebook";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonDrasarel/TextoExplicativo").GetComponent<Text>().text = "Login with email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/BotonInvitado/TextoExplicativo").GetComponent<Text>().text = "Login as a guest";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/Titulo").GetComponent<Text>().text = "LOGIN WITH YOUR EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/EmailLogin/Placeholder").GetComponent<Text>().text = "Enter your email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/PasswordLogin/Placeholder").GetComponent<Text>().text = "Enter your password";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonRegistrar").GetComponent<Text>().text = "Don't have an account yet?\nClick here to sign up";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/PasswordLogin/Titulo").GetComponent<Text>().text = "PASSWORD";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonRecuperarContrasena/Texto").GetComponent<Text>().text = "RECOVERY\nPASSWORD";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonVolver/Texto").GetComponent<Text>().text = "CANCEL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/BotonLogin/Texto").GetComponent<Text>().text = "CONTINUE";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/Titulo").GetComponent<Text>().text = "ENTER YOUR EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/EmailRegistro/Placeholder").GetComponent<Text>().text = "Registration with email";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/EmailRegistro/Email").GetComponent<Text>().text = "EMAIL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/PasswordRegistro/Placeholder").GetComponent<Text>().text = "Enter your password";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/PasswordRegistro/Password").GetComponent<Text>().text = "PASSWORD";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/RepitePasswordRegistro/Placeholder").GetComponent<Text>().text = "Repeat password";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/RepitePasswordRegistro/RepitePassword").GetComponent<Text>().text = "REPEAT PASSWORD";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/BotonVolver/Texto").GetComponent<Text>().text = "CANCEL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/BotonRegistroFase1/Texto").GetComponent<Text>().text = "CONTINUE";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/Titulo").GetComponent<Text>().text = "TEAM";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo/Placeholder").GetComponent<Text>().text = "Name of your team";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo/NombreTexto").GetComponent<Text>().text = "NAME";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/SeleccionEquipo/EquipoTexto").GetComponent<Text>().text = "BOTTLE-CAP DESIGN";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/BotonVolver/Texto").GetComponent<Text>().text = "CANCEL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/BotonRegistroFase2/Texto").GetComponent<Text>().text = "CONTINUE";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Ventana/TextoExplicativo").GetComponent<Text>().text = "If you register you will be able to access all the content";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Ventana/TextoInformacion").GetComponent<Text>().text = "Get more coins and notes! Play on any device!\nYou can challenge your friends! Get more gifts!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/Titulo").GetComponent<Text>().text = "START A SESSION";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/TextoExplicativo").GetComponent<Text>().text = "ATTENTION: As a guest team you will not be able to\nname your team or enjoy other advantages.";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/BotonCancelar/Texto").GetComponent<Text>().text = "CANCEL";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo/BotonAceptar/Texto").GetComponent<Text>().text = "CONTINUE";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/Titulo").GetComponent<Text>().text = "ATTENTION!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/Texto").GetComponent<Text>().text = "Do you want to import the achievements and purchases you have made as a guest to this new account?";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/BotonSi/Texto").GetComponent<Text>().text = "YES";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo/Ventana/BotonNo/Texto").GetComponent<Text>().text = "NO";

                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/Titulo").GetComponent<Text>().text = "ATTENTION!";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/Texto").GetComponent<Text>().text = "You're going to cancel your registration.\nAre you sure?";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/BotonSi/Texto").GetComponent<Text>().text = "SI";
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro/Ventana/BotonNo/Texto").GetComponent<Text>().text = "NO";

                // English privacy panel texts, the same objects as the Spanish branch.
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/Titulo").GetComponent<Text>().text = "Privacy Policy";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/InformacionGeneral/Contenedor/Texto").GetComponent<Text>().text = "In order to protect your privacy, we inform you that the personal data we collect, use and store are:\n-The email address that you indicate in the registration form or is associated with your profile information in social networks that you use during registration.\n-The image associated with your social network profile information that you use during registration.\n\nYour personal data will be used solely and exclusively to identify your account in the system when you log in, to show your profile picture to players with whom you log in and maintain a game session, to identify your team in challenges with other players and to inform you about changes that may occur in the Privacy Policy.\n\nWe do not share your personal information, except to comply with the law.\n\nBy clicking on the ACCEPT button you are informed about this Privacy Policy, you express your desire to maintain this agreement until you want to exercise your right of deletion and your consent for the aforementioned personal data to be collected, used, managed and stored by STUDIO KESTREL, only as described in this Privacy Policy.\n\nIf you are under thirteen years of age, the consent of your parents or guardians is necessary for the processing of your personal data.\n\nYou will be able to exercise your rights of access, rectification, suppression, limitation, opposition and portability, through the Data Protection Delegate at the e-mail address privacy@kestrelstudio.example\n";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "ACCEPT";
                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD/Ventana/BotonRechazar/Texto").GetComponent<Text>().text = "REJECT";
            }

        }
        #endregion

        #region METODO PRINCIPAL
        /// <summary>
        /// Runs one step of the armed flow per frame. Most steps first poll OperacionCompleta on
        /// the manager that holds the pending request and do nothing until it returns true, so a
        /// slow request keeps the flow on the same step. Steps that read no result, such as guest
        /// step 0, registration step 3 and registration step 7, act as soon as they are reached.
        /// </summary>
        void Update() {
            // Guest flow. Steps 1 to 14 each wait for the previous request, show progress k of 15
            // and start the next request. Only the two account steps call ErrorCrearAnonimo on
            // failure; the data steps move on only when they see their expected status code.
            if (crear_anonimo) {
                switch (cfase) {
                    // Decides from PlayerPrefs how to get a guest session. With no user_id, a new
                    // guest account is registered. A stored user of type 1 is logged in with
                    // user_email and user_password. Otherwise an empty id_invitado means a new
                    // guest account, and anything else logs in with the saved guest email and
                    // password.
                    case 0:
                        if (string.IsNullOrEmpty(PlayerPrefs.GetString("user_id"))) {
                            if (IdiomaActual == 1) {
                                ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 1, 15);
                            } else {
                                ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 1, 15);
                            }

                            // Starts the guest account request; step 1 waits for it.
                            uf.RegistrarCuentaInvitado();
                            cfase = 1;
                        } else if (PlayerPrefs.GetInt("user_type") == 1) {
                            if (IdiomaActual == 1) {
                                ga.ActivarPantallaIntermedia("IDENTIFICANDO");
                            } else {
                                ga.ActivarPantallaIntermedia("LOGING IN");
                            }

                            // The guest flag is cleared before the stored-credential flow is
                            // armed. Guest creation comes first in Update's chain and would
                            // otherwise keep running instead of the login.
                            crear_anonimo = false;
                            login_email_fase_1 = true;
                            uf.LoginPorEmail(PlayerPrefs.GetString("user_email"), (PlayerPrefs.GetString("user_password")));
                            cfase = 0;
                        } else if (string.IsNullOrEmpty(PlayerPrefs.GetString("id_invitado"))) {
                            if (IdiomaActual == 1) {
                                ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 1, 15);
                            } else {
                                ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 1, 15);
                            }

                            uf.RegistrarCuentaInvitado();
                            cfase = 1;
                        } else {
                            if (IdiomaActual == 1) {
                                ga.ActivarPantallaIntermedia("IDENTIFICANDO");
                            } else {
                                ga.ActivarPantallaIntermedia("LOGING IN");
                            }

                            crear_anonimo = false;
                            login_email_fase_1 = true;
                            uf.LoginPorEmail(PlayerPrefs.GetString("email_invitado"), (PlayerPrefs.GetString("password_invitado")));
                            cfase = 0;
                        }
                        break;
                    // The guest account exists. It is converted with
                    // TransformarCuentaInvitadoAEmail before any game data is written.
                    case 1:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 2, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 2, 15);
                                }

                                uf.TransformarCuentaInvitadoAEmail();
                                cfase = 2;
                            } else {
                                // A failed guest account request ends the flow with a connection
                                // warning on the start window.
                                ErrorCrearAnonimo();
                            }
                        }
                        break;
                    // After the conversion succeeds, app settings are loaded. Step 7 needs the
                    // guest welcome amounts from cda to fill the team.
                    case 2:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 3, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 3, 15);
                                }

                                df.CargarDatosApp();
                                cfase = 3;
                            } else {
                                ErrorCrearAnonimo();
                            }
                        }
                        break;
                    case 3:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.DATOS_APP_CARGADOS) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 4, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 4, 15);
                                }

                                // Replaces cda with the settings just loaded, so the welcome
                                // amounts used below are current.
                                cda = df.DameDatosApp();

                                // Kits are loaded here. Steps 7, 10 and 14 look kits up by id in
                                // this list.
                                df.CargarEquipaciones();
                                cfase = 4;
                            }
                        }
                        break;
                    case 4:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPACIONES_CARGADAS) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 5, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 5, 15);
                                }

                                // Formations are loaded here. Step 7 takes the formation with id 1
                                // from this list.
                                df.CargarFormaciones();
                                cfase = 5;
                            }
                        }
                        break;
                    case 5:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.FORMACIONES_CARGADAS) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 6, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 6, 15);
                                }

                                // A fresh team record is started and filled over the next steps.
                                // GenerarIDEquipoInvitado produces the counter that step 6 reads
                                // with DameContadorInvitados.
                                cde = new DatosEquipo();
                                df.GenerarIDEquipoInvitado();
                                cfase = 6;
                            }
                        }
                        break;
                    case 6:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.ID_GENERADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 7, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 7, 15);
                                }

                                // Guest team name: the letter A, the UTC date formatted yyMMdd,
                                // then the guest counter padded to three digits. A counter of 7
                                // ends the name in 007. A counter of 1234 keeps all four digits,
                                // because the 000 format only pads and never truncates.
                                cde.nombre = "A" + DateTime.UtcNow.ToString("yyMMdd") + df.DameContadorInvitados().ToString("000");
                                // Checks whether another team already has this name before the
                                // name is used.
                                df.BuscarEquipoPorNombre(cde.nombre);
                                cfase = 7;
                            }
                        }
                        break;
                    case 7:
                        if (df.OperacionCompleta()) {
                            // A taken name sends the flow back to step 6 for a new counter. Steps
                            // 6 and 7 repeat until the lookup reports no match.
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
                                df.GenerarIDEquipoInvitado();
                                cfase = 6;
                            } else if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 8, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 8, 15);
                                }

                                // Guest team values. Email and team id come from the account just
                                // signed in, and coins and notes from the guest welcome fields of
                                // cda. The team starts at level 1, 0 xp, 6 energy, category 1 and
                                // account type 1.
                                cde.email = uf.DameUserEmail();
                                cde.monedas = cda.monedas_bienvenida_anonimo;
                                cde.billetes = cda.billetes_bienvenida_anonimo;
                                cde.id_equipo = uf.DameUserId();
                                cde.nivel = 1;
                                cde.xp = 0;
                                cde.energia = 6;
                                // The unique name comes from the same ga helper that
                                // BotonRegistroFase2 uses to check registered names.
                                cde.nombre_unico = ga.CalcularNombreUnicoEquipo(cde.nombre);
                                cde.id_categoria = 1;
                                cde.token_cuenta = null;
                                cde.tipo_cuenta = 1;
                                // The kit and formation with id 1 are looked up in the loaded
                                // lists, and their ids are stored on the team.
                                DatosEquipacion de = df.DameDatosEquipacionPorId(1);
                                cde.id_equipacion = de.id;
                                DatosFormacion dfo = df.DameDatosFormacionPorId(1);
                                cde.id_formacion = dfo.id;
                                df.RegistrarDatosEquipo(cde);
                                cfase = 8;
                            }
                        }
                        break;
                    case 8:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 9, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 9, 15);
                                }

                                // Statistics timers are stored as UTC DateTime ticks. The coin
                                // gift and the video reward are due at once; the free energy falls
                                // due one day later.
                                EstadisticaEquipo ees = new EstadisticaEquipo();
                                ees.id_equipo = cde.id_equipo;
                                ees.nombre_equipo = cde.nombre;
                                ees.proxima_recogida_regalo_monedas = DateTime.UtcNow.Ticks;
                                ees.proxima_recogida_ver_video = DateTime.UtcNow.Ticks;
                                ees.proxima_energia_gratuita = DateTime.UtcNow.AddDays(1).Ticks;
                                df.RegistrarEstadisticaEquipo(ees);
                                cfase = 9;
                            }
                        }
                        break;
                    case 9:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.ESTADISTICA_REGISTRADA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 10, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 10, 15);
                                }

                                // First guest inventory row: the formation as product type 1 with
                                // quantity 1. The next steps add the kit as type 2 and the two
                                // skills as type 6 with product ids 1 and 2.
                                DatosInventario di_formacion = new DatosInventario();
                                di_formacion.id_equipo = cde.id_equipo;
                                di_formacion.id_producto = cde.id_formacion;
                                di_formacion.tipo_producto = 1;
                                di_formacion.cantidad_producto = 1;
                                df.AgregarDatosInventario(di_formacion);
                                cfase = 10;
                            }
                        }
                        break;
                    case 10:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 11, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 11, 15);
                                }

                                // Kit row. Strength, time and aim are copied from the kit
                                // definition, and it starts with no goals.
                                DatosInventario di_equipacion = new DatosInventario();
                                di_equipacion.id_equipo = cde.id_equipo;
                                di_equipacion.id_producto = cde.id_equipacion;
                                di_equipacion.tipo_producto = 2;
                                di_equipacion.cantidad_producto = 1;
                                di_equipacion.goles_marcados = 0;
                                DatosEquipacion de = df.DameDatosEquipacionPorId(cde.id_equipacion);
                                di_equipacion.fuerza = de.fuerza;
                                di_equipacion.tiempo = de.tiempo;
                                di_equipacion.punteria = de.punteria;
                                // nivel_mejora comes from the first attribute below 10, checked in
                                // the order fuerza, tiempo, punteria. Fuerza 3 gives 12. Fuerza 10
                                // with tiempo 4 gives 23. Fuerza and tiempo both 10 or more with
                                // punteria 7 gives 36. All three at 10 or more give 0. The same
                                // rule is repeated wherever this class builds a kit row.
                                if (di_equipacion.fuerza < 10) {
                                    di_equipacion.nivel_mejora = 9 + di_equipacion.fuerza;
                                } else if (di_equipacion.tiempo < 10) {
                                    di_equipacion.nivel_mejora = 19 + di_equipacion.tiempo;
                                } else if (di_equipacion.punteria < 10) {
                                    di_equipacion.nivel_mejora = 29 + di_equipacion.punteria;
                                } else {
                                    di_equipacion.nivel_mejora = 0;
                                }
                                df.AgregarDatosInventario(di_equipacion);
                                cfase = 11;
                            }
                        }
                        break;
                    case 11:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 12, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 12, 15);
                                }

                                DatosInventario di_hbombear = new DatosInventario();
                                di_hbombear.id_equipo = cde.id_equipo;
                                di_hbombear.id_producto = 1;
                                di_hbombear.tipo_producto = 6;
                                // First skill row: product 1 with the guest welcome quantity from
                                // cda.
                                di_hbombear.cantidad_producto = cda.habilidades_bombear_bienvenida_anonimo;
                                df.AgregarDatosInventario(di_hbombear);
                                cfase = 12;
                            }
                        }
                        break;
                    case 12:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 13, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 13, 15);
                                }

                                DatosInventario di_htirocurvo = new DatosInventario();
                                di_htirocurvo.id_equipo = cde.id_equipo;
                                di_htirocurvo.id_producto = 2;
                                di_htirocurvo.tipo_producto = 6;
                                // Second skill row: product 2 with its own guest welcome quantity.
                                di_htirocurvo.cantidad_producto = cda.habilidades_tiro_curvo_bienvenida_anonimo;
                                df.AgregarDatosInventario(di_htirocurvo);
                                cfase = 13;
                            }
                        }
                        break;
                    case 13:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 14, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 14, 15);
                                }

                                // Loads the current jornada, whose id the classification row in
                                // step 14 needs.
                                df.CargarJornadaActual();
                                cfase = 14;
                            }
                        }
                        break;
                    case 14:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.JORNADA_CARGADA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 15, 15);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 15, 15);
                                }

                                // Classification row for the current jornada. Points and goals
                                // start at zero, the year comes from UTC now, and name, category,
                                // level and kit are copied from the team.
                                DatosJornada djr = df.DameDatosJornada();
                                DatosEquipacion de = df.DameDatosEquipacionPorId(cde.id_equipacion);
                                DatosClasificacion dcr = new DatosClasificacion();
                                dcr.id_equipo = cde.id_equipo;
                                dcr.id_jornada = djr.id;
                                dcr.nombre_equipo = cde.nombre;
                                dcr.id_categoria = cde.id_categoria;
                                dcr.ano_jornada = DateTime.UtcNow.Year;
                                dcr.nivel_equipo = cde.nivel;
                                dcr.puntuacion = 0;
                                dcr.goles_favor = 0;
                                dcr.id_equipacion = de.id;
                                // The flag is cleared before the asynchronous write so Update
                                // stops polling while it runs. FinRegistroInvitado re-arms the
                                // flag with step 15 when the task's continuation runs.
                                crear_anonimo = false;
                                System.Threading.Tasks.Task tr = df.RegistrarClasificacionAsync(dcr);
                                tr.ContinueWith(FinRegistroInvitado);
                            }
                        }
                        break;
                    // Reached only through FinRegistroInvitado. Builds a type 1 session from the
                    // signed-in account, including its password and no token, and passes true to
                    // FinSesion.
                    case 15:
                        crear_anonimo = false;
                        csesion = new DatosSesion();
                        csesion.tipo_cuenta = 1;
                        csesion.user_id = uf.DameUserId();
                        csesion.email = uf.DameUserEmail();
                        csesion.password = uf.DameUserPassword();
                        csesion.token = null;
                        ga.FinSesion(true, csesion);
                        break;
                }
            } else if (login_registro_email_fase_1) {
                // Registration flow shared by email and Facebook sign-up. Steps 0 to 5 check that
                // the email has no team, create or verify the account and fill the kit list; the
                // flow then idles until the user names the team and resumes at 6. Steps 7 to 11,
                // 18, 19 and 20 build a new team, while steps 12, 13, 16 and 17 carry over the
                // guest inventory when importar_anonimo is set.
                switch (cfase) {
                    case 0:
                        // Waits for the login probe started by BotonRegistroFase1, or for the last
                        // UsuariosFirebase request in the Facebook case, then looks the email up
                        // among teams. Step 1 reads that login result again, so no other
                        // UsuariosFirebase call may start in between.
                        if (uf.OperacionCompleta()) {
                            df.BuscarEquipoPorEmail(email_fase_2);
                            cfase = 1;
                        }
                        break;
                    case 1:
                        if (df.OperacionCompleta()) {
                            // Any team already using the email stops the flow with a warning. A
                            // successful probe login gives the account message and a failed one
                            // the email message.
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
                                if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                    ga.DesactivarEfectoCargando();
                                    if (IdiomaActual == 1) {
                                        MostrarMensajeAvisoVentanaLoginRegistro("Cuenta ya registrada");
                                    } else {
                                        MostrarMensajeAvisoVentanaLoginRegistro("Account already registered");
                                    }

                                    login_registro_email_fase_1 = false;
                                } else {
                                    ga.DesactivarEfectoCargando();
                                    if (IdiomaActual == 1) {
                                        MostrarMensajeAvisoVentanaLoginRegistro("Email ya registrado");
                                    } else {
                                        MostrarMensajeAvisoVentanaLoginRegistro("Email already registered");
                                    }

                                    login_registro_email_fase_1 = false;
                                }
                            } else if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO) {
                                if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                    if (login_registro_email_fase_2) {
                                        ga.DesactivarEfectoCargando();
                                        if (IdiomaActual == 1) {
                                            ga.ActivarPantallaIntermedia("TE HEMOS ENVIADO UN EMAIL PARA CONFIRMAR TU REGISTRO");
                                        } else {
                                            ga.ActivarPantallaIntermedia("CHECK YOUR INBOX TO VERIFY YOUR EMAIL");
                                        }
                                        // Sends the verification email while the message screen
                                        // stays up; step 3 then starts polling with verified
                                        // logins.
                                        uf.VerificarEmail();
                                        cfase = 3;
                                    } else if (login_facebook_fase_2) {
                                        ga.ActivarEfectoCargando();
                                        ci_equipacion = 0;
                                        cfase = 5;
                                    }
                                } else {
                                    if (login_registro_email_fase_2) {
                                        // Creates the email account with the stored email and
                                        // password; step 2 waits for the result.
                                        uf.RegistrarCuentaEmail(email_fase_2, rpassword_fase_2);
                                        cfase = 2;
                                    } else if (login_facebook_fase_2) {
                                        cfase = 2;
                                    }
                                }
                            }
                        }
                        break;
                    case 2:
                        // Account created: the verification email is sent and the message screen
                        // is shown.
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                ga.DesactivarEfectoCargando();
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermedia("TE HEMOS ENVIADO UN EMAIL PARA CONFIRMAR TU REGISTRO");
                                } else {
                                    ga.ActivarPantallaIntermedia("WE HAVE SENT YOU AN ACCOUNT-CONFIRMATION EMAIL");
                                }
                                uf.VerificarEmail();
                                cfase = 3;
                            }
                        }
                        break;
                    // Starts one login that requires a verified email and moves on without
                    // waiting, so step 4 does the polling.
                    case 3:
                        uf.LoginPorEmailVerificado(email_fase_2, rpassword_fase_2);
                        cfase = 4;
                        break;
                    // Each failed attempt starts another login, so the flow stays on this step
                    // with the message screen up until a login reports CORRECTA. It then closes
                    // that screen, shows the loader and resets the kit index for step 5.
                    case 4:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                ga.DesactivarPantallaIntermedia();
                                ga.ActivarEfectoCargando();
                                ci_equipacion = 0;
                                cfase = 5;
                            } else {
                                uf.LoginPorEmailVerificado(email_fase_2, rpassword_fase_2);
                            }
                        }
                        break;
                    // Adds one kit per frame, so the list takes as many frames as there are kits.
                    // Only kits with tipo 1 get a toggle. The toggle at position 0 starts on and
                    // sets cidequipacion; if the first kit has another tipo, no toggle starts on
                    // and cidequipacion keeps its earlier value.
                    case 5:
                        if (ci_equipacion < df.DameNumElementosEquipaciones()) {
                            DatosEquipacion de = df.DameDatosEquipacionPorPosicion(ci_equipacion);
                            if (de.tipo == 1) {
                                // The prefab comes from Resources and is parented to the grid.
                                // SetParent keeps the world transform by default, so local
                                // position and scale are reset afterwards to put the item at the
                                // container origin at unit scale.
                                GameObject instancia = Instantiate(Resources.Load("Prefabs/EquipacionRegistro", typeof(GameObject))) as GameObject;
                                instancia.name = de.nombre;
                                instancia.transform.SetParent(panelSeleccion.transform);
                                instancia.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                                instancia.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                                Toggle toggle = instancia.GetComponent<Toggle>();
                                toggle.group = toggleGroup;
                                if (ci_equipacion == 0) {
                                    toggle.isOn = true;
                                    cidequipacion = de.id;
                                } else {
                                    toggle.isOn = false;
                                }
                                // The lambda captures this frame's de. That variable is a new
                                // local on every Update call, so each toggle keeps its own kit id.
                                toggle.onValueChanged.AddListener(delegate {
                                    SeleccionEquipacion(de.id);
                                });

                                Image imagen = instancia.GetComponent<Image>();
                                // The toggle's image shows the kit sprite returned by ga for
                                // nombre_sprite.
                                Sprite sprite = ga.DameSprite(de.nombre_sprite, 1);
                                imagen.overrideSprite = sprite;
                                imagen.sprite = sprite;
                            }
                            ci_equipacion++;
                        } else {
                            // List complete. The flag is cleared so Update idles while the
                            // team-name window is open, and BotonRegistroFase2 re-arms the flow at
                            // step 6.
                            ga.DesactivarEfectoCargando();
                            login_registro_email_fase_1 = false;
                            MostrarPantallaRegistroFase2();
                        }
                        break;
                    case 6:
                        // Result of the unique-name lookup started by BotonRegistroFase2. A taken
                        // name shows a warning and stops the flow.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
                                ga.DesactivarEfectoCargando();
                                if (IdiomaActual == 1) {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Ese nombre de equipo ya existe");
                                } else {
                                    MostrarMensajeAvisoVentanaLoginRegistro("That team name already exists");
                                }
                                login_registro_email_fase_1 = false;
                            } else if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO) {
                                ga.DesactivarEfectoCargando();

                                // When PlayerPrefs marks the device user as type 1, the import
                                // panel opens and the flow stops. Its Yes and No buttons resume it
                                // at step 7 with importar_anonimo set accordingly.
                                if (PlayerPrefs.GetInt("user_type") == 1) {
                                    panel_import_player.GetComponent<Animator>().SetTrigger("abrir_panel");
                                    login_registro_email_fase_1 = false;
                                } else {
                                    cfase = 7;
                                }
                            }
                        }
                        break;
                    // Builds the new team without waiting for any request. The team held in cde
                    // (set by IniciarSesion) is cloned first because cde is then replaced, and the
                    // clone supplies the guest values when importing. Account type is 3 on the
                    // Facebook path and 2 otherwise, and the team id is the account's user id.
                    case 7:

                        if (IdiomaActual == 1) {
                            ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 1, 7);
                        } else {
                            ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 1, 7);
                        }

                        DatosEquipacion der = df.DameDatosEquipacionPorId(cidequipacion);
                        DatosFormacion dfr = df.DameDatosFormacionPorId(1);
                        DatosEquipo cdep = (DatosEquipo)cde.Clone();
                        cde = new DatosEquipo();
                        cde.nombre = nombre_fase_2;
                        cde.email = email_fase_2;
                        cde.monedas = cda.monedas_bienvenida_registrado;
                        cde.billetes = cda.billetes_bienvenida_registrado;
                        cde.id_equipo = uf.DameUserId();
                        cde.nivel = 1;
                        cde.xp = 0;
                        cde.energia = 6;
                        cde.nombre_unico = ga.CalcularNombreUnicoEquipo(cde.nombre);
                        cde.id_categoria = 1;
                        cde.token_cuenta = null;
                        cde.tipo_cuenta = login_facebook_fase_2 ? 3 : 2;
                        cde.id_equipacion = der.id;
                        cde.id_formacion = dfr.id;
                        // Importing keeps the guest's level, xp, energy, category, kit and
                        // formation, and adds the registered welcome amounts to the guest's coins
                        // and notes. For example, 150 guest coins plus a welcome of 100 give 250.
                        if (importar_anonimo) {
                            cde.monedas = cdep.monedas + cda.monedas_bienvenida_registrado;
                            cde.billetes = cdep.billetes + cda.billetes_bienvenida_registrado;
                            cde.nivel = cdep.nivel;
                            cde.xp = cdep.xp;
                            cde.energia = cdep.energia;
                            cde.id_categoria = cdep.id_categoria;
                            cde.id_equipacion = cdep.id_equipacion;
                            cde.id_formacion = cdep.id_formacion;
                        }

                        EstadisticaEquipo ee = new EstadisticaEquipo();
                        ee.id_equipo = cde.id_equipo;
                        ee.nombre_equipo = cde.nombre;
                        ee.proxima_recogida_regalo_monedas = DateTime.UtcNow.Ticks;
                        ee.proxima_recogida_ver_video = DateTime.UtcNow.Ticks;
                        ee.proxima_energia_gratuita = DateTime.UtcNow.AddDays(1).Ticks;
                        // Importing also keeps the guest's reward timers, read from ga, instead of
                        // starting new ones.
                        if (importar_anonimo) {
                            EstadisticaEquipo eer = ga.DameEstadisticaEquipo();
                            ee.proxima_recogida_regalo_monedas = eer.proxima_recogida_regalo_monedas;
                            ee.proxima_recogida_ver_video = eer.proxima_recogida_ver_video;
                            ee.proxima_energia_gratuita = eer.proxima_energia_gratuita;
                        }

                        // Both paths write the statistics first. The import path continues at step
                        // 12 and the new-team path at step 8.
                        df.RegistrarEstadisticaEquipo(ee);
                        if (importar_anonimo) {
                            cfase = 12;
                        } else {
                            cfase = 8;
                        }
                        break;
                    case 8:  // Formacion 
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.ESTADISTICA_REGISTRADA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 2, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 2, 7);
                                }

                                // New-team inventory gets fixed row ids 1 to 4 across steps 8 to
                                // 11: the formation, the kit, and then the two skills with the
                                // registered welcome quantities.
                                DatosInventario di_formacion = new DatosInventario();
                                di_formacion.id = 1;
                                di_formacion.id_equipo = cde.id_equipo;
                                di_formacion.id_producto = cde.id_formacion;
                                di_formacion.tipo_producto = 1;
                                di_formacion.cantidad_producto = 1;
                                df.AgregarDatosInventario(di_formacion);
                                cfase = 9;
                            }
                        }
                        break;
                    case 9:  // Equipacion
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 3, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 3, 7);
                                }

                                // The kit row uses cde.id_equipacion, which on this path is the
                                // kit chosen in the list, and applies the same nivel_mejora rule
                                // as the guest flow.
                                DatosEquipacion de = df.DameDatosEquipacionPorId(cde.id_equipacion);
                                DatosInventario di_equipacion = new DatosInventario();
                                di_equipacion.id = 2;
                                di_equipacion.id_equipo = cde.id_equipo;
                                di_equipacion.id_producto = cde.id_equipacion;
                                di_equipacion.tipo_producto = 2;
                                di_equipacion.cantidad_producto = 1;
                                di_equipacion.goles_marcados = 0;
                                di_equipacion.fuerza = de.fuerza;
                                di_equipacion.tiempo = de.tiempo;
                                di_equipacion.punteria = de.punteria;
                                if (di_equipacion.fuerza < 10) {
                                    di_equipacion.nivel_mejora = 9 + di_equipacion.fuerza;
                                } else if (di_equipacion.tiempo < 10) {
                                    di_equipacion.nivel_mejora = 19 + di_equipacion.tiempo;
                                } else if (di_equipacion.punteria < 10) {
                                    di_equipacion.nivel_mejora = 29 + di_equipacion.punteria;
                                } else {
                                    di_equipacion.nivel_mejora = 0;
                                }
                                df.AgregarDatosInventario(di_equipacion);
                                cfase = 10;
                            }
                        }
                        break;
                    case 10: // Habilidades
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 4, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 4, 7);
                                }

                                DatosInventario di_hbombear = new DatosInventario();
                                di_hbombear.id = 3;
                                di_hbombear.id_equipo = cde.id_equipo;
                                di_hbombear.id_producto = 1;
                                di_hbombear.tipo_producto = 6;
                                // First skill row, product 1, with the registered welcome
                                // quantity.
                                di_hbombear.cantidad_producto = cda.habilidades_bombear_bienvenida_registrado;
                                df.AgregarDatosInventario(di_hbombear);
                                cfase = 11;
                            }
                        }
                        break;
                    case 11:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 5, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 5, 7);
                                }

                                DatosInventario di_htirocurvo = new DatosInventario();
                                di_htirocurvo.id = 4;
                                di_htirocurvo.id_equipo = cde.id_equipo;
                                di_htirocurvo.id_producto = 2;
                                di_htirocurvo.tipo_producto = 6;
                                // Second skill row, product 2. The next step jumps to 18 and skips
                                // the import steps.
                                di_htirocurvo.cantidad_producto = cda.habilidades_tiro_curvo_bienvenida_registrado;
                                df.AgregarDatosInventario(di_htirocurvo);
                                cfase = 18;
                            }
                        }
                        break;
                    case 12:
                        // Import path: copies the guest inventory, read from df by position, onto
                        // the new team. Each row gets the new team id and the id position plus 1.
                        // The two skill rows (type 6, products 1 and 2) get the registered welcome
                        // quantity added, so 3 of product 1 with a welcome of 5 becomes 8.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.ESTADISTICA_REGISTRADA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 2, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 2, 7);
                                }

                                // Inventario 
                                ci_inventario = 0;
                                DatosInventario di = df.DameDatosInventarioPorPos(ci_inventario);
                                di.id_equipo = cde.id_equipo;
                                di.id = ci_inventario + 1;
                                if (di.tipo_producto == 6 && di.id_producto == 1) {
                                    di.cantidad_producto = di.cantidad_producto + cda.habilidades_bombear_bienvenida_registrado;
                                }
                                if (di.tipo_producto == 6 && di.id_producto == 2) {
                                    di.cantidad_producto = di.cantidad_producto + cda.habilidades_tiro_curvo_bienvenida_registrado;
                                }
                                df.RegistrarInventario(di);
                                cfase = 13;
                            }
                        }
                        break;
                    case 13:
                        // Writes the remaining inventory one row per completed write, staying on
                        // step 13 until the position reaches DameNumElementosInventario.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 3, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 3, 7);
                                }

                                ci_inventario++;
                                if (ci_inventario < df.DameNumElementosInventario()) {
                                    DatosInventario di = df.DameDatosInventarioPorPos(ci_inventario);
                                    di.id_equipo = cde.id_equipo;
                                    di.id = ci_inventario + 1;
                                    if (di.tipo_producto == 6 && di.id_producto == 1) {
                                        di.cantidad_producto = di.cantidad_producto + cda.habilidades_bombear_bienvenida_registrado;
                                    }
                                    if (di.tipo_producto == 6 && di.id_producto == 2) {
                                        di.cantidad_producto = di.cantidad_producto + cda.habilidades_tiro_curvo_bienvenida_registrado;
                                    }
                                    df.RegistrarInventario(di);
                                    cfase = 13;
                                } else {
                                    // After the copy, the kit chosen in the list is added as a
                                    // type 2 row with the next id unless the inventory already
                                    // holds it; with four copied rows it gets id 5. In both cases
                                    // the guest's classification row, taken from ga, is deleted
                                    // before the team is written.
                                    if (df.DameDatosInventarioPorIdProducto(cidequipacion, 2) == null) {
                                        DatosEquipacion de = df.DameDatosEquipacionPorId(cde.id_equipacion);
                                        DatosInventario di_equipacion = new DatosInventario();
                                        di_equipacion.id = ci_inventario + 1;
                                        di_equipacion.id_equipo = cde.id_equipo;
                                        di_equipacion.id_producto = cidequipacion;
                                        di_equipacion.tipo_producto = 2;
                                        di_equipacion.cantidad_producto = 1;
                                        di_equipacion.goles_marcados = 0;
                                        di_equipacion.fuerza = de.fuerza;
                                        di_equipacion.tiempo = de.tiempo;
                                        di_equipacion.punteria = de.punteria;
                                        if (di_equipacion.fuerza < 10) {
                                            di_equipacion.nivel_mejora = 9 + di_equipacion.fuerza;
                                        } else if (di_equipacion.tiempo < 10) {
                                            di_equipacion.nivel_mejora = 19 + di_equipacion.tiempo;
                                        } else if (di_equipacion.punteria < 10) {
                                            di_equipacion.nivel_mejora = 29 + di_equipacion.punteria;
                                        } else {
                                            di_equipacion.nivel_mejora = 0;
                                        }
                                        df.RegistrarInventario(di_equipacion);
                                        cfase = 16;
                                    } else {
                                        // Borramos clasificacion 
                                        DatosClasificacion dcp = ga.DameClasificacionEquipo();
                                        df.EliminarClasificacion(dcp);
                                        cfase = 17;
                                    }
                                }
                            }
                        }
                        break;
                    case 16:
                        // The added kit row is written; the guest classification is deleted next.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 4, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 4, 7);
                                }

                                // Borramos clasificacion 
                                DatosClasificacion dcp = ga.DameClasificacionEquipo();
                                df.EliminarClasificacion(dcp);
                                cfase = 17;
                            }
                        }
                        break;
                    case 17:
                        // Once the old classification is gone, the saved guest email and password
                        // are removed from PlayerPrefs and saved. BotonAnonimo then no longer
                        // finds a guest login, and the team record is written.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.CLASIFICACION_ELIMINADA) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 5, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 5, 7);
                                }

                                PlayerPrefs.DeleteKey("email_invitado");
                                PlayerPrefs.DeleteKey("password_invitado");
                                PlayerPrefs.Save();
                                df.RegistrarDatosEquipo(cde);
                                cfase = 19;
                            }
                        }
                        break;
                    case 18:
                        // New-team path: the team record is written after its four inventory rows.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 6, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 6, 7);
                                }

                                df.RegistrarDatosEquipo(cde);
                                cfase = 19;
                            }
                        }
                        break;
                    case 19:
                        // Classification row for ga's current jornada, filled the same way as in
                        // the guest flow. The flag is cleared before the asynchronous write, and
                        // FinRegistroCuenta re-arms the flow at step 20.
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_REGISTRADO) {
                                if (IdiomaActual == 1) {
                                    ga.ActivarPantallaIntermediaPorcentaje("REGISTRANDO", 7, 7);
                                } else {
                                    ga.ActivarPantallaIntermediaPorcentaje("SIGNING UP", 7, 7);
                                }

                                DatosJornada djj = ga.DameDatosJornadaActual();
                                DatosClasificacion dcj = new DatosClasificacion();
                                dcj.id_equipo = cde.id_equipo;
                                dcj.id_jornada = djj.id;
                                dcj.nombre_equipo = cde.nombre;
                                dcj.id_categoria = cde.id_categoria;
                                dcj.ano_jornada = DateTime.UtcNow.Year;
                                dcj.nivel_equipo = cde.nivel;
                                dcj.puntuacion = 0;
                                dcj.goles_favor = 0;
                                dcj.id_equipacion = cde.id_equipacion;
                                login_registro_email_fase_1 = false;
                                System.Threading.Tasks.Task tr = df.RegistrarClasificacionAsync(dcj);
                                tr.ContinueWith(FinRegistroCuenta);
                            }
                        }
                        break;
                    case 20:
                        // Reached only through FinRegistroCuenta. The session's user id is the
                        // team id set in step 7. The email path stores email and password, the
                        // Facebook path stores token and Graph email, and FinSesion gets true.
                        login_registro_email_fase_1 = false;
                        csesion = new DatosSesion();
                        csesion.user_id = cde.id_equipo;
                        if (login_registro_email_fase_2) {
                            csesion.token = null;
                            csesion.tipo_cuenta = 2;
                            csesion.email = email_fase_2;
                            csesion.password = rpassword_fase_2;
                        } else if (login_facebook_fase_2) {
                            csesion.token = access_token_facebook;
                            csesion.tipo_cuenta = 3;
                            csesion.email = datos_email_facebook.email;
                            csesion.password = null;
                        }
                        ga.FinSesion(true, csesion);

                        break;
                }

            } else if (login_email_fase_1) {
                // Login with stored credentials. On success, FinSesion receives a type 1 session
                // with false. On failure, the loader is hidden and a warning is shown in the login
                // panel.
                switch (cfase) {
                    case 0:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                login_email_fase_1 = false;
                                csesion = new DatosSesion();
                                csesion.tipo_cuenta = 1;
                                csesion.user_id = uf.DameUserId();
                                csesion.email = uf.DameUserEmail();
                                csesion.password = uf.DameUserPassword();
                                csesion.token = null;
                                ga.FinSesion(false, csesion);
                            } else {
                                ga.DesactivarEfectoCargando();
                                login_email_fase_1 = false;
                                if (IdiomaActual == 1) {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error en identificación o no existe esa cuenta");
                                } else {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error in identification or that account does not exist");
                                }
                            }
                        }
                        break;
                }
            } else if (login_registro_email) {
                switch (cfase) {
                    // Email login from BotonLogin. After the account login succeeds, a team must
                    // exist for the email, and the session is then type 2 with the typed email and
                    // password. A failed login and a missing team show the same warning.
                    case 0:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                df.BuscarEquipoPorEmail(email_fase_2);
                                cfase = 1;
                            } else {
                                ga.DesactivarEfectoCargando();
                                login_registro_email = false;
                                if (IdiomaActual == 1) {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error en identificación o no existe esa cuenta");
                                } else {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error in identification or that account does not exist");
                                }
                            }
                        }
                        break;
                    case 1:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
                                login_registro_email = false;
                                csesion = new DatosSesion();
                                csesion.tipo_cuenta = 2;
                                csesion.user_id = uf.DameUserId();
                                csesion.email = email_fase_2;
                                csesion.password = rpassword_fase_2;
                                csesion.token = null;
                                ga.FinSesion(false, csesion);
                            } else if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO) {
                                ga.DesactivarEfectoCargando();
                                login_registro_email = false;
                                if (IdiomaActual == 1) {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error en identificación o no existe esa cuenta");
                                } else {
                                    MostrarMensajeAvisoVentanaLoginRegistro("Error in identification or that account does not exist");
                                }
                            }
                        }
                        break;
                }
            } else if (login_facebook) {
                switch (cfase) {
                    // Facebook login armed by FotoLoginFacebook. If the token sign-in fails, the
                    // flow hands over to the registration flow at step 0 with the Facebook
                    // sub-flag set. If it succeeds, the team is looked up by the account's user
                    // id.
                    case 0:
                        if (uf.OperacionCompleta()) {
                            if (uf.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA) {
                                df.BuscarEquipoPorId(uf.DameUserId());
                                cfase = 1;
                            } else {
                                login_facebook = false;
                                login_registro_email_fase_1 = true;
                                login_facebook_fase_2 = true;
                                cfase = 0;
                            }
                        }
                        break;
                    case 1:
                        if (df.OperacionCompleta()) {
                            if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
                                // Team found: cde becomes that team, and the value from
                                // ga.DameFotoPerfilCodificada is written for its id before the
                                // session is built.
                                cde = df.DameDatosEquipo();
                                df.RegistrarFotoFacebook(cde.id_equipo, ga.DameFotoPerfilCodificada());
                                cfase = 2;
                            } else if (df.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO) {
                                // No team for this account: the privacy panel opens, and
                                // AceptaRGPD, with the mode at 3, starts the registration flow
                                // from there.
                                login_facebook = false;
                                ga.DesactivarEfectoCargando();
                                GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD").GetComponent<Animator>().SetTrigger("abrir_panel");
                            }
                        }
                        break;
                    case 2:
                        // Once the photo write completes, a type 3 session with the token and the
                        // Graph email ends the scene with false.
                        if (df.OperacionCompleta()) {
                            login_facebook = false;
                            csesion = new DatosSesion();
                            csesion.tipo_cuenta = 3;
                            csesion.user_id = cde.id_equipo;
                            csesion.email = datos_email_facebook.email;
                            csesion.password = null;
                            csesion.token = access_token_facebook;
                            ga.FinSesion(false, csesion);
                        }
                        break;
                }

            }
        }
        #endregion

        #region METODOS DE LOGIN/REGISTRO
        /// <summary>
        /// Confirm button of the cancel-registration panel. It clears the warnings and returns to
        /// the identification screen; flags and step are not touched.
        /// </summary>
        public void BotonSiCancelarRegistro() {
            LimpiarMensajeAviso();
            MostrarPantallaIdentificacion();
        }
        // Metodo que llama al pulsar el boton volver en la ventana de login y registro email
        public void BotonVolver() {
            // Guest mode leaves at once. Email and Facebook modes first ask for confirmation
            // through the cancel panel.
            if (fase_login_registro == 1) {
                LimpiarMensajeAviso();
                MostrarPantallaIdentificacion();
            } else {
                GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelCancelarRegistro").GetComponent<Animator>().SetTrigger("abrir_panel");
            }
        }
        /// <summary>
        /// Starts email sign-up: sets mode 2, closes the login panel and opens the privacy panel.
        /// The registration window appears only when AceptaRGPD runs in this mode.
        /// </summary>
        public void RegistroDrasarel() {
            fase_login_registro = 2;
            gui.SetBool("activar_ventana_login_registro", false);
            // Politica RGPD
            GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD").GetComponent<Animator>().SetTrigger("abrir_panel");
        }
        /// <summary>
        /// Validates the form in the order email, password, matching repeat, and stops at the first
        /// error with a warning. It then stores the trimmed, lower-cased email and the trimmed
        /// password and starts a login with them. The outcome of that login tells step 1 of the
        /// registration flow whether the account already exists.
        /// </summary>
        public void BotonRegistroFase1() {
            LimpiarMensajeAviso();
            if (EmailCorrecto(email_registro.text.Trim()) == false) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error en formato email");
                } else {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error in email format");
                }
                return;
            }
            if (PasswordCorrecto(password_registro.text.Trim()) == false) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error en contraseña. Entre 6 y 25 caracteres con al menos un dígito.");
                } else {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error in password. Uses between 6 and 25 characters with at least one digit.");
                }
                return;
            }

            if (password_registro.text.Trim().Equals(cpassword_registro.text.Trim()) == false) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaLoginRegistro("Las contraseñas no coinciden");
                } else {
                    MostrarMensajeAvisoVentanaLoginRegistro("Passwords do not match");
                }
                return;
            }
            // Lower-casing here, in BotonLogin and in RecuperarPassword makes every flow send the
            // address in the same form.
            email_fase_2 = email_registro.text.Trim();
            email_fase_2 = email_fase_2.ToLower();
            rpassword_fase_2 = password_registro.text.Trim();
            ga.ActivarEfectoCargando();
            uf.LoginPorEmail(email_fase_2, rpassword_fase_2);
            login_registro_email_fase_1 = true;
            login_registro_email_fase_2 = true;
            cfase = 0;
        }
        /// <summary>
        /// Opens the panel with only the login window active and empties both fields.
        /// </summary>
        void MostrarPantallaLogin() {
            LimpiarMensajeAviso();
            gui.SetBool("activar_ventana_login_registro", true);
            ventana_login.SetActive(true);
            ventana_registro_fase_1.SetActive(false);
            ventana_registro_fase_2.SetActive(false);
            ventana_anonimo.SetActive(false);

            email_login.text = string.Empty;
            password_login.text = string.Empty;
        }
        /// <summary>
        /// Opens the panel with only the first registration window active. It empties the three
        /// fields and makes them editable again.
        /// </summary>
        void MostrarPantallaRegistroFase1() {
            LimpiarMensajeAviso();
            gui.SetBool("activar_ventana_login_registro", true);
            ventana_login.SetActive(false);
            ventana_registro_fase_1.SetActive(true);
            ventana_registro_fase_2.SetActive(false);
            ventana_anonimo.SetActive(false);

            email_registro.text = string.Empty;
            password_registro.text = string.Empty;
            cpassword_registro.text = string.Empty;
            email_registro.interactable = true;
            password_registro.interactable = true;
            cpassword_registro.interactable = true;
        }
        /// <summary>
        /// Opens the panel with only the guest warning window active. Unlike the other screens, it
        /// leaves the warning labels as they are.
        /// </summary>
        void MostrarPantallaAnonimo() {
            gui.SetBool("activar_ventana_login_registro", true);
            ventana_login.SetActive(false);
            ventana_registro_fase_1.SetActive(false);
            ventana_registro_fase_2.SetActive(false);
            ventana_anonimo.SetActive(true);
        }
        /// <summary>
        /// Closes the privacy panel and continues by mode. Facebook arms the registration flow at
        /// step 0, whose checks read the last UsuariosFirebase result. Email opens the registration
        /// form. Mode 1 only closes the panel.
        /// </summary>
        public void AceptaRGPD() {
            GameObject.Find("/Sesion/GUI/Identificacion/PanelRGPD").GetComponent<Animator>().SetTrigger("cerrar_panel");
            if (fase_login_registro == 3) {
                // Registro por facebook
                ga.ActivarEfectoCargando();
                login_registro_email_fase_1 = true;
                login_facebook_fase_2 = true;
                cfase = 0;

            } else if (fase_login_registro == 2) {
                // Registro por email
                MostrarPantallaRegistroFase1();
            }

        }
        /// <summary>
        /// Back to the identification screen: the background is shown and the login/registration
        /// panel is closed.
        /// </summary>
        void MostrarPantallaIdentificacion() {
            fondo.SetActive(true);
            gui.SetBool("activar_ventana_login_registro", false);
        }
        /// <summary>
        /// Shows sms in the panel's warning label.
        /// </summary>
        void MostrarMensajeAvisoVentanaLoginRegistro(string sms) {
            mensaje_aviso_login_registro.SetActive(true);
            mensaje_aviso_login_registro.GetComponent<Text>().text = sms;
        }

        /// <summary>
        /// Shows sms in the start window's warning label, which is found by path on each call.
        /// </summary>
        void MostrarMensajeAvisoVentanaInicio(string sms) {
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").SetActive(true);
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").GetComponent<Text>().text = sms;
        }
        /// <summary>
        /// Empties both warning labels and leaves them hidden.
        /// </summary>
        void LimpiarMensajeAviso() {
            mensaje_aviso_login_registro.SetActive(true);
            mensaje_aviso_login_registro.GetComponent<Text>().text = string.Empty;
            mensaje_aviso_login_registro.SetActive(false);
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").SetActive(true);
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").GetComponent<Text>().text = string.Empty;
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").SetActive(false);
        }
        /// <summary>
        /// Validates the login email as typed, without trimming, so surrounding spaces trigger the
        /// error. It then shows the confirmation text and asks uf to send the reset to the trimmed,
        /// lower-cased address; nothing here reads the result of that request.
        /// </summary>
        public void RecuperarPassword() {
            LimpiarMensajeAviso();
            if (EmailCorrecto(email_login.text) == false) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error en email");
                } else {
                    MostrarMensajeAvisoVentanaLoginRegistro("Email Error");
                }

                return;
            }
            if (IdiomaActual == 1) {
                MostrarMensajeAvisoVentanaLoginRegistro("Te hemos enviado un email para que restablezcas tu contraseña");
            } else {
                MostrarMensajeAvisoVentanaLoginRegistro("We have sent you an email to reset your password");
            }
            email_fase_2 = email_login.text.Trim();
            email_fase_2 = email_fase_2.ToLower();
            uf.RestrablecerPassword(email_fase_2);
        }
        bool EmailCorrecto(string s) {
            string patronEmail = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";

            if (Regex.IsMatch(s, patronEmail)) {
                if (Regex.Replace(s, patronEmail, string.Empty).Length == 0) {
                    return true;
                }

            }
            return false;

        }
        /// <summary>
        /// Requires 6 to 25 letters or digits, anchored at both ends. The two lookaheads reject
        /// strings made only of digits or only of letters, so at least one of each is needed.
        /// abc123 passes; abcdef, 123456, abc12 and abc-123 all fail.
        /// </summary>
        bool PasswordCorrecto(string s) {
            string patronPassword = @"(?!^[0-9]*$)(?!^[a-zA-Z]*$)^([a-zA-Z0-9]{6,25})$";

            if (Regex.IsMatch(s, patronPassword)) {
                string limpiado = Regex.Replace(s, patronPassword, string.Empty);
                if (limpiado.Length == 0) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Passes when the whole name is covered by matches of the pattern. The match needs at
        /// least five repetitions of a group, and each repetition holds at least one letter or
        /// digit, with dots allowed around them. ABCDE passes and ABCD fails. Any space, hyphen or
        /// accented letter survives the Replace and fails the check.
        /// </summary>
        bool NombreEquipoCorrecto(string s) {
            string patronNombreEquipo = @"(([a-zA-Z0-9]|\.)*[a-zA-Z0-9]+([a-zA-Z0-9]|\.)*){5,20}";

            if (Regex.IsMatch(s, patronNombreEquipo)) {
                string limpiado = Regex.Replace(s, patronNombreEquipo, string.Empty);
                if (limpiado.Length == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps button sound codes 0 to 3 to the four button effects of ges; any other value plays
        /// nothing.
        /// </summary>
        public void AudioFX(int caso) {
            switch (caso) {
                case 0: ges.AudioFXBotonPrincipal(); break;
                case 1: ges.AudioFXBotonSecundario(); break;
                case 2: ges.AudioFXBotonAceptar(); break;
                case 3: ges.AudioFXBotonCancelar(); break;
            }
        }
        #endregion

        #region METODO PARA INICIAR SESION
        /// <summary>
        /// Prepares the scene on entry: fresh app settings, a clone of ga's current team, the
        /// loading screen closed and the labels written in the stored language. Registration step 7
        /// clones this cde again to read the guest values.
        /// </summary>
        public void IniciarSesion() {
            cda = df.DameDatosApp();
            cde = (DatosEquipo)ga.DameDatosEquipo().Clone();
            ga.DesactivarPantallaIntermedia();
            // An idioma of 0, which is also what GetInt returns for a missing key, falls back to 2
            // and therefore English.
            if (PlayerPrefs.GetInt("idioma") != 0) {
                IdiomaActual = PlayerPrefs.GetInt("idioma");
            } else {
                IdiomaActual = 2;
            }
            Idiomatizar(IdiomaActual);
        }
        #endregion

        #region METODOS REGISTRAR
        // Registrar usuario invitado
        public void RegistrarInvitado() {
            // Reports the guest choice to the analytics manager, closes the loading screen and
            // reloads the language before arming the guest flow.
            gd.ftueLandmarkOpcion(4, "EligeOpcion", "anonimo", null, null, null);
            ga.DesactivarPantallaIntermedia();
            if (PlayerPrefs.GetInt("idioma") != 0) {
                IdiomaActual = PlayerPrefs.GetInt("idioma");
            } else {
                IdiomaActual = 2;
            }
            // Sets guest mode and hides the three email windows; CrearAnonimo then lets Update
            // take over.
            fase_login_registro = 1;
            ventana_login.SetActive(false);
            ventana_registro_fase_1.SetActive(false);
            ventana_registro_fase_2.SetActive(false);
            CrearAnonimo();
        }
        public void BotonAnonimo() {
            // Guest button. With no stored user_id, or no saved guest email, it shows the guest
            // warning window. A stored type 1 user, or a saved guest email and password, is logged
            // in directly through the stored-credential flow.
            fase_login_registro = 1;
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("user_id"))) {
                MostrarPantallaAnonimo();
            } else if (PlayerPrefs.GetInt("user_type") == 1) {
                ga.ActivarEfectoCargando();
                uf.LoginPorEmail(PlayerPrefs.GetString("user_email"), (PlayerPrefs.GetString("user_password")));
                login_email_fase_1 = true;
                cfase = 0;
            } else if (string.IsNullOrEmpty(PlayerPrefs.GetString("email_invitado")) == false) {
                ga.ActivarEfectoCargando();
                uf.LoginPorEmail(PlayerPrefs.GetString("email_invitado"), (PlayerPrefs.GetString("password_invitado")));
                login_email_fase_1 = true;
                cfase = 0;
            } else {
                MostrarPantallaAnonimo();
            }
        }
        /// <summary>
        /// Arms the guest flow; the next Update runs its step 0.
        /// </summary>
        public void CrearAnonimo() {
            crear_anonimo = true;
            cfase = 0;
        }
        // The guest account could not be made: the progress screen closes and the start window says so.
        void ErrorCrearAnonimo() {
            // Clearing the flag stops the polling. cfase keeps its value until the next
            // CrearAnonimo resets it.
            ga.DesactivarPantallaIntermedia();
            crear_anonimo = false;
            if (IdiomaActual == 1) {
                MostrarMensajeAvisoVentanaInicio("Error de conexión. Inténtalo de nuevo");
            } else {
                MostrarMensajeAvisoVentanaInicio("Connection error. Try again");
            }
        }
        // Metodo que ejecuta al pulsar el boton login de la ventana de login y registro email
        public void BotonLogin() {
            // Only the email format is checked here. The trimmed password goes straight into the
            // login, and the login-only flow then requires a team for the email.
            LimpiarMensajeAviso();
            if (EmailCorrecto(email_login.text.Trim()) == true) {
                ga.ActivarEfectoCargando();
                email_fase_2 = email_login.text.Trim().ToLower();
                rpassword_fase_2 = password_login.text.Trim();
                login_registro_email = true;
                uf.LoginPorEmail(email_fase_2, rpassword_fase_2);
                cfase = 0;
            } else {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error en formato email");
                } else {
                    MostrarMensajeAvisoVentanaLoginRegistro("Error in email format");
                }
            }
        }
        /// <summary>
        /// Email button of the start window: sets mode 2 and opens the login window.
        /// </summary>
        public void BotonIdentificar() {
            fase_login_registro = 2;
            MostrarPantallaLogin();
        }

        // Login/Registro por Facebook
        public void BotonLoginFacebook() {
            // Sets Facebook mode. With the SDK initialized, it shows the loader, logs out any
            // previous SDK session and requests public_profile, email and user_friends. Otherwise
            // only a warning is shown.
            fase_login_registro = 3;
            if (FB.IsInitialized) {
                ga.ActivarEfectoCargando();
                FB.LogOut();
                var permisos = new List<string>() { "public_profile", "email", "user_friends" };
                FB.LogInWithReadPermissions(permisos, ResultadoLoginFacebook);
            } else {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaInicio("Error de conexión con facebook. Inténtalo de nuevo");
                } else {
                    MostrarMensajeAvisoVentanaInicio("Error connecting to facebook. Try again");
                }
            }
        }
        /// <summary>
        /// First link of the SDK callback chain. An error shows a warning and hides the loader, and
        /// a result with no error but no logged-in user only hides the loader. On success the token
        /// is kept and the email of /me is requested.
        /// </summary>
        void ResultadoLoginFacebook(ILoginResult result) {
            if (!string.IsNullOrEmpty(result.Error)) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaInicio("Error de conexión con facebook");
                } else {
                    MostrarMensajeAvisoVentanaInicio("Connection error with facebook");
                }
                ga.DesactivarEfectoCargando();
            } else {
                if (FB.IsLoggedIn) {
                    access_token_facebook = AccessToken.CurrentAccessToken.TokenString;
                    Facebook.Unity.FB.API("/me?fields=email", HttpMethod.GET, EmailLoginFacebook);
                } else {
                    ga.DesactivarEfectoCargando();
                }
            }
        }
        /// <summary>
        /// Parses the raw Graph JSON with JsonUtility into DatosConsultaEmailFacebook and uses its
        /// email as the flow's address. The profile picture is requested next.
        /// </summary>
        void EmailLoginFacebook(IGraphResult result) {
            if (!string.IsNullOrEmpty(result.Error)) {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaInicio("Error de conexión con facebook");
                } else {
                    MostrarMensajeAvisoVentanaInicio("Connection error with facebook");
                }
                ga.DesactivarEfectoCargando();
            } else {
                if (FB.IsLoggedIn) {
                    var JsonObjeto = result.RawResult;
                    datos_email_facebook = JsonUtility.FromJson<DatosConsultaEmailFacebook>(JsonObjeto);
                    email_fase_2 = datos_email_facebook.email;
                    Facebook.Unity.FB.API("/me/picture?type=large", HttpMethod.GET, FotoLoginFacebook);
                } else {
                    ga.DesactivarEfectoCargando();
                }
            }
        }
        /// <summary>
        /// A failed picture request is only logged. In both cases the token sign-in with
        /// UsuariosFirebase starts and the Facebook login flow is armed at step 0, so the picture
        /// does not hold back the login.
        /// </summary>
        void FotoLoginFacebook(IGraphResult result) {
            if (!string.IsNullOrEmpty(result.Error)) {
                ga.MensajeDebug("FotoLoginFacebook ERROR");
            } else {
                ga.FotoPerfilFacebookPropia(result.Texture);
            }
            uf.LoginPorTokenFacebook(access_token_facebook);
            login_facebook = true;
            cfase = 0;
        }
        /// <summary>
        /// Checks the team name in this order: the value from ga.CalcularNombreUnicoEquipo must be
        /// non-empty, contain no blocked fragment and pass NombreEquipoCorrecto. The checks run on
        /// that derived value, while nombre_fase_2 keeps the trimmed text that becomes the team
        /// name. Warnings go to the start window's label.
        /// </summary>
        public void BotonRegistroFase2() {
            LimpiarMensajeAviso();
            nombre_fase_2 = nombre_equipo.text.Trim();
            string nombre_unico = ga.CalcularNombreUnicoEquipo(nombre_fase_2);

            if (nombre_unico.Length > 0) {
                if (PalabrasImpropias(nombre_unico)) {
                    if (IdiomaActual == 1) {
                        MostrarMensajeAvisoVentanaInicio("Nombre de equipo incorrecto. No utilices palabras malsonantes.");
                    } else {
                        MostrarMensajeAvisoVentanaInicio("Incorrect equipment name. Don't use bad words.");
                    }
                } else {
                    if (NombreEquipoCorrecto(nombre_unico) == true) {
                        // A valid name starts the lookup by unique name and re-arms the
                        // registration flow at step 6, with the sub-flag of the current mode.
                        if (fase_login_registro == 3) {
                            // Registro Facebook 
                            ga.ActivarEfectoCargando();
                            df.BuscarEquipoPorNombreUnico(nombre_unico);
                            login_registro_email_fase_1 = true;
                            login_facebook_fase_2 = true;
                            cfase = 6;
                        } else if (fase_login_registro == 2) {
                            // Registro email 
                            ga.ActivarEfectoCargando();
                            df.BuscarEquipoPorNombreUnico(nombre_unico);
                            login_registro_email_fase_1 = true;
                            login_registro_email_fase_2 = true;
                            cfase = 6;
                        }
                    } else {
                        if (IdiomaActual == 1) {
                            MostrarMensajeAvisoVentanaInicio("Nombre de equipo incorrecto. Utiliza entre 5 y 20 caracteres y dígitos.");
                        } else {
                            MostrarMensajeAvisoVentanaInicio("Incorrect equipment name. Uses between 5 and 20 characters and digits.");
                        }
                    }
                }
            } else {
                if (IdiomaActual == 1) {
                    MostrarMensajeAvisoVentanaInicio("Nombre de equipo incorrecto. Utiliza entre 5 y 20 caracteres y dígitos");
                } else {
                    MostrarMensajeAvisoVentanaInicio("Incorrect equipment name. Uses between 5 and 20 characters and digits.");
                }
            }

        }
        /// <summary>
        /// Import accepted: the registration flow is re-armed at step 7 with importar_anonimo set,
        /// so the guest inventory is copied. On the Facebook path, uf.ActualizarCuentaFacebook is
        /// also started with the flow's email.
        /// </summary>
        public void BotonSiPanelImportarAnonimo() {
            importar_anonimo = true;
            if (fase_login_registro == 3) {
                // Registro Facebook 
                ga.ActivarEfectoCargando();
                login_registro_email_fase_1 = true;
                login_facebook_fase_2 = true;
                uf.ActualizarCuentaFacebook(email_fase_2);
                cfase = 7;
            } else if (fase_login_registro == 2) {
                // Registro email 
                ga.ActivarEfectoCargando();
                login_registro_email_fase_1 = true;
                login_registro_email_fase_2 = true;
                cfase = 7;
            }
        }
        /// <summary>
        /// Import declined: the flow resumes at step 7 and builds a new team. On the Facebook path,
        /// uf.RegistrarCuentaEmail is also started with the stored email and password.
        /// </summary>
        public void BotonNoPanelImportarAnonimo() {
            importar_anonimo = false;
            if (fase_login_registro == 3) {
                // Registro Facebook 
                ga.ActivarEfectoCargando();
                login_registro_email_fase_1 = true;
                login_facebook_fase_2 = true;
                uf.RegistrarCuentaEmail(email_fase_2, rpassword_fase_2);
                cfase = 7;
            } else if (fase_login_registro == 2) {
                // Registro email 
                ga.ActivarEfectoCargando();
                login_registro_email_fase_1 = true;
                login_registro_email_fase_2 = true;
                cfase = 7;
            }
        }
        #endregion
        /// <summary>
        /// Caches every scene object and manager this class uses, by absolute path. Unity runs
        /// Awake before Start and before any button handler can be called, so the cached references
        /// are ready for them.
        /// </summary>
        void Awake() {
            panelSeleccion = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/SeleccionEquipo/Grid/Contenedor");
            // The toggle group lives on the same grid container the kit toggles are parented to.
            toggleGroup = panelSeleccion.GetComponent<ToggleGroup>();

            ventana_registro_fase_1 = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1");
            ventana_login = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin");
            ventana_anonimo = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaAnonimo");
            ventana_registro_fase_2 = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2");
            panel_import_player = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/PanelImportarAnonimo");
            mensaje_aviso_login_registro = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/MensajeAvisoError");
            fondo = GameObject.Find("/Sesion/Fondo");

            gui = GameObject.Find("/Sesion/GUI").GetComponent<Animator>();
            ga = GameObject.Find("/App").GetComponent<GestorApp>();
            df = GameObject.Find("/App/Firebase").GetComponent<DatosFirebase>();
            ges = GameObject.Find("/App/GestorAudio/EfectosSonidos").GetComponent<GestorEfectosSonidos>();

            email_registro = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/EmailRegistro").GetComponent<InputField>();
            password_registro = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/PasswordRegistro").GetComponent<InputField>();
            cpassword_registro = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase1/RepitePasswordRegistro").GetComponent<InputField>();

            email_login = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/EmailLogin").GetComponent<InputField>();
            password_login = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaLogin/PasswordLogin").GetComponent<InputField>();

            nombre_equipo = GameObject.Find("/Sesion/GUI/Identificacion/VentanaLoginRegistro/VentanaRegistroFase2/NombreEquipo").GetComponent<InputField>();
            gd = GameObject.Find("/App/DeltaDNA").GetComponent<GestorDeltaDNA>();
            uf = GameObject.Find("/App/Firebase").GetComponent<UsuariosFirebase>();

        }

        void Start() {
            // Hides the two warning labels and the background. It resets every flow flag and all
            // pending data, sets the default kit id to 1 and then tells ga the scene is loaded.
            mensaje_aviso_login_registro.SetActive(false);
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").SetActive(false);
            fondo.SetActive(false);

            // Inicializamos datos
            cde = null;
            login_registro_email_fase_1 = false;
            login_facebook_fase_2 = false;
            login_registro_email_fase_2 = false;
            login_facebook = false;
            login_registro_email = false;
            login_email_fase_1 = false;
            crear_anonimo = false;
            datos_email_facebook = null;
            access_token_facebook = null;
            cfase = 0;
            cidequipacion = 1;
            nombre_fase_2 = null;
            rpassword_fase_2 = null;
            email_fase_2 = null;
            cde = null;
            csesion = null;
            importar_anonimo = false;

            ga.SesionCargada();
        }

        /// <summary>
        /// Listener added to every kit toggle in step 5. It ignores the toggle's new state and
        /// stores the kit id it was created with.
        /// </summary>
        public void SeleccionEquipacion(int id) {
            cidequipacion = id;
        }
        /// <summary>
        /// Opens the team-name window: warnings are cleared, nombre_fase_2 is reset, and the fase 2
        /// window is the only window active.
        /// </summary>
        void MostrarPantallaRegistroFase2() {
            LimpiarMensajeAviso();
            nombre_fase_2 = null;
            mensaje_aviso_login_registro.SetActive(false);
            GameObject.Find("/Sesion/GUI/Identificacion/VentanaInicio/Contenedor/MensajeAvisoError").SetActive(false);
            ventana_registro_fase_1.SetActive(false);
            ventana_registro_fase_2.SetActive(true);
            ventana_login.SetActive(false);
            ventana_anonimo.SetActive(false);
            gui.SetBool("activar_ventana_login_registro", true);
        }
        /// <summary>
        /// Rejects a name that contains any listed uppercase fragment anywhere in it.
        /// String.Contains(string) is an ordinal, case-sensitive test, so only uppercase
        /// occurrences count. The first entry is the namespace's own name.
        /// </summary>
        bool PalabrasImpropias(string c) {
            if (c.Contains("DRASAREL")) {
                return true;
            }
            if (c.Contains("BERGA")) {
                return true;
            }
            if (c.Contains("CAPULLO")) {
                return true;
            }
            if (c.Contains("CARAJO")) {
                return true;
            }
            if (c.Contains("CARALLO")) {
                return true;
            }
            if (c.Contains("CABRON")) {
                return true;
            }
            if (c.Contains("CIPOTE")) {
                return true;
            }
            if (c.Contains("CIPOTON")) {
                return true;
            }
            if (c.Contains("COÑO")) {
                return true;
            }
            if (c.Contains("COJON")) {
                return true;
            }
            if (c.Contains("CULO")) {
                return true;
            }
            if (c.Contains("CHUMINO")) {
                return true;
            }
            if (c.Contains("CHURRA")) {
                return true;
            }
            if (c.Contains("CHOCHO")) {
                return true;
            }
            if (c.Contains("GAY")) {
                return true;
            }
            if (c.Contains("GLUTEO")) {
                return true;
            }
            if (c.Contains("FOLLA")) {
                return true;
            }
            if (c.Contains("JODER")) {
                return true;
            }
            if (c.Contains("JODA")) {
                return true;
            }
            if (c.Contains("MARICA")) {
                return true;
            }
            if (c.Contains("MARICON")) {
                return true;
            }
            if (c.Contains("MAMON")) {
                return true;
            }
            if (c.Contains("MAMAR")) {
                return true;
            }
            if (c.Contains("MIERDA")) {
                return true;
            }
            if (c.Contains("MOÑA")) {
                return true;
            }
            if (c.Contains("PAJA")) {
                return true;
            }
            if (c.Contains("PAJER")) {
                return true;
            }
            if (c.Contains("PUTA")) {
                return true;
            }
            if (c.Contains("PUTILLA")) {
                return true;
            }
            if (c.Contains("PUTITA")) {
                return true;
            }
            if (c.Contains("PUTONA")) {
                return true;
            }
            if (c.Contains("PUTO")) {
                return true;
            }
            if (c.Contains("POYA")) {
                return true;
            }
            if (c.Contains("POLLA")) {
                return true;
            }
            if (c.Contains("POLLON")) {
                return true;
            }
            if (c.Contains("PENE")) {
                return true;
            }
            if (c.Contains("PICHA")) {
                return true;
            }
            if (c.Contains("PINGA")) {
                return true;
            }
            if (c.Contains("TRAGA")) {
                return true;
            }
            if (c.Contains("TETA")) {
                return true;
            }
            if (c.Contains("TOTO")) {
                return true;
            }
            if (c.Contains("TORTILLERA")) {
                return true;
            }
            if (c.Contains("RAMERA")) {
                return true;
            }
            if (c.Contains("ZORRA")) {
                return true;
            }
            if (c.Contains("ZORRILLA")) {
                return true;
            }
            if (c.Contains("ZORRONA")) {
                return true;
            }
            if (c.Contains("ZURULLO")) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Continuation of the guest classification write. It re-arms the guest flow at step 15,
        /// which Update runs on a later frame.
        /// </summary>
        private void FinRegistroInvitado(Task ts) {
            if (ts.IsCompleted) {
                crear_anonimo = true;
                cfase = 15;
            }
        }
        /// <summary>
        /// Continuation of the registration classification write. It re-arms the registration flow
        /// at step 20 for a later Update and reads nothing from the task.
        /// </summary>
        private void FinRegistroCuenta(Task ts) {
            login_registro_email_fase_1 = true;
            cfase = 20;
        }

        /// <summary>
        /// Target of JsonUtility.FromJson for the Graph /me reply. The public fields are filled by
        /// matching their names to the JSON keys email and id.
        /// </summary>
        public class DatosConsultaEmailFacebook {
            public string email;
            public string id;
        }
    }
}
