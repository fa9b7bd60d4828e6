/*
 * Runs a match of pieces (chapas) and a ball as a Photon MonoBehaviour. IniciarJuego picks the
 * match type, the bonus banner and the team records, then hands off to IniciarPartido through
 * InicializarCuandoListoDatosEquipo. PrepararInicioPartido loads kits, formations and each side's
 * time, aim and force values, and fills the HUD. During play, PrepararMarcadores turns the aim
 * drag into a clamped length and a hold time, which MostrarLineaDireccionDisparo and
 * MostrarLineaPunteria use to draw the curved aim line, the arrow and a straight or bounced
 * preview. Pause notices and a three-step RPC chain resync two devices, and shared flags such as
 * atc, siFlechas, siMensajeFTUE and pausado step the tutorial through MensajesFTUE, PruebaFTUE and
 * ControlPruebaFTUE.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel{
    public partial class ControladorJuego : Photon.MonoBehaviour
    {

        public Material material_efecto_linea_diparo;

        /// <summary>
        /// Private but marked [SerializeField], so Unity fills it from the inspector.
        /// </summary>
        [SerializeField] private Sprite[] digitos_marcador;

		/// <summary>
		/// Action and match-type codes. Inside IniciarJuego, tipo_partido is compared only with
		/// ACCION_TIPO_PARTIDO_TFTUE (12), to set up the tutorial match; the other match-type tests
		/// in this class use the literals 1 to 4.
		/// </summary>
		const int ACCION_IDENTIFICADOR_PARTIDO = 100;
		const int ACCION_TIPO_PARTIDO_MULTIJUGADOR = 8;
		const int ACCION_TIPO_PARTIDO_ENTRENAMIENTO = 9;
		const int ACCION_TIPO_PARTIDO_CANTERA = 10;
		const int ACCION_TIPO_PARTIDO_COMPETICION = 11;
		const int ACCION_TIPO_PARTIDO_TFTUE = 12;
		const int ACCION_NO_MARCAR_GOL = 13;
		const int ACCION_MARCAR_GOL = 14;
		const int ACCION_NO_MARCAR_GOL_RESULTADO = 15;
		const int ACCION_TIPO_CAMBIO_VISTA = 20;
		const int ACCION_TIPO_REINICIO_PARTIDO = 21;

		private const float ANGULO_HABILIDAD_BOMBEAR = 0.01f;
		private const float ANGULO_HABILIDAD_BOMBEAR_INVERSO = 0.5f;
		private const float FUERZA_HABILIDAD_BOMBEAR = 0.1f;
		private const float ANCHO_FLECHAS_TEMPORIZADOR = 2f;
		private const float DISTANCIA_FLECHAS_TEMPORIZADOR = 0.1f;
		private const float INCLINACION = 10f;
		private const float ANGULO_DISPARO_BOT = 0.01f;
		private const float ANCHO_FLECHAS_TEMPORIZADOR_BOT = 2f;

		private GameObject objeto_1;
		private GameObject objeto_2;
		private GameObject objeto_3;
		private GameObject flecha_puntero;
		private GameObject objeto_4;
		private GameObject triplicadorTriangulo_plano_1;
		private GameObject triplicadorTriangulo_plano_2;
		private GameObject triplicadorTriangulo_plano_3;
		private GameObject triplicadorTriangulo_plano_4;
		private GameObject triplicadorTriangulo_plano_5;
		private GameObject triplicadorTriangulo_plano_6;
		private GameObject objeto_5;
		private GameObject jugador_seleccionado;
		private GameObject objeto_6;
		private GameObject panel_jugadores;
		private GameObject objeto_7;
		private GameObject objeto_8;
		private GameObject objeto_9;
		private GameObject objeto_10;
		private GameObject mensaje_esperando_contrario;
		private GameObject mensaje_reconectando_contrario;
		private GameObject mensaje_gol_nulo_saque;
		private GameObject objeto_11;
		private GameObject objeto_12;
		private GameObject objeto_13;
		private GameObject objeto_14;
		private GameObject objeto_15;
		private GameObject objeto_16;
		private GameObject objeto_17;
		private GameObject objeto_18;
		private GameObject objeto_19;
		private GameObject objeto_20;
		private GameObject objeto_21;
		private GameObject objeto_22;
		private Toggle toggle_1;
		private Toggle toggle_2;
		private Toggle toggle_3;
		private Toggle toggle_4;
		private Image imagen_1;
		private Image imagen_2;
		private Image imagen_3;
		private Image imagen_4;
		private Image imagen_5;
		private Image imagen_6;
		private Image spriteEmoticonoVisitante;
		private Image imagen_7;
		private GameObject objeto_23;
		private GameObject objeto_24;
		private Ray rayo_toque;
		private Acciones accion_jugada;
		private Vector2 vectorDireccionPunteria;
		private Vector2 ant;
		private Vector2 anu;
		private Vector2 anv;
		private Vector2 posicionCentroInferiorMarcador;
		private Vector2 posicion_final_disparo;
		private Vector2 posicion_disparo;
		private Vector2 rebotePlano1;
		private Vector2 vector_auxiliar_2;
		private Vector3 posicionLinea;
		private Vector3 vectorDesplazamientoMarcador;
		private Vector3 vector_auxiliar_3;
		private Vector3 vectorDesplazamientoTriangulo;
		private Vector3 vectorDesplazamientoTrianguloLateral;
		private Vector3 vectorDesplazamientoDobleTriangulo;
		private Text texto_1;
		private Text texto_2;
		private Text texto_3;
		private Text texto_4;
		private Animator animador_1;
		private Animator animador_2;
		private Animator animador_3;
		private Animator animador_4;
		private Animator animacion_portero_contrario;
		private Animator animador_5;
		private Animator animador_6;
		private Animator animador_7;
		private Animator han_EmoticonoVisitante;
		private Animator animador_8;
		private Animator animador_9;
		private Animator animador_10;
		private Animator animador_11;
		private Slider slider_1;
		private Slider slider_2;
		private Slider slider_3;
		private Sprite spriteEscudoLocal;
		private Sprite spriteEscudoVisitante;
		private Sprite spriteEscudoVisitanteinvertido;
		private Sprite sprite_1;
		private Sprite sprite_2;
		private Sprite sprite_3;
		private Sprite sprite_4;
		private Texture textura_local;
		private Texture texturaEquipacion2;
		private Texture texturaEquipacion2inv;
		private Texture textura_1;
		private Texture textura_2;
		private Transform transform_auxiliar;
		private ParticleSystem particulas_1;
		private ParticleSystem particulas_2;
		private ParticleSystem particulas_3;
		private ParticleSystem particulas_4;
		private ParticleSystem particulas_5;
		private ParticleSystem particulas_6;
		private ParticleSystem particulas_7;
		private ParticleSystem particulas_8;
		private ParticleSystem particulas_9;
		private ParticleSystem particulas_10;
		private ParticleSystem particulas_11;
		private ParticleSystem particulas_12;
		private ParticleSystem particulas_13;
		private ParticleSystem particulas_14;
		private ParticleSystem particulas_15;
		private ParticleSystem particulas_16;
		private ParticleSystem particulas_17;
		private CanvasGroup grupo_canvas;
		private Quaternion matrixBase;
		private Quaternion angulo_chapa;
		/// <summary>
		/// lineaPunteria draws the curved aim arc of 100 points; lineaPunteria_tercera draws the
		/// straight or bounced shot preview of 2 or 3 points.
		/// </summary>
		private LineRenderer lineaPunteria;
		private LineRenderer lineRenderer;
		private LineRenderer lineaPunteria_tercera;
		private DatosClasificacion datosClasificacion;
		private DatosClasificacion datosClasificacionBot;
		private DatosCompeticion juego;
		private DatosFormacion datos_formacion_auxiliar;
		private DatosEquipo datos_equipo_local;
		/// <summary>
		/// Created up front instead of left null, so IniciarJuego can set
		/// datos_equipo_visitante.id_equipacion for a type 4 match before a team record is assigned
		/// to this field.
		/// </summary>
		private DatosEquipo datos_equipo_visitante = new DatosEquipo();
		private EstadisticaEquipo estadistica_equipo;
		private ControladorEquipos controlador_equipos;
		private ControlCamaras control_camaras;
		private ControladorBalon objBalon;
		private ControladorChapa controlador_chapa;
		private GestorApp gestor_app;
		private GestorMultiplayer gestor_multiplayer;
		private GestorEfectosSonidos controladorAudioMenu;
		private GestorAmbientePartido controladorAudio;
		private DatosFirebase BD;
		/// <summary>
		/// Length of the aim drag, set by PrepararMarcadores and clamped there to at most 2.
		/// MostrarLineaDireccionDisparo scales the arc by it, and MostrarLineaPunteria draws only
		/// when it exceeds 0.5.
		/// </summary>
		private float distancia_puntero;
		private float valor_1;
		private float ard;
		private float valor_2;
		/// <summary>
		/// Derived in PrepararMarcadores from the drag length and the force of the side on turn; it
		/// never ends below 0.1.
		/// </summary>
		private float tiempoActualPulsacionMarcadorFlotante;
		private float punto_escalar_disparoleft;
		private float punto_escalar_disparoforward;
		private float DISTANCIA_MARCADOR_PUNTERO;
		private float PASO_FUERZA_DISPARO;
		private float ark;
		/// <summary>
		/// Base force of the home side, with fuerza_minima_contrario for the rival.
		/// PrepararInicioPartido adds 0.1 per force point when that force exceeds 1, on top of
		/// whatever value the field already holds.
		/// </summary>
		private float fuerza_minima;
		private float fuerza_minima_contrario;
		private float arn;
		private float direccionX;
		private float direccionZ;
		private float anglerad;
		private float radio;
		private float anguloGrado;
		private float art;
		private int entero_1;
		private int entero_2;
		private int golesLocal;
		private int golesVisitante;
		/// <summary>
		/// Holds 10 while the home side has the turn and 20 for the away side. The aim code and the
		/// reconnect handlers branch on these two values.
		/// </summary>
		private int equipo_turno;
		private int entero_3;
		private int entero_4;
		private int entero_5;
		private int entero_6;
		/// <summary>
		/// Match type, set by IniciarJuego from its first argument. The code tests it against 1, 2,
		/// 3, 4 and ACCION_TIPO_PARTIDO_TFTUE.
		/// </summary>
		private int tipo_partido;
		private int tiempo_maximo_equipo_local;
		private int tiempo_maximo_equipo_visitante;
		private int intentos_prueba_ftue;
		private int entero_7;
		private int ftue_nivel_actual;
		/// <summary>
		/// Aim level per side. MostrarLineaPunteria draws no preview at 1, a straight preview of
		/// length punteria / 2 above that, and the bounce preview only at 10.
		/// </summary>
		private int punteria_equipo_local;
		private int punteria_equipo_visitante;
		private int entero_8;
		private bool indicador_1;
		private bool indicador_2;
		private bool indicador_3;
		private bool indicador_4;
		private bool indicador_5;
		private bool indicador_6;
		/// <summary>
		/// Set while a connection notice, a tutorial fade or the tutorial result sequence holds the
		/// match. Sincronizar and PUNRPC_Q clear it when both devices resume.
		/// </summary>
		private bool pausado;
		private bool indicador_7;
		private bool esperandoPulsarBalon;
		private bool indicador_8;
		private bool indicador_9;
		private bool indicador_10;
		private bool indicador_11;
		private bool indicador_12;
		private bool indicador_13;
		private bool indicador_14;
		/// <summary>
		/// IniciarJuego sets it to true only for the tutorial match type. MensajesFTUE,
		/// ControlPruebaFTUE and BotonFinalizarTFUE act on the tutorial only when it and
		/// gestor_app.SiNuevoEquipoRegistrado() are both true, and SimulandoSeleccion waits on it.
		/// </summary>
		private bool atc;
		private bool ftue_espera;
		private bool iniciarCronometroPasoActual;
		private bool siFlechas;
		private bool indicador_15;
		private bool indicador_16;
		private bool indicador_17;
		private bool paso_tutorial_finalizado;
		private string nombre_local;
		private string nombre_visitante;
		private string cadena_1;
		private string cadena_2;
		private ControladorHabilidad habilidad_bombear;
		private DatosInventario inventario_bombeo;
		private RaycastHit atp;
		private RaycastHit infoImpactoLinea;
		/// <summary>
		/// Match state. SimulandoSeleccion waits on ESPERANDO_SELECCION_JUGADOR, and the sync and
		/// waiting paths set ESPERANDO.
		/// </summary>
		private Estado estado_partido;
		private DatosEquipacion datos_equipacion_local;
		private DatosFormacion datos_formacion_visitante;
		private DatosFormacion datos_formacion_local;
		private DatosPartidoEntrenamiento datos_partido_entrenamiento;
		private GestorDeltaDNA gestor_deltaDNA;
		private EstadisticaPartido estadistica_partido;
		private Color aty;
		private GameObject balon;
		private float arc;
		private DatosEquipo datosEquipo;
		private Image spriteEmoticonoLocal;
		private Animator han_EmoticonoLocal;
		private Image imagen_marcador_local;
		private Image imagen_marcador_visitante;
		private Text marcadorL;
		private Text marcadorV;
		private GameObject marcador_flotante;
		private GameObject efecto_banda_gol;
		private Animator han_EfectoBandaGol;
		private GameObject marcadorFlotanteGol;
		private Animator han_AnimacionGol;
		private GameObject marcadorFlotanteGolEnPropiaPuerta;
		private Animator han_AnimacionPitidoGolNulo;
		private GameObject amj;
		private GameObject pantalla_contrario_abandona;
		private Animator han_HUD;
		private Slider sliderVolumenEfectos;
		private Slider sliderVolumenMusica;
		private Slider sliderVolumenAudienciaPartido;
		private Toggle toggleActivarEfectosSonido;
		private Toggle toggleActivarMusica;
		private Toggle toggleActivarAmbientePartido;
		private GameObject objListaFormaciones;
		private GameObject boton_emoticonos;
		private Animator han_MenuEmoticonos;
		private Animator han_MenuHabilidades;
		private Toggle toggle_habilidades;
		private ParticleSystem confeti_3d_1;
		private ParticleSystem confeti_3d_2;
		private ParticleSystem confeti_3d_3;
		private ParticleSystem aqc;
		private ParticleSystem aqd;
		private ParticleSystem aqe;
		private ParticleSystem particulas_monedas_abandono;
		private ParticleSystem coinsLeftVictory;
		private ParticleSystem coinsRightVictory;
		private GameObject turno_chapa_local;
		private GameObject turno_chapa_visitante;
		private GameObject als;
		private GameObject alt;
		private GameObject circulo_linea_potencia;
		private Image anf;
		private int IDJugador;
		private int IDEquipoGol;
		private Image Balon_FTUE;
		private Image GACars_tutorial;
		private Text GACars_tutorial_txt;
		private Image alert_NoPremio;
		private GameObject alw;
		private GameObject amf;
		private GameObject amh;
		private GameObject contenedor_habilidades;
		private float anguloMarcado;
		private Image imagen_tipo_camara;
		private Ray anq;
		private Vector2 aoa;
		private Vector3 aoc;
		private Vector3 aod;
		private Text texto_tiempo_partido;
		private Text aok;
		private Animator aov;
		private Animator animador_panel_ayuda;
		private Sprite apg;
		private Sprite aph;
		private ParticleSystem particulas_monedas_local_versus;
		private ParticleSystem particulas_monedas_visitante_versus;
		private bool apuntando;
		private ParticleSystem apw;
		private ParticleSystem apx;
		private ParticleSystem apy;
		private ParticleSystem apz;
		private ParticleSystem aqa;
		private ParticleSystem aqb;
		private CanvasGroup grupo_emoticonos;
		private float are;
		private int arv;
		private int arz;
		private int asa;
		private int asc;
		private int ash;
		private int asl;
		private bool asm;
		private bool asn;
		private bool aso;
		private bool asq;
		private bool asr;
		private bool ast;
		private bool asv;
		private bool asw;
		private bool asx;
		private bool asy;
		private bool asz;
		private bool ata;
		private bool atb;
		private bool atg;
		private bool ath;
		private bool ati;
		private AudioSource audio_comprando_butacas;
		private AudioSource audio_marcador;
		private AudioSource audio_marcador_multiplayer;
		private AudioSource audio_premio_monedas;
		private AudioSource audio_premio_ventana;
		private bool balonEntro;
		private GameObject balon_parado_referencia;
		private Button boton_accion;
		private Color color_inicial_imagen;
		/// <summary>
		/// Alpha of a tutorial sign during its fade-in, counted from 0 to 255. MensajesFTUE adds
		/// Time.deltaTime × 300 on each run, so at 60 frames per second one run adds about 5.
		/// </summary>
		private float color_letrero_ftue1;
		private float color_letrero_ftue2;
		private int competicion_activa;
		private GameObject cuentaatrasfinal;
		/// <summary>
		/// Both bonus records start empty, so activo reads 0 and IniciarJuego shows no banner
		/// unless one of its branches sets activo to 1.
		/// </summary>
		private DatosBono datos_bono_fin_semana = new DatosBono();
		private DatosBono datos_bono_instancia = new DatosBono();
		private DatosEquipacion datos_equipacion;
		private DatosEquipo datos_equipo_clasificacion_rival;
		private DatosEquipo datos_equipo_clasificacion_usuario;
		private DatosEquipo datos_equipo_retante;
		private float distPInicialMarcador;
		private bool en_salvaguarda_pase;
		private int fase_actual_ftue;
		private bool fase_final;
		private bool finPartido;
		private bool finTraining;
		private GameObject flecha_ftue;
		private GameObject flecha_ftue_barrera;
		private GameObject flecha_ftue_jugador;
		private GameObject flecha_ftue_turno;
		private Animator ftue_animador;
		private bool ftue_correcto;
		private bool ftue_en_curso;
		/// <summary>
		/// Step of MensajeGolNuloSaque. At 0 it shows the first sign, at 1 it swaps the sign and
		/// hides it, and at 2 or more it does nothing.
		/// </summary>
		private int ftue_fase3_pase_mostrado;
		private TextosFTUE ftue_mensajes = new TextosFTUE();
		private int ftue_superado_nivel;
		private bool habilidadGolEnPropiaPuertaAplicada;
		private Animator han_MarcadorGol;
		private bool hayUsuarioRegistrado;
		private bool hayZoom;
		private bool hay_que_ratonear;
		private int id_competicion_partido_cantera;
		private Texture textura_equipacion_local;
		private Texture textura_equipacion_visitante;
		private Image imagen_concepto;
		private Image imagen_contrario;
		private Image imagen_versus;
		private bool inactividad;
		/// <summary>
		/// Stored coroutine instances, so MensajesFTUE can pass the same object to StartCoroutine
		/// and to StopCoroutine.
		/// </summary>
		private IEnumerator iniciarCronometroFTUEFase;
		private IEnumerator iniciarCronometroFTUEIntentoEquilibrar;
		private IEnumerator iniciarCronometroFTUEIntentoPaso;
		private int iniciarCronometroFTUEPruebaMGolP;
		private int jornada_actual;
		private Text letrero_ftue_fase1;
		private Text letrero_ftue_fase2;
		private Text letrero_ftue_fase3;
		private Text mensaje_bono_personalizado;
		private Image mensaje_ftue_PRUEBA;
		private Image mensaje_ftue_fase1;
		private Image mensaje_ftue_fase2;
		private Image mensaje_ftue_fase3;
		private bool menuActivo;
		private int numero_equipo_ia;
		private GameObject objMenuHabilidades;
		private DatosEquipo other_player;
		private GameObject panel_bono_personalizado;
		private GameObject panel_efecto_versus;
		private GameObject panel_rival;
		private bool partidoControlIA;
		private bool partido_tras_ftue;
		private bool pintar_marcador_interrogacion;
		private bool pitadoFuera;
		private bool pitadoGol;
		private Transform portero_local;
		private Vector3 posicionInicialChapa;
		private Vector2 posicion_jugador;
		private bool quiere_saltar_pase_forzado;
		private string ruta_bono;
		/// <summary>
		/// Chooses the no-prize outcome in the last tutorial step of MensajesFTUE. Value 0 adds two
		/// home goals, 1 changes no score, 2 adds one goal to each side, and 3 copies the home
		/// goals to the away side.
		/// </summary>
		private int seleccion_resultado_aleatoria_recompensa;
		private bool siCambioFormacion;
		private bool siHabilidadGolGuenteActiva;
		private bool siMensajeFTUE;
		private bool siPaseForzado;
		private bool siguiente_disparo_exacto;
		private bool simulacionHecha;
		private bool simulacionPartido;
		private bool simular_contrario;
		private Sprite sprite_equipacion;
		private Sprite sprite_equipacion_invertido;
		private AudioClip swCoinCount;
		private AudioClip swCoinFall;
		private int syncIndentificadorLocal;
		private int tipo_equipacion;
		private Animator toolTip_Animator;
		private GameObject tutorial_1;
		private GameObject tutorial_2;
		private GameObject tutorial_3;
		private bool usuarioRegistroCorrecto;
		private GameObject ventana_premio;
		private int vrMcMonedasEntrada;
		private const float INTERVALO_SPAM_EMOTICONOS = 5f;

		// Datos de un bono (fin de semana o de instancia) que se muestra al inicio del partido.
		private class DatosBono {
			public float valor_tiempo;
			public int valor_monedas;
			public int valor_experiencia;
			/// <summary>
			/// 1 marks the bonus as active; IniciarJuego tests for exactly 1.
			/// </summary>
			public int activo;
			public string nombre;
			public string ruta_imagen;
		}

		// Textos de los mensajes del tutorial, por número.
		private class TextosFTUE {
			/// <summary>
			/// Returns the number itself as decimal text, so Dame(6) yields "6", and the tutorial
			/// signs show that string.
			/// </summary>
			public string Dame(int numero){
				return numero.ToString();
			}
		}

		private void PosicionarFigurasPortero(){
			// Las figuras de los porteros están colocadas en la escena.
		}

		IEnumerator CrearImagenJugador(){
			yield break;
		}

		IEnumerator SolicitarEcuacion(){
			yield break;
		}

		/// <summary>
		/// Writes both score texts from golesLocal and golesVisitante, replacing what they held,
		/// and shows or hides the floating scoreboard according to mostrar.
		/// </summary>
		private void PintarMarcador(bool mostrar){
			marcadorL.text = golesLocal.ToString();
			marcadorV.text = golesVisitante.ToString();
			marcador_flotante.SetActive(mostrar);
		}

		/// <summary>
		/// Copies the home goals onto the away side, after which SiPartidoEmpatado returns true;
		/// for example 2–0 becomes 2–2.
		/// </summary>
		private void DejarPartidoEmpatado(){
			golesVisitante = golesLocal;
		}

		/// <summary>
		/// Common end of a match. abandono true goes to AbandonarJuego and false goes to
		/// FinPartido.
		/// </summary>
		private void AcaboPartido(bool abandono){
			if (abandono) {
				AbandonarJuego();
			} else {
				FinPartido();
			}
		}

		// El partido termina y se pasa a la pantalla de resultados (FinPartido la muestra).
		private void PasaAZonaResultadosBareanMaster(){
			FinPartido();
		}

		private void ActivarReproductorVideo(int id_video){
			// Records the competition match as played on gestor_app, then ends the match normally.
			// MensajesFTUE reaches this on the prize path.
			gestor_app.PartidoCompeticionJugado();
			AcaboPartido(false);
		}

		private bool BuenaConexionP2P(){
			// Reports only whether gestor_multiplayer still sees the opponent as connected; the
			// method measures nothing about the link itself.
			return gestor_multiplayer.SiContrarioConectado();
		}

		IEnumerator FTUE(int fase){
			// The phase is stored first so MensajesFTUE reads it, and this coroutine then waits
			// until MensajesFTUE finishes.
			fase_actual_ftue = fase;
			yield return StartCoroutine(MensajesFTUE());
		}

		// Con los datos de los dos equipos listos empieza la partida: datos comunes (idioma, estadísticas, inventario,
		// sala del modo), estado inicial y fin de la carga.
		private void InicializarCuandoListoDatosEquipo(){
			// Passes the training data, the match type, gestor_app's competition data and the
			// user's team record that IniciarJuego stored in datosEquipo.
			StartCoroutine (IniciarPartido (datos_partido_entrenamiento, tipo_partido, gestor_app.DameDatosCompeticion (), datosEquipo));
		}

		public bool SiPartidoEmpatado(){
			return golesLocal == golesVisitante;
		}
	 
		// TFUE - Iniciar cronómetro pasos tutorial
		public void SaltarPaso(){
			// Clears the wait for the ball tap and marks the step timer to start. These are the
			// same flags ControlPruebaFTUE sets after a counted attempt.
			ftue_espera = true;
			iniciarCronometroPasoActual = true;
			esperandoPulsarBalon = false;
		}

		/* SIMULAR EL COMPORTAMIENTO DEL OPONENTE HUMANO O BOT */
		private void SimularContrarioHumano()
		{ 
			// Generar número aleatorio entre 1 - 1000
			System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
			// Next(1, 1000) yields 1 to 999. Values 901–999 (99 of them) send an emoticon, 1–99
			// (99 of them) trigger the bot's pump skill, and the rest do nothing, so each action
			// has close to a 10% chance per call.
			int aux2 = rnd.Next(1, 1000);

			if (aux2 > 900)// enviar emoticono
			{ 
			
	            // Next(1, 9) yields 1 to 8, so the path ends in a digit from 1 to 8, such as
	            // Emoticonos/Emoticono_3. Resources.Load returns null when no asset matches the
	            // path.
	            int aux3 = rnd.Next(1, 9); // escojo un emoticono aleatorio
	            spriteEmoticonoVisitante.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_" + aux3.ToString());
				han_EmoticonoVisitante.SetBool("emoticono_activar", true);
			}
			else if (aux2 < 100)// activar habilidad bombear
			{
				// Hands the pump skill to the ball controller on the bot's behalf.
				objBalon.HabilidadBombearBotActiva();
			}
        }

		/* SIMULAR EL SEGUNDO JUGADOR BOT */
		IEnumerator EsperarBot(){
			// Random.Range with floats includes both ends, so a single simulated action follows
			// after 1 to 3 seconds.
			yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 3f));
			SimularContrarioHumano ();
		}

		IEnumerator SimulandoSeleccion(){
			// In the tutorial this blocks until some other code puts the match into
			// ESPERANDO_SELECCION_JUGADOR, for example FinPasoTutorial; outside it the rival goes on at
			// once. The state is switched away at once so the rival's piece is selected only once per wait.
			yield return new WaitUntil (() => !atc || estado_partido==Estado.ESPERANDO_SELECCION_JUGADOR);
			estado_partido = Estado.INICIALIZANDO_PARTIDO;
			StartCoroutine (SimularJugadaContrario ());
		}

		public void FinPasoTutorial(){
			// Setting ESPERANDO_SELECCION_JUGADOR is what releases a waiting SimulandoSeleccion,
			// which then switches the state away and starts the rival's move.
			paso_tutorial_finalizado = true;
			estado_partido = Estado.ESPERANDO_SELECCION_JUGADOR;
		}

		IEnumerator EsperarRetoAnulado(){
			yield return new WaitForSeconds (1);
			gestor_app.CargarMenuPrincipal ();
		}

		/* FIN FTUE */
		public void BotonFinalizarTFUE(bool siguiente_fase){
			// Every branch ends in CargarMenuPrincipal. Only for a newly registered team in the
			// tutorial (atc) does continuing also log landmark 21, and repeating also call
			// RepetirFTUE before the menu loads.
			if (siguiente_fase) {// Salir a menu principal
				if (gestor_app.SiNuevoEquipoRegistrado () && atc) {
                    gestor_deltaDNA.ftueLandmark(21, "PulsaContinuar", null, null, null);
					gestor_app.CargarMenuPrincipal();
				} else {// FINALIZACIÓN DEL TFUE
					gestor_app.CargarMenuPrincipal();
				}
			} else {
				// Repetir tutorial FTUE
				if(gestor_app.SiNuevoEquipoRegistrado() && atc){
					gestor_app.RepetirFTUE();
					gestor_app.CargarMenuPrincipal();
				}else{
					gestor_app.CargarMenuPrincipal();
				}
			}
		}

		/* SECCIÓN - CAMBIO CÁMARA MIRILLAS */
		public void CambioCamara(string codigo, string cam){
		}

        private void DesactivarMensajesDurantePartido(){
			// Hides all three in-match notices so the caller can then show exactly one.
			mensaje_gol_nulo_saque.SetActive (false);
			mensaje_esperando_contrario.SetActive (false);
			mensaje_reconectando_contrario.SetActive (false);
        }

		/* SECCIÓN - MENSAJE CONEXIÓN EN PARTIDOS MULTIJUGADOR */
		public void ActivarMensajeEsperandoConexion(){
			// Freezes play while waiting. The flag stays set until Sincronizar or PUNRPC_Q clears
			// it, after DesactivarMensajeEsperandoConexion runs.
			pausado = true;

			DesactivarMensajesDurantePartido ();
			mensaje_esperando_contrario.gameObject.SetActive (true);
			// The mensajes_extras bool on the rival goalkeeper's animator goes up with the notice
			// and comes down when the notice is removed.
			animacion_portero_contrario.SetBool ("mensajes_extras", true);
			OcultarMarcadores ();
		}

		public void DesactivarMensajeEsperandoConexion(){
			animacion_portero_contrario.SetBool ("mensajes_extras", false);
			mensaje_esperando_contrario.gameObject.SetActive (false);

			// equipo_turno holds 10 for the home side's turn and 20 for the away side's. Only the
			// device whose turn it is restarts the sync, so exactly one side sends PUNRPC_Q.
			if (equipo_turno == 10 && SiSoyEquipoLocal ()) {
				Sincronizar ();
			} else if (equipo_turno == 20 && SiSoyEquipoVisitante ()) {
				Sincronizar ();
			}
		}

		/* SECCIÓN RPCs CONTROLAR ANIMACIONES EN AMBOS DISPOSITIVOS */
		[PunRPC]
		public void PUNRPC_R(){
			// Second step of the resync. It runs on the device that sent PUNRPC_Q, once the other
			// side has reset, and sends its final ball and team state. It then passes ard on
			// through PUNRPC_D as the third step.
			objBalon.EnviarEstadoFinal ();
			controlador_equipos.EnviarEstadoFinal ();
			photonView.RPC ("PUNRPC_D", PhotonTargets.Others, ard);
		}

		[PunRPC]
		public void PUNRPC_Q(){
			// First step, received by the device not on turn. It resets ball and teams for a new
			// play and answers with PUNRPC_R. It then resets its own action, state and turn clock
			// the same way Sincronizar did on the sender.
			objBalon.InicioJugada ();
			controlador_equipos.InicioJugada ();
			photonView.RPC ("PUNRPC_R", PhotonTargets.Others);
			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;
			RestablecerCronometroTurno ();
			pausado = false;
		}

		/**
		 *	Sincronizar controladores
		 **/
		private void Sincronizar (){
			// Called from the reconnect handlers by the device whose turn it is. The local reset
			// after sending leaves both devices in ESPERANDO, with a fresh turn clock and play
			// unpaused.
			photonView.RPC ("PUNRPC_Q", PhotonTargets.Others);
			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;
			RestablecerCronometroTurno ();
			pausado = false;
		}

		/**
		 *	Sección - Mensaje oponente reconectando
		 **/
		public void ActivarMensajeOponenteReconectando(){
			// Same pause and hide sequence as ActivarMensajeEsperandoConexion, but it shows the
			// reconnecting notice instead.
			pausado = true;

			DesactivarMensajesDurantePartido ();
			mensaje_reconectando_contrario.gameObject.SetActive (true);
			animacion_portero_contrario.SetBool ("mensajes_extras", true);
			OcultarMarcadores ();
		}

		/**
		 *	Sección - Mensaje oponente reconectando
		 **/
		public void DesactivarMensajeOponenteReconectando(){
			animacion_portero_contrario.SetBool ("mensajes_extras", false);
			mensaje_reconectando_contrario.gameObject.SetActive (false);

			// Same turn-owner rule as DesactivarMensajeEsperandoConexion: 10 on the home device or
			// 20 on the away device restarts the sync.
			if (equipo_turno == 10 && SiSoyEquipoLocal ()) {
				Sincronizar ();
			} else if (equipo_turno == 20 && SiSoyEquipoVisitante ()) {
				Sincronizar ();
			}
		}

		/**
		 *	Sección - Falso oponente creado ad hoc para partido entrenamiento. 
        		  "Trucado" para que el usuario vea un supuesto equipo oponente invitado del que no dispone sus datos.
		 **/
		private DatosEquipo CreaBotInvitado(){
			System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
			// The upper bound of Next is exclusive, so rnd_equipacion is 1 to 8 and rnd_formacion
			// is 1 to 4.
			int rnd_equipacion = rnd.Next(1, 9);
			int rnd_formacion = rnd.Next(1, 5); // 4 formaciones

			DatosEquipo aux_equipo_aleatorio = new DatosEquipo ();
			aux_equipo_aleatorio.id_equipacion = rnd_equipacion;
			aux_equipo_aleatorio.id_formacion = rnd_formacion;

			// Categoria
			DatosCategoria aux_categoria = BD.DameDatosCategoriaPorId (datos_equipo_local.id_categoria);
			// The level falls in [nivel_inferior, nivel_superior) of the home team's category, so
			// nivel_superior itself is never drawn.
			aux_equipo_aleatorio.nivel = rnd.Next (aux_categoria.nivel_inferior, aux_categoria.nivel_superior);

			// Genero nombre aleatorio
			bool aux_repetido;
			do{
				aux_repetido = false;
				// Next(5000, 999999999) gives 5000 to 999999998. The format pads the number to
				// nine digits and the char 'A' is placed in front, so 5000 becomes A000005000. The
				// loop repeats only when the result equals the home team's name.
				int random_numbers = rnd.Next(5000, 999999999);
				aux_equipo_aleatorio.nombre = 'A' + random_numbers.ToString("000000000");

				if(aux_equipo_aleatorio.nombre.Equals(datos_equipo_local.nombre))
					aux_repetido = true;

			}while (aux_repetido);
				
			return aux_equipo_aleatorio;
		}

		/**
		 * Blibioteca mensajes FTUE
		 **/
		public IEnumerator MensajeGolNuloSaque(){
			// Each call advances one step. The first call shows sign 5 and returns at once. The
			// second waits 1.5 s, shows sign 4, waits 2 s and hides it. Later calls fall through
			// the switch and do nothing.
			switch (ftue_fase3_pase_mostrado) {
				case 0:
					mensaje_ftue_fase3.gameObject.SetActive (true);
					letrero_ftue_fase3.text = ftue_mensajes.Dame(5);
					ftue_fase3_pase_mostrado = 1;
					break;
				case 1:
					yield return new WaitForSeconds (1.5f);
					letrero_ftue_fase3.text = ftue_mensajes.Dame(4);
					yield return new WaitForSeconds (2f);
					mensaje_ftue_fase3.gameObject.SetActive (false);
					ftue_fase3_pase_mostrado = 2;
					break;
				}
		}

		IEnumerator MensajesFTUE(){
			// Each call does one step for the current fase_actual_ftue and returns, so fades and
			// phase changes progress only through repeated calls.
			if (gestor_app.SiNuevoEquipoRegistrado () && atc) {
				// FASE 1
				switch (fase_actual_ftue) {
					case 0:
                        // The stored timer coroutine is stopped before the phase sign appears and
                        // is started again when the phase advances.
                        if (iniciarCronometroFTUEFase != null)
						    StopCoroutine (iniciarCronometroFTUEFase);

						mensaje_ftue_fase1.gameObject.SetActive (true);
						letrero_ftue_fase1.text = ftue_mensajes.Dame (6);
						yield return null;

						// Fade-in. While alpha is still at or below 255, this run only raises it
						// and keeps the match paused. At 60 fps about 52 runs take it past 255,
						// and the next run switches to sign 1 and moves on to phase 1.
						if (color_letrero_ftue1 <= 255f) {
							pausado = true;
							color_letrero_ftue1 += Time.deltaTime*300;

							letrero_ftue_fase1.color = new Color32 (
								(byte)255,
								(byte)255,
								(byte)255,
								(byte)color_letrero_ftue1);
						} else {
							// comienza el paso 1	
							letrero_ftue_fase1.text = ftue_mensajes.Dame (1);
							yield return null;
							// Alpha is pinned at 255 so the sign is drawn fully opaque from here
							// on.
							color_letrero_ftue1 = 255;

							letrero_ftue_fase1.color = new Color32 (
								(byte)255,
								(byte)255,
								(byte)255,
								(byte)color_letrero_ftue1);

							gestor_deltaDNA.ftueLandmarkIntentos(4, "PasoBalon_Intro", 1, null, null, null);
							fase_actual_ftue = 1;
							StartCoroutine (iniciarCronometroFTUEFase);
						}
						break;
					case 1:
						// Phase 1 only ends the run, whatever siPaseForzado holds; the move to
						// phase 2 is not made in this method.
						if (siPaseForzado) {
                            yield break;
						}
						break;
					case 2:
                        if (iniciarCronometroFTUEFase != null)
						    StopCoroutine (iniciarCronometroFTUEFase);

						// Phase 2 runs only with siFlechas set. It mirrors phase 0 with its own
						// alpha counter and sign 2, and jumps straight to phase 3.
						if (siFlechas) {
							gestor_deltaDNA.ftueLandmarkIntentos (6, "MeteGol_Intro", 1, null, null, null);
							siMensajeFTUE = false;
							siPaseForzado = false;
							mensaje_ftue_fase1.gameObject.SetActive (false);
							mensaje_ftue_fase2.gameObject.SetActive (true);
							mensaje_ftue_fase3.gameObject.SetActive (false);
							letrero_ftue_fase2.text = ftue_mensajes.Dame (6);
							yield return null;

							if (color_letrero_ftue2 <= 255f) {
								pausado = true;
								color_letrero_ftue2 += Time.deltaTime*300;

								letrero_ftue_fase2.color = new Color32 (
									(byte)255,
									(byte)255,
									(byte)255,
									(byte)color_letrero_ftue2);
							} else {
								// comienza el paso 2
								letrero_ftue_fase2.text = ftue_mensajes.Dame (2);
								yield return null;
								color_letrero_ftue2 = 255;

								letrero_ftue_fase2.color = new Color32 (
									(byte)255,
									(byte)255,
									(byte)255,
									(byte)color_letrero_ftue2);
								yield return new WaitForSeconds (0.5f);
								// siMensajeFTUE is raised only after the sign is fully shown and
								// half a second has passed. Phase 3 below does nothing until it is
								// true.
								siMensajeFTUE = true;

								gestor_deltaDNA.ftueLandmarkIntentos (7, "MeteGol_Fase2", 1, null, null, null);
								fase_actual_ftue = 3;
								StartCoroutine (iniciarCronometroFTUEFase);
							}
						}
						break;
					case 3:
						if (siMensajeFTUE) {
							mensaje_ftue_fase2.gameObject.SetActive (false);
							objBalon.ActivaCollidersPlayerLocal ();

							// Premio!!!
							if (gestor_app.usuario_firebase.user_code == 8) {
								gestor_deltaDNA.ftueLandmarkIntentos (11, "RecibePremio", 1, null, null, null);
								StopCoroutine (iniciarCronometroFTUEFase);
								StopCoroutine (iniciarCronometroFTUEIntentoPaso);
								StopCoroutine (iniciarCronometroFTUEIntentoEquilibrar);
								mensaje_ftue_fase3.gameObject.SetActive (false);
								ActivarReproductorVideo (1);
							} else {// Recibe una sucesión de mensajes partiendo de NORMAL - 1 si es su caso.
								// These branches change estadistica_partido and the score texts
								// directly. golesLocal and golesVisitante change only for value 3.
								if (seleccion_resultado_aleatoria_recompensa == 0) {
									gestor_deltaDNA.ftueLandmarkIntentos (8, "NoPremio_X", 1, null, null, null);
									estadistica_partido.UpGolesLocales ();
									estadistica_partido.UpGolesLocales ();
									// The text is parsed and raised by 2, so "1" becomes "3".
									marcadorL.text = (int.Parse (marcadorL.text) + 2).ToString ();
									alert_NoPremio.gameObject.SetActive (true);
									yield return new WaitForSeconds (0.5f);
									alert_NoPremio.gameObject.SetActive (false);
								} else if (seleccion_resultado_aleatoria_recompensa == 1) {
									gestor_deltaDNA.ftueLandmarkIntentos (9, "NoPremio_1", 1, null, null, null);
								} else if (seleccion_resultado_aleatoria_recompensa == 2) {
									gestor_deltaDNA.ftueLandmarkIntentos (10, "NoPremio_NormalMenos1", estadistica_partido.DameGolesVisitantes(), null, null, null);
									estadistica_partido.UpGolesLocales ();
									marcadorL.text = (int.Parse (marcadorL.text) + 1).ToString ();
									estadistica_partido.UpGolesVisitante ();
									marcadorV.text = (int.Parse (marcadorV.text) + 1).ToString ();
								} else if (seleccion_resultado_aleatoria_recompensa == 3) {
									DejarPartidoEmpatado ();
								}

								fase_final = true;
								// Decides the ending. With no piece played it shows sign 22 and
								// goes to results through FinPartido. Otherwise it ends the match
								// at once and then records the competition match as played.
								bool algunPJJugado = controlador_equipos.FTUEComprobarQueHayAlgunPJJugadoABarean();
								
								yield return new WaitForSeconds(0.5f);
								Balon_FTUE.gameObject.SetActive(false);
								letrero_ftue_fase3.text = ftue_mensajes.Dame(20);
								mensaje_ftue_fase3.gameObject.SetActive(true);
								GACars_tutorial.gameObject.SetActive(true);

								yield return new WaitForSeconds(1.5f);
								en_salvaguarda_pase = false;
								pausado = true;

								PintarMarcador(true);
								GACars_tutorial_txt.text = ftue_mensajes.Dame(15);

								if(!algunPJJugado) {
									// WaitForSecondsRealtime ignores Time.timeScale, unlike the
									// scaled waits around it, so this three-second pause runs even
									// when game time is slowed or stopped.
									yield return new WaitForSecondsRealtime (3);
									// El FTUE continúa
									letrero_ftue_fase3.text = ftue_mensajes.Dame(22);
									yield return new WaitForSeconds (2);

									/**
									 * Final - Resultados
									 * */
									pausado = false;
									PasaAZonaResultadosBareanMaster();
								} else {
									AcaboPartido(false);
									gestor_app.PartidoCompeticionJugado();
								}
							}
						}
						break;
				}
			}//FTUE
		}

		private void PrepararMarcadores(){
			// The drag vector is anu minus anv. Its length is taken before Normalize turns it into
			// a unit direction; Unity sets a near-zero vector to zero when normalizing.
			vectorDireccionPunteria.x = anu.x - anv.x;
			vectorDireccionPunteria.y = anu.y - anv.y;
			distancia_puntero = vectorDireccionPunteria.magnitude;

			vectorDireccionPunteria.Normalize();
			// All three branches use the same formula and differ only in the force. fuerza_minima
			// applies in types 4 and 2 or on the home turn, and fuerza_minima_contrario applies
			// otherwise.
			if (tipo_partido == 4 || tipo_partido == 2) {// competición o multijugador
				if (distancia_puntero > 2) {
					distancia_puntero = 2;
				}
				// The formula reduces to fuerza × (distancia − 0.5) / 2. With fuerza 1 and a full
				// drag of 2 it gives 1 × (1 − 0.5 / 2) = 0.75. A drag of 0.5 or less gives 0 or
				// less, which is raised to the 0.1 floor.
				tiempoActualPulsacionMarcadorFlotante = fuerza_minima * (1 - ((2 - (distancia_puntero - 0.5f)) / 2));
				if (tiempoActualPulsacionMarcadorFlotante < 0.1f) {
					tiempoActualPulsacionMarcadorFlotante = 0.1f;
				}
            } else if (equipo_turno == 10) {// turno del equipo local
                if (distancia_puntero > 2) {
                    distancia_puntero = 2;
                }
                tiempoActualPulsacionMarcadorFlotante = fuerza_minima * (1 - ((2 - (distancia_puntero - 0.5f)) / 2));
                if (tiempoActualPulsacionMarcadorFlotante < 0.1f) {
                    tiempoActualPulsacionMarcadorFlotante = 0.1f;
                }
            } else {
				if (distancia_puntero > 2) {
					distancia_puntero = 2;
				}
				tiempoActualPulsacionMarcadorFlotante = fuerza_minima_contrario * (1 - ((2 - (distancia_puntero - 0.5f)) / 2));
				if (tiempoActualPulsacionMarcadorFlotante < 0.1f) {
					tiempoActualPulsacionMarcadorFlotante = 0.1f;
				}
			}
		}

        private void MostrarLineaPunteria(){
            // The home aim level is used, except in a training match (type 1) on the away turn.
            int aux_punteria = punteria_equipo_local;
            if (tipo_partido == 1 && equipo_turno == 20) {// entrenamiento, turno del visitante
                aux_punteria = punteria_equipo_visitante;
            }

            if (aux_punteria == 1)
                return;

            // At a drag of 0.5 or less the method leaves lineaPunteria_tercera exactly as it was.
            if (distancia_puntero > 0.5f) {
                // fuerza_disparo_botbc works out to punteria / 10, so the preview length is
                // punteria / 2; aim 6 gives 0.6 and a 3-unit line.
                float fuerza_disparo_botbc = 1 - ((10f - aux_punteria) / 10f);

                float aux_distancia_disparo = 5*fuerza_disparo_botbc;

                // The line starts where flecha_puntero currently sits, which
                // MostrarLineaDireccionDisparo places just past the end of the curved aim line.
                posicion_disparo = new Vector2(flecha_puntero.transform.position.x, flecha_puntero.transform.position.z);
                posicion_final_disparo = posicion_disparo + (vectorDireccionPunteria*aux_distancia_disparo);

                // The ray runs just above the ground with a 0.01 upward tilt and reaches up to 30
                // units. A hit closer than the preview length cuts the line at the hit.
                if (Physics.Raycast (new Vector3 (posicion_disparo.x, 0.01f, posicion_disparo.y), new Vector3 (vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), out infoImpactoLinea, 30)) {
                    if (infoImpactoLinea.distance < aux_distancia_disparo) {
                        aux_distancia_disparo = infoImpactoLinea.distance;
                        posicion_final_disparo = posicion_disparo + (vectorDireccionPunteria * aux_distancia_disparo);
                    }

                    // Only aim level 10 gets the bounce preview, and only off the six named
                    // colliders; any other hit keeps the straight line.
                    if (aux_punteria == 10) {
                        // Comprobar si la trayectoria del disparo intersecta con algún parte de las mallas del triángulo piramide.
                        bool haychocadoconcierto = true; 
                        if (infoImpactoLinea.collider.name.Equals("PE")) {
                            // Each named collider maps to one of the six
                            // triplicadorTriangulo_plano objects. The aim direction is split into
                            // its parts along that plane's forward and right axes, and one part is
                            // flipped (right for PE and PO, forward for the rest) to form the
                            // bounced direction.
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_1.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_1.transform.right);

                            vectorDesplazamientoTriangulo = triplicadorTriangulo_plano_1.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = -triplicadorTriangulo_plano_1.transform.right * punto_escalar_disparoleft;
                        } else if (infoImpactoLinea.collider.name.Equals("PO")) {
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_2.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_2.transform.right);

                            vectorDesplazamientoTriangulo = triplicadorTriangulo_plano_2.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = -triplicadorTriangulo_plano_2.transform.right * punto_escalar_disparoleft;
                        } else if (infoImpactoLinea.collider.name.Equals("PLD")) {
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_3.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_3.transform.right);

                            vectorDesplazamientoTriangulo = -triplicadorTriangulo_plano_3.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = triplicadorTriangulo_plano_3.transform.right * punto_escalar_disparoleft;
                        } else if (infoImpactoLinea.collider.name.Equals("PLI")) {
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_4.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_4.transform.right);

                            vectorDesplazamientoTriangulo = -triplicadorTriangulo_plano_4.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = triplicadorTriangulo_plano_4.transform.right * punto_escalar_disparoleft;
                        } else if (infoImpactoLinea.collider.name.Equals("PVD")) {
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_5.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_5.transform.right);

                            vectorDesplazamientoTriangulo = -triplicadorTriangulo_plano_5.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = triplicadorTriangulo_plano_5.transform.right * punto_escalar_disparoleft;
                        } else if (infoImpactoLinea.collider.name.Equals("PVI")) {
                            punto_escalar_disparoforward = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_6.transform.forward);
                            punto_escalar_disparoleft = Vector3.Dot(new Vector3(vectorDireccionPunteria.x, 0.01f, vectorDireccionPunteria.y), triplicadorTriangulo_plano_6.transform.right);

                            vectorDesplazamientoTriangulo = -triplicadorTriangulo_plano_6.transform.forward * punto_escalar_disparoforward;
                            vectorDesplazamientoTrianguloLateral = triplicadorTriangulo_plano_6.transform.right * punto_escalar_disparoleft;
                        } else {
                            haychocadoconcierto = false;
                        }

                        if (haychocadoconcierto) {
                            // The two parts are added back into one vector. The bounce leg runs
                            // from the hit point along that vector times 3 and is drawn as the
                            // third point.
                            vectorDesplazamientoDobleTriangulo = vectorDesplazamientoTrianguloLateral + vectorDesplazamientoTriangulo;

                            // Obtener el primer trayecto del disparo hasta el punto de impacto
                            posicion_final_disparo = new Vector2(infoImpactoLinea.point.x, infoImpactoLinea.point.z);

                            // Obtener el rebote desde el punto de impacto del disparo con el plano
                            rebotePlano1 = posicion_final_disparo + (new Vector2(vectorDesplazamientoDobleTriangulo.x, vectorDesplazamientoDobleTriangulo.z) * 3f);

                            // Trazo la línea de rebote uno.
                            lineaPunteria_tercera.positionCount = 3;
                            lineaPunteria_tercera.SetPosition(0, new Vector3(posicion_disparo.x, 0.01f, posicion_disparo.y));
                            lineaPunteria_tercera.SetPosition(1, new Vector3(posicion_final_disparo.x, 0.01f, posicion_final_disparo.y));
                            lineaPunteria_tercera.SetPosition(2, new Vector3(rebotePlano1.x, 0.01f, rebotePlano1.y));
                            lineaPunteria_tercera.enabled = true;
                        } else {
                            // Trazo la línea sencilla
                            lineaPunteria_tercera.positionCount = 2;
                            lineaPunteria_tercera.SetPosition(0, new Vector3(posicion_disparo.x, 0.01f, posicion_disparo.y));
                            lineaPunteria_tercera.SetPosition(1, new Vector3(posicion_final_disparo.x, 0.01f, posicion_final_disparo.y));
                            lineaPunteria_tercera.enabled = true;
                        }

                    } else {
                        // Trazo la línea sencilla
                        lineaPunteria_tercera.positionCount = 2;
                        lineaPunteria_tercera.SetPosition(0, new Vector3(posicion_disparo.x, 0.01f, posicion_disparo.y));
                        lineaPunteria_tercera.SetPosition(1, new Vector3(posicion_final_disparo.x, 0.01f, posicion_final_disparo.y));
                        lineaPunteria_tercera.enabled = true;

                    }

                } else {
                 // Trazo la línea sencilla
                    lineaPunteria_tercera.positionCount = 2;
                    lineaPunteria_tercera.SetPosition(0, new Vector3(posicion_disparo.x, 0.01f, posicion_disparo.y));
                    lineaPunteria_tercera.SetPosition(1, new Vector3(posicion_final_disparo.x, 0.01f, posicion_final_disparo.y));
                    lineaPunteria_tercera.enabled = true;
                }
            }
        }

        private void MostrarLineaDireccionDisparo()
        {
            // anguloGrado is a field, so it is reset to 0 before each sweep.
            anguloGrado = 0;
            // radio is chosen so the arc length always equals distancia_puntero ×
            // PASO_FUERZA_DISPARO, whatever art is. The arc is radio × art ×
            // π/180.
            anglerad = distancia_puntero * PASO_FUERZA_DISPARO;
            // With distancia_puntero 2, PASO_FUERZA_DISPARO 0.5 and art 30: anglerad is 1, radio =
            // 180 / (π × 30) ≈ 1.91, and the arc length is 1.91 × 30 × π / 180 ≈ 1.0.
            radio = anglerad *  180 / (Mathf.PI * art);
            // The arc starts at the selected piece's ground position, with its x and z kept as a
            // Vector2.
            posicionCentroInferiorMarcador = new Vector2(jugador_seleccionado.transform.position.x, jugador_seleccionado.transform.position.z);

            // Aplicar a la matriz de rotación la dirección del jugador, sólo será giro en el eje y
            matrixBase.SetFromToRotation(Vector3.right, new Vector3(vectorDireccionPunteria.x, 0f, vectorDireccionPunteria.y));

            // The 100 slots hold points 0 to 99. The loop also computes a point at i = 100, which
            // stays in posicionLinea for placing the arrow but is not written to the line.
            lineaPunteria.positionCount = 100;

            // Rotar en base al eje Y en 100 partes
            for (int i = 0; i <= 100; i++)
            {
                // Usaré seno y coseno para simular la ecuación del círculo. 
                direccionX = Mathf.Sin(0.017453292f * anguloGrado) * radio;
                // 0.017453292 is π / 180, turning degrees into radians. At angle 0 the offset
                // (sin·r, cos·r − r) is zero, so the curve begins at the piece. After matrixBase
                // maps local x onto the aim direction, the curve bends toward local −z as the
                // angle grows.
                direccionZ = Mathf.Cos(0.017453292f * anguloGrado) * radio;

                posicionLinea = new Vector3(posicionCentroInferiorMarcador.x, 0f, posicionCentroInferiorMarcador.y) + (matrixBase * new Vector3(direccionX, 0f, direccionZ-radio));
                // Lifted to 0.01 so the line is drawn just above the ground.
                posicionLinea.y = 0.01f;

                if (i < 100) {
                    lineaPunteria.SetPosition(i, posicionLinea);
                }

                // The step is art / 100, so the full sweep covers art
                // degrees.
                anguloGrado += art / 100;
            }
            lineaPunteria.enabled = true;

            // The arrow's yaw is art plus the aim yaw, which is the turn the arc has made by its
            // end.
            angulo_chapa = Quaternion.Euler(new Vector3(0f, (art + matrixBase.eulerAngles.y), 0f));

            // Desplazo el marcador al final de las línea
            vectorDesplazamientoMarcador = (posicionLinea - lineaPunteria.GetPosition(99));
            // The step from point 99 to the last computed point gives the arc's final direction.
            // Normalized and scaled by DISTANCIA_MARCADOR_PUNTERO, it sets how far past the end
            // the arrow sits; y is fixed to 0.01 after scaling.
            vectorDesplazamientoMarcador.Normalize();
            vectorDesplazamientoMarcador *= DISTANCIA_MARCADOR_PUNTERO;
            vectorDesplazamientoMarcador.y = 0.01f;

            // Desplazo la flecha al final de las línea
            flecha_puntero.transform.position = posicionLinea + vectorDesplazamientoMarcador;
            // Pitch 90 lays the arrow flat on the field, and its yaw comes from angulo_chapa.
            flecha_puntero.transform.rotation = Quaternion.Euler(90, angulo_chapa.eulerAngles.y, 0);
            flecha_puntero.SetActive (true);
        }

        /* SECCIÓN - INICIO DEL PARTIDO */
        private void PrepararInicioPartido(){

            // Ball and teams are reset and the ball is centred before any side data is loaded.
            objBalon.InicioJugada();
            objBalon.AlCentro();

            controlador_equipos.InicioJugada();

            // Filled only by the type 4/2, type 1 and type 3 branches below; the code after them
            // reads it.
            DatosEquipacion aux_datos_equipacion_visitante = null;

            if (tipo_partido == 4 || tipo_partido == 2) {// competición o multijugador
                // Inventory is looked up by the home kit id, with 2 as the second argument. Its
                // tiempo and punteria become the home limits, and tiempo is also sent to the other
                // device through PUNRPC_A.
                DatosInventario aux_datos_inventario = BD.DameDatosInventarioPorIdProducto(datos_equipo_local.id_equipacion, 2);
                datos_equipacion_local = BD.DameDatosEquipacionPorId(datos_equipo_local.id_equipacion);
                aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(datos_equipo_visitante.id_equipacion);

                datos_formacion_local = BD.DameDatosFormacionPorId(datos_equipo_local.id_formacion);
                datos_formacion_visitante = BD.DameDatosFormacionPorId(datos_equipo_visitante.id_formacion);

                // local
                tiempo_maximo_equipo_local = aux_datos_inventario.tiempo;
                punteria_equipo_local = aux_datos_inventario.punteria;

                // enviar datos potenciadores visitante
                photonView.RPC("PUNRPC_A", PhotonTargets.Others, aux_datos_inventario.tiempo);

                // Trabajar datos fuerza local
                if (aux_datos_inventario.fuerza > 1) {
                    // Force above 1 adds 0.1 per point, so force 3 adds 0.3. The addition builds
                    // on the field's current value, so the result depends on what fuerza_minima
                    // held before.
                    fuerza_minima += 0.1f * aux_datos_inventario.fuerza;
                }
            } else if (tipo_partido == 1) {// entrenamiento
                // Training takes every value for both sides from datos_partido_entrenamiento
                // instead of from the inventory.
                DatosInventario aux_datos_inventario = BD.DameDatosInventarioPorIdProducto(datos_partido_entrenamiento.id_equipacion_local, 2);
                datos_equipacion_local = BD.DameDatosEquipacionPorId(datos_partido_entrenamiento.id_equipacion_local);
                aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(datos_partido_entrenamiento.id_equipacion_visitante);

                datos_formacion_local = BD.DameDatosFormacionPorId(datos_partido_entrenamiento.id_formacion_local);
                datos_formacion_visitante = BD.DameDatosFormacionPorId(datos_partido_entrenamiento.id_formacion_visitante);

                // local
                tiempo_maximo_equipo_local = datos_partido_entrenamiento.tiempo_local;
                punteria_equipo_local = datos_partido_entrenamiento.punteria_local;
                // visitante
                tiempo_maximo_equipo_visitante = datos_partido_entrenamiento.tiempo_visitante;
                punteria_equipo_visitante = datos_partido_entrenamiento.punteria_visitante;

                // Trabajar datos fuerza local
                if (datos_partido_entrenamiento.fuerza_local > 1) {
                    fuerza_minima += 0.1f * datos_partido_entrenamiento.fuerza_local;
                }

                // trabajar fuerza visitante
                if (datos_partido_entrenamiento.fuerza_visitante > 1) {
                    // The away force bonus follows the same rule on fuerza_minima_contrario.
                    fuerza_minima_contrario += 0.1f * datos_partido_entrenamiento.fuerza_visitante;
                }

            } else if (tipo_partido == 3) {//Dispositivos móviles solo (vs BOT)
                // The home side reads its inventory as in the type 4/2 branch, while the away side
                // takes tiempo, punteria and fuerza from its kit record.
                datos_equipacion_local = BD.DameDatosEquipacionPorId(datos_equipo_local.id_equipacion);
                aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(datos_equipo_visitante.id_equipacion);

                datos_formacion_local = BD.DameDatosFormacionPorId(datos_equipo_local.id_formacion);
                datos_formacion_visitante = BD.DameDatosFormacionPorId(datos_equipo_visitante.id_formacion);                            

                // local
                DatosInventario aux_datos_inventario = BD.DameDatosInventarioPorIdProducto(datos_equipo_local.id_equipacion, 2);
                tiempo_maximo_equipo_local = aux_datos_inventario.tiempo;
                punteria_equipo_local = aux_datos_inventario.punteria;

                // Trabajar datos fuerza local
                if (aux_datos_inventario.fuerza > 1) {
                    fuerza_minima += 0.1f * aux_datos_inventario.fuerza;
                }

                tiempo_maximo_equipo_visitante = aux_datos_equipacion_visitante.tiempo;
                punteria_equipo_visitante = aux_datos_equipacion_visitante.punteria;

                // Trabajar datos fuerza visitante
                if (aux_datos_equipacion_visitante.fuerza > 1) {
                    fuerza_minima_contrario += 0.1f * aux_datos_equipacion_visitante.fuerza;
                }
            }

            // On the device that is not the home side, every home/away pair is swapped: formations
            // are passed in reverse order, and the names, crests and textures for the local panels
            // come from the away records.
            if (SiSoyEquipoLocal()) {
                controlador_equipos.EnFormacion(datos_formacion_local, datos_formacion_visitante);

                // Datos para los marcadores - local
                nombre_local = datos_equipo_local.nombre;
                spriteEscudoLocal = gestor_app.DameSprite(datos_equipacion_local.nombre_sprite, 1);
                textura_local = gestor_app.DameTextura(datos_equipacion_local.nombre_textura, 3);

                // Datos para los marcadores - visitante
                nombre_visitante = datos_equipo_visitante.nombre;
                spriteEscudoVisitante = gestor_app.DameSprite(aux_datos_equipacion_visitante.nombre_sprite, 1);
                spriteEscudoVisitanteinvertido = gestor_app.DameSprite(aux_datos_equipacion_visitante.nombre_sprite + "_invertido", 1);
                texturaEquipacion2 = gestor_app.DameTextura(aux_datos_equipacion_visitante.nombre_textura, 3);
                texturaEquipacion2inv = gestor_app.DameTextura(aux_datos_equipacion_visitante.nombre_textura + "_invertido", 3);
            } else {
                controlador_equipos.EnFormacion(datos_formacion_visitante, datos_formacion_local);

                // Datos para los marcadores - local
                nombre_local = datos_equipo_visitante.nombre;
                nombre_visitante = datos_equipo_local.nombre;

                // Datos para marcadores - visitante
                spriteEscudoLocal = gestor_app.DameSprite(aux_datos_equipacion_visitante.nombre_sprite, 1);
                spriteEscudoVisitante = gestor_app.DameSprite(datos_equipacion_local.nombre_sprite, 1);
                textura_local = gestor_app.DameTextura(aux_datos_equipacion_visitante.nombre_textura, 3);
                texturaEquipacion2 = gestor_app.DameTextura(datos_equipacion_local.nombre_textura, 3);
                spriteEscudoVisitanteinvertido = gestor_app.DameSprite(datos_equipacion_local.nombre_sprite + "_invertido", 1);
                texturaEquipacion2inv = gestor_app.DameTextura(datos_equipacion_local.nombre_textura + "_invertido", 3);
            }

            // The level labels follow the same swap.
            if (SiSoyEquipoLocal()) {
                panel_jugadores.transform.Find("PanelVisitante/NivelVisitante/Texto").GetComponent<Text>().text = datos_equipo_visitante.nivel.ToString();
                panel_jugadores.transform.Find("PanelLocal/NivelLocal/Texto").GetComponent<Text>().text = datos_equipo_local.nivel.ToString();
            } else {
                panel_jugadores.transform.Find("PanelVisitante/NivelVisitante/Texto").GetComponent<Text>().text = datos_equipo_local.nivel.ToString();
                panel_jugadores.transform.Find("PanelLocal/NivelLocal/Texto").GetComponent<Text>().text = datos_equipo_visitante.nivel.ToString();
            }

            // When both kits share a texture name, the away side switches to the _invertido sprite
            // and texture loaded above, so the two teams are drawn with different assets. The
            // check compares the unswapped kit records.
            if (datos_equipacion_local.nombre_textura.Equals(aux_datos_equipacion_visitante.nombre_textura)) {
                spriteEscudoVisitante = spriteEscudoVisitanteinvertido;
                texturaEquipacion2 = texturaEquipacion2inv;
            }

            ////////////////////////////
            // Datos Label nombre y escudos y equipaciones
            // HUD
            GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/NombreLocal").GetComponent<Text>().text = nombre_local;
            GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/NombreVisitante").GetComponent<Text>().text = nombre_visitante;

            // Efecto versus.
            GameObject.Find("/Juego/GUI/EfectoVersus/PanelLocal/NombreLocal").GetComponent<Text>().text = nombre_local;
            GameObject.Find("/Juego/GUI/EfectoVersus/PanelVisitante/NombreVisitante").GetComponent<Text>().text = nombre_visitante;

            // Escudo flotante
            GameObject.Find("/Juego/EscudoFlotante/CanvasEquipoLocal").GetComponent<SpriteRenderer>().sprite = spriteEscudoLocal;

            // Marcador
            GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/EscudoLocal").GetComponent<Image>().sprite = spriteEscudoLocal;

            // pack textura - equipación LOCAL
            controlador_equipos.CargarEquipaciones(textura_local, texturaEquipacion2);

            // Escudo visitante
            GameObject.Find("/Juego/EscudoFlotante/CanvasEquipoVisitante").GetComponent<SpriteRenderer>().sprite = spriteEscudoVisitante;

            // Marcador
            GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/EscudoVisitante").GetComponent<Image>().sprite = spriteEscudoVisitante;
            GameObject.Find("/Juego/GUI/MarcadorFlotante/EscudoVisitante").GetComponent<Image>().sprite = spriteEscudoVisitante;

            // Efecto versus
            GameObject.Find("/Juego/GUI/EfectoVersus/PanelVisitante/EscudoVisitante").GetComponent<Image>().sprite = spriteEscudoVisitante;

            // Marcador local flotante
            GameObject.Find("/Juego/GUI/MarcadorFlotante/EscudoLocal").GetComponent<Image>().sprite = spriteEscudoLocal;

            GameObject.Find("/Juego/GUI/EfectoVersus/PanelLocal/EscudoLocal").GetComponent<Image>().sprite = spriteEscudoLocal;

            // Pantallas de resultado
            if (tipo_partido == 1) {
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/PanelLocal/NombreLocal").GetComponent<Text>().text = nombre_local;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/PanelVisitante/NombreVisitante").GetComponent<Text>().text = nombre_visitante;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/PanelVisitante/EscudoVisitante").GetComponent<Image>().sprite = spriteEscudoVisitante;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/PanelLocal/EscudoLocal").GetComponent<Image>().sprite = spriteEscudoLocal;
            } else {
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/PanelLocal/NombreLocal").GetComponent<Text>().text = nombre_local;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/PanelVisitante/NombreVisitante").GetComponent<Text>().text = nombre_visitante;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/PanelVisitante/EscudoVisitante").GetComponent<Image>().sprite = spriteEscudoVisitante;
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/PanelLocal/EscudoLocal").GetComponent<Image>().sprite = spriteEscudoLocal;
            }

            // Types 4 and 3 record the match as played and stop the search-screen animation. Type
            // 2 runs the versus effect only while the opponent is connected and otherwise waits in
            // ESPERANDO. All other types always run it.
            if (tipo_partido == 4 || tipo_partido == 3) {
                gestor_app.PartidoCompeticionJugado();
                GameObject.Find("/App/PantallaBuscandoAdversario/Contenedor/ContenedorVisitante/Grid/EnBlanco").GetComponent<Animator>().SetTrigger ("detener");
            } else if (tipo_partido == 2) {
                if (gestor_multiplayer.SiContrarioConectado()) {
                    StartCoroutine (ActivarEfectoVersus ());
                } else {
					estado_partido = Estado.ESPERANDO;
				}
			} else {
				StartCoroutine (ActivarEfectoVersus ());
			}
		}

        /* Seccion - Preparar efecto versus - inicio partido */
        public IEnumerator IniciarJuego(int i_tipoAccion, DatosCompeticion i_datos_competicion, DatosEquipo i_datos_equipo, DatosPartidoEntrenamiento i_datos_partido_entrenamiento){
            // Bloquear la pantalla offline
            if (gestor_app != null && gestor_app.SiConexionInternet()) {
                // The offline screen's buttons are restored only when gestor_app exists and
                // reports a connection.
                StartCoroutine(gestor_app.RestablecerBotonesPantallaOffline());
            }
            
            PosicionarFigurasPortero();

            StartCoroutine (CrearImagenJugador ());
            // tipo_partido must be set before the checks below, since they all branch on it.
            tipo_partido = i_tipoAccion;
            // El equipo del usuario, que los casos de abajo usan antes de IniciarPartido.
            datosEquipo = i_datos_equipo;

            // Crear clasificaciones
            datosClasificacion = new DatosClasificacion ();
            datosClasificacionBot = new DatosClasificacion ();

            // Preparar el contador ecuaciones
            if (gestor_app.SiNuevoEquipoRegistrado() && tipo_partido != ACCION_TIPO_PARTIDO_TFTUE) {
                StartCoroutine (SolicitarEcuacion ());
            }

            // Fase FTUE TipoPartido
            if (tipo_partido == ACCION_TIPO_PARTIDO_TFTUE) {
                controlador_equipos.FTUEValoresPlayerVisitante ();
                StartCoroutine (SolicitarEcuacion ());
                gestor_app.PlayFTUE ();
                // Marks the tutorial match, and fase_actual_ftue is set to 4 here.
                atc = true;
                fase_actual_ftue = 4;
            }

            /* Volver a consultar bono fin de semana */
            int aux_consultar_fin_semana = gestor_app.SolicitarBonoFinSemana();

            // SolicitarBonoFinSemana returns −1 for no bonus. Values 1 and 2 fill the weekend
            // bonus with time 1.5 and either 2/2 or 1/1 for coins and experience; any other value
            // leaves the bonus as it was.
            if (aux_consultar_fin_semana != -1){
                if (aux_consultar_fin_semana == 1) {
                    datos_bono_fin_semana.valor_tiempo = 1.5f;
                    datos_bono_fin_semana.valor_monedas = 2;
                    datos_bono_fin_semana.valor_experiencia = 2;
                    datos_bono_fin_semana.activo = 1;
                    datos_bono_fin_semana.nombre = "Bonus de fin de semana";
                    datos_bono_fin_semana.ruta_imagen = "Bonus/icono_bonus";

                    mensaje_bono_personalizado.text = datos_bono_fin_semana.nombre + "\n" + "Aumenta tiempo\n" + "Aumenta monedas\n" + "Aumenta experiencia";
                    imagen_concepto.sprite = gestor_app.DameSprite(datos_bono_fin_semana.ruta_imagen, 3);
                } else if (aux_consultar_fin_semana == 2) {
                    datos_bono_fin_semana.valor_tiempo = 1.5f;
                    datos_bono_fin_semana.valor_monedas = 1;
                    datos_bono_fin_semana.valor_experiencia = 1;
                    datos_bono_fin_semana.activo = 1;
                    datos_bono_fin_semana.nombre = "Bonus domingo";
                    datos_bono_fin_semana.ruta_imagen = "Bonus/icono_bonus";

                    mensaje_bono_personalizado.text = datos_bono_fin_semana.nombre + "\n" + "Aumenta tiempo\n" + "Aumenta monedas\n" + "Aumenta experiencia";
                    imagen_concepto.sprite = gestor_app.DameSprite(datos_bono_fin_semana.ruta_imagen, 3);
                }
            }
            // Started without waiting for it; StartCoroutine returns at the coroutine's first
            // yield, and the check below runs in the same frame.
            StartCoroutine (gestor_app.SolicitarDatosBonoInstancia());

            // Comprobar si el Bonus de instancia está activo, si está activo se muestra
            if (datos_bono_fin_semana.activo == 1 || datos_bono_instancia.activo == 1) {
                // The weekend bonus takes priority when both are active. The banner stays up for
                // 1.5 seconds, and this coroutine waits for it.
                if (datos_bono_fin_semana.activo == 1) {//Mostramos el bonus personalizado de fin de semana - Prioridad
                    mensaje_bono_personalizado.text = datos_bono_fin_semana.nombre + "\n" + "Aumenta tiempo\n" + "Aumenta monedas\n" + "Aumenta experiencia";
                    imagen_concepto.sprite = gestor_app.DameSprite(datos_bono_fin_semana.ruta_imagen, 3);
                } else {//Mostramos el bonus de instancia
                    mensaje_bono_personalizado.text = datos_bono_instancia.nombre + "\n" + "Aumenta tiempo\n" + "Aumenta monedas\n" + "Aumenta experiencia";
                    imagen_concepto.sprite = gestor_app.DameSprite(datos_bono_instancia.ruta_imagen, 3);
                }

                panel_bono_personalizado.SetActive(true);

                yield return new WaitForSeconds(1.5f);
                panel_bono_personalizado.SetActive(false);
            } else {
                ruta_bono = "";
                panel_bono_personalizado.SetActive(false);
            }

            // For a competition match on the non-home device, the rival's kit and history are
            // loaded first, with a frame yielded after each request, but only when either
            // connection check passes.
            if (tipo_partido == 4 && !SiSoyEquipoLocal()) {
                DatosEquipacion aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(datos_equipo_local.id_equipacion);
                DatosEquipo aux_datos_equipo_local = new DatosEquipo ();
                aux_datos_equipo_local.nombre = datos_equipo_visitante.nombre;
                aux_datos_equipo_local.id_equipacion = datos_equipo_visitante.id_equipacion;
                aux_datos_equipo_local.id_formacion = datos_equipo_visitante.id_formacion;

                if (BuenaConexionP2P() || gestor_app.SiConexionInternet()) {
                    aux_datos_equipo_local = gestor_app.DameDatosEquipo();
                    gestor_app.DameHistorialVisitante(datos_equipo_visitante);
                    yield return null;//Esperar a que acabe el método DameDatosEquipo
                    controlador_equipos.CrearEquiposRefCampoVisitante(aux_datos_equipacion_visitante);
                    yield return null;
                }
            }
            estadistica_equipo = new EstadisticaEquipo ();

            // Types other than 4 and 3 pick formations here. Type 1 takes them from the training
            // data; other types use the user's formation against the one BD.UltimaFormacion()
            // returns.
            if (tipo_partido != 4 && tipo_partido != 3) {
                if (tipo_partido == 1) {
                    datos_formacion_local = BD.DameDatosFormacionPorId(i_datos_partido_entrenamiento.id_formacion_local);
                    datos_formacion_visitante = BD.DameDatosFormacionPorId(i_datos_partido_entrenamiento.id_formacion_visitante);
                } else {
                    datos_formacion_local = BD.DameDatosFormacionPorId(i_datos_equipo.id_formacion);
                    datos_formacion_visitante = BD.DameDatosFormacionPorId(BD.UltimaFormacion());
                }
            }

            if (tipo_partido == 3) {
                id_competicion_partido_cantera = i_datos_equipo.id_categoria;
            }

            if (tipo_partido == 4) {
                // The competition record is stored and the question-mark score flag is set before
                // the search screen opens.
                juego = i_datos_competicion;

                DatosEquipacion aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(i_datos_equipo.id_equipacion);
                datos_equipo_local = i_datos_equipo;
                datos_equipo_visitante.id_equipacion = aux_datos_equipacion_visitante.id;

                pintar_marcador_interrogacion = true;
                gestor_app.ActivarPantallaBuscandoAdversario();
            }

            if (tipo_partido == 2) {
                int tiempo = 0;
                // Polls every 0.1 s for at most 50 rounds, about five seconds, and stops early
                // once the opponent is connected.
                while (tiempo < 50 && !gestor_multiplayer.SiContrarioConectado ()) {
                    yield return new WaitForSeconds (0.1f);
                    tiempo++;
                }

                if (gestor_multiplayer.SiContrarioConectado()) {
                    // The int overload excludes 2, so this picks 10 or 20 with equal chance. 10
                    // stores turn 1 and 20 stores turn 2.
                    int primer_turno = UnityEngine.Random.Range (0, 2) == 0 ? 10 : 20;

                    if (primer_turno == 10) {
                        BD.GuardarTurno (1);
                    } else {
                        BD.GuardarTurno (2);
                    }	
                } else {
                    // Without an opponent the match waits in ESPERANDO with the away pieces'
                    // opening action queued, and the rival's kit and history are loaded as in the
                    // competition case.
                    estado_partido = Estado.ESPERANDO;
                    accion_jugada = Acciones.ACCION_INICIO_PACK_CHAPAS_VISITANTE;

                    DatosEquipacion aux_datos_equipacion_visitante = BD.DameDatosEquipacionPorId(i_datos_equipo.id_equipacion);
                    DatosEquipo aux_datos_equipo_local = new DatosEquipo ();
                    aux_datos_equipo_local.nombre = datos_equipo_visitante.nombre;
                    aux_datos_equipo_local.id_equipacion = datos_equipo_visitante.id_equipacion;
                    aux_datos_equipo_local.id_formacion = datos_equipo_visitante.id_formacion;

                    if (BuenaConexionP2P() || gestor_app.SiConexionInternet()) {
                        aux_datos_equipo_local = gestor_app.DameDatosEquipo();
                        // Cargar e historial contrario
                        gestor_app.DameHistorialVisitante(datos_equipo_visitante);
                        yield return null;//Esperar a que acabe el método DameDatosEquipo
                        controlador_equipos.CrearEquiposRefCampoVisitante(aux_datos_equipacion_visitante);
                        yield return null;
                    }
                }
            }
            // The challenge (2) also takes its teams from the branch for 3, 4 and 2 below.
            if (tipo_partido == 1) 
            {//Caso de invitado (no son trofeos)
                // Training pairs the user with a generated guest team, and two frames are yielded
                // after it is built.
                datos_equipo_local = i_datos_equipo;
                datos_partido_entrenamiento = i_datos_partido_entrenamiento;
				datos_equipo_visitante = CreaBotInvitado ();
                yield return null;
                yield return null;
            } else if (tipo_partido == 3 || tipo_partido == 4 || tipo_partido == 2) {
                // Asignar competición activa
                competicion_activa = datosEquipo.id_categoria;

                /**
                 * Comprobar si la competición activa y el partido son diferentes, 
                 * eso nos indica que el partido sigue en otra competición lateral.
                 * */
                if (competicion_activa != i_datos_equipo.id_categoria && (tipo_partido == 4 || tipo_partido == 3)) {
                    // id_equipo "1" puts datosEquipo on the home side; any other id puts it on the
                    // away side.
                    if (i_datos_equipo.id_equipo == "1") {
                        datos_equipo_local = datosEquipo;
                        datos_equipo_visitante = i_datos_equipo;
                    } else {
                        datos_equipo_local = i_datos_equipo;
                        datos_equipo_visitante = datosEquipo;
                    }
                } else { //Competición principal (torneo)
                    // A new team in type 3 also starts tutorial phase 1 alongside the setup,
                    // without waiting for it.
                    if (tipo_partido == 3 && gestor_app.SiNuevoEquipoRegistrado())
                        StartCoroutine(FTUE(1));

                    datos_equipo_local = i_datos_equipo;
                    datos_equipo_visitante = datosEquipo;
                }

                if (tipo_partido == 4) {
                    // When datosEquipo's id is "1", the user's classification record is the home
                    // side and the rival is the away side; otherwise the two are reversed.
                    if (datosEquipo.id_equipo.Equals("1")) {
                        datos_equipo_clasificacion_usuario = datos_equipo_local;
                        datos_equipo_clasificacion_rival = datos_equipo_visitante;
                    } else {
                        datos_equipo_clasificacion_usuario = datos_equipo_visitante;
                        datos_equipo_clasificacion_rival = datos_equipo_local;
                    }
                }

            } else if (tipo_partido == ACCION_TIPO_PARTIDO_TFTUE) {// Caso FTUE. Se es primera vez pasada a fase 3 (Solo TFTUE)
                // The tutorial loads fixed team records by key and uses formation 7 for the rival.
                datos_equipo_local = BD.dame_datos_equipo("MICARA");
                datos_equipo_visitante = BD.dame_datos_equipo("FTUE_5VS5_1");
                datos_formacion_visitante = BD.DameDatosFormacionPorId(7);

                yield return new WaitForSeconds(0.25f);
                accion_jugada = Acciones.ACCION_INICIO_PACK_CHAPAS_VISITANTE;
                // ponerlo en equipo de arriba a abajo en la primera jugada.
                for (int i = 0; i < 11; i++) {
                    // The first 11 entries of each origin array are copied into the _parcial
                    // arrays used for the opening play, so every one of these arrays must hold at
                    // least 11 entries.
                    datos_formacion_visitante.origen_chapa_n1_parcial [i] = datos_formacion_visitante.origen_chapa_n1 [i]; 
                    datos_formacion_visitante.origen_chapa_n2_parcial [i] = datos_formacion_visitante.origen_chapa_n2 [i]; 
                    datos_formacion_visitante.origen_chapa_n3_parcial [i] = datos_formacion_visitante.origen_chapa_n3 [i]; 
                }  

                // The bot's classification is rebuilt with a rating of 500.
                datosClasificacionBot = new DatosClasificacion ();
                datosClasificacionBot.valoracion = 500;
                datosClasificacionBot.siguiente_partido = "Oponente";
            }
            // Runs after every branch above has set the team records, because it passes
            // datosEquipo and the training data on to IniciarPartido.
            InicializarCuandoListoDatosEquipo ();
        }

        /**
         * Blibioteca mensajes FTUE AUTOMÁTICOS
         **/
        IEnumerator PruebaFTUE(){
            
                // The timing below is fixed: 0.25 s, then sign 2 for 2.5 s, then the PRUEBA image
                // is hidden.
                siMensajeFTUE = true;
                siPaseForzado = false;

                    yield return new WaitForSeconds (0.25f);
                    letrero_ftue_fase1.text = ftue_mensajes.Dame (2);
                    yield return new WaitForSeconds (2.5f);
                    mensaje_ftue_PRUEBA.gameObject.SetActive (false);

                    if (siFlechas == true) {
                        // With the pump skill active, the sequence shows signs 24 and 25 and logs
                        // landmarks 13 and 16. Otherwise it shows only sign 25 and logs only 16,
                        // preceded by an extra 2.5 s unless quiere_saltar_pase_forzado is set.
                        if (habilidad_bombear.EstaActiva()) {//Fuerza + array
                            letrero_ftue_fase2.text = ftue_mensajes.Dame (24);
                            yield return new WaitForSeconds (1);

                            // iniciarCronometroFTUEPruebaMGolP is passed as the attempt count for
                            // each landmark.
                            gestor_deltaDNA.ftueLandmarkIntentos (13, "MeteGol_1", iniciarCronometroFTUEPruebaMGolP, null, null, null);
                            yield return new WaitForSeconds (0.1f);

                            letrero_ftue_fase2.text = ftue_mensajes.Dame (25);
                            yield return new WaitForSeconds (1);

                            gestor_deltaDNA.ftueLandmarkIntentos (16, "MeteGol_2", iniciarCronometroFTUEPruebaMGolP, null, null, null);
                            yield return new WaitForSeconds (0.1f);

                        } else {//Puntería dos círculos + fuerza
                            if (!quiere_saltar_pase_forzado) {// solo llega saltado el segundo intento de meter gol si al saltar el primer intento pulsó Ok
                            yield return new WaitForSeconds (2.5f);
                            }
                            letrero_ftue_fase2.text = ftue_mensajes.Dame (25);
                            yield return new WaitForSeconds (1);

                            gestor_deltaDNA.ftueLandmarkIntentos (16, "MeteGol_2", iniciarCronometroFTUEPruebaMGolP, null, null, null);
                            yield return new WaitForSeconds (0.1f);
                        }
                        siMensajeFTUE = true;
                        mensaje_ftue_PRUEBA.gameObject.SetActive (false);
                        // The sequence ends by moving the tutorial to phase 3. With siFlechas
                        // false none of this runs, and the phase stays as it was.
                        fase_actual_ftue = 3;
                    siPaseForzado = false;
                    }
                } // FTUE

        private void ControlPruebaFTUE(){
            // Every call counts an attempt and lowers the step-timer flag. The flag is raised
            // again only when a ball tap was awaited and the level's condition holds.
            ftue_espera = true;
            iniciarCronometroPasoActual = false;
            intentos_prueba_ftue++;

            if (esperandoPulsarBalon) {
                // Level 1 always restarts the timer, level 2 needs siFlechas and level 3 needs the
                // pump skill active; other levels leave the flag down. Landmarks 13, 16 and 19
                // carry the running attempt count, so the third call logs 3.
                switch (ftue_nivel_actual) {
                    case 1:
                        if (gestor_app.SiNuevoEquipoRegistrado() && atc) {
                            gestor_deltaDNA.ftueLandmarkIntentos(13, "MeteGol_1", intentos_prueba_ftue, null, null, null);
                        }
                        iniciarCronometroPasoActual = true;
                        break;
                    case 2:
                        if (siFlechas) {
                            if (gestor_app.SiNuevoEquipoRegistrado() && atc) {
                                gestor_deltaDNA.ftueLandmarkIntentos(16, "MeteGol_2", intentos_prueba_ftue, null, null, null);
                            }
                            iniciarCronometroPasoActual = true;
                        }
                        break;
                    case 3:
                        if (habilidad_bombear.EstaActiva()) {
                            if (gestor_app.SiNuevoEquipoRegistrado() && atc) {
                                gestor_deltaDNA.ftueLandmarkIntentos(19, "MeteGol_3", intentos_prueba_ftue, null, null, null);
                            }
                            iniciarCronometroPasoActual = true;
                        }
                        break;
                }
            }
        }
    }
}
