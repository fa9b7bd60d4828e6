/*
 * Runs part of the main menu: it loads and shows the team's own profile and the friend teams, buys
 * offers and equipment upgrades, and moves between menu sections. Offers are paid with coins
 * (monedas) or bills (billetes), or go to the Google store. Every purchase ends by updating the
 * team's balances, the inventory, the offer's availability in azr and, for regla 1 offers,
 * dOfertaTemporada. Navigation keeps a stack of state codes in iArbolMenu. ApilarEstadoMenu pushes
 * onto it, and BotonMenuVolverAtras pops it by firing Animator triggers. When the return lands on
 * the main screen, EsperarFinMenuPrincipal waits for the animation and then unlocks the
 * background, which was locked before the trigger. The equipment upgrade paths change the shared
 * datosInventario in place, recompute its nivel_mejora, and then save it with
 * ActualizarEnInventario.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace Drasarel {
  public partial class ControladorMenuPrincipal : MonoBehaviour {

    // Parámetros ajuste menú competiciones
    public const float ESCALA_CARRUSEL_MENU_COMPETICIONES = 1000f;
    
    // Estados del menú principal
    // - Menú principal
    private const int NAVEGACION_MENU_PRINCIPAL = 0;
    // - Div. superior
    private const int NAVEGACION_BEBIDAS = 1;
    // - Menú Tienda
    private const int NAVEGACION_MENU_TIENDA = 2;
    // - Menú Perfil
    private const int NAVEGACION_MENU_PERFIL = 3;
    /// <summary>
    /// Equipment sub-panel reached from the profile; going back from it closes the panel on
    /// mEquipacion and stays out of the main menu.
    /// </summary>
    private const int NAVEGACION_MENU_PERFIL_EQUIPACION = 4;
    // - Menú Ajustes
    private const int NAVEGACION_MENU_AJUSTES = 5;
    // - Menú Tienda (ofertas)
    private const int NAVEGACION_MENU_TIENDA_OFERTAS = 6;

    private Toggle ayq;
    private Toggle ayp;
    private Toggle aNotificaciones;
    private Slider ays;
    private Slider ayt;
    private Slider aSensitividad;
    private GameObject mPrincipal;
    private GameObject mCompeticiones;
    private GameObject mFormacion;
    private GameObject mPerfil;
    private GameObject mLogros;
    private GameObject mAmistades;
    private GameObject mEquipacion;
    private GameObject mLogrosEquipo;
    private GameObject mAmistadesEquipo;
    private GameObject mTienda;
    private GameObject mClasificacion;
    private GameObject mOpciones;
    private GameObject mSelectorDificultad;
    private Animator aCompeticiones;
    private Animator aFormacion;
    /// <summary>
    /// Receives the activar_menu_* triggers that switch the main-menu sections;
    /// ResetearTriggersMenu clears any pending ones before a back navigation fires a new one.
    /// </summary>
    private Animator aPrincipal;
    /// <summary>
    /// AnularTooltips sends it the "inicio" trigger each time a menu navigation starts.
    /// </summary>
    private Animator tooltip;
    /// <summary>
    /// These two buttons are made non-interactable while RefrescarListaAmigos loads, and the
    /// failure paths turn them back on.
    /// </summary>
    private Button bBotonMostrarLogrosEquipo;
    private Button bBotonMostrarAmistadesEquipo;
    private Button azo;
    /// <summary>
    /// Used here for debug messages, locking and unlocking the background, sprite lookup by name
    /// and the saved settings.
    /// </summary>
    private GestorApp azp;
    private GestorMultiplayer servicio_photon;
    /// <summary>
    /// Source of dicAmigosEquipos and of the equipment, formation and currency catalogs; purchases
    /// also mark offers unavailable through it.
    /// </summary>
    private DatosFirebase azr;
    private GestorAmbientePartido gestorAmbientePartido;
    private GestorEfectosSonidos gestor_efectos_sonido;
    /// <summary>
    /// Holds the team id used as the key into dicAmigosEquipos, and the monedas and billetes
    /// balances that purchases check.
    /// </summary>
    private DatosEquipo datos_equipo;
    private EstadisticaEquipo estadistica_equipo;
    private Text m_MonedasHUD;
    private Text m_BilletesHUD;
    private Text tTextoRankingDeltaElo;
    private Text tTextoRankingDeltaDiv;
    private Text tTextoRankingTemporadaDeltaElo;
    private Text tTextoRankingTemporadaDeltaDiv;
    private Text tTextoContadorTiempoProximoAscenso;
    private InputField iFieldEscribirNombreEquipo;

    private bool bFinTutorial;
    /// <summary>
    /// Set only when the return lands on NAVEGACION_MENU_PRINCIPAL; EsperarFinMenuPrincipal then
    /// also restarts the song and closes the equipment menu.
    /// </summary>
    private bool bVolviendoAtras;
    private bool bFinCargaCampeones;
    /// <summary>
    /// FinAnimacionMenuPrincipal sets it to true, and each back navigation that replays the
    /// main-menu animation clears it.
    /// </summary>
    private bool bFinAnimacion;
    private bool bGrupoBotones;
    /// <summary>
    /// The bAbrir* flags mark a section as being opened; MenuPerfil uses bAbrirPerfil to ignore
    /// repeated taps, and BotonMenuVolverAtras clears four of them on every call.
    /// </summary>
    private bool bAbrirOpciones;
    private bool bAbrirFormacion;
    private bool bAbrirPerfil;
    private bool bAbrirClasificacion;
    private bool bAbrirTienda;
    /// <summary>
    /// Tooltip switch: AnularTooltips turns it off, and RestaurarTooltips and
    /// FinAnimacionMenuPrincipal turn it back on.
    /// </summary>
    private bool bInfo;
    private bool bInfo2;
    private bool bInfo3;
    private bool bInfo4;
    private bool bInfo5;
    private bool bInfo6;
    private bool bInfo7;
    private bool bInicio;
    /// <summary>
    /// Set when going back to the main menu; ReproducirCancionNormal uses it up once and resets it,
    /// so the music restarts a single time per return.
    /// </summary>
    private bool bReproducirCancion;
    /// <summary>
    /// While set, leaving the shop, the offers or the equipment panel calls ModificarFormacion once
    /// and then clears the flag.
    /// </summary>
    private bool bVerSimulacionSeleccionFormacion;
    private bool bNavegacionDentroMenu;
    private bool bRegresoMenuPrincipal;

    private int iEstadoMenu;
    private int iMaxCaracteresActualFormacion;
    private int iEquipoPartidosJugados;
    private int iEquipoVictorias;
    private int iEquipoEmpatadas;
    /// <summary>
    /// RefrescarListaAmigos writes 1 after a successful friend load and 6 after any failure.
    /// </summary>
    private int iEstadoProcesoRefrescarAmigos;
    /// <summary>
    /// Top index of iArbolMenu; -1 means the stack is empty, and BotonMenuVolverAtras then only
    /// clears flags.
    /// </summary>
    private int iCimaArbolMenu;
    private int iEquipoGolesEncajados;
    /// <summary>
    /// When it is 1, purchase panels show the catalog field nombre; any other value shows
    /// nombre_ingles.
    /// </summary>
    private int idioma;
    /// <summary>
    /// Must hold at least 10 entries, because ApilarEstadoMenu writes up to index 9.
    /// </summary>
    private int[] iArbolMenu;
    private float fIncrementoInfoPosY;
    private float fReiniciarTiempoSesion;
    private string sFechaInicioSesion;
    private string sAdminTickets;
    /// <summary>
    /// Offers paid with tipo_divisa 3 are handed to its ComprarProducto; the public
    /// CompraFinalizadaGoogleStore is where a finished store purchase is applied to the team.
    /// </summary>
    private GoogleStore tienda_google;
    private DatosEquipacion datoEquipacion;
    private DatosFormacion datos_formacion;
    private DatosJornada datos_jornada_actual;
    private DatosJornada datoJornadaSiguiente;
    private DatosClasificacion clasificacion_equipo;
    private DatosClasificacion datosClasificacionSiguiente;
    private DatosCompeticion competicion_elegida;
    private List<DatosCompeticion> listadoTemporadasAnteriores;
    private List<RectTransform> rect_botones_carrusel;
    private List<Button> botones_carrusel;
    private RectTransform contenedor_carrusel;
    private DatosApp datos_app;
    private Image imagenFinTemporada;
    private DatosOferta dOferta;
    /// <summary>
    /// Set to null whenever an offer with regla 1 is bought, by any payment path.
    /// </summary>
    private DatosOferta dOfertaTemporada;
    private GameObject[] garbolFormacion;
    private DatosNivel datos_nivel_equipo;
    /// <summary>
    /// The inventory item being upgraded; both upgrade methods change its stats and nivel_mejora in
    /// place before saving it.
    /// </summary>
    private DatosInventario datosInventario;
    /// <summary>
    /// Supplies the currency type, the price and the stat name ("punteria", "tiempo" or "fuerza")
    /// for a single upgrade purchase.
    /// </summary>
    private NivelMejora datos_nivel_actual;

    private GestorDeltaDNA gestor_delta_dna;
    private GestorMensajes gestor_mensajes;

    private bool bBilleterMuestraPalotazo;
    private bool bEsperandoMensajeBilletes;
    private bool bEsperandoMensajeBilletesAlArrancar;

    // Menú competiciones
    private const int COMPETICION_TIPO_AMISTOSO = 0;
    private CarruselEntrenamiento carruselEntrenamientoBurbuja;
    private CarruselEntrenamiento carruselEntrenamientoImagenBronce;
    private CarruselEntrenamiento carruselEntrenamientoImagenPlata;
    private CarruselEntrenamiento carruselEntrenamientoImagenOro;

    // Referencias de la escena y estado del menú que asignan Awake y Start
    private GameObject azf, azg, azh, ayx, ventana_nuevo_amigo, ventana_eliminar_amigo, ayw, azd, aze, centro_carrusel;
    private Text azy, azz, baa, bab, bac;
    private Image bce;
    private InputField campo_id_amigo;
    private Toggle ayr;
    private Slider ayu;
    private Button boton_retar_amigo, boton_eliminar_amigo;
    private Animator animatorTextoInfoMonedasFin, animatorTextoInfoBilletesFin;
    private bool bbc, bah, baj, eliminando_amigo, buscando_amigo, registrando_amigo, carrusel_activo, bam, ban, bao, centrando_competicion, bat, bba, bal, bbb, baz, bax, bay, bau, bav, baw, baq, bar, bas;
    private int reintentos, bbk, indice_competicion_centrada, bbg, bbh, bbi;
    private float bbn, bbo;
    private string id_amigo, nombre_amigo;
    private GameObject[] registros_amigos;
    private DatosOferta bcf;
    private List<DatosCompeticion> competiciones_carrusel;
    private CarruselEntrenamiento pCarruselEquipacionLocal, pCarruselFormacionLocal, pCarruselEquipacionVisitante, pCarruselFormacionVisitante;

    // Menú entrenar y resultados de la jornada anterior
    private DatosClasificacion datosClasificacionDrasarelMundial;
    private int totalTempClasificacion;
    private bool panelOfertaGeneralAbierto, cerrarPanelResultadoJornada;

    // Inventario, ofertas especiales, paneles de la cuenta y de Facebook
    private DatosInventario producto_mejorar;
    private DatosOferta oferta_especial;
    private bool modificarFormacion, activarAmbientePartido, cargarAmigos, ocuparPanel, pintarPantalla, mostarBienvenida, registrarPnatalla, cambiarPantalla, mostrarChats, cargarCompeticion, cargarItems, limpiarPantalla;
    private GameObject botonAceptarFacebookPanelOpcionesCuenta, botonAceptarLoginFacebookPanelRegistro, botonAceptarMostrarFacebookPanelPerfilJugador, botonRemoveFacebook;
    private Button botonLoginFacebook, botonRegistroFacebook;

    // Campeones y mejoras, consejos y regalos
    private bool panel_campeones_abierto, carga_inicial_completa, menu_principal_activo, cargando_menu_principal;
    private bool tooltipBloqueado;
    private int objetivo_vestuario, cantidad_partidos;

    // Carga del menú y HUD
    private bool m_ventana_anterior_cerrada, datos_jornada_anterior_preseentadas, hay_mensajes_nuevos, hay_productos_nuevos, panelPromocionAnonimoRegistradoAbierto;
    private int jugando_como_invitado, sesion_resuelta, mCicloFinAutomatico, mValorMonedasActual, mValorBilletesActual;
    private GameObject ventana_actual, m_BotonAdmin, gameObjectPanelAdMobBienvenida;
    private DatosOferta cOfertaMenuPrincipal;
    private DatosJornada datos_jornada_anterior;
    private Text m_Ticker_Notificaciones, etiquetaIncrementoValores, txtMonedasJugador_FIN, txtBilletesJugador_FIN;

    /// <summary>
    /// Hides both team panels, then loads the friend teams asynchronously; the continuation runs on
    /// the captured synchronization context, so it can touch UI components and call StartCoroutine.
    /// </summary>
    private void RefrescarListaAmigos () {
      bBotonMostrarLogrosEquipo.interactable = false;
      bBotonMostrarAmistadesEquipo.interactable = false;

      // The close trigger is sent only when the Animator exists and is active and enabled; it
      // skips null or disabled components.
      Animator aPanelLogrosEquipo = mLogrosEquipo.
          GetComponent<Animator>();
      if (aPanelLogrosEquipo != null && aPanelLogrosEquipo.isActiveAndEnabled) {
        aPanelLogrosEquipo.SetTrigger("cerrar_panel");
      }
      // The panel is deactivated in the same frame as the trigger, so it disappears at once
      // whatever animation the trigger starts.
      mLogrosEquipo.SetActive(false);

      Animator aPanelAmistadesEquipo = mAmistadesEquipo.
          GetComponent<Animator>();
      if (aPanelAmistadesEquipo != null && aPanelAmistadesEquipo.isActiveAndEnabled) {
        aPanelAmistadesEquipo.SetTrigger("cerrar_panel");
      }
      mAmistadesEquipo.SetActive(false);

      // obtiene la info de equipos aleatorios
      azr.CargarEquiposAmigosAsync(datos_equipo.id_equipo).
          ContinueWith(task => {
        // task.Result is read only when the task did not fault. A faulted task is routed into the
        // faulted branch below.
        DatosFirebase.Estados estado = task.IsFaulted ? DatosFirebase.Estados.AMIGOS_CARGADOS : task.Result;

        // A faulted task was mapped to AMIGOS_CARGADOS above, so this branch checks IsFaulted
        // again. Any other result state takes the else branch. Both failure paths restore the
        // buttons and store state 6.
        if (estado == DatosFirebase.Estados.AMIGOS_CARGADOS) {
          if (task.IsFaulted) {
            azp.MensajeDebug("Faulted load equipos amigos");
            bBotonMostrarLogrosEquipo.interactable = true;
            bBotonMostrarAmistadesEquipo.interactable = true;
            iEstadoProcesoRefrescarAmigos = 6;    
          }
          else {    
            // On success the buttons stay non-interactable here, and the rows are drawn by the
            // coroutine, which runs on the main thread.
            iEstadoProcesoRefrescarAmigos = 1;
            StartCoroutine(MostrarRegistrosAmigos());
          }
        }
        else {
          azp.MensajeDebug("Error load lista equipos amigos");
          bBotonMostrarLogrosEquipo.interactable = true;
          bBotonMostrarAmistadesEquipo.interactable = true;
          iEstadoProcesoRefrescarAmigos = 6;        
        }

      }, TaskScheduler.FromCurrentSynchronizationContext());
    }
    
    /// <summary>
    /// Fills the team's own achievements card from dicAmigosEquipos. The team's own id must be a
    /// key there, or the dictionary indexer throws KeyNotFoundException. Position -1 is passed
    /// instead of a list index.
    /// </summary>
    IEnumerator MostrarRegistrosLogrosEquipoAmigo() {
      // GameObject.Find with an absolute path only returns active objects, so this path must exist
      // and be active when the coroutine starts.
      GestorAmigoPerfil scriptAmigoPerfilPadreLogros = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLogrosEquipo/Ventana/Registros/ViewportAmigosLogros/Content/Amigo").GetComponent<GestorAmigoPerfil>();

      scriptAmigoPerfilPadreLogros.ActualizarPerfil("Logros",
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].nombre,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].sprite,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].pais,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].elo,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].div,
                               -1,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].descripcion_logro_1,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].descripcion_logro_2,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].descripcion_logro_3,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].descripcion_logro_4,
                               azr.dicAmigosEquipos[datos_equipo.id_equipo].descripcion_logro_5,
                               esAmigo: false);
      // The open trigger is set before the panel is activated, so the Animator has it pending when
      // it starts.
      Animator aPanelLogrosEquipo = mLogrosEquipo.GetComponent<Animator>();
      aPanelLogrosEquipo.SetTrigger("abrir_panel");

      mLogrosEquipo.SetActive(true);
      // Waits one frame after activation before the coroutine ends.
      yield return null;
    }
    
    /// <summary>
    /// Builds the friend list from all the values in dicAmigosEquipos, without the team's own
    /// entry, orders it, and passes each team to the profile card with its list index.
    /// </summary>
    IEnumerator MostrarRegistrosAmigosEquipo() {
      Animator aPanelAmistadesEquipo = mAmistadesEquipo.GetComponent<Animator>();
      aPanelAmistadesEquipo.SetTrigger("abrir_panel");

      // A copy of the values is taken, so the dictionary itself is not changed by the filtering
      // and sorting below.
      List<EquipoAmigoInfo> listaAleatoriosTemp = new List<EquipoAmigoInfo>(azr.dicAmigosEquipos.Values);
      List<EquipoAmigoInfo> listaAleatorios = new List<EquipoAmigoInfo>();
      // elimina el propio equipo
      for (int contador = 0; contador < listaAleatoriosTemp.Count; contador++) {
        if (listaAleatoriosTemp[contador].id != datos_equipo.id_equipo) {
          listaAleatorios.Add(listaAleatoriosTemp[contador]);
        }
      }
      // The sort passes both elo values to NumericComparer, and the order of the list depends on
      // what that comparer returns.
      NumericComparer comparadorAmigos = new NumericComparer();
      
      // ordena la lista de jugadores
      listaAleatorios.Sort(delegate(EquipoAmigoInfo x, EquipoAmigoInfo y)
      {
          return comparadorAmigos.Compare(x.elo, y.elo);
      });
      // la asigna a uno de los 2 paneles simétricos de carrusel
      GameObject panelAmigosYRankingTemporada = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAmistadesEquipo/Ventana/Registros/ViewportAmigosLogros/Content/Amigo");
      Text textoPosicionAmistades = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLogrosEquipo/Ventana/Registros/ViewportAmigosLogros/Content/ElementosVariables/TextoInformacion").GetComponent<Text>();
      for (int contador = 0; contador < listaAleatorios.Count; contador++) {

        // Every iteration calls the same GestorAmigoPerfil on the single "Amigo" object and passes
        // contador as the row index. With an empty list no call is made, but the panel is still
        // activated.
        GestorAmigoPerfil scriptAmigoPerfil = panelAmigosYRankingTemporada.GetComponent<GestorAmigoPerfil>();

        scriptAmigoPerfil.ActualizarPerfil("Amigos",
                                           listaAleatorios[contador].nombre,
                                           listaAleatorios[contador].sprite,
                                           listaAleatorios[contador].pais,
                                           listaAleatorios[contador].elo,
                                           listaAleatorios[contador].div,
                                           contador,
                                           listaAleatorios[contador].descripcion_logro_1,
                                           listaAleatorios[contador].descripcion_logro_2,
                                           listaAleatorios[contador].descripcion_logro_3,
                                           listaAleatorios[contador].descripcion_logro_4,
                                           listaAleatorios[contador].descripcion_logro_5,
                                           esAmigo: true);
        // Only the first team after sorting writes its pos to the position text, which is looked
        // up under the PanelLogrosEquipo path.
        if (contador == 0) {
          textoPosicionAmistades.text = listaAleatorios[contador].pos.ToString();
        }
        }

      mAmistadesEquipo.SetActive(true);
      yield break;
    }

    /// <summary>
    /// Waits for the nested coroutine to finish, so anything added after this yield runs only after
    /// the best teams have been loaded.
    /// </summary>
    IEnumerator CargarCampeones() {
      // TEMPORADAS ANTERIORES
      // obtiene la información de las temporadas anteriores
      // The champions of past rounds are read from the achievements (logros).
      yield return StartCoroutine(ObtenerLosMejoresEquiposDeCadaCampeonato());
    }

    /// <summary>
    /// Public entry for the champions window; it only starts the loading coroutine.
    /// </summary>
    public void AbrirVentanaCampeones() {
      StartCoroutine(CargarCampeones());
    }
    
    /// <summary>
    /// Copies the team id as plain text through UniClipboard.
    /// </summary>
    public void CopiarIDClipboard() {
      UniClipboard.SetText(datos_equipo.id_equipo);
    }
    
    /// <summary>
    /// Buys an offer only when productos_pack is 1, switching on tipo_producto_1. Code 3 adds coins
    /// and is paid with bills or through the store. Codes 4 and 7 go only through the store. Code 2
    /// is equipment and code 1 is a formation, each paid with coins or bills. Codes 5 and 6 do
    /// nothing. Currency values other than those listed in each case leave everything unchanged.
    /// </summary>
    public void BotonComprarOferta(DatosOferta datoOferta) {
      ProductoGoogleStore oProductoGoogleStore = null;
      DatosInventario datoInventario = new DatosInventario();
      if (datoOferta.productos_pack == 1) {
          switch (datoOferta.tipo_producto_1) {
            case 3:
              if (datoOferta.tipo_divisa == 2) {
                // The balance must be strictly greater than the price; for example, with 50 bills
                // and a price of 50, the no-bills panel opens.
                if (datos_equipo.billetes > datoOferta.cantidad_divisa) {  
                  // The coins are added before the bills are taken off; then the offer is made
                  // unavailable and recorded in the inventory.
                  AumentarMonedasEquipo(datoOferta.cantidad_producto_1);
                  DisminuirBilletesEquipo(datoOferta.cantidad_divisa);
                  azr.OfertaNoDisponible(datoOferta.id);
                  AgregarOfertaAInventario(datoOferta);
                  if (datoOferta.regla == 1) {
                    dOfertaTemporada = null;
                  }
                }
                else{
                  PanelSinBilletesSuficientes();
                }
              }
              else if (datoOferta.tipo_divisa == 3) {
                // No balance is changed locally on this path; the store purchase is started with
                // the offer attached.
                oProductoGoogleStore = PrepararCompraGoogleStore(datoOferta);
                tienda_google.ComprarProducto(oProductoGoogleStore, datoOferta);                
              }
            break;
          
          case 4:
            if (datoOferta.tipo_divisa == 3) {
              oProductoGoogleStore = PrepararCompraGoogleStore(datoOferta);
              tienda_google.ComprarProducto(oProductoGoogleStore, datoOferta);                
            }
            break;
          
          case 7:
            if (datoOferta.tipo_divisa == 3) {
              oProductoGoogleStore = PrepararCompraGoogleStore(datoOferta);
              tienda_google.ComprarProducto(oProductoGoogleStore, datoOferta);                
            }
            break;
          
          case 2:
            if (datoOferta.tipo_divisa == 1) {
              // Strict comparison again: 200 coins against a price of 200 opens the no-coins
              // panel.
              if (datos_equipo.monedas > datoOferta.cantidad_divisa) {
                azr.OfertaNoDisponible(datoOferta.id);
                AgregarOfertaAInventario(datoOferta);
                DisminuirMonedasEquipo(datoOferta.cantidad_divisa);                
                CerrarPanelOferta(datoOferta.nombre);
                // The new inventory entry copies the catalog's three stats and starts with 0 goals
                // scored and a quantity of 1.
                DatosEquipacion datosEquipacion =
                    azr.DameDatosEquipacionPorId(
                    datoOferta.id_producto_1);
                datoInventario.id_equipo = datos_equipo.id_equipo;
                datoInventario.id_producto = datoOferta.id_producto_1;
                datoInventario.tipo_producto = datoOferta.tipo_producto_1;
                datoInventario.cantidad_producto = 1;
                datoInventario.fuerza = datosEquipacion.fuerza;
                datoInventario.tiempo = datosEquipacion.tiempo;
                datoInventario.punteria = datosEquipacion.punteria;
                datoInventario.goles_marcados = 0;
                // nivel_mejora is the first stat below 10, checked in the order fuerza, tiempo,
                // punteria. Fuerza maps to 9..18, tiempo to 19..28 and punteria to 29..38. When
                // all three are 10 or more, it is 0. For example, fuerza 10 and tiempo 4 give 23.
                if (datoInventario.fuerza < 10) {
                  datoInventario.nivel_mejora =
                      9 + datoInventario.fuerza;
                }
                else if (datoInventario.tiempo < 10) {
                  datoInventario.nivel_mejora =
                      19 + datoInventario.tiempo;
                }
                else if (datoInventario.punteria < 10) {
                  datoInventario.nivel_mejora =
                      29 + datoInventario.punteria;
                }
                else {
                  datoInventario.nivel_mejora = 0;
                }
                // Category 2 removes the equipment from the shop listing; formations use category
                // 1.
                EliminarProductoTienda(2, datosEquipacion.tipo, datosEquipacion.id);
                AgregarEnInventario(datoInventario);
                if (datoOferta.regla == 1) {
                  dOfertaTemporada = null;
                }
              }
              else { //monedas insuficientes
                PanelSinMonedasSuficientes();
              }
            }
            else if (datoOferta.tipo_divisa == 2) {
              // Same steps as the coin branch, but the strict check and the charge use the bill
              // balance.
              if (datos_equipo.billetes > datoOferta.cantidad_divisa) {
                azr.OfertaNoDisponible(datoOferta.id);
                AgregarOfertaAInventario(datoOferta);
                DisminuirBilletesEquipo(datoOferta.cantidad_divisa);                
                CerrarPanelOferta(datoOferta.nombre);
                DatosEquipacion datosEquipacion = 
                    azr.DameDatosEquipacionPorId(
                    datoOferta.id_producto_1);
                datoInventario.id_equipo = datos_equipo.id_equipo;
                datoInventario.id_producto = datoOferta.id_producto_1;
                datoInventario.tipo_producto = datoOferta.tipo_producto_1;
                datoInventario.cantidad_producto = 1;
                datoInventario.fuerza = datosEquipacion.fuerza;
                datoInventario.tiempo = datosEquipacion.tiempo;
                datoInventario.punteria = datosEquipacion.punteria;
                datoInventario.goles_marcados = 0;
                if (datoInventario.fuerza < 10) {
                  datoInventario.nivel_mejora =
                      9 + datoInventario.fuerza;
                }
                else if (datoInventario.tiempo < 10) {
                  datoInventario.nivel_mejora =
                      19 + datoInventario.tiempo;
                }
                else if (datoInventario.punteria < 10) {
                  datoInventario.nivel_mejora =
                      29 + datoInventario.punteria;
                }
                else {
                  datoInventario.nivel_mejora = 0;
                }
                EliminarProductoTienda(2, datosEquipacion.tipo, datosEquipacion.id);
                AgregarEnInventario(datoInventario);
                if (datoOferta.regla == 1) {
                  dOfertaTemporada = null;
                }
              }
              else { //billetes insuficientes
                PanelSinBilletesSuficientes();
              }
            }
          break;
          
          case 1:
            if (datoOferta.tipo_divisa == 1) {
              if (datos_equipo.monedas > datoOferta.cantidad_divisa) {
                azr.OfertaNoDisponible(datoOferta.id);
                AgregarOfertaAInventario(datoOferta);
                DisminuirMonedasEquipo(datoOferta.cantidad_divisa);                    
                CerrarPanelOferta(datoOferta.nombre);
                // Formations are added with no stats and no nivel_mejora; only the id, the type
                // and a quantity of 1 are set.
                DatosFormacion datosFormacion =
                    azr.DameDatosFormacionPorId(
                    datoOferta.id_producto_1);
                datoInventario.id_equipo = datos_equipo.id_equipo;
                datoInventario.id_producto = datoOferta.id_producto_1;
                datoInventario.tipo_producto = datoOferta.tipo_producto_1;
                datoInventario.cantidad_producto = 1;
                EliminarProductoTienda(1, datosFormacion.tipo, datosFormacion.id);
                AgregarEnInventario(datoInventario);
                if (datoOferta.regla == 1) {
                  dOfertaTemporada = null;
                }
              }
              else { //monedas insuficientes
                PanelSinMonedasSuficientes();
              }
            }
            else if (datoOferta.tipo_divisa == 2) {
              if (datos_equipo.billetes > datoOferta.cantidad_divisa) {
                azr.OfertaNoDisponible(datoOferta.id);
                AgregarOfertaAInventario(datoOferta);
                DisminuirBilletesEquipo(datoOferta.cantidad_divisa);                
                CerrarPanelOferta(datoOferta.nombre);
                DatosFormacion datosFormacion =
                    azr.DameDatosFormacionPorId(
                    datoOferta.id_producto_1);
                datoInventario.id_equipo = datos_equipo.id_equipo;
                datoInventario.id_producto = datoOferta.id_producto_1;
                datoInventario.tipo_producto = datoOferta.tipo_producto_1;
                datoInventario.cantidad_producto = 1;
                EliminarProductoTienda(1, datosFormacion.tipo, datosFormacion.id);
                AgregarEnInventario(datoInventario);
                if (datoOferta.regla == 1) {
                  dOfertaTemporada = null;
                }
              }
              else { //billetes insuficientes
                PanelSinBilletesSuficientes();
              }
            }
          break;
          
          // Medal types 5 and 6 fall through to an empty case and change nothing.
          case 5:
          case 6:
            // no hay packs de medallas aún
          break;
        }
        
      }
      
      // Cleared after every call, whichever branch ran, including a refused or ignored purchase.
      bInfo5 = false;
    }

    /// <summary>
    /// With an offer, it records the offer as owned and unavailable, then applies the product: 4
    /// closes the bills panel and adds bills, 3 adds coins, 7 applies upgrades. Without an offer,
    /// it switches on the product's own tipo_producto. A sound effect plays on every path.
    /// </summary>
    public void CompraFinalizadaGoogleStore(ProductoGoogleStore oProducto, DatosOferta datosOferta) {
      if (datosOferta != null) {        
        AgregarOfertaAInventario(datosOferta);
        azr.OfertaNoDisponible(datosOferta.id);
        if (datosOferta.regla == 1) {
          dOfertaTemporada = null;
        }
        if (datosOferta.productos_pack == 1) {
          if (datosOferta.tipo_producto_1 == 4) {
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBilletes").GetComponent<Animator>().SetTrigger("cerrar_panel");
            AumentarBilletesEquipo(datosOferta.cantidad_producto_1);
          }
          else if (datosOferta.tipo_producto_1 == 3) {
            // si es un pack de monedas, el aumento está en la propia oferta
            AumentarMonedasEquipo(datosOferta.cantidad_producto_1);
          }
          else if (datosOferta.tipo_producto_1 == 7) {
            AumentarMejorasEquipacionPorCompraOferta(datosOferta);
          }
        }
      }
      else if (oProducto.tipo_producto == 4) { // billetes
        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBilletes").GetComponent<Animator>().SetTrigger("cerrar_panel");
        GameObject panelCompraRealizada = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada");

        Text panelCompraRealizadaTextoNombreBilletes = panelCompraRealizada.transform.Find("Ventana/Articulo/Nombre").GetComponent<Text>();
        Animator panelCompraRealizadaAnimator = panelCompraRealizada.GetComponent<Animator>();
        // Only the generic image is shown; the can and bottle images are hidden.
        panelCompraRealizada.transform.Find("Ventana/Articulo/Imagen").gameObject.SetActive(true);
        panelCompraRealizada.transform.Find("Ventana/Articulo/ImagenLata").gameObject.SetActive(false);
        panelCompraRealizada.transform.Find("Ventana/Articulo/ImagenBotella").gameObject.SetActive(false);
        Image panelCompraRealizadaImagenBilletesComprados = panelCompraRealizada.transform.Find("Ventana/Articulo/Imagen").GetComponent<Image>();
        GestorPanelCompraRealizada panelCompraRealizadaScript = panelCompraRealizada.GetComponent<GestorPanelCompraRealizada>();
        panelCompraRealizadaScript.TipoProductoAsociado(oProducto.tipo_producto); // billetes

        GameObject cantidadBilletesComprados = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera4/CantidadBilletes");
        cantidadBilletesComprados.GetComponent<Text>().text = oProducto.cantidad_producto.ToString();
        DatosDivisa datosBilletesComprados = azr.DameDatosDivisaPorId(oProducto.id_producto);
        GameObject panelMonedas = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelMonedas");
        panelMonedas.GetComponent<Animator>().SetTrigger("cerrar_panel");
        panelCompraRealizada.SetActive(true);
        // Of the four button rows, only Botonera4, the one holding the bills quantity and the
        // Continue button, is visible.
        panelCompraRealizada.transform.Find("Ventana/Botonera1").gameObject.SetActive(false);
        panelCompraRealizada.transform.Find("Ventana/Botonera2").gameObject.SetActive(false);
        panelCompraRealizada.transform.Find("Ventana/Botonera3").gameObject.SetActive(false);
        panelCompraRealizada.transform.Find("Ventana/Botonera4").gameObject.SetActive(true);
        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera4/BotonContinuar").GetComponent<Button>().interactable = true;
        if (idioma == 1) {
          panelCompraRealizadaTextoNombreBilletes.text = datosBilletesComprados.nombre;
        }
        else {
          panelCompraRealizadaTextoNombreBilletes.text = datosBilletesComprados.nombre_ingles;
        }
          
        // The sprite named with the "_mejorada" suffix is tried first; if DameSprite returns null,
        // the plain sprite name is used with the same group 9.
        panelCompraRealizadaImagenBilletesComprados.sprite = azp.DameSprite(datosBilletesComprados.nombre_sprite + "_mejorada", 9);
        if (panelCompraRealizadaImagenBilletesComprados.sprite == null) {
          panelCompraRealizadaImagenBilletesComprados.sprite = azp.DameSprite(datosBilletesComprados.nombre_sprite, 9);
        }
        panelCompraRealizadaAnimator.SetTrigger("abrir_panel");
      }
      else if (oProducto.tipo_producto == 3) { // monedas
        AumentarMonedasEquipo(oProducto.cantidad_producto);
      }
      else if (oProducto.tipo_producto == 7) { // carton de mejoras
        AumentarMejorasEquipacionPorCompraOferta(datosOferta);
      }
      
      // Runs after every branch, including when no product type matched.
      AudioFX(7);      
    }

    /// <summary>
    /// Public completion hook: it re-enables tooltips and marks the main-menu animation as
    /// finished.
    /// </summary>
    public void FinAnimacionMenuPrincipal() {
      bInfo = true;
      bFinAnimacion = true;
    }

    /// <summary>
    /// Waits for the return animation to end, then finishes the return and unlocks the background
    /// that BotonMenuVolverAtras locked.
    /// </summary>
    IEnumerator EsperarFinMenuPrincipal() {
      Animator aPanelBrillosMenu = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").GetComponent<Animator>();
      // Checks every 0.15 s and stops as soon as Balon is inactive or the glow Animator's layer 0
      // is in state "VNormal".
      while (GameObject.Find("/MenuPrincipal/GUI/PanelAnimaciones/Balon").activeSelf == true && !aPanelBrillosMenu.GetCurrentAnimatorStateInfo(0).IsName("VNormal")) {
        yield return new WaitForSeconds(0.15f);
      }
      if (bVolviendoAtras) {
        ReproducirCancionNormal();
        bInicio = false;
        aFormacion.SetTrigger("cerrar_menu_equipacion");
        mEquipacion.SetActive(false);
      }
      // Runs whether or not bVolviendoAtras is set, so every back navigation that locks the
      // background also unlocks it here.
      azp.DesbloquearFondo();
    }

    // Vuelve a sonar la canción del menú (la de GestorMusica) al regresar al menú principal, si la
    // música está activada en los ajustes.
    void ReproducirCancionNormal() {
      // The flag is reset before the music starts, so a second call does nothing until the next
      // return sets it again.
      if (bReproducirCancion) {
        bReproducirCancion = false;
        ActivarMusica();
      }
    }

    // Fin del inicio del menú: la carga inicial queda completa y EsperarInicioMenuPrincipal
    // desbloquea el fondo que GestorApp bloqueó antes de IniciarMenu.
    void FinalizarMenu() {
      carga_inicial_completa = true;
      StartCoroutine(EsperarInicioMenuPrincipal());
    }

    // Abrir Menú de Opciones
    public void MenuOpciones() {

      // Clears tooltips and applies the saved match-ambience setting before marking the options as
      // opening; no state is pushed here.
      AnularTooltips();

      gestorAmbientePartido.Activar(azp.DameAjustes().ambiente_partido_activo);
      bAbrirOpciones = true;      
    }

    // Abrir Perfil
    public void MenuPerfil() {
      // Ignores the tap while a profile open is already in progress; BotonMenuVolverAtras clears
      // the guard.
      if (bAbrirPerfil == false) {
        AnularTooltips();
        bAbrirPerfil = true;
        aPrincipal.SetTrigger("activar_menu_perfil");
        GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").
            GetComponent<Animator>().ResetTrigger("activar_brillos_menu");
        // Clears any pending return-to-main trigger so it cannot fire after the profile trigger.
        aPrincipal.ResetTrigger("activar_menu_principal");
        // Pushing PERFIL may close or replace the current top section first; see ApilarEstadoMenu.
        ApilarEstadoMenu(NAVEGACION_MENU_PERFIL);
      }
    }
    
    /// <summary>
    /// iArbolMenu is the back-stack of menu states, and iCimaArbolMenu is its top, where -1
    /// means empty. The depth is capped at 10 entries (indices 0..9). A push past that is logged
    /// and dropped, but the index stays incremented.
    /// </summary>
    public void ApilarEstadoMenu(int iEstado) {
      // For PERFIL pushed onto a non-empty stack, the top is first closed or replaced so that
      // profiles do not pile up. Trace for [PRINCIPAL, BEBIDAS]: going back closes the shop and
      // leaves [PRINCIPAL]; the recursive call pops PRINCIPAL silently and pushes, which leaves
      // [PERFIL].
      AnularTooltips();
      if (iEstado == NAVEGACION_MENU_PERFIL && iCimaArbolMenu >= 0) {
        // disminuye multimenús en el propio caso
        if (iArbolMenu[iCimaArbolMenu] == 
            NAVEGACION_BEBIDAS) {
          BotonMenuVolverAtras();
          // Going back cleared bAbrirPerfil, so the flag and the trigger are set again before the
          // recursive push.
          bAbrirPerfil = true;
          aPrincipal.SetTrigger("activar_menu_perfil");
          ApilarEstadoMenu(NAVEGACION_MENU_PERFIL);
          return;
        }
        else if (iArbolMenu[iCimaArbolMenu] == 
               NAVEGACION_MENU_PRINCIPAL ||
            iArbolMenu[iCimaArbolMenu] == 
               NAVEGACION_MENU_AJUSTES) {
          // PRINCIPAL or AJUSTES is dropped without animation, so the profile takes its slot.
          iCimaArbolMenu--;
        }
        else{
          // Any other section (shop, offers, profile, equipment) is closed with its own animation
          // before the push.
          BotonMenuVolverAtras();
        }
      }
      iCimaArbolMenu++;
      if (iCimaArbolMenu > 9) {
        azp.MensajeDebug("ERROR: Superado ApilarEstadoMenu");
        return;
      }
      iArbolMenu[iCimaArbolMenu] = iEstado;
    }
    
    /// <summary>
    /// Clears all eight section triggers so a queued one cannot fire after the back navigation sets
    /// its own trigger.
    /// </summary>
    private void ResetearTriggersMenu() {
      aPrincipal.ResetTrigger("activar_menu_competir");
      aPrincipal.ResetTrigger("activar_menu_retar");
      aPrincipal.ResetTrigger("activar_menu_entrenar");
      aPrincipal.ResetTrigger("activar_menu_tienda");
      aPrincipal.ResetTrigger("activar_menu_clasificacion");
      aPrincipal.ResetTrigger("activar_menu_perfil");
      aPrincipal.ResetTrigger("activar_menu_regalos");
      aPrincipal.ResetTrigger("activar_menu_opciones");
    }

    // Menús secundarios - Volver atrás
    public void BotonMenuVolverAtras() {
      
      // A newly registered team has its registration closed on the first back press.
      if (azp.SiNuevoEquipoRegistrado()) {
        azp.FinRegistro();
      }
      // These flags are cleared even when the stack is empty and the method returns early.
      bAbrirClasificacion = false;
      bAbrirTienda = false;
      bAbrirFormacion = false;
      bAbrirPerfil = false;
      if (iCimaArbolMenu < 0)
        return;
      
      ResetearTriggersMenu();
      switch (iArbolMenu[iCimaArbolMenu]) {
        // Return to the main screen: the background is locked, the song and the back flags are
        // set, and the wait coroutine unlocks the background once the animation settles.
        case NAVEGACION_MENU_PRINCIPAL:
          azp.BloquearFondo();
          bFinAnimacion = false;
          bReproducirCancion = true;
          bVolviendoAtras = true;
          bRegresoMenuPrincipal = true;
          aPrincipal.SetTrigger("activar_menu_principal");
          GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").
            GetComponent<Animator>().SetTrigger("activar_brillos_menu");
          StartCoroutine(EsperarFinMenuPrincipal());
          break;
        
        // Cerrar 'Bebidas', 'Billetes' y 'Monedas'
        case NAVEGACION_BEBIDAS:
          GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas").GetComponent<Button>().enabled = true;
          GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Billetes").GetComponent<Button>().enabled = true;
          GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Monedas").GetComponent<Button>().enabled = true;
          mTienda.GetComponent<Animator>().SetTrigger("cerrar_panel");
          break;
          
        // A formation preview that is still open is applied once before the shop closes.
        case NAVEGACION_MENU_TIENDA:
          if (bVerSimulacionSeleccionFormacion) {
            ModificarFormacion();
            bVerSimulacionSeleccionFormacion = false;
          }
          mTienda.GetComponent<Animator>().SetTrigger("cerrar_panel");
          break;

        // Same return animation as PRINCIPAL, but with no song restart and no equipment close.
        case NAVEGACION_MENU_PERFIL:
          azp.BloquearFondo();
          bFinAnimacion = false;
          aPrincipal.SetTrigger("activar_menu_principal");
          GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").
            GetComponent<Animator>().SetTrigger("activar_brillos_menu");
          StartCoroutine(EsperarFinMenuPrincipal());
          break;
          
        case NAVEGACION_MENU_PERFIL_EQUIPACION:
          if (bVerSimulacionSeleccionFormacion) {
            ModificarFormacion();
            bVerSimulacionSeleccionFormacion = false;
          }
          mEquipacion.GetComponent<Animator>().SetTrigger("cerrar_panel");
          break;
          
        // Settings are saved before the return animation starts.
        case NAVEGACION_MENU_AJUSTES:
          azp.BloquearFondo();
          bFinAnimacion = false;
          GuardarAjustes();
          aPrincipal.SetTrigger("activar_menu_principal");
          GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").
            GetComponent<Animator>().SetTrigger("activar_brillos_menu");
          StartCoroutine(EsperarFinMenuPrincipal());
          break;
        case NAVEGACION_MENU_TIENDA_OFERTAS:
          if (bVerSimulacionSeleccionFormacion) {
            ModificarFormacion();
            bVerSimulacionSeleccionFormacion = false;
          }
          mTienda.GetComponent<Animator>().SetTrigger("cerrar_panel");
          // Together with the pop after the switch, this removes two entries. For example,
          // [PRINCIPAL, TIENDA, TIENDA_OFERTAS] becomes [PRINCIPAL].
          iCimaArbolMenu--;
          break;
      }
      // The handled state is always popped here, after its case has run.
      iCimaArbolMenu--;
    }
    
    /// <summary>
    /// Called at the start of every navigation, so tooltips stop until RestaurarTooltips or
    /// FinAnimacionMenuPrincipal turns them on again.
    /// </summary>
    private void AnularTooltips() {
      tooltip.SetTrigger("inicio");
      bInfo = false;
    }
    
    public void RestaurarTooltips() {
      bInfo = true;
    }
    
    /// <summary>
    /// Charges the current level's price and raises one stat of datosInventario by 1. The check is
    /// greater-or-equal: 100 coins against a price of 100 is accepted. If the balance is short, the
    /// panel closes and no stat changes.
    /// </summary>
    public void BotonMejorarONPanelComprarMejoraEquipacion() { 
      // Hidden before the balance check, so it stays hidden even when the purchase is refused.
      GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON").SetActive(false);
      ParticleSystem particulasDivisas = null;

      switch (datos_nivel_actual.tipo_divisa) {
      case 1://MONEDAS
        if (datos_equipo.monedas >= datos_nivel_actual.cantidad_divisa) {
          particulasDivisas = GameObject.Find("/MenuPrincipal/ParticulasDivisas/FuenteMonedas").GetComponent<ParticleSystem>();
          DisminuirMonedasEquipo(datos_nivel_actual.cantidad_divisa);
        }
        else {
          GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("cerrar_panel");
          PanelSinMonedasSuficientes();
          return;
        }
        break;
        
      case 2://BILLETES
        if (datos_equipo.billetes >= datos_nivel_actual.cantidad_divisa) {
          particulasDivisas = GameObject.Find("/MenuPrincipal/ParticulasDivisas/FuenteBilletes").GetComponent<ParticleSystem>();
          DisminuirBilletesEquipo(datos_nivel_actual.cantidad_divisa);
        }
        else {
          GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("cerrar_panel");
          PanelSinBilletesSuficientes();
          return;
        }
        break;
      }
      //se lanza y reproduce efecto en destino sobre la posición del texto del panel de información de moneda.
      if (particulasDivisas != null) {
        particulasDivisas.Play();
      }
      // After each increment, nivel_mejora is recomputed with the upgraded stat checked last. For
      // punteria the order is fuerza, tiempo, punteria; for tiempo it is punteria, fuerza, tiempo;
      // for fuerza it is tiempo, punteria, fuerza.
      if (datos_nivel_actual.tipo_mejora.Equals("punteria")) {
        datosInventario.punteria++;
        if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else {
          datosInventario.nivel_mejora = 0;
        } 
      }
      else if (datos_nivel_actual.tipo_mejora.Equals("tiempo")) {
        // Example: punteria 9, fuerza 3, tiempo 5 raised to 6; punteria is checked first, so
        // nivel_mejora is 29 + 9 = 38.
        datosInventario.tiempo++;
        if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }
      }
      else if (datos_nivel_actual.tipo_mejora.Equals("fuerza")) {
        datosInventario.fuerza++;
        if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }        
      }
      // Goals are reset, the item is saved, and the panel closes after a delay.
      datosInventario.goles_marcados = 0;
      ActualizarEnInventario(datosInventario);
      StartCoroutine(RetrasarCierrePanelComprarMejoraEquipacion());     
    }

    /// <summary>
    /// Lights the filled dots of the offer's upgrade panel for up to three products, each adding
    /// cantidad/100 dots. The five dots are indices 0..4, so the base plus the added dots must not
    /// exceed 5, or the array index throws.
    /// </summary>
    IEnumerator MarcarMejorasPanelOfertaMejorasEquipacion(DatosOferta datosOferta, DatosInventario datosInventario) {
      yield return new WaitForSeconds(0.02f);
      Image fotoPuntos1 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelOfertaMejorasEquipacion/Ventana/BotoneraPuntos/Imagenes/Punto1/Punto_relleno").GetComponent<Image>();
      Image fotoPuntos2 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelOfertaMejorasEquipacion/Ventana/BotoneraPuntos/Imagenes/Punto2/Punto_relleno").GetComponent<Image>();
      Image fotoPuntos3 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelOfertaMejorasEquipacion/Ventana/BotoneraPuntos/Imagenes/Punto3/Punto_relleno").GetComponent<Image>();
      Image fotoPuntos4 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelOfertaMejorasEquipacion/Ventana/BotoneraPuntos/Imagenes/Punto4/Punto_relleno").GetComponent<Image>();
      Image fotoPuntos5 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelOfertaMejorasEquipacion/Ventana/BotoneraPuntos/Imagenes/Punto5/Punto_relleno").GetComponent<Image>();
      Image [] fotosPuntos = new Image[5] {fotoPuntos1, fotoPuntos2, fotoPuntos3, fotoPuntos4, fotoPuntos5};
      
      // Stored in the shared field; the first product starts from the catalog's base stat for this
      // item.
      datoEquipacion = azr.DameDatosEquipacionPorId(datosInventario.id_producto);
      if (datoEquipacion == null) {
        Debug.Log("Falta info equipación: " + datosInventario.id_producto);
      }      
      
      if (datosOferta.id_producto_1 == DatosInventario.TIPO_MEJORA_EQUIPACION_PUNTERIA) {
        int puntosBaseProducto = datoEquipacion.punteria;
        // Example: base punteria 2 and cantidad_producto_1 300 light dots 2, 3 and 4.
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_1/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
      else if (datosOferta.id_producto_1 == DatosInventario.TIPO_MEJORA_EQUIPACION_TIEMPO) {
        int puntosBaseProducto = datoEquipacion.tiempo;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_1/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
      else if (datosOferta.id_producto_1 == DatosInventario.TIPO_MEJORA_EQUIPACION_FUERZA) {
        int puntosBaseProducto = datoEquipacion.fuerza;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_1/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
      if (datosOferta.id_producto_2 == DatosInventario.TIPO_MEJORA_EQUIPACION_PUNTERIA) {
        // The second product starts from the inventory stat plus the dots the first product added.
        int puntosBaseProducto = datosInventario.punteria + datosOferta.cantidad_producto_1/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_2/100); i++) {
          fotosPuntos[i].enabled = true;
        }
        fotosPuntos[puntosBaseProducto].enabled = true;
      }
      else if (datosOferta.id_producto_2 == DatosInventario.TIPO_MEJORA_EQUIPACION_TIEMPO) {
        int puntosBaseProducto = datosInventario.tiempo + datosOferta.cantidad_producto_1/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_2/100); i++) {
          fotosPuntos[i].enabled = true;
        }
        fotosPuntos[puntosBaseProducto].enabled = true;
      }
      else if (datosOferta.id_producto_2 == DatosInventario.TIPO_MEJORA_EQUIPACION_FUERZA) {
        int puntosBaseProducto = datosInventario.fuerza + datosOferta.cantidad_producto_1/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_2/100); i++) {
          fotosPuntos[i].enabled = true;
        }
        fotosPuntos[puntosBaseProducto].enabled = true;
      }
      if (datosOferta.id_producto_3 == DatosInventario.TIPO_MEJORA_EQUIPACION_PUNTERIA) {
        // The third product adds the offsets of both earlier products to the inventory stat.
        int puntosBaseProducto = datosInventario.punteria + datosOferta.cantidad_producto_1/100 + datosOferta.cantidad_producto_2/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_3/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
      else if (datosOferta.id_producto_3 == DatosInventario.TIPO_MEJORA_EQUIPACION_TIEMPO) {
        int puntosBaseProducto = datosInventario.tiempo + datosOferta.cantidad_producto_1/100 + datosOferta.cantidad_producto_2/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_3/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
      else if (datosOferta.id_producto_3 == DatosInventario.TIPO_MEJORA_EQUIPACION_FUERZA) {
        int puntosBaseProducto = datosInventario.fuerza + datosOferta.cantidad_producto_1/100 + datosOferta.cantidad_producto_2/100;
        for (int i = puntosBaseProducto; i < puntosBaseProducto + (datosOferta.cantidad_producto_3/100); i++) {
          fotosPuntos[i].enabled = true;
        }
      }
    }

    /// <summary>
    /// Applies up to three stat upgrades from an offer in order. The product codes are 3 for
    /// punteria, 2 for tiempo and 1 for fuerza, and each cantidad_producto is added unchanged.
    /// nivel_mejora is recomputed after each product, so the last product applied decides it.
    /// </summary>
    private void AumentarMejorasEquipacionPorCompraOferta(DatosOferta datosOferta) {
      GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON").SetActive(false);
      // First slot; uses the same check order as BotonMejorarONPanelComprarMejoraEquipacion for
      // the stat being raised.
      if (datosOferta.id_producto_1 == 3) {
        datosInventario.punteria += datosOferta.cantidad_producto_1;
        if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else {
          datosInventario.nivel_mejora = 0;
        } 
      }
      else if (datosOferta.id_producto_1 == 2) {
        datosInventario.tiempo += datosOferta.cantidad_producto_1;
        if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }
      }
      else if (datosOferta.id_producto_1 == 1) {
        datosInventario.fuerza += datosOferta.cantidad_producto_1;
        if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }        
      }
      // The second slot adds to the stats that the first slot may already have changed.
      if (datosOferta.id_producto_2 == 3) {
        datosInventario.punteria += datosOferta.cantidad_producto_2;
        if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else {
          datosInventario.nivel_mejora = 0;
        } 
      }
      else if (datosOferta.id_producto_2 == 2) {
        datosInventario.tiempo += datosOferta.cantidad_producto_2;
        if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }
      }
      else if (datosOferta.id_producto_2 == 1) {
        datosInventario.fuerza += datosOferta.cantidad_producto_2;
        if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }        
      }
      // The third slot; an id that matches none of the three codes leaves the stats and
      // nivel_mejora as they are.
      if (datosOferta.id_producto_3 == 3) {
        datosInventario.punteria += datosOferta.cantidad_producto_3;
        if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else {
          datosInventario.nivel_mejora = 0;
        } 
      }
      else if (datosOferta.id_producto_3 == 2) {
        datosInventario.tiempo += datosOferta.cantidad_producto_3;
        if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }
      }
      else if (datosOferta.id_producto_3 == 1) {
        datosInventario.fuerza += datosOferta.cantidad_producto_3;
        if (datosInventario.tiempo < 10) {
          datosInventario.nivel_mejora =
              19 + datosInventario.tiempo;
        }
        else if (datosInventario.punteria < 10) {
          datosInventario.nivel_mejora =
              29 + datosInventario.punteria;
        }
        else if (datosInventario.fuerza < 10) {
          datosInventario.nivel_mejora =
              9 + datosInventario.fuerza;
        }
        else {
          datosInventario.nivel_mejora = 0;
        }        
      }
      // Same ending as a single upgrade: goals reset, the item saved, and a delayed panel close.
      datosInventario.goles_marcados = 0;
      ActualizarEnInventario(datosInventario);
      StartCoroutine(RetrasarCierrePanelComprarMejoraEquipacion());     
    }    
    
  }

}
