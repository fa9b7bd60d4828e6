/*
 * Boots the app and then stays loaded across scenes as the hub that holds the shared team data and
 * serves loading screens, audio, settings, asset lookups and challenge messages. Awake caches
 * scene objects and services. Start either shows the language picker on first run or starts
 * Splash, and Splash puts the machine into INICIO once the user service is ready. From there
 * Update polls one DatosFirebase request per state, stores each result in a field and issues the
 * next request, retrying on failure, until the main menu scene loads. The session, menu and game
 * scenes report back through SesionCargada, FinSesion, MenuPrincipalCargado and JuegoCargado,
 * which set the flags or state that Update acts on next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

namespace Drasarel
{
    public class GestorApp : MonoBehaviour
    {
        /// <summary>
        /// Scene the app believes it is showing. Update uses it to decide what Escape does, and
        /// RetoRecibido accepts a challenge only while it is ESCENA_MENU_PRINCIPAL. Each value is
        /// set when the matching loading state completes, not when the scene load is requested; the
        /// exception is ESCENA_APP, which IniciandoVariables sets.
        /// </summary>
        enum Escena
        {
            ESCENA_APP,
            ESCENA_MENU_PRINCIPAL,
            ESCENA_JUEGO,
            ESCENA_SESION
        }

        /// <summary>
        /// States of the Update machine, held in bxr. Declaration order is not load order: the boot
        /// chain runs INICIO, LOGIN_PLAYER, CARGANDO_BUNDLES, CARGANDO_PAQUETES,
        /// CARGANDO_DATOS_APP, CARGANDO_DATOS_EQUIPO, both jornadas, statistics, classification,
        /// inventory, and then formations, kits, drinks, competitions, upgrades, categories,
        /// currencies, prizes, skills, offers and levels. ESPERANDO, MENU_PRINCIPAL, CARGANDO_JUEGO
        /// and JUEGO do nothing in Update; they park the machine until an outside call changes the
        /// state.
        /// </summary>
        enum Estados
        {
            CARGANDO_JORNADA_ANTERIOR = 0,
            CARGANDO_MEJORAS = 1,
            /// <summary>
            /// Each unnumbered member takes the previous value plus one, so ESPERANDO is 2, INICIO
            /// is 3 and CARGANDO_HABILIDADES is 4. The enum therefore covers 0 to 30 with no gaps
            /// and no repeated value, and the code compares states by name only.
            /// </summary>
            ESPERANDO,
            INICIO,
            CARGANDO_HABILIDADES,
            JUEGO_CARGADO = 5,
            CARGANDO_DIVISAS = 6,
            CARGANDO_PREMIOS = 7,
            CARGANDO_CATEGORIAS = 8,
            CARGANDO_COMPETICIONES = 9,
            CARGANDO_CLASIFICACION_EQUIPO = 10,
            CARGANDO_NIVELES = 11,
            CARGANDO_INVENTARIO = 12,
            CARGANDO_PAQUETES = 13,
            CARGANDO_BUNDLES = 14,
            CARGANDO_FORMACIONES = 15,
            CARGANDO_EQUIPACIONES = 16,
            CARGANDO_DATOS_APP = 17,
            CARGANDO_SESION = 18,
            SESION = 19,
            CARGANDO_DATOS_EQUIPO = 20,
            CARGANDO_ESTADISTICA_EQUIPO = 21,
            /// <summary>
            /// Implicitly 22, since it follows CARGANDO_ESTADISTICA_EQUIPO = 21, so it fits before
            /// the explicit 23.
            /// </summary>
            CARGANDO_JORNADA_ACTIVA,
            CARGANDO_MENU_PRINCIPAL = 23,
            MENU_PRINCIPAL = 24,
            CARGANDO_JUEGO = 25,
            JUEGO = 26,
            LOGIN_PLAYER = 27,
            CARGANDO_OFERTAS = 28,
            CARGANDO_BEBIDAS = 29,
            CARGAR_FOTO_FACEBOOK = 30
        }

        public const bool MODO_DEBUG = false;   //PRODUCCIÓN

        public const bool MODO_DELTA_DNA = true;

        /// <summary>
        /// Language codes stored under the PlayerPrefs key "idioma" and held in bxi. Text is chosen
        /// by comparing against SPANISH only, so any other value, ENGLISH included, gets the
        /// English strings. A missing key reads as 0, which Start replaces with SPANISH.
        /// </summary>
        public const int SPANISH = 1;
        public const int ENGLISH = 2;

        //Datos de Common en DeltaDNA
        [HideInInspector]
        public bool DeltaDNA_commonFirstSession;
        [HideInInspector]
        public bool DeltaDNA_commonJustPaid;

        [HideInInspector]
        public const string VERSION_APP = "1.5.6";
        [HideInInspector]
        public const int COMPILACION = 144;

        [HideInInspector]
        public const int TIEMPO_ESPERA_PROXIMA_RECOGIDA_REGALO_MONEDAS = 60; //en segundos
        [HideInInspector]
        public const int TIEMPO_ESPERA_PROXIMA_RECOGIDA_VER_VIDEO = 10; //en segundos
        [HideInInspector]
        public const int MAXIMA_ENERGIA = 18; //18
        [HideInInspector]
        public const int DURACION_SEGUNDOS_TURNO = 15; //15
        [HideInInspector]
        public const int INTENTOS = 3;

        [SerializeField] private AudioClip audio_clip_splash;
        [SerializeField] private AudioMixerGroup audio_mixer_group;
        /// <summary>
        /// Mixer whose exposed parameters "Musica", "Efectos" and "AmbientePartido" are set by the
        /// Volumen methods; those names must exist in the mixer asset for the calls to change
        /// anything.
        /// </summary>
        [SerializeField] private AudioMixer audio_mixer;

        /// <summary>
        /// Singleton slot. The first GestorApp to wake claims it and survives scene loads; Awake
        /// ends the application if another instance wakes.
        /// </summary>
        private static GestorApp instancia;
        /// <summary>
        /// Local team, loaded in CARGANDO_DATOS_EQUIPO and replaced by ActualizarDatosEquipo. Many
        /// later states and public methods dereference it without a null check, so they rely on the
        /// boot chain having passed that state. IniciandoVariables and EliminarDatosEquipo set it
        /// back to null.
        /// </summary>
        private DatosEquipo bub;//equipo del jugador local.
        /// <summary>
        /// Team that challenged this player, filled by BuscarDatosEquipoQueMeReta once its record
        /// loads. It is cleared when that search restarts and each time the main menu finishes
        /// loading.
        /// </summary>
        private DatosEquipo datos_equipo_retante;
        private DatosEquipo equipo_visitante;//equipo del jugador del exterior.
        
        /// <summary>
        /// Loaded in CARGANDO_ESTADISTICA_EQUIPO from the id in bub, so it must follow the team
        /// load. ActualizarEstadisticaEquipo replaces it and pushes the new value to the database.
        /// </summary>
        private EstadisticaEquipo datos_estadistica_equipo;
        
        /// <summary>
        /// Audio settings. Null until CargarAjustes runs in the INICIO branch for a saved user; the
        /// music switch and level are then applied from it.
        /// </summary>
        private OpcionesAjustes buf;
        
        private GestorMensajes gestor_mensajes;//controlador de mensajes con Player.IO
        
        private Dictionary<string, string> buh;//Para los idiomas
        
        private GameObject pantalla_intermedia;
        private GameObject efecto_cargando;
        private GameObject mascara_barra_superior;
        private GameObject panel_mensajes_debug;
        private GameObject pantalla_buscando_adversario;

        /// <summary>
        /// Cached in Awake like the other panel references, while the objects are still active.
        /// BloquearFondo and DesbloquearFondo toggle it, and the menu load turns it on.
        /// </summary>
        private GameObject fondo_bloqueo,   // fondo usado para bloquear la pantalla el 100%
            contenedor_porcentaje;  // GO con el slider y el porcentaje
        
        private ControladorJuego controlador_juego;//controlador general del juego.
        private ControladorMenuPrincipal controlador_menu_principal;
        private Text texto_pantalla_intermedia, texto_mensajes_debug;//referencias al texto de mensajes para la pantalla intermedia y el panel de mensajes de debug.
        private GestorMusica gestor_musica;
        private GestorEfectosSonidos gestor_efectos_sonidos;
        private GestorAmbientePartido gestor_ambiente_partido;
        private GestorSesion gestor_sesion;

        /// <summary>
        /// Set by GananciaMonedas and passed to IniciarMenu when the menu starts. Reset to 0 each
        /// time a match scene finishes loading.
        /// </summary>
        private int bux = 0;// 0.- No, 1.- GANAR, 2.- EMPATAR, 3.- PERDER.
        /// <summary>
        /// Passed to IniciarMenu and then incremented, so the first menu start after a reset
        /// receives 0, the next 1, and so on. RepetirFTUE and IniciandoVariables reset it.
        /// </summary>
        private int buz = 0;
        /// <summary>
        /// Match type given to CargarJuego or ModificarTipoPartido and handed to IniciarJuego.
        /// CargarJuego shows the tutorial message for 5 and skips leaving the multiplayer room for
        /// 2, the type RetoAceptado uses.
        /// </summary>
        private int bva = 0;
        private int bvb = 0;  //última competición disputada.
        /// <summary>
        /// Previous value of bvb. CargarJuego copies bvb here before storing the new competition's
        /// tipo, so after matches of tipo 1 then 4 the pair is bvc = 1, bvb = 4. Both are passed to
        /// IniciarMenu.
        /// </summary>
        private int bvc = 0;
        /// <summary>
        /// Counts calls to PartidoCompeticionJugado; FinRegistro and IniciandoVariables reset it to
        /// 0.
        /// </summary>
        private int bvd = 0;
        /// <summary>
        /// Every state change in the boot chain sets this back to 0, so the retry budget counted
        /// against INTENTOS applies to each request separately.
        /// </summary>
        private int bve; // Contador de intentos de login y descarga de paquetes datos asset bundle t_tipo = desde 0 a 2
        
        // indica si es la primera vez que se abre el panel de FTUE y aún no se han pasado los mensajes
        private bool bvf = false,
            bvg = false,  // indica si se ha establecido la conexión con firebase o no
            bvh = false,
            bvi,
            bvj,
            bvk,
            bvl=false,
            bvm, // nuevo equipo registrado
            bvn = false,
            bvo,
            bvp,  // primera vez que entra en el juego
            bvq,
            bvr,  // con sesion de invitado
            bvs,   // primera vez que se ejecuta el script gestorFirebase y existe conexión a internet
            bvt;   // true: indica que los packs se han cargado correctamente

        /// <summary>
        /// bvw and bvy are set together by RetoRecibido and read back by GetRetoIdEquipoRetador and
        /// DameNombreEquipoQueReta. bvx starts as "menu_principal" and is replaced through
        /// PantallaActualDeltaDNA.
        /// </summary>
        private string bvu, // último mensaje de debug
            bvv,  // equipo contrario con el que juega
            bvw, // id del equipo que retará
            bvx,  // pantalla actual en DetalDNA
            bvy; // nombre del equipo que retará

        /// <summary>
        /// Leaves the multiplayer room before every match type except 2, and closes its connection
        /// on quit.
        /// </summary>
        private GestorMultiplayer gestor_multiplayer; 
        /// <summary>
        /// Application data loaded in CARGANDO_DATOS_APP. Its build number gates the rest of the
        /// boot, and DameGameId and the update button read it, so they need that state to have
        /// succeeded.
        /// </summary>
        private DatosApp bwa;
        /// <summary>
        /// Loaded asset bundles, set only by AsignarBundle from a bundle's tipo: 1 to bwb, 2 to
        /// bwd, 3 to bwc, 5 to bwe, 6 to bwf, 7 to bwg, 8 to bwh, 9 to bwi and 10 to bwj. While a
        /// field is null, DameSprite and DameTextura load from Resources instead.
        /// </summary>
        private AssetBundle bwb, bwc, bwd, bwe, bwf, bwg, bwh, // bundle mejoras
            bwi, bwj;

        /// <summary>
        /// Classification of the local team for the current jornada. CARGANDO_CLASIFICACION_EQUIPO
        /// loads it, or creates it with zero points when none exists. EliminandoCuenta removes it
        /// from the database only when it is not null.
        /// </summary>
        private DatosClasificacion bwk;
        /// <summary>
        /// jornada_actual comes from CARGANDO_JORNADA_ACTIVA, and its id minus one selects the
        /// previous jornada. Both stay null from Start until those states succeed.
        /// </summary>
        private DatosJornada jornada_actual,  // jornada activa
            jornada_anterior;  // jornada anterior
        /// <summary>
        /// competicion_actual is set by CargarJuego for the match being started. competicion_reto
        /// is looked up by the name "Reto" in CARGANDO_COMPETICIONES and used by RetoAceptado.
        /// </summary>
        private DatosCompeticion competicion_actual,  // competición en juego o disputada
            competicion_reto;  // competición Reto

        private DatosPartidoEntrenamiento datos_partido_entrenamiento; // datos del partido que va a ejecutarse

        private GestorDeltaDNA gestor_delta_dna;
        
        /// <summary>
        /// Database component. A call starts each request, and its outcome is read later through
        /// OperacionCompleta and CodigoOperacion, which both the state machine and the coroutines
        /// here poll. Loaded data is read through getters right after a success code;
        /// DameDatosJornada, for example, serves both jornada loads in turn.
        /// </summary>
        private DatosFirebase bwr;
        /// <summary>
        /// Authentication component on the same object. Awake starts it, Splash waits for
        /// SiUsuariosFirebasePreparado, and LOGIN_PLAYER polls it the same way as the database.
        /// </summary>
        private UsuariosFirebase bws;
        public UsuariosFirebase usuario_firebase { get { return bws; } }

        /// <summary>
        /// Profile picture, set from the cached file by CargarFotoPerfilFacebook or from a
        /// downloaded texture by FotoPerfilFacebookPropia. For account type 3, a null value at the
        /// end of loading makes the machine fetch the stored picture before opening the menu.
        /// </summary>
        private Texture2D bwt;  // contiene la foto de perfil del usuario (propio o contrario)

        private int bwu = 0;
        private int bwv = 0;
        private int bww = 0;
        private int bwx = 0;
        private int bwy = 0;
        private int bwz = 0;
        private int bxa = 0;
        private int bxb = 0;
        private int bxc = 0;
        private int bxd = 0;
        private int bxe = 0;
        private int bxf = 0;
        private int bxg = 0;
        private int bxh;
        private int bxi;  // Idioma de la app
        private int bxj;
        private int bxk;
        private int bxl;
        private int bxm;
        /// <summary>
        /// Team experience recorded when a match scene finishes loading, read back after the match
        /// by DameXPAnterior.
        /// </summary>
        private int bxn;
        
        private byte[] bxo; // contiene la foto de perfil del Facebook del usuario en bytes (usuario local)
        
        /// <summary>
        /// Progress bar and label inside contenedor_porcentaje, both updated by
        /// ActivarPantallaIntermediaPorcentaje.
        /// </summary>
        private Slider slider_porcentaje;
        private Text texto_porcentaje;

        /// <summary>
        /// Current state of the Update machine. IniciandoVariables sets ESPERANDO and Splash sets
        /// INICIO. Scene callbacks, purchase results and the update panel also change it from
        /// outside Update.
        /// </summary>
        private Estados bxr;
        private Escena escena_actual;

        private bool mostrar_tienda_al_iniciar_menu; // el menú principal abre la tienda al iniciarse
        
        /// <summary>
        /// Null from Start until CARGANDO_JORNADA_ACTIVA succeeds.
        /// </summary>
        public DatosJornada DameDatosJornadaActual()
        {
            return jornada_actual;
        }

        public DatosJornada DameDatosJornadaAnterior()
        {
            return jornada_anterior;
        }

        /// <summary>
        /// Asks the GoogleStore component under /App for the locale and falls back to "es_ES" only
        /// when it returns null; an empty string is passed through unchanged.
        /// </summary>
        public string DameLocalizacion()
        {
            var localizacion = GameObject.Find("/App/GoogleStore").GetComponent<GoogleStore>().DameLocalizacion();
            MensajeDebug("Localización: " + localizacion);
            if (localizacion == null)
            {
                localizacion = "es_ES";
            }
            return localizacion;
        }

        /// <summary>
        /// Replaces the cached statistics at once and starts the database write without waiting for
        /// it, so the local copy changes whether or not the write completes.
        /// </summary>
        public void ActualizarEstadisticaEquipo(EstadisticaEquipo estadistica_equipo)
        {
            datos_estadistica_equipo = estadistica_equipo;
            bwr.ActualizarEstadisticaEquipoAsync(estadistica_equipo);
        }

        /// <summary>
        /// Same pattern as ActualizarEstadisticaEquipo, for the classification held in bwk.
        /// </summary>
        public void ActualizarDatosClasificacion(DatosClasificacion datos_clasificacion)
        {
            bwk = datos_clasificacion;
            bwr.ActualizarDatosClasificacionAsync(datos_clasificacion);
        }

        /// <summary>
        /// Same pattern for the local team: later reads of bub see the new data straight away,
        /// before the database write finishes.
        /// </summary>
        public void ActualizarDatosEquipo(DatosEquipo datos)
        {
            bub = datos;
            bwr.ActualizarDatosEquipoAsync(datos);
        }

        /// <summary>
        /// Reads the id from the authentication component, so it needs a completed login.
        /// </summary>
        public string UserID()
        {
            return bws.DameUserId();
        }

        public byte[] DameFotoPerfilCodificada()
        {
            return bxo;
        }

        /// <summary>
        /// Closing the panel also clears bvn, the flag that ComprobarPulsadosTresDedos clears when
        /// its gesture check fails.
        /// </summary>
        public void BotonCerrarPanelMensajesDebug()
        {
            bvn = false;
            panel_mensajes_debug.SetActive(false);
        }

        /// <summary>
        /// On first run Start shows the language panel and does not start Splash. This button and
        /// BotonIdiomaEnglish store the choice, hide the panel and start the boot instead.
        /// </summary>
        public void BotonIdiomaSpanish()
        {
            bxi = SPANISH;
            PlayerPrefs.SetInt("idioma", bxi);
            PlayerPrefs.Save();
            GameObject.Find("/App/Paneles/PanelIdioma").SetActive(false);
            StartCoroutine(Splash());
        }

        public void BotonIdiomaEnglish()
        {
            bxi = ENGLISH;
            PlayerPrefs.SetInt("idioma", bxi);
            PlayerPrefs.Save();
            GameObject.Find("/App/Paneles/PanelIdioma").SetActive(false);
            StartCoroutine(Splash());
        }

        /*************************************************************************
        *   Traduce todos los mensajes en concreto los mensajes de las ventanas
        *   avisoSinconexión y avisoNuevaVersion
        *
        **************************************************************************/
        public void Idiomatiza(int idioma)
        {
            bxi = idioma;
            
            // Each panel's active state is saved before the panels are forced on. GameObject.Find
            // does not find inactive objects, so the text paths below would return null while a
            // panel is hidden.
            bool panel_conexion_activo =
                    GameObject.Find("/App/Paneles/PanelAvisoSinConexion").activeSelf,
                panel_version_activo =
                    GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").activeSelf,
                panel_intermedio_activo = pantalla_buscando_adversario.activeSelf;
            
            GameObject.Find("/App/Paneles/PanelAvisoSinConexion").SetActive(true);
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").SetActive(true);
            pantalla_buscando_adversario.SetActive(true);
            
            // Only SPANISH gets Spanish text; every other stored value falls to the English
            // branch.
            if (bxi == SPANISH)
            {
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/Titulo")
                    .GetComponent<Text>().text = "ACTUALIZACIÓN";
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/TextoExplicativo")
                    .GetComponent<Text>().text = "NECESITAS ACTUALIZAR A LA NUEVA VERSIÓN";
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/Boton/Texto")
                    .GetComponent<Text>().text = "ACTUALIZAR";

                GameObject.Find("/App/Paneles/PanelAvisoSinConexion/Ventana/Titulo")
                    .GetComponent<Text>().text = "SIN CONEXIÓN";
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion/Ventana/TextoExplicativo")
                    .GetComponent<Text>().text = "REVISE SU CONEXIÓN A INTERNET";

                GameObject.Find("/App/PantallaBuscandoAdversario/Contenedor/Texto")
                    .GetComponent<Text>().text = "BUSCANDO...";
            }
            else
            {
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/Titulo")
                    .GetComponent<Text>().text = "UPGRADE";
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/TextoExplicativo")
                    .GetComponent<Text>().text = "YOU NEED TO UPGRADE TO THE NEW VERSION";
                GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion/Ventana/Boton/Texto")
                    .GetComponent<Text>().text = "UPDATE";

                GameObject.Find("/App/Paneles/PanelAvisoSinConexion/Ventana/Titulo")
                    .GetComponent<Text>().text = "WITHOUT CONNECTION";
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion/Ventana/TextoExplicativo")
                    .GetComponent<Text>().text = "CHECK YOUR INTERNET CONNECTION";

                GameObject.Find("/App/PantallaBuscandoAdversario/Contenedor/Texto")
                    .GetComponent<Text>().text = "SEEKING...";

            }
            
            // Puts each panel back to the active state saved above, so translating neither shows
            // nor hides anything.
            GameObject.Find("/App/Paneles/PanelAvisoSinConexion").SetActive(panel_conexion_activo);
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").SetActive(panel_version_activo);
            pantalla_buscando_adversario.SetActive(panel_intermedio_activo);

        }
        
        /*************************************************************************
        *   Crea un bot de forma asíncrona
        *
        **************************************************************************/
        IEnumerator CrearBOT(int id_formacion, int id_equipacion, int id_categoria)
        {
            // Coroutine that registers a guest-type bot team and its classification for the
            // current jornada. It then starts itself again with the next formation, kit and
            // category ids, as long as the free bot id stays below DatosFirebase.MAX_BOTS. Each
            // database step is issued and then waited for by polling OperacionCompleta, and
            // jornada_actual must already be loaded.
            DatosEquipo bot = new DatosEquipo();
            bool crear_id_bot = false;
            bwr.GenerarIDEquipoInvitado();
            while (true)
            {
                while (!bwr.OperacionCompleta())
                {
                    yield return null;
                }
                if (bwr.CodigoOperacion() == DatosFirebase.Estados.ID_GENERADO)
                {
                    // The name is "A", then the UTC date as six digits (yyMMdd), then the guest
                    // counter padded to three digits, so a counter of 7 ends in "007". The name is
                    // then searched to see whether a team already uses it.
                    bot.nombre = "A" + DateTime.UtcNow.ToString("yyMMdd") + bwr.DameContadorInvitados().ToString("000");
                    bwr.BuscarEquipoPorNombre(bot.nombre);
                }
                while (!bwr.OperacionCompleta())
                {
                    yield return null;
                }
                // A taken name asks for a new guest id. A free name asks for an available bot id,
                // which the team id below is built from.
                if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO)
                {
                    bwr.GenerarIDEquipoInvitado();
                    crear_id_bot = false;
                }
                else if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_NO_ENCONTRADO)
                {
                    crear_id_bot = true;
                    bwr.BuscarIdBotDisponible();
                }
                while (!bwr.OperacionCompleta())
                {
                    yield return null;
                }
                bot.email = string.Empty;
                bot.monedas = 0;
                bot.billetes = 0;
                // Bot ids are "B" plus the available number padded to four digits, so 12 becomes
                // "B0012".
                bot.id_equipo = "B" + bwr.DameIdBotDisponible().ToString("0000");
                DatosCategoria datos_categoria = bwr.DameDatosCategoriaPorId(id_categoria);
                // The bot starts at the lowest level of its category, with no coins, notes,
                // experience or energy.
                bot.nivel = datos_categoria.nivel_inferior;
                bot.xp = 0;
                bot.energia = 0;
                bot.nombre_unico = CalcularNombreUnicoEquipo(bot.nombre);
                bot.id_categoria = id_categoria;
                // The category, kit and formation ids are read first and then advanced, wrapping 5
                // back to 1. The values passed to the next CrearBOT therefore rotate: a bot
                // created with 5 hands 1 to the next one.
                id_categoria++;
                if(id_categoria > 5)
                {
                    id_categoria = 1;
                }

                bot.token_cuenta = null;
                bot.tipo_cuenta = 1; // Invitado
                DatosEquipacion datos_equipacion = bwr.DameDatosEquipacionPorId(id_equipacion);
                id_equipacion++;
                if(id_equipacion > 5)
                {
                    id_equipacion = 1;
                }
                bot.id_equipacion = datos_equipacion.id;
                DatosFormacion datos_formacion = bwr.DameDatosFormacionPorId(id_formacion);
                id_formacion++;
                if(id_formacion > 5)
                {
                    id_formacion = 1;
                }
                bot.id_formacion = datos_formacion.id;
                // The classification below is built only on EQUIPO_REGISTRADO, so the registration
                // must finish before it.
                bwr.RegistrarDatosEquipoBot(bot);
                while (!bwr.OperacionCompleta())
                {
                    yield return null;
                }
                
                if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_REGISTRADO)
                {
                    DatosClasificacion datos_clasificacion = new DatosClasificacion();
                    datos_clasificacion.id_equipo = bot.id_equipo;
                    datos_clasificacion.id_jornada = jornada_actual.id;
                    datos_clasificacion.nombre_equipo = bot.nombre;
                    datos_clasificacion.id_categoria = bot.id_categoria;
                    datos_clasificacion.ano_jornada = DateTime.UtcNow.Year;
                    datos_clasificacion.nivel_equipo = bot.nivel;
                    datos_clasificacion.puntuacion = 0;
                    datos_clasificacion.goles_favor = 0;
                    DatosEquipacion de = bwr.DameDatosEquipacionPorId(bot.id_equipacion);
                    datos_clasificacion.id_equipacion = de.id;

                    // The continuation is scheduled on the current synchronization context, so
                    // StartCoroutine for the next bot runs on Unity's main thread.
                    // Task.IsCompleted is also true for faulted or cancelled tasks, so whether the
                    // chain goes on depends only on the bot-id limit.
                    bwr.RegistrarClasificacionAsync(datos_clasificacion).ContinueWith(tarea =>
                    {
                        if (tarea.IsCompleted && bwr.DameIdBotDisponible() < DatosFirebase.MAX_BOTS)
                        {
                            StartCoroutine(CrearBOT(id_formacion, id_equipacion, id_categoria));
                        }
                    }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

                }

                // The loop body runs once; this break leaves it after the first pass whatever the
                // registration result was.
                break;
            }

        }

        private void GestionServiciosDebug()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
            }
        }

        // Update is called once per frame
        void Update()
        {
            GestionServiciosDebug();
            // Escape is handled before the state switch, and the method returns, so no state
            // advances in a frame where Escape was pressed. In the menu it acts only while bvq is
            // true, which ActivarEfectoCargando clears. In a match it cancels the opponent search
            // when either the cancelable mask or the search screen is showing.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (escena_actual == Escena.ESCENA_MENU_PRINCIPAL)
                {
                    if (bvq)
                    {
                        controlador_menu_principal.BotonVolverAtrasAndroid();
                    }
                }
                else if (escena_actual == Escena.ESCENA_JUEGO)
                {
                    if (mascara_barra_superior.activeSelf)
                    {
                        BotonCancelarPantallaBuscandoAdversario();
                    }
                    else if (pantalla_buscando_adversario.activeSelf)
                    {
                        BotonCancelarPantallaBuscandoAdversario();
                    }
                }
                return;
            }

            // Most loading states below follow one pattern. Each waits for OperacionCompleta. On
            // the expected code it hides the no-connection panel, shows progress step n of 21 when
            // bvs is set, stores the result, requests the next item and resets bve. On any other
            // code it re-sends the same request and counts it against INTENTOS.
            switch (bxr)
            {
                case Estados.ESPERANDO:
                    break;
                case Estados.INICIO:
                    // Without a network the machine stays in INICIO and checks again every frame.
                    // The panel is translated and opened once, and bvl then keeps later frames
                    // from repeating that.
                    if (!SiConexionInternet())
                    {
                        if (bvl) break;
                        Idiomatiza(bxi);
                        ActivarPanelSinConexion();
                    }
                    else
                    {
                        DesactivarPanelSinConexion();
                        // No saved user id means no stored credentials, so a session scene is
                        // loaded instead of logging in. NuevaSesion replaces the ESPERANDO set
                        // here with CARGANDO_SESION, and bvr makes that scene register a guest.
                        if (string.IsNullOrEmpty(PlayerPrefs.GetString("user_id")))
                        {
                            if (bvp)
                            {
                                //Pantalla inicio sesión
                                gestor_delta_dna.ftueLandmark(3, "CargaPantallaInicioSesion");
                            }
                            bvr = true;
                            bxr = Estados.ESPERANDO;
                            NuevaSesion();
                        }
                        else
                        {
                            if (bvp)
                            {
                                //Ha terminado de cargar la primera parte tutorial
                                gestor_delta_dna.ftueLandmark(5, "EmpiezaCarga_2");
                            }

                            // With a saved user, the settings are loaded and the music switch and
                            // level applied before the first login request.
                            Idiomatiza(bxi);
                            CargarAjustes();
                            ActivarMusica(buf.musica_activo);
                            VolumenMusica(buf.nivel_musica);

                            // bvs stays false for the first three seconds of Splash, so steps
                            // reached in that time show no progress screen. Step 1 of 21 shows as
                            // 4%: 1/21 is about 0.048 and the percentage is truncated.
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("NEGOCIANDO FICHAJES", 1f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("NEGOTIATING TRANSFERS", 1f, 21f);
                                }
                            }
                            // Returning users start GestorDeltaDNA here; first-run users had it
                            // started in Start.
                            GameObject.Find("/App/DeltaDNA").GetComponent<GestorDeltaDNA>().Iniciar();

                            // Account types 1 and 2 both log in with the stored email and
                            // password, and type 3 uses the stored token. For type 3 the cached
                            // profile picture is loaded first, so it is ready before the menu.
                            if (PlayerPrefs.GetInt("user_type") == 1)
                            {
                                bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                            }
                            else if (PlayerPrefs.GetInt("user_type") == 2)
                            {
                                bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                            }
                            else if (PlayerPrefs.GetInt("user_type") == 3)
                            {
                                CargarFotoPerfilFacebook(); //Primero cargar la foto de facebook del usuario y luego hacer el IniciarSesionPorTokenFacebook
                                bws.LoginPorTokenFacebook(PlayerPrefs.GetString("user_token"));
                            }

                            // The login is asynchronous; LOGIN_PLAYER polls its result on the
                            // following frames.
                            bxr = Estados.LOGIN_PLAYER;
                            bve = 0;
                        }
                    }

                    break;
                case Estados.LOGIN_PLAYER:
                    // Polls the login. Success starts loading the bundle list. A failure repeats
                    // the login for the same account type, opening the no-connection panel on
                    // every fifth consecutive failure as traced at INTENTOS.
                    if (bws.OperacionCompleta())
                    {
                        if (bws.CodigoOperacion() == UsuariosFirebase.Estados.CORRECTA)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("NEGOCIANDO FICHAJES", 2f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("NEGOTIATING TRANSFERS", 2f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            bwr.CargarBundles();
                            bxr = Estados.CARGANDO_BUNDLES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                if (PlayerPrefs.GetInt("user_type") == 1)
                                {
                                    bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                                }
                                else if (PlayerPrefs.GetInt("user_type") == 2)
                                {
                                    bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                                }
                                else if (PlayerPrefs.GetInt("user_type") == 3)
                                {
                                    bws.LoginPorTokenFacebook(PlayerPrefs.GetString("user_token"));
                                }
                                // The panel opens together with the re-sent login. The next
                                // successful state closes it through DesactivarPanelSinConexion.
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                if (PlayerPrefs.GetInt("user_type") == 1)
                                {
                                    bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                                }
                                else if (PlayerPrefs.GetInt("user_type") == 2)
                                {
                                    bws.LoginPorEmail(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"));
                                }
                                else if (PlayerPrefs.GetInt("user_type") == 3)
                                {
                                    bws.LoginPorTokenFacebook(PlayerPrefs.GetString("user_token"));
                                }
                            }
                        }
                    }

                    break;
                // Waits for the list of bundle descriptors; CARGANDO_PAQUETES then handles the
                // files themselves.
                case Estados.CARGANDO_BUNDLES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.BUNDLES_CARGADOS)
                        {
                            DesactivarPanelSinConexion();
                        
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("VENDIENDO BUFANDAS", 3f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("SELLING SCARVES", 3f, 21f);
                                }
                            }
                            bxr = Estados.CARGANDO_PAQUETES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarBundles();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarBundles();
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_PAQUETES:
                    // Runs in a single frame. For each bundle it decides whether to download or
                    // load the cached file, then moves on while downloads continue in coroutines.
                    if (bvs)
                    {
                        if (bxi == SPANISH)
                        {
                            ActivarPantallaIntermediaPorcentaje("VENDIENDO BUFANDAS", 4f, 21f);
                        }
                        else
                        {
                            ActivarPantallaIntermediaPorcentaje("SELLING SCARVES", 4f, 21f);
                        }
                    }
                    bvt = false;
                    // Unloading with true also destroys objects already loaded from bundles, so
                    // the bundles below are loaded fresh from the cache or the network.
                    AssetBundle.UnloadAllAssetBundles(true);
                    int num_bundles = bwr.DameNumBundles();
                    for (int i = 0; i < num_bundles; i++)
                    {
                        DatosBundle bundle = bwr.DameDatosBundle(i);
                        // A missing key reads as 0, so a bundle never stored locally downloads
                        // whenever its server version is above 0. With key b3 at 4 and server
                        // version 5 the bundle downloads; at 5 the cached file is used.
                        if (PlayerPrefs.GetInt("b" + bundle.tipo.ToString()) < bundle.version)
                        {
                            StartCoroutine(CargarBundle(bundle));
                        }
                        else
                        {
                            if (File.Exists(Application.persistentDataPath + "/b" + bundle.tipo.ToString()))
                            {
                                bundle.asset_bundle = AssetBundle.LoadFromFile(Application.persistentDataPath + "/b" + bundle.tipo.ToString());
                                AsignarBundle(bundle);
                                // A cached file that fails to load is deleted together with its
                                // version key, so the next pass through this state downloads it
                                // again. The null bundle still reaches AsignarBundle, which leaves
                                // that field null.
                                if (bundle.asset_bundle == null)
                                {
                                    File.Delete(Application.persistentDataPath + "/b" + bundle.tipo.ToString());
                                    PlayerPrefs.DeleteKey("b" + bundle.tipo.ToString());
                                    PlayerPrefs.Save();
                                }
                            }
                            else
                            {
                                // A version key without its file is removed and the bundle
                                // downloaded.
                                PlayerPrefs.DeleteKey("b" + bundle.tipo.ToString());
                                PlayerPrefs.Save();
                                StartCoroutine(CargarBundle(bundle));
                            }
                        }
                    }
                    bvt = true; // Siempre que se ha llegado aquí debe ser verdadero pues cada asset bundle se carga.
                    // App data is requested without waiting for the downloads. While a bundle
                    // field is still null, DameSprite and DameTextura fall back to Resources for
                    // that type.
                    bwr.CargarDatosApp();
                    bxr = Estados.CARGANDO_DATOS_APP;
                    bve = 0;
                    break;
                case Estados.CARGANDO_DATOS_APP:
                    if (bwr.OperacionCompleta())
                    {
                        // The compilation number decides whether loading continues. An invalid one
                        // opens the update panel, which sets ESPERANDO and halts the machine.
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.DATOS_APP_CARGADOS)
                        {
                            DesactivarPanelSinConexion();
                            bwa = bwr.DameDatosApp();
                            if (SiCompilacionAppValida(bwa.compilacion))
                            {
                                if (bvs)
                                {
                                    if (bxi == SPANISH)
                                    {
                                        ActivarPantallaIntermediaPorcentaje("PREPARANDO EL ESTADIO", 5f, 21f);
                                    }
                                    else
                                    {
                                        ActivarPantallaIntermediaPorcentaje("PREPARING THE STADIUM", 5f, 21f);
                                    }
                                }
                                // The team is loaded by the user id that FinSesion saved in
                                // PlayerPrefs.
                                bwr.CargarDatosEquipo(PlayerPrefs.GetString("user_id"));
                                bxr = Estados.CARGANDO_DATOS_EQUIPO;
                                bve = 0;
                            }
                            else
                            {
                                ActivarPanelActualizarVersion();
                            }

                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarDatosApp();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarDatosApp();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_DATOS_EQUIPO:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_CARGADO)
                        {
                            DesactivarPanelSinConexion();
                            
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("LIMPIANDO LOS VESTUARIOS", 6f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("CLEANING THE LOCKER ROOMS", 6f, 21f);
                                }
                            }
                            // bub is stored before the jornada request because later states read
                            // the team's id, category and name from it.
                            bub = bwr.DameDatosEquipo();
                            bwr.CargarJornadaActual();
                            bxr = Estados.CARGANDO_JORNADA_ACTIVA;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarDatosEquipo(PlayerPrefs.GetString("user_id"));
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarDatosEquipo(PlayerPrefs.GetString("user_id"));
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_JORNADA_ACTIVA:
                    if (bwr.OperacionCompleta())
                    {
                        // Success here is a status code with numeric value 0 rather than a named
                        // state; the previous-jornada state uses the same check.
                        if ((int) bwr.CodigoOperacion() == 0)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("LIMPIANDO LOS VESTUARIOS", 7f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("CLEANING THE LOCKER ROOMS", 7f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            jornada_actual = bwr.DameDatosJornada();
                            // The previous jornada is the current id minus one, so jornada 12 asks
                            // for 11. Both loads are read through DameDatosJornada, so the current
                            // one is stored before the second request.
                            bwr.CargarJornada(jornada_actual.id - 1);
                            bxr = Estados.CARGANDO_JORNADA_ANTERIOR;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarJornadaActual();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarJornadaActual();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_JORNADA_ANTERIOR:
                    if (bwr.OperacionCompleta())
                    {
                        if ((int) bwr.CodigoOperacion() == 0)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("LIMPIANDO LOS VESTUARIOS", 7f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("CLEANING THE LOCKER ROOMS", 7f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            jornada_anterior = bwr.DameDatosJornada();
                            // Team statistics are requested with the team id from bub.
                            bwr.CargarEstadisticaEquipo(bub.id_equipo);
                            bxr = Estados.CARGANDO_ESTADISTICA_EQUIPO;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarJornada(jornada_actual.id -1);
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarJornada(jornada_actual.id -1);
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_ESTADISTICA_EQUIPO:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.ESTADISTICA_CARGADA)
                        {
                            DesactivarPanelSinConexion();
                            
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARANDO LAS BOTAS", 8f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARING THE FOOTBALL BOOTS", 8f, 21f);
                                }
                            }
                            datos_estadistica_equipo = bwr.DameEstadisticaEquipo();
                            // The classification is looked up by current jornada, the team's
                            // category and the team id.
                            bwr.CargarClasificacionEquipo(jornada_actual.id, bub.id_categoria, bub.id_equipo);
                            bxr = Estados.CARGANDO_CLASIFICACION_EQUIPO;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarEstadisticaEquipo(bub.id_equipo);
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarEstadisticaEquipo(bub.id_equipo);
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_CLASIFICACION_EQUIPO:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.CLASIFICACION_CARGADA)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARANDO LAS BOTAS", 9f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARING THE FOOTBALL BOOTS", 9f, 21f);
                                }
                            }
                            
                            DesactivarPanelSinConexion();
                            bwk = bwr.DameDatosClasificacionEquipo();
                            bwr.CargarInventario(bub.id_equipo);
                            bxr = Estados.CARGANDO_INVENTARIO;
                            bve = 0;
                        }
                        else if (bwr.CodigoOperacion() == DatosFirebase.Estados.CLASIFICACION_NO_EXISTE)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARANDO LAS BOTAS", 9f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("PREPARING THE FOOTBALL BOOTS", 9f, 21f);
                                }
                            }
                            
                            // bvi records that the team had no classification for this jornada;
                            // SiNuevaJornada reports it.
                            bvi = true;
                            // ESPERANDO keeps Update from polling while the registration runs.
                            // When the task ends, RegistradaClasificacion moves the machine on to
                            // CARGANDO_INVENTARIO.
                            bxr = Estados.ESPERANDO;
                            bwk = new DatosClasificacion();
                            bwk.id_equipo = bub.id_equipo;
                            bwk.id_jornada = jornada_actual.id;
                            bwk.nombre_equipo = bub.nombre;
                            bwk.id_categoria = bub.id_categoria;
                            bwk.ano_jornada = jornada_actual.ano;
                            bwk.nivel_equipo = bub.nivel;
                            bwk.id_equipacion = bub.id_equipacion;
                            bwk.puntuacion = 0;
                            bwk.goles_favor = 0;

                            bwr.RegistrarClasificacionAsync(bwk).ContinueWith(RegistradaClasificacion);

                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarClasificacionEquipo(jornada_actual.id, bub.id_categoria, bub.id_equipo);
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarClasificacionEquipo(jornada_actual.id, bub.id_categoria, bub.id_equipo);
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_INVENTARIO:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.INVENTARIO_CARGADO)
                        {
                            DesactivarPanelSinConexion();
                            
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("REVISANDO LAS PORTERÍAS", 10f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("CHECKING THE GOALS", 10f, 21f);
                                }
                            }
                            // Makes sure an inventory entry for product 2 of type 6 exists, adding
                            // one with quantity 0 without waiting for the write. Loading continues
                            // with formations either way.
                            DatosInventario di = bwr.DameDatosInventarioPorIdProducto(2, 6);
                            if (di == null)
                            {
                                DatosInventario nuevo_inventario = new DatosInventario();
                                nuevo_inventario.id_equipo = bub.id_equipo;
                                nuevo_inventario.id_producto = 2;
                                nuevo_inventario.tipo_producto = 6;
                                nuevo_inventario.cantidad_producto = 0;
                                bwr.AgregarDatosInventarioAsync(nuevo_inventario);
                            }

                            bwr.CargarFormaciones();
                            bxr = Estados.CARGANDO_FORMACIONES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarInventario(bub.id_equipo);
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarInventario(bub.id_equipo);
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_FORMACIONES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.FORMACIONES_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("ENCENDIENDO LOS FOCOS", 11f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("LIGHTING THE SPOTLIGHTS", 11f, 21f);
                                }
                            }

                            bwr.CargarEquipaciones();
                            bxr = Estados.CARGANDO_EQUIPACIONES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarFormaciones();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarFormaciones();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_EQUIPACIONES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPACIONES_CARGADAS)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("ENCENDIENDO LOS FOCOS", 12f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("LIGHTING THE SPOTLIGHTS", 12f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            bwr.CargarBebidas();
                            bxr = Estados.CARGANDO_BEBIDAS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarEquipaciones();
                                ActivarPanelSinConexion();
                            }else
                            {
                                bve++;
                                bwr.CargarEquipaciones();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_BEBIDAS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.BEBIDAS_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("REVISANDO EL CÉSPED", 13f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("CHECKING THE LAWN", 13f, 21f);
                                }
                            }

                            bwr.CargarCompeticiones();
                            bxr = Estados.CARGANDO_COMPETICIONES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarBebidas();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarBebidas();
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_COMPETICIONES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.COMPETICIONES_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("RECOGIENDO TICKETS", 14f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("COLLECTING MATCH TICKETS", 14f, 21f);
                                }
                            }
                            // The competition named "Reto" is kept for challenge matches;
                            // RetoAceptado passes it to CargarJuego.
                            competicion_reto = bwr.DameDatosCompeticionPorNombre("Reto");
                            bwr.CargarMejoras();
                            bxr = Estados.CARGANDO_MEJORAS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarCompeticiones();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarCompeticiones();
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_MEJORAS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.MEJORAS_CARGADAS)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("RECOGIENDO TICKETS", 15f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("COLLECTING MATCH TICKETS", 15f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            bwr.CargarCategorias();
                            bxr = Estados.CARGANDO_CATEGORIAS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarMejoras();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarMejoras();
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_CATEGORIAS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.CATEGORIAS_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("REGANDO EL CÉSPED", 16f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("WATERING THE FIELD", 16f, 21f);
                                }
                            }

                            bwr.CargarDivisas();
                            bxr = Estados.CARGANDO_DIVISAS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarCategorias();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarCategorias();
                            }
                        }
                    }
                    break;
                case Estados.CARGANDO_DIVISAS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.DIVISAS_CARGADAS)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("REGANDO EL CÉSPED", 17f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("WATERING THE FIELD", 17f, 21f);
                                }
                            }
                            DesactivarPanelSinConexion();
                            bwr.CargarPremios();
                            bxr = Estados.CARGANDO_PREMIOS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarDivisas();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarDivisas();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_PREMIOS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.PREMIOS_CARGADOS)
                        {
                            DesactivarPanelSinConexion();
                            
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("ÁRBITRO PREPARADO", 18f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("REFEREE OFFICIATING", 18f, 21f);
                                }
                            }
                            
                            bwr.CargarHabilidades();
                            bxr = Estados.CARGANDO_HABILIDADES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarPremios();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarPremios();
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_HABILIDADES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.HABILIDADES_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("ÁRBITRO PREPARADO", 19f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("REFEREE OFFICIATING", 19f, 21f);
                                }
                            }
                            
                            bwr.CargarOfertas(bub.id_categoria);
                            bxr = Estados.CARGANDO_OFERTAS;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarHabilidades();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarHabilidades();
                            }

                        }
                    }

                    break;
                case Estados.CARGANDO_OFERTAS:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.OFERTAS_CARGADAS)
                        {
                            DesactivarPanelSinConexion();
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("PÚBLICO ENTRANDO", 20f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("PUBLIC ENTERING", 20f, 21f);
                                }
                            }
                            
                            bwr.CargarNiveles();
                            bxr = Estados.CARGANDO_NIVELES;
                            bve = 0;
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarOfertas(bub.id_categoria);
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarOfertas(bub.id_categoria);
                            }
                        }
                    }

                    break;
                case Estados.CARGANDO_NIVELES:
                    if (bwr.OperacionCompleta())
                    {
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.NIVELES_CARGADO)
                        {
                            if (bvs)
                            {
                                if (bxi == SPANISH)
                                {
                                    ActivarPantallaIntermediaPorcentaje("PÚBLICO ENTRANDO", 21f, 21f);
                                }
                                else
                                {
                                    ActivarPantallaIntermediaPorcentaje("PUBLIC ENTERING", 21f, 21f);
                                }
                            }

                            DesactivarPanelSinConexion();
                            // Last boot step. For account type 3 with no profile texture, the
                            // database is first asked for a stored picture. Every other case
                            // starts ads and the message channel with the team id and name, then
                            // loads the main menu.
                            if (bub.tipo_cuenta == 3)
                            {
                                if (bwt == null)
                                {
                                    bwr.CargarFotoFacebook(bub.id_equipo); // Comprobar si el usuario privado tiene la foto descargada, en caso de no tenerla descargarla y guardarla luego iniciaremos el menú principal
                                    bxr = Estados.CARGAR_FOTO_FACEBOOK;
                                }
                                else
                                {
                                    GameObject.Find("/App/UnityAds").GetComponent<GestorAds>().Iniciar();
                                    GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().Iniciar(bub.id_equipo, bub.nombre);
                                    CargarMenuPrincipal();
                                }
                            }
                            else
                            {
                                GameObject.Find("/App/UnityAds").GetComponent<GestorAds>().Iniciar();
                                GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().Iniciar(bub.id_equipo, bub.nombre);
                                CargarMenuPrincipal();
                            }
                        }
                        else
                        {
                            if (bve > INTENTOS)
                            {
                                bve = 0;
                                bwr.CargarNiveles();
                                ActivarPanelSinConexion();
                            }
                            else
                            {
                                bve++;
                                bwr.CargarNiveles();
                            }
                        }
                    }

                    break;
                case Estados.CARGAR_FOTO_FACEBOOK: // Comprobar si el usuario privado tiene la foto descargada, en caso de no tenerla descargarla y guardarla luego iniciaremos el menú principal
                    if (bwr.OperacionCompleta())
                    {
                        // With a stored picture, FotoPerfilFacebookPropia writes it to disk and
                        // CargarFotoPerfilFacebook reads it back, so bwt and bxo come from the
                        // file. Without one the menu loads anyway; this state does not retry.
                        if (bwr.CodigoOperacion() == DatosFirebase.Estados.EXISTE_FOTO)
                        {
                            GameObject.Find("/App/UnityAds").GetComponent<GestorAds>().Iniciar();
                            GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().Iniciar(bub.id_equipo, bub.nombre);
                            FotoPerfilFacebookPropia(bwr.DameFotoPerfilFacebook());
                            CargarFotoPerfilFacebook();
                            CargarMenuPrincipal();
                        }
                        else
                        {
                            GameObject.Find("/App/UnityAds").GetComponent<GestorAds>().Iniciar();
                            GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().Iniciar(bub.id_equipo, bub.nombre);
                            CargarMenuPrincipal();
                        }
                    }
                    break;
                case Estados.CARGANDO_SESION:
                    // Waits for SesionCargada from the session scene. bvr picks guest registration
                    // or normal login, and bvg is cleared so only a FinSesion call made after this
                    // point advances SESION.
                    if (bvh)
                    {
                        escena_actual = Escena.ESCENA_SESION;
                        bvh = false;
                        gestor_sesion = GameObject.Find("/Sesion").GetComponent<GestorSesion>();
                        
                        if (bvr)
                        {
                            gestor_sesion.RegistrarInvitado();
                        }
                        else
                        {
                            gestor_sesion.IniciarSesion();
                        }

                        bvg = false;
                        bxr = Estados.SESION;
                    }
                    break;
                case Estados.SESION:
                    // FinSesion saved the new credentials. IniciandoVariables clears the cached
                    // data and the state, and INICIO then runs the whole boot chain again with
                    // those credentials.
                    if (bvg)
                    {
                        IniciandoVariables();
                        if (bxi == SPANISH)
                        {
                            ActivarPantallaIntermedia("INICIANDO . . .");
                        }
                        else
                        {
                            ActivarPantallaIntermedia("STARTING . . .");
                        }

                        bvg = false;
                        bxr = Estados.INICIO;
                    }
                    break;
                case Estados.CARGANDO_MENU_PRINCIPAL:
                    // CargarMenuPrincipal clears bvf before the scene load and
                    // MenuPrincipalCargado sets it, so IniciarMenu starts only once the new menu
                    // has reported in.
                    if (bvf)
                    {
                        escena_actual = Escena.ESCENA_MENU_PRINCIPAL;
                        datos_equipo_retante = null;
                        bvf = false;
                        controlador_juego = null;
                        DesactivarPantallaIntermedia();
                        BloquearFondo();
                        StartCoroutine(controlador_menu_principal.IniciarMenu(buz, bux, bvc, bvb, bvo));
                        // Incremented after the call, so IniciarMenu sees how many menu starts
                        // came before this one since the last reset.
                        buz++;
                        bxr = Estados.MENU_PRINCIPAL;
                    }

                    break;
                case Estados.MENU_PRINCIPAL:

                    break;
                // Idle until JuegoCargado switches the state to JUEGO_CARGADO.
                case Estados.CARGANDO_JUEGO:

                    break;
                case Estados.JUEGO_CARGADO:
                    if (bvp)
                    {
                        //Ha terminado de cargar el tutorial, empieza el partido de tutorial
                        gestor_delta_dna.ftueLandmark(10, "TerminaCarga_3");
                    }

                    // Runs once per match load. Coins gained are reset, the team's experience is
                    // recorded for DameXPAnterior, and the menu controller reference is dropped
                    // because the single-mode scene load replaced the menu scene.
                    escena_actual = Escena.ESCENA_JUEGO;
                    bux = 0;
                    controlador_juego = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
                    bxn = bub.xp;
                    StartCoroutine(controlador_juego.IniciarJuego(bva, competicion_actual, bub, datos_partido_entrenamiento));
                    controlador_menu_principal = null; 
                    bxr = Estados.JUEGO;
                    break;
                case Estados.JUEGO:

                    break;
            }
        }

        /// <summary>
        /// Downloads one bundle, replaces its cached file and loads it into the matching field.
        /// Only then does it store the new version under "b" plus the tipo, so a download that
        /// never finishes leaves the old key and is tried again on the next pass through
        /// CARGANDO_PAQUETES.
        /// </summary>
        IEnumerator CargarBundle(DatosBundle bundle)
        {
            using (WWW resultado = new WWW(bundle.url))
            {
                yield return resultado;
                if (resultado == null)
                {
                    bundle.asset_bundle = null;
                    MensajeDebug("ERROR cargando Bundle: " + bundle.url);
                }
                else
                {
                    MensajeDebug("Descargado: b" + bundle.tipo.ToString());
                    // File.Delete does nothing when the file is absent, so a first download needs
                    // no existence check.
                    File.Delete(Application.persistentDataPath + "/b" + bundle.tipo.ToString());
                    GuardarArchivoDatosBundle(bundle, resultado);
                    bundle.asset_bundle = AssetBundle.LoadFromFile(Application.persistentDataPath + "/b" + bundle.tipo.ToString());
                    AsignarBundle(bundle);
                    PlayerPrefs.SetInt("b" + bundle.tipo.ToString(), bundle.version);
                    PlayerPrefs.Save();
                }
            }
        }

        // The bundle's type is the bundle_id that DameSprite and DameTextura ask for.
        void AsignarBundle(DatosBundle bundle)
        {
            // There is no case for tipo 4 or anything above 10, so such a bundle is loaded but not
            // kept. Tipo 2 goes to bwd and tipo 3 to bwc, which match the cases that DameSprite
            // and DameTextura read.
            switch (bundle.tipo)
            {
                case 1: bwb = bundle.asset_bundle; break;
                case 2: bwd = bundle.asset_bundle; break;
                case 3: bwc = bundle.asset_bundle; break;
                case 5: bwe = bundle.asset_bundle; break;
                case 6: bwf = bundle.asset_bundle; break;
                case 7: bwg = bundle.asset_bundle; break;
                case 8: bwh = bundle.asset_bundle; break;
                case 9: bwi = bundle.asset_bundle; break;
                case 10: bwj = bundle.asset_bundle; break;
            }
        }

        /// <summary>
        /// Needs the app data from CARGANDO_DATOS_APP.
        /// </summary>
        public string DameGameId()
        {
            return bwa.game_id;
        }

        /******************************************************
        *   INDICA QUE EL EQUIPO PUEDE RECIBIR RETOS. ES LLAMADA
        *   POR EL GESTORMENSAJES CUANDO SE TERMINA DE INICIAR EL CANAL
        *   DE MENSAJES
        * 
        ******************************************************/
        public void PreparadoParaRecibirRetos()
        {
            // Clears both challenge flags, so any pending sent or received challenge is forgotten,
            // and tells the message manager to listen again.
            bvk = false;
            bvj = false;
            gestor_mensajes.EsperarReto();
        }

        /********************************************************
        *   INDICA QUE EL RETO SE HA ENVIADO AL CONTRARIO (RECIBIDO POR ÉL
        *   O NO) ES LLAMADA POR EL GESTORMENSAJES CUANDO SE HA ENVIADO EL RETO
        *   
        *********************************************************/
        public void RetoEnviado()
        {
            bvk = true;
        }

        /*********************************************************
         * 
         *  RECIBE UN MENSAJE CON EL RETO. ES LLAMADA POR EL GESTORMENSAJES CUANDO
         *   RECIBE UN MENSAJE DE UN RETO.
         *   PARÁMETROS
         *      id_equipo = id del equipo que reta
         * 
         * ********************************************************/
        public void RetoRecibido(string id_equipo, string nombre_equipo)
        {
            // Challenges are taken only while the menu scene is active; anywhere else they are
            // rejected with true, the value RetoRechazado treats as busy. bvj is set before the
            // search starts, so a cancellation can clear it and stop that coroutine.
            if (escena_actual == Escena.ESCENA_MENU_PRINCIPAL)
            {
                bvw = id_equipo;
                bvy = nombre_equipo;
                bvj = true;
                // Cargamos los datos del equipo que te retan
                StartCoroutine(BuscarDatosEquipoQueMeReta());
            }
            else
            {
                gestor_mensajes.RechazarReto(true);
            }
            
        }

        /*********************************************************
         * 
         *  RETO ES RECHAZADO.
         *   PARÁMETROS
         *      ocupado = el amigo está jugando un partido
         * 
         * ********************************************************/
        public void RetoRechazado(bool ocupado)
        {
            // Acts only on a challenge this player sent (bvk); a rejection arriving after the flag
            // was cleared does nothing.
            if (bvk)
            {
                bvk = false;
                PreparadoParaRecibirRetos();
                controlador_menu_principal.CerrarPanelEsperandoAmigo();
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().SetTrigger("cerrar_panel");

                if (ocupado)
                {
                    if (bxi == SPANISH)
                    {
                        controlador_menu_principal.MensajeAviso("Tu amigo está jugando un partido");
                    }
                    else
                    {
                        controlador_menu_principal.MensajeAviso("Your friend is playing a game");
                    }
                }
                else
                {
                    if (bxi == SPANISH)
                    {
                        controlador_menu_principal.MensajeAviso("Tu amigo ha cancelado el reto");
                    }
                    else
                    {
                        controlador_menu_principal.MensajeAviso("Your friend has canceled the challenge");
                    }


                }

            }
        }

        /*********************************************************
         * 
         *  RETO ES ACEPTADO.
         * 
         * ********************************************************/
        public void RetoAceptado()
        {
            if (bvk)
            {
                // Only a sender with a pending challenge starts the match: type 2 with the "Reto"
                // competition and no training data.
                CargarJuego(2, competicion_reto, null);
            }
        }

        public string DameNombreEquipoQueReta()
        {
            return bvy;
        }

        public string GetRetoIdEquipoRetador()
        {
            return bvw;
        }

        public bool NeedShowShopView()
        {
            return mostrar_tienda_al_iniciar_menu;
        }

        public void SetNeedShowShopView(bool mostrar)
        {
            mostrar_tienda_al_iniciar_menu = mostrar;
        }

        public void ResetNeedShowShopView()
        {
            mostrar_tienda_al_iniciar_menu = false;
        }

        // El equipo empieza sin energía: el menú abre el panel sin energía.
        public bool GetNeedEnergyPackAtStart()
        {
            // Zero or negative energy counts as empty. Needs bub loaded.
            return bub.energia <= 0;
        }

        /// <summary>
        /// Loads the challenger's team by bvw and tells the menu when it arrives. Each pass checks
        /// bvj first, so RetoAnulado or RetoCanceladoPorAmigo stop the loop by clearing it. A
        /// failed load is re-sent until the failure count passes
        /// DatosGestorApp.TIEMPO_ESPERA_INTENTOS_ANULAR_RETO. With a limit of N, the first request
        /// and N + 1 retries are made before the challenge is cancelled.
        /// </summary>
        IEnumerator BuscarDatosEquipoQueMeReta()
        {
            datos_equipo_retante = null;
            int num_intentos = 0;
            
            bwr.CargarDatosEquipoContrarioPorId(bvw);
            while (true)
            {
                if (bvj)
                {
                    while (!bwr.OperacionCompleta())
                    {
                        yield return null;
                    }
                    if (bwr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_CARGADO)
                    {
                        datos_equipo_retante = bwr.DameDatosEquipo();
                        controlador_menu_principal.RetoRecibido();
                        break;
                    }
                    else
                    {
                        if (num_intentos > DatosGestorApp.TIEMPO_ESPERA_INTENTOS_ANULAR_RETO)
                        {
                            // Cancelling tells the challenger and resets listening only while
                            // still in the menu; outside it the flag is just cleared.
                            bvj = false;
                            if (escena_actual == Escena.ESCENA_MENU_PRINCIPAL)
                            {
                                gestor_mensajes.AnularReto();
                                PreparadoParaRecibirRetos();
                            }
                            break;
                        }
                        else
                        {
                            num_intentos++;
                            bwr.CargarDatosEquipoContrarioPorId(bvw);
                        }
                    }

                }
                else
                {
                    break;
                }

                // Yields one frame between attempts, so the re-sent request is polled on later
                // frames.
                yield return null;
            }

            
        }

        /// <summary>
        /// Passes false for the busy flag, unlike the automatic rejection in RetoRecibido, after
        /// restoring the menu tooltips and listening again.
        /// </summary>
        public void RechazarReto()
        {
            controlador_menu_principal.RestaurarTooltips();
            PreparadoParaRecibirRetos();
            gestor_mensajes.RechazarReto(false);
        }

        public void AceptarReto()
        {
            // Only forwards the acceptance to the message manager; no flag or state changes here.
            gestor_mensajes.AceptarReto();
        }

        /*********************************************************
         * 
         *  RETO ES ANULADO, EL QUE HA ENVIADO EL RETO HA CANCELADO
         *   
         * 
         * ********************************************************/
        public void RetoAnulado()
        {
            // Acts only while a received challenge is pending. EsperarReto is called here and
            // again inside PreparadoParaRecibirRetos.
            if (bvj)
            {
                gestor_mensajes.EsperarReto();

                bvj = false;
                PreparadoParaRecibirRetos();
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().SetTrigger("cerrar_panel");

                if (bxi == SPANISH)
                {
                    controlador_menu_principal.MensajeAviso("Tu amigo ha cancelado el reto");
                }
                else
                {
                    controlador_menu_principal.MensajeAviso("Your friend has canceled the challenge");
                }
            }
        }

        public void BotonCancelarPantallaBuscandoAdversario()
        {
            // AudioFX 6 stops the sounds, including the search roulette, and the cancel button is
            // then hidden. The connection is abandoned only when a game controller exists.
            AudioFX(6);
            DesactivarBotonCancelarPantallaBuscandoAdversario();
            if (controlador_juego != null)
            {
                controlador_juego.AbandonarConexion();
            }
        }

        public void BotonCancelarPantallaIntermedia()
        {
            // Only stops sounds; nothing else is cancelled here.
            AudioFX(6);
        }

        public void AnularRetoEnviado()
        {
            // Forgets the sent challenge and listens again for new ones.
            PreparadoParaRecibirRetos();
        }

        public void RetoCanceladoPorAmigo()
        {
            // Acts only when a challenge is pending in either direction. The message stays up for
            // DatosGestorApp.SEGUNDOS_ESPERA_RETO_CANCELADO_POR_AMIGO seconds, then the menu
            // reloads as a non-first load.
            if (bvk || bvj)
            {
                bvk = false;
                bvj = false;
                gestor_mensajes.EsperarReto();
                StartCoroutine(EsperarCargaMenuPrincipal());
            }
        }

        IEnumerator EsperarCargaMenuPrincipal()
        {
            if (bxi == SPANISH)
            {
                ActivarPantallaIntermedia(DatosDeltaDNA.MensajesEstados.RETO_CANCELADO.Val());
            }
            else
            {
                ActivarPantallaIntermedia(DatosDeltaDNA.MensajesEstados.RETO_CANCELADO_INGLES.Val());
            }

            yield return new WaitForSeconds(DatosGestorApp.SEGUNDOS_ESPERA_RETO_CANCELADO_POR_AMIGO);
            CargarMenuPrincipal(false);
        }

        public bool SiRetoEnviado()
        {
            return bvk;
        }

        public bool SiRetoRecibido()
        {
            return bvj;
        }

        void OnApplicationQuit()
        {
            // Coroutines stop first so no polling loop runs during shutdown. The multiplayer
            // connection then ends, the user logs out and the message channels close.
            StopAllCoroutines();
            gestor_multiplayer.FinConexion();
            bws.Logout();
            GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().CerrarCanales();
        }

        void ActivarBotonVolverAndroid()
        {
            // bvq gates Escape in the menu. ActivarEfectoCargando turns it off, and
            // DesactivarEfectoCargando turns it back on.
            bvq = true;
        }

        void DesactivarBotonVolverAndroid()
        {
            bvq = false;
        }

        public void PantallaActualDeltaDNA(string pantalla)
        {
            bvx = pantalla;
        }

        public string DamePantallaActualDeltaDNA()
        {
            return bvx;
        }

        public void RepetirFTUE()
        {
            // Clears the counters IniciarMenu receives: the menu start count and the last two
            // competition types.
            bvc = 0;
            bvb = 0;
            buz = 0;
        }

        public bool SiNuevaJornada()
        {
            // True only after this boot had to create the classification for the current jornada.
            return bvi;
        }

        public void ModificarTipoPartido(int tipo_partido)
        {
            bva = tipo_partido;
        }

        void DesactivarPanelSinConexion()
        {
            // bvl makes the close trigger and deactivation run once per opening;
            // ActivarPanelSinConexion uses the same flag for opening.
            if (bvl)
            {
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion").GetComponent<Animator>().SetTrigger("cerrar_panel");
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion").SetActive(false);
                bvl = false;
            }
        }

        void ActivarPanelSinConexion()
        {
            if (!bvl)
            {
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion").SetActive(true);
                GameObject.Find("/App/Paneles/PanelAvisoSinConexion").GetComponent<Animator>().SetTrigger("abrir_panel");
                bvl = true;
            }
        }

        public void BotonReintentarVentanaSinConexion()
        {
            // Only hides the panel. The retry it stands for was already sent when the panel
            // opened, and the state machine keeps polling it.
            DesactivarPanelSinConexion();
        }

        void SalirAplicacion()
        {
            Application.Quit();
        }

        public void PartidoCompeticionJugado()
        {
            bvd++;
        }

        void CargarFotoPerfilFacebook()
        {
            // Loads the cached PNG into bxo and a new texture; the 2 by 2 size is a placeholder
            // that LoadImage replaces with the image's own size. A missing file leaves bwt null
            // and bxo unchanged, and an exception leaves bwt null.
            bwt = null;
            if (File.Exists(Application.persistentDataPath + "/me_facebook.png"))
            {
                try
                {
                    bxo = File.ReadAllBytes(Application.persistentDataPath + "/me_facebook.png");
                    bwt = new Texture2D(2, 2);
                    bwt.LoadImage(bxo);
                }
                catch (Exception e)
                {
                    bwt = null;
                    MensajeDebug("ERROR en CargarFotoPerfilFacebook");
                }
            }
        }

        public void FotoPerfilFacebookPropia(Texture2D fb_texture)
        {
            // Keeps the texture and caches it as PNG bytes and as the file that
            // CargarFotoPerfilFacebook reads. EncodeToPNG needs a readable texture; if it throws,
            // bwt stays set while the file is not written.
            bwt = fb_texture;
            try
            {
                bxo = fb_texture.EncodeToPNG();
                File.WriteAllBytes(Application.persistentDataPath + "/me_facebook.png", bxo);
            }
            catch (Exception e)
            {
                MensajeDebug("ERROR en AlmacenarFotoPerfilFacebook");
            }
        }

        public Sprite DameSpriteFotoPerfilFacebook(Texture2D fb_texture)
        {
            // A null texture gives the placeholder sprite from Resources; any other texture gives
            // a sprite over the whole image with a centered pivot.
            Sprite fb_sprite = null;
            if (fb_texture == null)
            {
                fb_sprite = (Sprite) Resources.Load("SinFotoFacebook", typeof(Sprite));
            }
            else
            {
                fb_sprite = Sprite.Create(fb_texture, new Rect(0.0f, 0.0f, fb_texture.width, fb_texture.height), new Vector2(0.5f, 0.5f));
            }
            return fb_sprite;
            
        }

        public Texture2D DameTexturaFotoPerfilFacebookPropia()
        {
            return bwt;
        }

        public void JuegoCargado()
        {
            // Moves CARGANDO_JUEGO on, so Update starts the match on its next frame.
            bxr = Estados.JUEGO_CARGADO;
        }

        public void CargarJuego(int tipo_partido, DatosCompeticion cd, DatosPartidoEntrenamiento datos_partido)
        {
            // Starts a match: closes the message channels, shows the loading text, records the
            // match type and competition, and loads scene 3 with the machine parked in
            // CARGANDO_JUEGO until JuegoCargado. cd must not be null, since its tipo is read.
            if (bvp)
            {
                // Empieza el menu
                gestor_delta_dna.ftueLandmark(9, "EmpiezaCarga_3");
            }
            
            GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().CerrarCanales();
            bva = tipo_partido;
            if (bva == 5)
            {
                if (bxi == SPANISH)
                {
                    ActivarPantallaIntermedia("INICIANDO TUTORIAL");
                }
                else
                {
                    ActivarPantallaIntermedia("STARTING TUTORIAL");
                }
            }
            else
            {
                if (bxi == SPANISH)
                {
                    ActivarPantallaIntermedia("CARGANDO JUEGO");
                }
                else
                {
                    ActivarPantallaIntermedia("LOADING GAME");
                }

            }
            // Type 2, the challenge match, keeps the current room; every other type leaves it
            // first.
            if (bva != 2)
            {
                gestor_multiplayer.AbandonarRoom();
            }
            datos_partido_entrenamiento = datos_partido;
            // Shifts the last competition tipo into bvc before storing the new one.
            bvc = bvb;
            bvb = cd.tipo;
            competicion_actual = cd;
            bxr = Estados.CARGANDO_JUEGO;
            SceneManager.LoadSceneAsync(3);
        }

        public void MostrarEscudoEquipo(int id_equipacion)
        {
            // Gets the kit's sprite name and its sprite from bundle 1 (bwb or Resources
            // equipaciones/sprites). It applies the sprite to every active object tagged EE and,
            // when the menu is loaded, to the profile crest; FindGameObjectsWithTag skips inactive
            // objects.
            string nombre_sprite_equipacion = bwr.DameDatosEquipacionPorId(id_equipacion).nombre_sprite;
            GameObject[] escudos_equipo = GameObject.FindGameObjectsWithTag("EE");
			Sprite escudo_equipo = DameSprite(nombre_sprite_equipacion, 1);
            for (int i = 0; i < escudos_equipo.Length; i++)
            {
                Image im = escudos_equipo[i].GetComponent<Image>();
                im.sprite = escudo_equipo;
            }
            if (GameObject.Find("/MenuPrincipal") != null)
            {
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/ImagenEscudoEquipo")
                    .GetComponent<Image>().sprite = escudo_equipo;
            }
            
        }

        // Vuelve a mostrar el escudo y el nombre del equipo guardado tras cambiar su personalización.
        public void PersonalizarEquipo()
        {
            MostrarEscudoEquipo(bub.id_equipacion);
            MostrarNombreEquipo();
        }

        public void MostrarDatosFormacion(int id_formacion)
        {
            DatosFormacion datos_formacion = bwr.DameDatosFormacionPorId(id_formacion);
            // Spanish shows the formation's nombre; any other language shows nombre_ingles.
            controlador_menu_principal.MensajeAviso(bxi == SPANISH ? datos_formacion.nombre : datos_formacion.nombre_ingles);
        }

        public void MostrarNombreEquipo()
        {
            // Writes bub.nombre to active objects tagged NE, to the local name on the search
            // screen, and to the menu profile when the menu is present. The search screen is
            // reached through the transform, which also finds inactive children.
            GameObject[] nombre_equipo = GameObject.FindGameObjectsWithTag("NE");
            for (int i = 0; i < nombre_equipo.Length; i++)
            {
                Text nc = nombre_equipo[i].GetComponent<Text>();
                nc.text = bub.nombre;
            }
            /*** Pantalla de Buscando Adversario ***/
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorLocal/Nombre").GetComponent<Text>().text = bub.nombre;
            if (GameObject.Find("/MenuPrincipal") != null)
            {
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoNombreEquipo")
                    .GetComponent<Text>().text = bub.nombre;
            }

        }

        void GuardarArchivoDatosBundle(DatosBundle bundle, WWW resultado)
        {
            // FileMode.Create truncates an existing file, and only the bytesDownloaded bytes are
            // written.
            FileStream file = File.Open(Application.persistentDataPath + "/b" + bundle.tipo.ToString(), FileMode.Create);
            try
            {
                file.Write(resultado.bytes, 0, resultado.bytesDownloaded);
                file.Close();
            }
            catch (Exception e)
            {
                MensajeDebug("ERROR en GuardarArchivoDatosBundle: " + bundle.nombre);
            }
        }

        public void CompraFinalizadaGoogleStore(ProductoGoogleStore producto, DatosOferta oferta)
        {
            // Forwards the purchase to the menu and returns the machine to MENU_PRINCIPAL;
            // CompraFallida does only the latter.
            controlador_menu_principal.CompraFinalizadaGoogleStore(producto, oferta);
            bxr = Estados.MENU_PRINCIPAL;
        }

        public void CompraFallida()
        {
            bxr = Estados.MENU_PRINCIPAL;
        }

        public void BloquearFondo()
        {
            // Full-screen blocker. The menu load turns it on, and EliminandoCuenta toggles it
            // around account deletion.
            fondo_bloqueo.SetActive(true);
        }

        public void DesbloquearFondo()
        {
            fondo_bloqueo.SetActive(false);
        }

        void Awake()
        {
            // Order matters here. The singleton check runs first, and the references are cached
            // while the panels are still active, before IniciandoVariables in Start deactivates
            // several of them. The authentication component is started here so Splash can wait on
            // it.
            if (instancia == null)
            {
                instancia = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // A second instance ends the application instead of destroying itself.
                Application.Quit();
            }

            // A non-genuine build ends the application too.
            if (Application.genuine == false)
            {
                Application.Quit();
            }

            // On mobile the app keeps running in the background and the screen does not sleep.
            if (Application.isMobilePlatform)
            {
                Application.runInBackground = true;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }

            // Unity log messages are routed to HandleLog.
            Application.logMessageReceived += HandleLog;

            gestor_multiplayer = GameObject.Find("/App/Photon").GetComponent<GestorMultiplayer>();
            pantalla_intermedia = GameObject.Find("/App/PantallaIntermedia");
            efecto_cargando = GameObject.Find("/App/Paneles/EfectoCargando");
            panel_mensajes_debug = GameObject.Find("/App/Paneles/PanelMensajesDebug");
            texto_mensajes_debug = GameObject.Find("/App/Paneles/PanelMensajesDebug/Ventana/Panel/TextoExplicativo")
                .GetComponent<Text>();
            texto_pantalla_intermedia = pantalla_intermedia.GetComponentInChildren<Text>();
            mascara_barra_superior = GameObject.Find("/App/PantallaIntermedia/Contenedor/MascaraBarraSuperior");
            gestor_musica = GameObject.Find("/App/GestorAudio/Musica").GetComponent<GestorMusica>();
            gestor_efectos_sonidos = GameObject.Find("/App/GestorAudio/EfectosSonidos").GetComponent<GestorEfectosSonidos>();
            gestor_ambiente_partido = GameObject.Find("/App/GestorAudio/AmbientePartido").GetComponent<GestorAmbientePartido>();
            pantalla_buscando_adversario = GameObject.Find("/App/PantallaBuscandoAdversario");
            fondo_bloqueo = GameObject.Find("/App/Paneles/FondoBloqueo");
            gestor_delta_dna = GameObject.Find("/App/DeltaDNA").GetComponent<GestorDeltaDNA>();
            bwr = GameObject.Find("/App/Firebase").GetComponent<DatosFirebase>();
            bws = GameObject.Find("/App/Firebase").GetComponent<UsuariosFirebase>();
            bws.Iniciar();
            gestor_mensajes = GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>();
            contenedor_porcentaje = GameObject.Find("/App/PantallaIntermedia/Contenedor/Ticket/Porcentaje");

            slider_porcentaje = GameObject.Find("/App/PantallaIntermedia/Contenedor/Ticket/Porcentaje/Slider").GetComponent<Slider>();
            texto_porcentaje = GameObject.Find("/App/PantallaIntermedia/Contenedor/Ticket/Porcentaje/Texto").GetComponent<Text>();

        }

        // Use this for initialization
        void Start()
        {
            bvp = false;
            bvs = false;
            jornada_actual = null;
            jornada_anterior = null;

            // Scales the drag threshold with screen density, taking 160 dpi as the base, and
            // Mathf.Max means it is never lowered. A threshold of 10 at 480 dpi becomes 30. At 120
            // dpi, 7.5 truncates to 7, so the original 10 is kept.
            int pixelDragThreshold = EventSystem.current.pixelDragThreshold;
            EventSystem.current.pixelDragThreshold = Mathf.Max(pixelDragThreshold,
                (int) (pixelDragThreshold*Screen.dpi/160f));

            // Runs before the language panel is shown, because IniciandoVariables deactivates that
            // panel.
            IniciandoVariables();
            // No saved user id counts as first run. bvp enables the onboarding landmarks, and the
            // language panel is shown instead of starting Splash.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("user_id")))
            {
                //Primera vez que se abre la app
                bvp = true;
                //DeltaDNA
                GameObject.Find("/App/DeltaDNA").GetComponent<GestorDeltaDNA>().Iniciar();

                gestor_delta_dna.ftueLandmark(1, "EmpiezaCarga_1");
                GameObject.Find("/App/Paneles/PanelIdioma").SetActive(true);
                GameObject.Find("/App/Paneles/PanelIdioma").GetComponent<CanvasGroup>().alpha = 1;
                
                if (bvp)
                {
                    gestor_delta_dna.ftueLandmark(2, "TerminaCarga_1");
                }
            }
            else
            {
                // A stored language of 0 means the key is missing, so Spanish is chosen and saved.
                if (PlayerPrefs.GetInt("idioma") != 0)
                {
                    bxi = PlayerPrefs.GetInt("idioma");
                }
                else
                {
                    bxi = SPANISH;
                    PlayerPrefs.SetInt("idioma", bxi);
                    PlayerPrefs.Save();
                }
                StartCoroutine(Splash());
                // For account type 1, the current credentials are also copied to the guest keys.
                if (PlayerPrefs.GetInt("user_type") == 1)
                {
                    PlayerPrefs.SetString("email_invitado", PlayerPrefs.GetString("user_email"));
                    PlayerPrefs.SetString("password_invitado", PlayerPrefs.GetString("user_password"));
                    PlayerPrefs.Save();
                }
            }
        }

        void IniciandoVariables()
        {
            // Resets cached data, flags and counters and hides panels. Start calls it, and so does
            // the SESION state once a new session finishes, before INICIO reruns the boot. It does
            // not touch bvp, bvs, bvk or any PlayerPrefs key.
            bwb = null;
            bwc = null;
            bwd = null;
            bwe = null;
            bwf = null;
            bwg = null;
            bwh = null;
            bwi = null;
            bwj = null;
            bwt = null;
            
            bvx = "menu_principal";
            // ESPERANDO parks Update until Splash or the caller sets the next state.
            bxr = Estados.ESPERANDO;
            escena_actual = Escena.ESCENA_APP;
            bvq = true;
            DeltaDNA_commonFirstSession = false;
            DeltaDNA_commonJustPaid = false;
            bvl = false;
            bvn = false;
            bvd = 0;
            bvf = false;
            bvr = false;
            bvo = true;
            bvh = false;
            bvi = false;
            bvj = false;

            pantalla_intermedia.SetActive(false);
            efecto_cargando.SetActive(false);
            panel_mensajes_debug.SetActive(false);
            bub = null;
            datos_estadistica_equipo = null;
            controlador_menu_principal = null;
            controlador_juego = null;
            buf = null;
            gestor_sesion = null;

            datos_equipo_retante = null;
            datos_partido_entrenamiento = null;
            bwk = null;
            competicion_actual = null;

            bvu = string.Empty;
            bux = 0;
            buz = 0;
            bvc = 0;
            bvb = 0;
            bxo = null;
            bxn = 0;

            bvt = false;
            GameObject.Find("/App/Paneles/PanelAvisoSinConexion").SetActive(false);
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").SetActive(false);
            mascara_barra_superior.SetActive(false);
            pantalla_buscando_adversario.SetActive(false);
            GameObject.Find("/App/Paneles/PanelIdioma").SetActive(false);
        }

        public int DameXPAnterior()
        {
            return bxn;
        }

        IEnumerator ComprobarPulsadosTresDedos()
        {
            // After two seconds it counts touches that have not ended or been cancelled. Exactly
            // three opens the debug panel with the last debug text; any other count clears bvn.
            yield return new WaitForSeconds(2f);
            var pulsados = 0;
            var touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                var touch = touches[i];
                if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
                {
                    pulsados++;
                }
            }
            if (pulsados == 3)
            {
                ActivarPanelMensajesDebug();
            }
            else
            {
                bvn = false;
            }
        }

        public void GananciaMonedas(int cantidad_ganada)
        {
            // Stored for the next menu start, which receives it through IniciarMenu.
            bux = cantidad_ganada;
        }

        public bool SiNuevoEquipoRegistrado()
        {
            return bvm;
        }

        public void FinRegistro()
        {
            // Ends onboarding by clearing the first-run flag, the bvd counter and the new-team
            // flag.
            bvp = false;
            bvd = 0;
            bvm = false;
        }

        /*************************************************
        *   Muestra la foto de perfil de facebook del jugador actual (propio)
        *   Lo llama el ControladorMenuPrincilpal por que lo tiene 
        *   que cargar aunque no este en la pantalla buscando advsersario ya que su
        *   foto es la misma
        */
        public void MostrarFotoFacebookPropia(Sprite fbsprite)
        {
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorLocal/Contenedor/FotoPerfil")
                .GetComponent<Image>().sprite = fbsprite;
        }

        IEnumerator Splash()
        {
            // Waits for the authentication component, starts the database component and sets
            // INICIO. bvs then stays false for three seconds, so loading steps reached in that
            // time show no progress screen.
            while (!bws.SiUsuariosFirebasePreparado())
            {
                yield return null;
            }
            bwr.Iniciar();
            bvs = false;
            bxr = Estados.INICIO;
            yield return new WaitForSeconds(3f);
            bvs = true;
        }

        void HandleLog(string logString, string stackTrace, LogType type)
        {
            // Forwards each log message text to MensajeDebug; the stack trace and the log type are
            // not used.
            MensajeDebug(logString);
        }

        public DatosClasificacion DameClasificacionEquipo()
        {
            return bwk;
        }

        IEnumerator ComprobarPulsadosDosDedos()
        {
            yield return new WaitForSeconds(2f);
            var pulsados = 0;
            var touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                var touch = touches[i];
                if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
                {
                    pulsados++;
                }
            }
        }

        
        public Sprite DameSprite(string nombre_sprite, int bundle_id)
        {
            // Picks a bundle field by bundle_id: 8 bwh, 6 bwf, 5 bwe, 2 bwd, 1 bwb, 9 bwi, 10 bwj.
            // With no bundle it loads from the matching Resources folder. A bundle that lacks the
            // name returns null without trying Resources, and any other id also returns null.
            // DameSprite("x", 1) with bwb null loads equipaciones/sprites/x.
            Sprite sprite = null;
            
            switch (bundle_id)
            {
                case 8:
                    if (bwh == null)
                    {
                        sprite = Resources.Load<Sprite>("trofeos/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwh.Contains(nombre_sprite))
                        {
                            sprite = bwh.LoadAsset<Sprite>(nombre_sprite);
                        }
                    }
                    break;
                case 6:
                    if (bwf == null)
                    {
                        sprite = Resources.Load<Sprite>("competiciones/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwf.Contains(nombre_sprite))
                        {
                            sprite = bwf.LoadAsset<Sprite>(nombre_sprite);
                        }
                    }
                    break;
                case 5:
                    if (bwe == null)
                    {
						sprite = Resources.Load<Sprite>("bebidas/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwe.Contains(nombre_sprite))
                        {
                            sprite = bwe.LoadAsset<Sprite>(nombre_sprite);
                        }
                    }
                    break;
                case 2:
                    if (bwd == null)
                    {
                        sprite = Resources.Load<Sprite>("formaciones/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwd.Contains(nombre_sprite))
                        {
                            sprite = bwd.LoadAsset<Sprite>(nombre_sprite);
                        }
                    }
                    break;
                case 1:
                    if (bwb == null)
                    {
                        sprite = Resources.Load<Sprite>("equipaciones/sprites/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwb.Contains(nombre_sprite))
                        {
                            sprite = bwb.LoadAsset<Sprite>(nombre_sprite);
                        }
                    }
                    break;
                case 9:
                    if (bwi == null)
                    {
                        sprite = Resources.Load<Sprite>("divisas/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwi.Contains(nombre_sprite))
                        {
                            sprite = bwi.LoadAsset<Sprite>(nombre_sprite);
                        }

                    }
                    break;
                case 10:
                    if (bwj == null)
                    {
                        
						sprite = Resources.Load<Sprite>("habilidades/" + nombre_sprite);
                    }
                    else
                    {
                        if(bwj.Contains(nombre_sprite))
                        {
                            sprite = bwj.LoadAsset<Sprite>(nombre_sprite);
                        }

                    }
                    break;
            }
            return sprite;
        }

        public Texture DameTextura(string nombre_textura, int bundle_id)
        {
            // Same lookup as DameSprite, for textures. Id 3 uses bwc or Resources
            // equipaciones/texturas, and id 7 uses bwg or Resources campos. A bundle without the
            // name, or any other id, gives null.
            Texture textura = null;

            switch (bundle_id)
            {
                case 3:
                    if (bwc == null)
                    {
                        textura = Resources.Load<Texture>("equipaciones/texturas/" + nombre_textura);
                    }
                    else
                    {
                        if(bwc.Contains(nombre_textura))
                        {
                            textura = bwc.LoadAsset<Texture>(nombre_textura);
                        }

                    }
                    break;
                case 7:
                    if (bwg == null)
                    {
                        textura = Resources.Load<Texture>("campos/" + nombre_textura);
                    }
                    else
                    {
                        if(bwg.Contains(nombre_textura))
                        {
                            textura = bwg.LoadAsset<Texture>(nombre_textura);
                        }

                    }
                    break;
            }
            return textura;

        }

        public void MensajeDebug(string mensaje)
        {
        }

        public DatosEquipo DameDatosEquipoRetante()
        {
            return datos_equipo_retante;
        }

        public DatosCompeticion DameDatosCompeticion()
        {
            return competicion_actual;
        }

        public string CalcularNombreUnicoEquipo(string nombre)
        {
            // Uppercases and removes spaces only: "Los Tigres" becomes "LOSTIGRES", and other
            // whitespace stays.
            return nombre.ToUpper().Replace(" ", string.Empty);
        }

        public bool SiConexionInternet()
        {
            // Only tells whether the device has a network route, not whether the servers answer;
            // the boot states' retries handle failures after that.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        // Con conexión, el aviso sin conexión se cierra y sus botones vuelven al estado inicial.
        public IEnumerator RestablecerBotonesPantallaOffline()
        {
            // Waits one frame before closing the panel.
            yield return null;
            DesactivarPanelSinConexion();
        }

        public void PlayFTUE()
        {
            // Only records the match screen name through PantallaActualDeltaDNA.
            PantallaActualDeltaDNA(TipoPantallaDeltaDNA.PANTALLA_PARTIDO);
        }

        // -1 sin bono, 1 bono de fin de semana (sábado), 2 bono domingo.
        public int SolicitarBonoFinSemana()
        {
            // Uses the UTC day, so near midnight it can differ from the player's local day.
            switch (DateTime.UtcNow.DayOfWeek)
            {
                case DayOfWeek.Saturday:
                    return 1;
                case DayOfWeek.Sunday:
                    return 2;
                default:
                    return -1;
            }
        }

        // La base de datos no guarda bonos de instancia: el del partido queda inactivo.
        public IEnumerator SolicitarDatosBonoInstancia()
        {
            yield break;
        }

        public void DameHistorialVisitante(DatosEquipo datos_equipo_visitante)
        {
            equipo_visitante = datos_equipo_visitante;
        }

        public bool existeEnPlayerPrefs(string clave)
        {
            return PlayerPrefs.HasKey(clave);
        }

        public void eliminarEnPlayerPrefs(string clave)
        {
            // Saves right after deleting, so the removal is written at once.
            PlayerPrefs.DeleteKey(clave);
            PlayerPrefs.Save();
        }

        public void NuevaSesion()
        {
            // Loads scene 1 for login or registration. The channels are closed and bvh cleared
            // first, so only SesionCargada from the new scene moves CARGANDO_SESION on.
            if (bxi == SPANISH)
            {
                ActivarPantallaIntermedia("CARGANDO SESIÓN");
            }
            else
            {
                ActivarPantallaIntermedia("LOADING SESSION");
            }
            
            GameObject.Find("/App/PlayerIO").GetComponent<GestorMensajes>().CerrarCanales();
            DeltaDNA_commonFirstSession = true;
            bvh = false;
            bxr = Estados.CARGANDO_SESION;
            SceneManager.LoadSceneAsync(1);
        }

        public void Registro()
        {
            NuevaSesion();
        }

        public void ActualizarAjustes(OpcionesAjustes datos_ajustes)
        {
            // Replaces the settings and writes them to both PlayerPrefs and the settings file.
            buf = datos_ajustes;
            GuardarAjustes();
        }

        public void ComenzarPanelFTUE()
        {
            // Starts the tutorial: the competition named FTUE with match type 5, which CargarJuego
            // shows as the tutorial loading message.
            DatosCompeticion cd = bwr.DameDatosCompeticionPorNombre("FTUE");
            CargarJuego(5, cd, null);
        }

        public EstadisticaEquipo DameEstadisticaEquipo()
        {
            return datos_estadistica_equipo;
        }

        public DatosEquipo DameDatosEquipo()
        {
            return bub;
        }

        public OpcionesAjustes DameAjustes()
        {
            return buf;
        }

        public bool SiDisponeMonedasSuficientes(int monedas)
        {
            // Inclusive, so a team with 100 coins can afford a cost of 100.
            return bub.monedas >= monedas;
        }

        public void ActivarPanelMensajesDebug()
        {
            // Shows bvu, the last debug text, in the debug panel.
            texto_mensajes_debug.text = bvu;
            panel_mensajes_debug.SetActive(true);
        }

        bool SiVersionAppActualizada(string version)
        {
            return version.Equals(VERSION_APP);
        }

        bool SiCompilacionAppValida(int compilacion)
        {
            // Accepts builds up to and including COMPILACION.
            return compilacion <= COMPILACION;
        }

        public void SesionCargada()
        {
            // Lets CARGANDO_SESION proceed on the next Update.
            bvh = true;
        }

        public void FinSesion(bool nuevo_equipo_registrado, DatosSesion sesion)
        {
            // Stores the session's credentials for later boots and resets the new-message and
            // new-product counters. Account type 1 also fills the guest keys.
            PlayerPrefs.SetString("user_email", sesion.email);
            PlayerPrefs.SetString("user_password", sesion.password);
            PlayerPrefs.SetString("user_id", sesion.user_id);
            PlayerPrefs.SetString("user_token", sesion.token);
            PlayerPrefs.SetInt("user_type", sesion.tipo_cuenta);
            PlayerPrefs.SetInt("mensajes_nuevos", 0);
            PlayerPrefs.SetInt("productos_nuevos", 0);

            if (sesion.tipo_cuenta == 1)
            {
                PlayerPrefs.SetString("email_invitado", sesion.email);
                PlayerPrefs.SetString("password_invitado", sesion.password);
            }
            PlayerPrefs.Save();
            // Re-reads the language from PlayerPrefs, loads the cached picture for type 3, and
            // sets bvg so the SESION state restarts the boot.
            bxi = PlayerPrefs.GetInt("idioma");
            if (PlayerPrefs.GetInt("user_type") == 3)
            {
                CargarFotoPerfilFacebook();
            }
            bvm = nuevo_equipo_registrado;
            bvr = false;
            bvg = true;
        }

        public bool SiBundlesCargados()
        {
            return bvt;
        }

        public void CargarMenuPrincipal()
        {
            // Default overload, which loads the menu as a first load.
            CargarMenuPrincipal(true);
        }

        public void CargarMenuPrincipal(bool primera_carga)
        {
            if (bvp)
            {
                //Terminó la carga del menú principal
                gestor_delta_dna.ftueLandmark(6, "TerminaCarga_2");
            }
            
            // primera_carga reaches IniciarMenu through bvo. Both challenge flags are cleared, so
            // the menu starts with no pending challenge.
            bvo = primera_carga;
            bvk = false;
            bvj = false;
            // CargarJuego closed the PlayerIO channels: back from a match, the team signs in again for the menu's channels.
            if (escena_actual == Escena.ESCENA_JUEGO) gestor_mensajes.Iniciar(bub.id_equipo, bub.nombre);
            DesactivarPantallaBuscandoAdversario();
            if (bxi == SPANISH)
            {
                ActivarPantallaIntermedia("CARGANDO MENÚ");
            }
            else
            {
                ActivarPantallaIntermedia("LOADING MENU");
            }
            // bvf is cleared before the load, so only MenuPrincipalCargado from the new scene
            // advances CARGANDO_MENU_PRINCIPAL.
            bvf = false;
            bxr = Estados.CARGANDO_MENU_PRINCIPAL;
            SceneManager.LoadSceneAsync(2);
        }

        public void MenuPrincipalCargado()
        {
            // Sets bvf and stores the menu controller, so the next Update starts IniciarMenu on
            // it.
            bvf = true;
            controlador_menu_principal = GameObject.Find("/MenuPrincipal").GetComponent<ControladorMenuPrincipal>();
            DesactivarPantallaIntermedia();
        }

        public void ActivarPanelActualizarVersion()
        {
            // Parks the machine in ESPERANDO so loading stops. The continue button then opens the
            // store link from the app data and quits.
            bxr = Estados.ESPERANDO;
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").SetActive(true);
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").GetComponent<Animator>()
                .SetTrigger("abrir_panel");
        }

        public void BotonContinuarVentanaActualizarVersion()
        {
            Application.OpenURL(bwa.link_app_google_play);
            Application.Quit();
        }

        public void DesactivarPanelActualizarVersion()
        {
            GameObject.Find("/App/Paneles/PanelAvisoActualizarVersion").SetActive(false);
        }

        public void ActivarPantallaIntermedia(string mensaje)
        {
            // Plain message without progress; it also hides the cancel mask and the percentage
            // container.
            pantalla_intermedia.SetActive(true);
            texto_pantalla_intermedia.text = mensaje;
            /*** Desactiva la mascara de la barra superior ***/
            mascara_barra_superior.SetActive(false);
            /*** Se asegura que el mensaje porcentaje queda desactivado ***/
            GameObject.Find("/App/PantallaIntermedia/Contenedor/Ticket/Porcentaje").SetActive(false);
        }


        // ACTIVA LA VENTANA DE CARGA Y ESPERA CON EL MENSAJE ASOCIADO INDICANDO EL PORCENTAJE DE CARGA E INDICANDO
        // TAMBIÉN DICHO PORCENTAJE EN EL TEXTO DE UN MENSAJE Y EN EL SLIDER
        public void ActivarPantallaIntermediaPorcentaje(string mensaje, float paso, float pasos)
        {
            
            pantalla_intermedia.SetActive(true);
            texto_pantalla_intermedia.text = mensaje;
            /*** Desactiva la mascara de la barra superior ***/
            mascara_barra_superior.SetActive(false);
            // Activa el mensaje de porcentaje y modificar el slider y el texto del mensaje
            contenedor_porcentaje.SetActive(true);
            // The slider gets the fraction and the label its truncated percentage. Step 7 of 21
            // gives 0.333 and "33%", and step 21 gives 1 and "100%".
            var p = paso/pasos;
            slider_porcentaje.value = p;
            texto_porcentaje.text = ((int)(p*100)).ToString() + "%";
        }

        public void ActivarPantallaIntermediaCancelable(string mensaje)
        {
            // Shows the top bar mask, whose active state makes Escape in a match cancel the
            // opponent search.
            pantalla_intermedia.SetActive(true);
            texto_pantalla_intermedia.text = mensaje;
            /*** Activa la mascara de la barra superior ***/
            mascara_barra_superior.SetActive(true);
        }

        public void DesactivarPantallaIntermedia()
        {
            pantalla_intermedia.SetActive(false);
            mascara_barra_superior.SetActive(false);
        }

        public void ActivarPantallaBuscandoAdversario()
        {
            // Resets the visitor side to the spinning grid with a generic name, then starts its
            // animation and the roulette sound. MostrarFotoFacebookContrario later swaps the grid
            // for the opponent's photo.
            pantalla_buscando_adversario.SetActive(true);
            GameObject.Find("/App/PantallaBuscandoAdversario/Contenedor/MascaraBarraSuperior/BotonCancelar")
                .SetActive(true);
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Grid").gameObject
                .SetActive(true);
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Contenedor").gameObject
                .SetActive(false);
            if (bxi == SPANISH)
            {
                gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Nombre")
                    .GetComponent<Text>().text = "Oponente";
            }
            else
            {
                gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Nombre")
                    .GetComponent<Text>().text = "Opponent";
            }
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Grid")
                .GetComponent<Animator>().SetTrigger("iniciar");

            AudioFX(5);
        }

        public void MostrarFotoFacebookContrario(Sprite fbsprite, string nombre)
        {
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Grid").gameObject.SetActive(false);
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Contenedor")
                .gameObject.SetActive(true);
            // Sets overrideSprite, so the image's own sprite stays underneath.
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Contenedor/FotoPerfil")
                .GetComponent<Image>()
                .overrideSprite = fbsprite;
            gameObject.transform.Find("PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Nombre")
                .GetComponent<Text>().text = nombre;
        }

        public void CarruselParadoPantallaBuscandoAdversario()
        {
            // Acts only in the JUEGO state: it stops sounds, plays the roulette end sound and
            // starts the versus effect.
            if (bxr == Estados.JUEGO)
            {
                AudioFX(6);
                AudioFX(7);
                StartCoroutine(controlador_juego.ActivarEfectoVersus());
            }
        }

        public void DesactivarBotonCancelarPantallaBuscandoAdversario()
        {
            GameObject go = GameObject.Find("/App/PantallaBuscandoAdversario/Contenedor/MascaraBarraSuperior/BotonCancelar");
            // GameObject.Find returns null when the button or a parent is inactive, so this check
            // covers a hidden search screen.
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        public void DesactivarPantallaBuscandoAdversario()
        {
            pantalla_buscando_adversario.SetActive(false);
            mascara_barra_superior.SetActive(false);
        }

        public void ActivarEfectoCargando()
        {
            // The loading effect also blocks Escape in the menu until DesactivarEfectoCargando
            // runs.
            DesactivarBotonVolverAndroid();
            efecto_cargando.SetActive(true);
        }

        public void DesactivarEfectoCargando()
        {
            ActivarBotonVolverAndroid();
            efecto_cargando.SetActive(false);
        }

        public void EliminarCuenta()
        {
            StartCoroutine(EliminandoCuenta());
        }

        /*************************************************************************
        *   Borra los datos del equipo en la base de datos (clasificación de la jornada,
        *   equipo, estadísticas, inventario, logros, amigos y foto), la cuenta de acceso
        *   y los datos del dispositivo; después se crea un equipo invitado como en la
        *   primera ejecución.
        **************************************************************************/
        IEnumerator EliminandoCuenta()
        {
            // Input is blocked first, and the team id is copied before any data is cleared.
            BloquearFondo();
            ActivarEfectoCargando();
            string id_equipo = bub.id_equipo;
            // The classification is removed only if one was loaded, and each database step is
            // waited for before the next one starts.
            if (bwk != null)
            {
                bwr.EliminarClasificacion(bwk);
                while (!bwr.OperacionCompleta())
                {
                    yield return null;
                }
            }
            bwr.EliminarDatosCuenta(id_equipo);
            while (!bwr.OperacionCompleta())
            {
                yield return null;
            }
            // The team data removal is not waited for; the account removal is, through the
            // authentication component.
            bwr.EliminarDatosEquipo(id_equipo);
            bws.EliminarCuenta();
            while (!bws.OperacionCompleta())
            {
                yield return null;
            }

            PlayerPrefs.DeleteKey("user_id");
            PlayerPrefs.DeleteKey("user_email");
            PlayerPrefs.DeleteKey("user_password");
            PlayerPrefs.DeleteKey("user_token");
            PlayerPrefs.DeleteKey("user_type");
            PlayerPrefs.DeleteKey("email_invitado");
            PlayerPrefs.DeleteKey("password_invitado");
            PlayerPrefs.Save();
            if (File.Exists(Application.persistentDataPath + "/me_facebook.png"))
            {
                File.Delete(Application.persistentDataPath + "/me_facebook.png");
            }
            EliminarArchivoAjustes();
            EliminarDatosEquipo();
            bwt = null;
            bxo = null;
            DesactivarEfectoCargando();
            DesbloquearFondo();
            // bvr makes the new session scene register a guest team, as on first run.
            bvr = true;
            NuevaSesion();
        }

        public void EliminarDatosEquipo()
        {
            // Drops only the in-memory copies; the database is not touched.
            bub = null;
            datos_estadistica_equipo = null;
            bwk = null;
        }

        void EliminarArchivoAjustes()
        {
            try
            {
                // On success, buf is replaced by a default settings object.
                File.Delete(Application.persistentDataPath + "/app_settings.dat");
                buf = new OpcionesAjustes();
            }
            catch (Exception e)
            {
            }
        }

        void CargarAjustes()
        {
            // The settings file has the last word: the parsed file replaces the values read from
            // PlayerPrefs. When the file is missing or fails to parse, defaults are used and
            // written back to both stores.
            if (PlayerPrefs.GetInt("app_settings") != 0)
            {
                buf = new OpcionesAjustes();
                buf.efectos_activo = PlayerPrefs.GetInt("efectos_activo") == 1 ? true : false;
                buf.musica_activo = PlayerPrefs.GetInt("musica_activo") == 1 ? true : false;
                buf.ambiente_partido_activo = PlayerPrefs.GetInt("ambiente_partido_activo") == 1 ? true : false;
                buf.nivel_efectos = PlayerPrefs.GetFloat("nivel_efectos");
                buf.nivel_musica = PlayerPrefs.GetFloat("nivel_musica");
                buf.nivel_ambiente_partido = PlayerPrefs.GetFloat("nivel_ambiente_partido");
            }
            else
            {
            }
            if (File.Exists(Application.persistentDataPath + "/app_settings.dat"))
            {
                try
                {
                    buf = JsonUtility.FromJson<OpcionesAjustes>(File.ReadAllText(Application.persistentDataPath + "/app_settings.dat"));
                }
                catch (Exception e)
                {
                    buf = new OpcionesAjustes();
                    GuardarAjustes();
                }

            }
            else
            {
                buf = new OpcionesAjustes();
                GuardarAjustes();
            }
        }

        void GuardarAjustes()
        {
            // app_settings = 1 marks that the PlayerPrefs values exist, which CargarAjustes
            // checks.
            PlayerPrefs.SetInt("app_settings", 1);
            PlayerPrefs.SetInt("efectos_activo", buf.efectos_activo ? 1 : 0);
            PlayerPrefs.SetInt("musica_activo", buf.musica_activo ? 1 : 0);
            PlayerPrefs.SetInt("ambiente_partido_activo", buf.ambiente_partido_activo ? 1 : 0);
            PlayerPrefs.SetFloat("nivel_efectos", buf.nivel_efectos);
            PlayerPrefs.SetFloat("nivel_musica", buf.nivel_musica);
            PlayerPrefs.SetFloat("nivel_ambiente_partido", buf.nivel_ambiente_partido);
            PlayerPrefs.Save();
            try
            {
                File.WriteAllText(Application.persistentDataPath + "/app_settings.dat", JsonUtility.ToJson(buf));
            }
            catch (Exception e)
            {
            }
        }

        public void VolumenMusica(float nivel_volumen)
        {
            // Sets the exposed mixer parameter directly, so the value must already be in the
            // mixer's units.
            audio_mixer.SetFloat("Musica", nivel_volumen);
        }

        public void ActivarMusica(bool activar_musica)
        {
            gestor_musica.Activar(activar_musica);
        }

        public void VolumenEfectosSonido(float nivel_volumen)
        {
            audio_mixer.SetFloat("Efectos", nivel_volumen);
        }

        public void ActivarEfectosSonido(bool activar_efectos_sonido)
        {
            gestor_efectos_sonidos.Activar(activar_efectos_sonido);
        }

        public void VolumenAmbientePartido(float nivel_volumen)
        {
            audio_mixer.SetFloat("AmbientePartido", nivel_volumen);
        }

        public void ActivarAmbientePartido(bool activar_ambiente_partido)
        {
            gestor_ambiente_partido.Activar(activar_ambiente_partido);
        }

        public void AudioFX(int tipo_audio)
        {
            // Maps indexes to sounds: 0 main button, 1 secondary button, 2 accept, 3 cancel, 4
            // currencies, 5 roulette play, 6 stop sounds, 7 roulette end. Any other index plays
            // nothing.
            switch (tipo_audio)
            {
                case 0:
                    gestor_efectos_sonidos.AudioFXBotonPrincipal();
                    break;
                case 1:
                    gestor_efectos_sonidos.AudioFXBotonSecundario();
                    break;
                case 2:
                    gestor_efectos_sonidos.AudioFXBotonAceptar();
                    break;
                case 3:
                    gestor_efectos_sonidos.AudioFXBotonCancelar();
                    break;
                case 4:
                    gestor_efectos_sonidos.AudioFXDivisas();
                    break;
                case 5:
                    gestor_efectos_sonidos.AudioFXRuletaPlay();
                    break;
                case 6:
                    gestor_efectos_sonidos.AudioFXStopSonidos();
                    break;
                case 7:
                    gestor_efectos_sonidos.AudioFXRuletaFinal();
                    break;
            }
        }

        void RegistradaClasificacion(System.Threading.Tasks.Task t)
        {
            // Continuation of the classification registration started in
            // CARGANDO_CLASIFICACION_EQUIPO. It requests the inventory and moves the machine from
            // ESPERANDO to CARGANDO_INVENTARIO. IsCompleted is true for faulted and cancelled
            // tasks too, so loading continues whatever the write's outcome.
            if (t.IsCompleted)
            {
                bwr.CargarInventario(bub.id_equipo);
                bxr = Estados.CARGANDO_INVENTARIO;
                bve = 0;
            }
        }
    }
}
