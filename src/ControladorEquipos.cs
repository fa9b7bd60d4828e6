using UnityEngine;

namespace Drasarel{

	/// <summary>
	/// Creates both teams' pieces from one prefab, places them, applies kits and formations, spins
	/// turn markers and reports when all pieces have stopped. Team codes are 10 and 20 so a piece
	/// can be encoded as team plus index.
	/// </summary>
	public class ControladorEquipos : MonoBehaviour {
		[SerializeField]
		private GameObject prefab_jugador;

		[HideInInspector] public const int EQUIPO_LOCAL = 10;
		[HideInInspector] public const int EQUIPO_VISITANTE = 20;
		[HideInInspector] public const float ALTURA_INICIO = 0.300f;

		// El equipo local esta formado por chapas de color rojo
		// El equipo visitante esta formado por chapas de color azul

		// Jugadores de los equipos
		private GameObject[] jugadoresLocales;
		private GameObject[] jugadoresVisitantes;

		// Indicadores de turno
		private GameObject[] marcasTurnoLocal;
		private GameObject[] marcasTurnoVisitante;

		// Brillo de los jugadores
		private GameObject[] brillosLocales;
		private GameObject[] brillosVisitantes;

		// Sombra de los jugadores
		private GameObject[] sombrasLocales;
		private GameObject[] sombrasVisitantes;

		// Pools de los jugadores
		private GameObject equipoLocalPool;
		private GameObject equipoVisitantePool;

		// Padres del CentroCampo y Limites
		private Transform padreCentroCampo;
		private Transform padreSueloJugadores;

		// Control de las chapas
		private ControladorChapa[] controladoresJugadoresLocal;
		private ControladorChapa[] controladoresJugadoresVisitante;

		private int turnoActivo;

		private int chapasPorEquipo;

		private int chapasListas;

		/// <summary>
		/// True only between MostrarMarcasTurno and OcultarMarcasTurno; Update rotates the active
		/// team's markers while it is set.
		/// </summary>
		private bool refrescoMarcasTurno;

		/// <summary>
		/// Inverted flag: true means not ready yet. It turns false only once ChapaPreparada has
		/// been called for every piece of both teams, and ControladorEquiposPreparado returns its
		/// negation.
		/// </summary>
		private bool esperandoChapas;

		/// <summary>
		/// Set by CargarBarreraFTUE, where the visiting arrays hold 3 pieces regardless of
		/// chapasPorEquipo, so Update must loop by array length instead.
		/// </summary>
		private bool equiposEnFTUE;

		private const int LAYER_EQUIPOLOCAL = 11;
		private const int LAYER_EQUIPOVISITANTE = 12;

		private void Awake() {
			// CentroCampo es un objeto con posición relativa a la cual se situan todas las fichas al inicio del partido
			padreCentroCampo = GameObject.Find("/Juego/Escenario/CentroCampo").transform;

			// SueloJugadores es un objeto con posición relativa a la altura de todas las chapas
			padreSueloJugadores = GameObject.Find("/Juego/Escenario/Limites/SueloJugadores").transform;

			// Obtenemos la referencia a los arboles en los cuales deberemos parentar las fichas
			// Existen dos arboles padres uno para cada equipo
			equipoLocalPool = GameObject.Find("/Juego/Equipos/EquipoLocal").gameObject;
			equipoVisitantePool = GameObject.Find("/Juego/Equipos/EquipoVisitante").gameObject;

			esperandoChapas = true;
			chapasListas = 0;
			chapasPorEquipo = 0;

			// Resetamos los jugadores
			jugadoresLocales = null;
			jugadoresVisitantes = null;

			equiposEnFTUE = false;
		}

		/// <summary>
		/// ChapasPorEquipo must be called first; with the Awake value of 0 every array is empty and
		/// no pieces are created.
		/// </summary>
		public void CargarEquipos() {

			equiposEnFTUE = false;

			// Creamos los jugadores locales
			controladoresJugadoresLocal = new ControladorChapa[chapasPorEquipo];
			controladoresJugadoresVisitante = new ControladorChapa[chapasPorEquipo];

			jugadoresLocales = new GameObject[chapasPorEquipo];
			for (int i = 0; i < chapasPorEquipo; i++) {
				// Clonamos el prefab de jugador
				jugadoresLocales[i] = Instantiate(prefab_jugador);
				// Ubicamos el clon en su posición
				jugadoresLocales[i].transform.position = new Vector3(0, ALTURA_INICIO, 0);
				// Añadimos el script de control responsable del jugador a su lista
				controladoresJugadoresLocal[i] = jugadoresLocales[i].GetComponent<ControladorChapa>();
			}

			// Creamos los jugdores visitantes
			jugadoresVisitantes = new GameObject[chapasPorEquipo];
			for (int i = 0; i < chapasPorEquipo; i++) {
				// Clonamos el prefab de jugador
				jugadoresVisitantes[i] = Instantiate(prefab_jugador);
				jugadoresVisitantes[i].transform.position = new Vector3(0, ALTURA_INICIO, 0);
				// La rotación se realiza al comienzo de la jugada
				// Añadimos el script de control responsable del jugador a su lista
				controladoresJugadoresVisitante[i] = jugadoresVisitantes[i].GetComponent<ControladorChapa>();
			}

			// Creamos las marcas de los turnos
			marcasTurnoLocal = new GameObject[chapasPorEquipo];
			marcasTurnoVisitante = new GameObject[chapasPorEquipo];

			// Asociamos la marca de turno al jugador
			brillosLocales = new GameObject[chapasPorEquipo];
			sombrasLocales = new GameObject[chapasPorEquipo];

			// Insertamos los jugadores en el trae y activamos sus desactivadas
			for (int i = 0; i < chapasPorEquipo; i++) {
				jugadoresLocales[i].transform.parent = equipoLocalPool.transform;
				jugadoresLocales[i].layer = LAYER_EQUIPOLOCAL;

				// The prefab must contain children named MarcadorTurno, Brillo, Sombra and Chapa,
				// or Find returns null and this line throws.
				marcasTurnoLocal[i] = jugadoresLocales[i].transform.Find ("MarcadorTurno").gameObject;
				marcasTurnoLocal[i].SetActive(false);
				brillosLocales[i] = jugadoresLocales[i].transform.Find("Brillo").gameObject;
				sombrasLocales[i] = jugadoresLocales[i].transform.Find("Sombra").gameObject;

				// Establecemos el id y si el jugador es visitante o local
				controladoresJugadoresLocal[i].IdChapa(i);
				controladoresJugadoresLocal[i].EquipoChapa(EQUIPO_LOCAL);
			}

			// Asociamos la marca de turno al jugador
			brillosVisitantes = new GameObject[chapasPorEquipo];
			sombrasVisitantes = new GameObject[chapasPorEquipo];

			// Insertamos los jugadores en el trae y activamos sus desactivadas
			for (int i = 0; i < chapasPorEquipo; i++) {
				jugadoresVisitantes[i].transform.parent = equipoVisitantePool.transform;
				jugadoresVisitantes[i].layer = LAYER_EQUIPOVISITANTE;

				marcasTurnoVisitante[i] = jugadoresVisitantes[i].transform.Find ("MarcadorTurno").gameObject;
				marcasTurnoVisitante[i].SetActive(false);
				brillosVisitantes[i] = jugadoresVisitantes[i].transform.Find("Brillo").gameObject;
				sombrasVisitantes[i] = jugadoresVisitantes[i].transform.Find("Sombra").gameObject;

				// Establecemos el id y si el jugador es visitante o local
				controladoresJugadoresVisitante[i].IdChapa(i);
				controladoresJugadoresVisitante[i].EquipoChapa(EQUIPO_VISITANTE);
			}

			// Inicialmente el turno es del equipo local
			turnoActivo = EQUIPO_LOCAL;
			refrescoMarcasTurno = false;
		}

		// Update is called once per frame
		private void Update () {
			// No se realiza comprobación mientras no esten listos los controladores de equipo
			if (esperandoChapas) {
				// Nothing runs until every piece has reported ready, so the arrays are guaranteed
				// filled before Update touches them.
				return;
			}

			if (equiposEnFTUE) {

				// El caso de indicador de turno solo puede ocurrir para los equipo locales
				// El tutorial se limita a las llaves y su tiro
				if (refrescoMarcasTurno) {
					// Only the first local marker spins in the tutorial. Speed is 100 degrees per
					// second about the floor's up axis, independent of frame rate.
					marcasTurnoLocal[0].transform.Rotate (padreSueloJugadores.up * Time.deltaTime * 100, Space.World);	
				}

				// Giramos el brillo sobre su centro
				for (int i = 0; i < jugadoresLocales.Length; i++) {
					// Glow and shadow are set to a fixed world rotation every frame so they do not
					// turn with the piece as it spins.
					brillosLocales[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
					sombrasLocales[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
				}
				// Dejaremos el brillo visible todo el rato, no hay motivo para esconderlo
				for (int i = 0; i < jugadoresVisitantes.Length; i++) {
					brillosVisitantes[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
					sombrasVisitantes[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
				}
			}
			else {
				// Giramos la marca de turno
				if (refrescoMarcasTurno) {
					if (turnoActivo == EQUIPO_LOCAL) {
						for (int i = 0; i < chapasPorEquipo; i++) {
							// Same 100 degrees per second spin as the tutorial branch; at 60 fps
							// that is about 1.67 degrees per frame.
							marcasTurnoLocal[i].transform.Rotate (padreSueloJugadores.up * Time.deltaTime * 100, Space.World);
						}
					}
					else {
						for (int i = 0; i < chapasPorEquipo; i++) {
							marcasTurnoVisitante[i].transform.Rotate (padreSueloJugadores.up * Time.deltaTime * 100, Space.World);
						}
					}
				}

				// Giramos el brillo sobre su centro
				for (int i = 0; i < chapasPorEquipo; i++) {
					brillosLocales[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
					sombrasLocales[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
					// Dejaremos el brillo visible todo el rato, no hay motivo para esconderlo
					brillosVisitantes[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
					sombrasVisitantes[i].transform.rotation = Quaternion.LookRotation(padreCentroCampo.forward);
				}
			}
		}

		public void CargarEquipaciones(Texture equipacionLocal, Texture equipacionVisitante) {
			GameObject jugador;
			MeshRenderer mr_jugador;
			// Locales
			for (int i = 0; i < jugadoresLocales.Length; i++) {
				jugador = jugadoresLocales[i].transform.Find("Chapa").gameObject;
				mr_jugador = jugador.GetComponent<MeshRenderer>();
				// Accessing .material gives each piece its own material instance, so changing the
				// texture here does not affect other renderers sharing the asset.
				mr_jugador.material.mainTexture = equipacionLocal;
			}
			// Visitantes
			for (int i = 0; i < jugadoresVisitantes.Length; i++) {
				jugador = jugadoresVisitantes[i].transform.Find("Chapa").gameObject;
				mr_jugador = jugador.GetComponent<MeshRenderer>();
				mr_jugador.material.mainTexture = equipacionVisitante;
			}
		}

		/// <summary>
		/// Both formations need at least chapasPorEquipo positions. The visitor's z is negated and
		/// faces the opposite way, so one formation layout mirrors to the other half; e.g. z = 3
		/// puts the visitor at z = -3.
		/// </summary>
		public void EnFormacion(DatosFormacion formacionLocal, DatosFormacion formacionVisitante) {
			// El equipo en casa sera el local
			for (int i = 0; i < chapasPorEquipo; i++) {
				// Formación eje x = lateral, z = profundiad
				controladoresJugadoresLocal[i].PosicionFormacion(new Vector3(formacionLocal.posiciones[i].x, ALTURA_INICIO, formacionLocal.posiciones[i].z), Quaternion.LookRotation(-1 * padreCentroCampo.forward));
				controladoresJugadoresVisitante[i].PosicionFormacion(new Vector3(
					formacionVisitante.posiciones[i].x, ALTURA_INICIO, -formacionVisitante.posiciones[i].z), Quaternion.LookRotation(padreCentroCampo.forward));
			}
		}

		public GameObject DameJugador(int equipo, int indice) {
			if (equipo == EQUIPO_LOCAL) {
				return jugadoresLocales[indice];
			}
			else {
				return jugadoresVisitantes[indice];
			}
		}

		/// <summary>
		/// True only when every piece on both teams reports stopping; with zero pieces it is true
		/// at once (0 == 0).
		/// </summary>
		public bool SiChapasParando(){
			int totalParados = 0;
			for(int i = 0; i < chapasPorEquipo; i++) { 
				if(controladoresJugadoresLocal[i].SiChapaParando())
					totalParados++;
				if(controladoresJugadoresVisitante[i].SiChapaParando())
					totalParados++;
			}
			// Total across both teams, e.g. 5 per team needs 10.
			return totalParados == chapasPorEquipo * 2;
		}

		public bool SiChapasParadas() {
			int totalParados = 0;
			for(int i = 0; i < chapasPorEquipo; i++) { 
				if(controladoresJugadoresLocal[i].SiChapaParada())
					totalParados++;
				if(controladoresJugadoresVisitante[i].SiChapaParada())
					totalParados++;
			}
			return totalParados == chapasPorEquipo * 2;
		}

		/// <summary>
		/// Returns team code plus index, e.g. visiting piece 2 gives 22; -1 if the object is not a
		/// piece. Decoding relies on fewer than 10 pieces per team.
		/// </summary>
		public int IdentificaChapa(GameObject objetivo) {
			// Primero buscamos en chapas del equipo local
			for (int i = 0; i < chapasPorEquipo; i++) {
				if (jugadoresLocales[i] == objetivo) {
					return EQUIPO_LOCAL + i;
				}
			}
			// Buscamos en chapas del equipo visitante
			for (int i = 0; i < chapasPorEquipo; i++) {
				if (jugadoresVisitantes[i] == objetivo) {
					return EQUIPO_VISITANTE + i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Any team value other than EQUIPO_LOCAL searches the visiting team.
		/// </summary>
		public int DameIdChapa(int equipo, GameObject chapa) {
			// Se utiliza en el brote de chapas
			if(equipo == EQUIPO_LOCAL) {
				for (int i = 0; i < chapasPorEquipo; i++) {
					if (jugadoresLocales[i] == chapa) {
						return i;
					}
				}
			}
			else {
				for (int i = 0; i < chapasPorEquipo; i++) {
					if (jugadoresVisitantes[i] == chapa) {
						return i;
					}
				}
			}
			return -1;
		}

		public ControladorChapa DameControladorChapa(int equipo, int indice) {
			if (equipo == EQUIPO_LOCAL) {
				return controladoresJugadoresLocal[indice];
			}
			else {
				return controladoresJugadoresVisitante[indice];
			}
		}
		
		// MARCAS DE TURNO
		public void MostrarMarcasTurno(int equipo) {
			// Apuntamos al equipo activo este turno
			turnoActivo = equipo;
			Animator animator;
			if (turnoActivo == EQUIPO_LOCAL) {
				for (int i = 0; i < chapasPorEquipo; i++) {
					marcasTurnoLocal[i].SetActive(true);
					// Activamos la animación
					animator = marcasTurnoLocal[i].GetComponent<Animator>();
					// The marker is activated before its Animator is used, since SetActive(true)
					// is what makes the Animator usable.
					animator.SetBool("activar_marcador_turno", true);
				}
			}
			else {
				for (int i = 0; i < chapasPorEquipo; i++) {
					marcasTurnoVisitante[i].SetActive(true);
					// Activamos la animación
					animator = marcasTurnoVisitante[i].GetComponent<Animator>();
					animator.SetBool("activar_marcador_turno", true);
				}
			}
			refrescoMarcasTurno = true;
		}

		public void OcultarMarcasTurno(int equipo) {
			// Cleared first so Update stops rotating markers that are about to be hidden.
			refrescoMarcasTurno = false;
			Animator animator;
			if (equipo == EQUIPO_LOCAL) {
				for (int i = 0; i < chapasPorEquipo; i++) {
					// Solo desactivaremos cuando este activado, las llamadas a movimiento generan errores
					animator = marcasTurnoLocal[i].GetComponent<Animator>();
					// Setting a parameter on an inactive Animator is avoided; the marker may
					// already be hidden from a previous call.
					if (animator.isActiveAndEnabled) {
						animator.SetBool("activar_marcador_turno", false);
					}

					// Hidden after the parameter reset so the next MostrarMarcasTurno starts the
					// animation from false.
					marcasTurnoLocal[i].SetActive(false);
				}
			}
			else {
				for (int i = 0; i < chapasPorEquipo; i++) {
					// Solo desactivaremos cuando este activado, las llamadas a movimiento generan errores
					animator = marcasTurnoVisitante[i].GetComponent<Animator>();
					if (animator.isActiveAndEnabled) {
						animator.SetBool("activar_marcador_turno", false);
					}

					marcasTurnoVisitante[i].SetActive(false);
				}
			}
		}

		public void ForzarEstadoModificado(int equipo) {
			for (int i = 0; i < chapasPorEquipo; i++) {
				if (equipo == EQUIPO_LOCAL) {
					controladoresJugadoresLocal[i].ForzarEstadoModificado();
				}
				else {
					controladoresJugadoresVisitante[i].ForzarEstadoModificado();
				}
			}
		}

		public void InicioPartido(int tipoPartido){
			for (int i = 0; i < chapasPorEquipo; i++) {
				controladoresJugadoresLocal[i].InicioPartido (tipoPartido);
				controladoresJugadoresVisitante[i].InicioPartido (tipoPartido);
			}
		}

		public void InicioJugada(){
			for (int i = 0; i < chapasPorEquipo; i++) {
				controladoresJugadoresLocal[i].InicioJugada ();
				controladoresJugadoresVisitante[i].InicioJugada ();
			}
		}

		public void EnviarEstadoFinal(){
			for (int i = 0; i < chapasPorEquipo; i++) {
				controladoresJugadoresLocal[i].EnviarEstadoFinal ();
				controladoresJugadoresVisitante[i].EnviarEstadoFinal ();
			}
		}

		public void NuevoEstadoChapa(int equipo, int indice, Vector3 nuevaPosicion, int estado) {
			if (equipo == EQUIPO_LOCAL) {
				controladoresJugadoresLocal [indice].NuevoEstadoChapa (nuevaPosicion, estado);
			} else {
				controladoresJugadoresVisitante [indice].NuevoEstadoChapa (nuevaPosicion, estado);
			}
		}

		public void EstadoFinalChapa(int equipo, int indice, Vector3 posicionFinal, int estado) {
			if (equipo == EQUIPO_LOCAL) {
				controladoresJugadoresLocal [indice].EstadoFinalChapa (posicionFinal, estado);
			} else {
				controladoresJugadoresVisitante [indice].EstadoFinalChapa (posicionFinal, estado);
			}
		}

		public void ChapasPorEquipo(int chapas) {
			chapasPorEquipo = chapas;
		}

		// Tutorial: the visiting side plays with one cap.
		public void FTUEValoresPlayerVisitante() {
			ChapasPorEquipo(1);
		}

		// Tutorial: whether any home cap is still in play (not yet stopped).
		public bool FTUEComprobarQueHayAlgunPJJugadoABarean() {
			if (controladoresJugadoresLocal == null)
				return false;
			for (int i = 0; i < controladoresJugadoresLocal.Length; i++) {
				if (controladoresJugadoresLocal[i] != null && !controladoresJugadoresLocal[i].SiChapaParada())
					return true;
			}
			return false;
		}

		// Hides and shows the visiting caps again; their kit is put on by CargarEquipaciones, not here.
		public void CrearEquiposRefCampoVisitante(DatosEquipacion equipacion) {
			OcultarChapasEquipo(EQUIPO_VISITANTE);
			MostrarChapasEquipo(EQUIPO_VISITANTE);
		}

		public bool ControladorEquiposPreparado() {
			return !esperandoChapas;
		}

		public void ChapaPreparada() {
			chapasListas++;
			// Counted against both teams; extra calls past the total leave the flag unchanged.
			if (chapasListas == chapasPorEquipo * 2) {
				esperandoChapas = false;
			}
		}

		public void LimpiarEquiposFTUE(){
			if (jugadoresLocales != null) {
				for (int i = 0; i < jugadoresLocales.Length; i++) {
					Destroy (jugadoresLocales [i]);
				}
			}
			if (jugadoresVisitantes != null) {
				for (int i = 0; i < jugadoresVisitantes.Length; i++) {
					Destroy (jugadoresVisitantes [i]);
				}
			}	
		}

		/// <summary>
		/// Replaces the visiting team with a three-piece wall starting at posicionPrimera, spaced
		/// 1.2 units along x.
		/// </summary>
		public void CargarBarreraFTUE(Vector3 posicionPrimera) {
			equiposEnFTUE = true;

			// Eliminamos el primer jugador visitante
			GameObject.Destroy (jugadoresVisitantes[0]);

			// Creamos los jugdores visitantes
			jugadoresVisitantes = new GameObject[3];
			controladoresJugadoresVisitante = new ControladorChapa[3];
			brillosVisitantes = new GameObject[3];
			sombrasVisitantes = new GameObject[3];
			// Sized 5 while only the first 3 entries are filled.
			marcasTurnoVisitante = new GameObject[5];

			for (int i = 0; i < 3; i++) {
				// Clonamos el prefab de jugador
				jugadoresVisitantes[i] = Instantiate(prefab_jugador);
				// Posición en formación
				jugadoresVisitantes[i].transform.position = new Vector3(	posicionPrimera.x, 																			
																ALTURA_INICIO, 
																posicionPrimera.z);
				// La barrera se posiciona delante del capitan
				posicionPrimera = posicionPrimera + new Vector3(1.2f, 0f, 0f);
				// Añadimos el script de control responsable del jugador a su lista
				controladoresJugadoresVisitante[i] = jugadoresVisitantes[i].GetComponent<ControladorChapa>();

				jugadoresVisitantes[i].transform.parent = equipoVisitantePool.transform;
				jugadoresVisitantes[i].layer = LAYER_EQUIPOVISITANTE;

				marcasTurnoVisitante[i] = jugadoresVisitantes[i].transform.Find ("MarcadorTurno").gameObject;
				marcasTurnoVisitante[i].SetActive(false);
				brillosVisitantes[i] = jugadoresVisitantes[i].transform.Find("Brillo").gameObject;
				sombrasVisitantes[i] = jugadoresVisitantes[i].transform.Find("Sombra").gameObject;

				// Establecemos el id y si el jugador es visitante o local
				controladoresJugadoresVisitante[i].IdChapa(i);
				controladoresJugadoresVisitante[i].EquipoChapa(EQUIPO_VISITANTE);

				// Ciertos parametros que dependen de la dificultad solo pueden cargarse en el inicio real
				controladoresJugadoresVisitante[i].InicioPartido(TipoPartido.FTUE);
				controladoresJugadoresVisitante[i].InicioJugada();
			}
		}
			




		// ACTIVACIONES POR EL JUGADOR
		public void OcultarChapasEquipo(int equipo) {
			// Loops by chapasPorEquipo, so indices must be in range for the current arrays.
			for (int i = 0; i < chapasPorEquipo; i++) {
				if (equipo == EQUIPO_LOCAL) {
					jugadoresLocales [i].SetActive (false);
				} else {
					jugadoresVisitantes [i].SetActive (false);
				}
			}
		}

		public void MostrarChapasEquipo(int equipo) {
			for (int i = 0; i < chapasPorEquipo; i++) {
				if (equipo == EQUIPO_LOCAL) {
					jugadoresLocales [i].SetActive (true);
				} else {
					jugadoresVisitantes [i].SetActive (true);
				}
			}
		}
	}

}
