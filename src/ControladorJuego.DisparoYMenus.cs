/*
 * Runs the match flow and HUD for a caps-style football match, and handles the pause and ability
 * menus, goals, kickoff, the end of the match and syncing with the opponent over Photon. The two
 * sides are identified by 10 (local) and 20 (visitor) in IDJugador, equipo_turno and IDEquipoGol,
 * and tipo_partido selects which branches run. Types 2 and 4 are the networked types: they send
 * the PUNRPC_* calls, and each of those handlers applies the sender's action on the receiving
 * client. A goal runs as a chain of calls: Gol, then IniciarEfectoBandaGol, then
 * FinEfectoBandaGol, then EsperarFinMarcadorFlotante. Each step reads flags that the step before
 * it set. Match results are written to estadistica_equipo, datosClasificacion and datosEquipo, and
 * are saved through gestor_app and BD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;

namespace Drasarel
{
	public partial class ControladorJuego : Photon.MonoBehaviour {

		/****************/
		/* MENU HABILIDADES */
		/****************/
		void CargarFormacionesEnMenuHUD()
		{
			// Builds one toggle per formation the player owns, taken from the inventory. This
			// absolute path must match where objListaFormaciones sits in the scene, because the
			// children of each new item are looked up through it by name.
			string rutaPadreListaFormaciones = "/Juego/GUI/Pausa/SubMenu/MenuFormacion/GridFormacion/Contenedor";

			for (int i = 0; i < BD.DameNumElementosInventario(); i++) {
				DatosInventario datosInventarioPos = BD.DameDatosInventarioPorPos (i);

				// Inventory entries with tipo_producto 1 are formations; all other product types
				// are skipped.
				if (datosInventarioPos.tipo_producto == 1) { // Si es formacion


					DatosFormacion datosFormacion = BD.DameDatosFormacionPorId (datosInventarioPos.id_producto);

					// SetParent keeps the world position by default, so the local position and
					// scale are reset to put the item at the container's origin at scale 1.
					GameObject formacion = Instantiate (Resources.Load ("Prefabs/FormacionJuego", typeof(GameObject))) as GameObject;
					formacion.name = datosFormacion.id.ToString ();
					formacion.transform.SetParent(objListaFormaciones.transform);
					formacion.GetComponent<RectTransform>().localPosition = new Vector3 (0f, 0f, 0f);
					formacion.GetComponent<RectTransform>().localScale    = new Vector3 (1f, 1f, 1f);

					// Adding every formation toggle to the container's ToggleGroup makes them
					// mutually exclusive, so only one formation can be on at a time.
					ToggleGroup gToggle = objListaFormaciones.GetComponent<ToggleGroup> ();
					Toggle formacionToggle = formacion.GetComponent<Toggle> ();
					// The toggle is named after the formation id. BotonCerrarMenu reads the chosen
					// formation back with int.Parse on this name, and MarcarFormacion matches on
					// it.
					formacionToggle.name = datosFormacion.id.ToString ();
					formacionToggle.group = gToggle;


					// Cargamos el dibujo de la formacion que corresponda
					Sprite spriteFormacion = gestor_app.DameSprite(datosFormacion.nombre_sprite,2);

					string rutaPadreFormacion = rutaPadreListaFormaciones + "/" + datosFormacion.id.ToString ();

					// GameObject.Find only returns active objects, so the list must be active
					// while this runs.
					Image imaFormacion = GameObject.Find (rutaPadreFormacion + "/Formacion").GetComponent<Image>();
					imaFormacion.sprite = spriteFormacion;

					// Cargamos el nombre de la formacion
					Text textoNombre = GameObject.Find (rutaPadreFormacion + "/Nombre").GetComponent<Text>();
					textoNombre.text = datosFormacion.nombre;
				}
			}
		}

		/// <summary>
		/// Turns on the toggle whose name equals the formation id and turns off every other toggle,
		/// so the menu shows pFormacion as the current choice.
		/// </summary>
		private void MarcarFormacion(DatosFormacion pDatosFormacion)
		{
			Toggle[] liFormaciones = objListaFormaciones.GetComponentsInChildren<Toggle> ();

			for (int i = 0; i < liFormaciones.Length; i++) {
				if (liFormaciones [i].name.Equals (pDatosFormacion.id.ToString ())) {
					liFormaciones [i].isOn = true;
				} else {
					liFormaciones [i].isOn = false;
				}
			}
		}


		/****************/
		/* FIN MENU HABILIDADES */
		/****************/


		/*****************/
		/* GETTER Y SETTER*/
		/*****************/

		public void ContrarioSinConexion()
		{
		}


		public int DameTipoPartido()
		{
			return tipo_partido;
		}


		public bool SiEsFinPartido()
		{
			return finPartido;
		}


		/*************************/
		/* ESTADO SELECCION CHAPA*/
		/*************************/

		private int DameTiempoTurno()
		{
			// Returns the turn length for whichever side is on turn. For example, if
			// tiempo_maximo_equipo_local is 10 and it is my turn, the result is 15 + 10 - 1 = 24.
			// When it is not my turn, the visitor value is used, and on each client PUNRPC_A
			// stores the opponent's value there.
			int tiempo;

			if (SiEsMiTurno ()) {
				tiempo = 15 + tiempo_maximo_equipo_local - 1;
			} else {
				tiempo = 15 + tiempo_maximo_equipo_visitante - 1;
			}

			return tiempo;
		}


		/// <summary>
		/// Gets ready for the player on turn to pick a cap: it hides the aiming aids, shows the
		/// turn marks, clears simulacionHecha and resumes the camera before it switches to the
		/// waiting state.
		/// </summary>
		private void EstadoSeleccionChapa()
		{
			if (atc) {
				objMenuHabilidades.SetActive (true);
			}

			OcultarMarcadores();
			als.SetActive (false);
			flecha_puntero.SetActive (false);
			alt.SetActive (false);
			controlador_equipos.MostrarMarcasTurno (equipo_turno);
			simulacionHecha = false;
			control_camaras.Continuar();

			// Siguiente estado la espera a que el jugador seleccione chapa
			estado_partido = Estado.ESPERANDO_SELECCION_JUGADOR;
		}


		/// <summary>
		/// Draws the power line as 30 points spaced evenly along vectorDireccionPunteria, starting
		/// at punto1 and ending distanciarPunto further on. For example, with direction (1,0), ant
		/// (0,0), ark 1, distancia_puntero 5 and arn 2: punto1 is (-1,0), punto2 is (-5,0), punto3
		/// is (-3,0) and the span is 2, so the samples run from (-1.067,0) to (-3,0).
		/// </summary>
		private void MostrarLineaPotenciaDisparo()
		{
			Vector2 punto1 = ant - vectorDireccionPunteria*ark;
			Vector2 punto2 = ant - vectorDireccionPunteria*distancia_puntero;
			Vector2 punto3 = punto2 + vectorDireccionPunteria*arn;
			Vector2 vDireccion;
			float distancia;
			int segmentos = 30;
			float distanciarPunto;


			distanciarPunto = (punto3 - punto1).magnitude;
			lineRenderer.positionCount = segmentos;
			for (int i=1; i<=segmentos; i++)
			{
				// The loop starts at i = 1, so the first point is already one step (1/30 of the
				// span) past punto1, and the last point lands at t = 1.
				distancia = (float)i/(float)segmentos;
				vDireccion = punto1 - vectorDireccionPunteria*(distancia*distanciarPunto);
				// The 2D point's y becomes world z, and world y is held at 0.01 so the line is
				// drawn just above the pitch plane.
				lineRenderer.SetPosition (i-1, new Vector3 (vDireccion.x, 0.01f, vDireccion.y));
			}
			lineRenderer.enabled = true;
		
			circulo_linea_potencia.SetActive (true);
			// The circle marks punto2, which is distancia_puntero back from ant, at the same small
			// height as the line.
			circulo_linea_potencia.transform.position = new Vector3 (punto2.x, 0.01f, punto2.y);
		}


		/// <summary>
		/// Waits one second, then runs DisparoIA as a nested coroutine and waits for it to finish.
		/// </summary>
		IEnumerator DispararSimulacion(bool siSoyEquipoLocal)
		{
            yield return new WaitForSeconds(1.0f);
            yield return StartCoroutine(DisparoIA(siSoyEquipoLocal));
        }


		/*
		 * Se encarga de calcular la fuerza del disparo en funcion de la potencia del disparo y la 
		 * distancia disparo.
		 */
		private void ModificarFuerzaDisparo(Vector2 direccionDisparo, float potencia)
		{
			// Scales the direction by the power times 10 and keeps a fixed y of 0.01. For example,
			// direction (0.6, 0.8) with power 2 gives (12, 0.01, 16).
			aod = new Vector3 (direccionDisparo.x * potencia * 10, 0.01f, direccionDisparo.y * potencia * 10);
		}


		/// <summary>
		/// These six UI callbacks pass the current slider or toggle value straight to gestor_app.
		/// The values are written to the stored settings only when GuardarAjustesAudio runs.
		/// </summary>
		public void VolumenEfectosSonido()
		{
			gestor_app.VolumenEfectosSonido (sliderVolumenEfectos.value);
		}


		public void VolumenMusica()
		{
			gestor_app.VolumenMusica (sliderVolumenMusica.value);
		}


		public void ActivarMusica()
		{
			gestor_app.ActivarMusica (toggleActivarMusica.isOn);
		}


		public void ActivarEfectosSonido()
		{
			gestor_app.ActivarEfectosSonido (toggleActivarEfectosSonido.isOn);
		}


		public void VolumenAmbientePartido()
		{
			gestor_app.VolumenAmbientePartido (sliderVolumenAudienciaPartido.value);
		}


		public void ActivarAmbientePartido()
		{
			gestor_app.ActivarAmbientePartido (toggleActivarAmbientePartido.isOn);
		}


		/**
		 * Se encarga de gestionar el estado GOL.
		 */
		public void Gol(string pEquipoGol)
		{
			// In atc mode a goal only updates finTraining and returns: a goal in "IPL" leaves it
			// false, and any other string sets it true. No score or effects change.
			if (atc) {
				finTraining = false;
				if (pEquipoGol.CompareTo ("IPL") != 0) {
					finTraining = true;
				}
				return;
			}

			// finPartido and finTraining both block a second goal. finTraining is set to true
			// further down, and inside this method only the atc branch above sets it back to
			// false.
			if (finPartido) {
				return;
			}

			if (finTraining) {
				return;
			}

			if (Application.isMobilePlatform) {
				Handheld.Vibrate ();
			}

			balonEntro = true;
			finTraining = true;

			// Types 1 and 3 always stop the ball. Types 2 and 4 stop it only on the client whose
			// turn it is. Any other type leaves the ball moving.
			switch (tipo_partido) {
			case (1):
				objBalon.DetenerBalon ();
				break;
			case (3):
				objBalon.DetenerBalon ();
				break;
			case (4):
				if (SiEsMiTurno ()) {
					objBalon.DetenerBalon ();
				}
				break;
			case (2):
				if (SiEsMiTurno ()) {
					objBalon.DetenerBalon ();
				}
				break;
			}


			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;
			pitadoGol = false;
			pitadoFuera = false;

			// A goal reported in "IPL" gives IDEquipoGol 10, which credits golesVisitante below.
			// Any other string gives 20, which credits golesLocal.
			if (pEquipoGol.CompareTo ("IPL") == 0) {
				IDEquipoGol = 10;		
			} else {
				IDEquipoGol = 20;	
			}
				
			// With this ability active the goal is cancelled: no score changes, and the
			// cancelled-goal marker shows the crest of the side that would have been credited.
			// habilidadGolEnPropiaPuertaAplicada records this branch so IniciarEfectoBandaGol and
			// FinEfectoBandaGol take the matching path.
			if (siHabilidadGolGuenteActiva) {
				habilidadGolEnPropiaPuertaAplicada = true;
				// Modificamos marcadores
				controladorAudio.SonidoPitidoGolNulo ();
				marcadorFlotanteGolEnPropiaPuerta.SetActive (true);
				if (IDEquipoGol == 10) {
					ActualizarEscudoEquipo (marcadorFlotanteGolEnPropiaPuerta, spriteEscudoVisitante);
				} else {
					ActualizarEscudoEquipo (marcadorFlotanteGolEnPropiaPuerta, spriteEscudoLocal);
				}
				han_AnimacionPitidoGolNulo.SetBool ("activar", true);


			} else {	// GOOOLLLLLLLLLLLLLLLLLLLLLLLL!
				controladorAudio.SonidoGolComentarista ();
				controladorAudio.SonidoGolAmbiente ();
				habilidadGolEnPropiaPuertaAplicada = false;
				// Modificamos marcadores
				marcadorFlotanteGol.SetActive (true);
				if (IDEquipoGol == 10) {
					golesVisitante = golesVisitante + 1;
					ActualizarEscudoEquipo (marcadorFlotanteGol, spriteEscudoVisitante);
				} else {
					golesLocal = golesLocal + 1;
					ActualizarEscudoEquipo (marcadorFlotanteGol, spriteEscudoLocal);
				}
				han_AnimacionGol.SetBool ("activar", true);

				// Type 1 always plays confetti. Other types play it only on the client of the side
				// that was credited: IDEquipoGol 20 for the local player, or 10 for the visitor.
				if (tipo_partido == 1){
					ActivarEfectoConfetti ();

				}else{
					if (IDEquipoGol == 20 && SiSoyEquipoLocal ()) {
						ActivarEfectoConfetti ();

					} else if (IDEquipoGol == 10 && SiSoyEquipoVisitante ()) {
						ActivarEfectoConfetti ();
					}
				}
			}
		}


		private void ActivarEfectoConfetti(){
			confeti_3d_1.Play ();
			confeti_3d_2.Play ();
			confeti_3d_3.Play();
		}


		/// <summary>
		/// Closes whichever goal effect Gol opened, which depends on
		/// habilidadGolEnPropiaPuertaAplicada, and starts the banner. It must run before
		/// FinEfectoBandaGol, because that method clears the same flag.
		/// </summary>
		public void IniciarEfectoBandaGol()
		{
			if (habilidadGolEnPropiaPuertaAplicada) {
				han_AnimacionPitidoGolNulo.SetBool ("activar", false);
				marcadorFlotanteGolEnPropiaPuerta.SetActive (false);
				controladorAudio.SonidoPitidoInicioPartido ();
			} else {
				han_AnimacionGol.SetBool ("activar", false);
				marcadorFlotanteGol.SetActive (false);
			}
			efecto_banda_gol.SetActive (true);
			han_EfectoBandaGol.SetBool ("activar", true);
		}


		/// <summary>
		/// Sets up a new play after a goal: the ball goes back to the centre and both teams are
		/// placed in their formations. EnFormacion takes my formation first and the opponent's
		/// second, which is why the arguments swap by side.
		/// </summary>
		public void ContinuarPartido()
		{
			han_EfectoBandaGol.SetBool ("activar", false);
			objBalon.InicioJugada ();
			objBalon.AlCentro ();
			controlador_equipos.InicioJugada();

			// Recoloca chapas
			if(SiSoyEquipoLocal()){
				controlador_equipos.EnFormacion (datos_formacion_local, datos_formacion_visitante);
			}else{
				controlador_equipos.EnFormacion (datos_formacion_visitante, datos_formacion_local);
			}

			//Resetea marcadores
			imagen_marcador_local.sprite = digitos_marcador [golesLocal];
			imagen_marcador_visitante.sprite = digitos_marcador [golesVisitante];
		}


		public void BotonContinuarPantallaResultadoPartido()
		{
			AbandonarConexion ();
		}


		/// <summary>
		/// Only types 2 and 4 with a ready multiplayer session get network cleanup: the opponent is
		/// told to run ContrarioAbandonaJuego (through PUNRPC_O) only if still connected, and then
		/// the room is left. The main menu is loaded in every case.
		/// </summary>
		public void AbandonarConexion()
		{
			if (tipo_partido == 2 || tipo_partido == 4) {
				if (gestor_multiplayer.SiPreparadoParaJugar ()) {
					if (gestor_multiplayer.SiContrarioConectado ()) {
						photonView.RPC ("PUNRPC_O", PhotonTargets.Others, new object[]{});

					}
					gestor_multiplayer.AbandonarRoom ();
				}
			}
			gestor_app.CargarMenuPrincipal ();
		}


		/**
		 * Se encarga de tratar el abandono de partido.
		 */
		public void AbandonarJuego()
		{
			// Handles the player quitting. It counts a loss only for a real match, meaning no
			// simulation, no AI control and a type other than 1. In type 3 with a bot table entry,
			// the bot also gets puntos_ganador and 1 xp.
			controladorAudio.Activar (false);
			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;

			// Si es partido ya comenzado
			if (!simulacionPartido && !partidoControlIA && (tipo_partido != 1)) {
				// Incrementamos partidos jugados
				estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1;
				// Incrementamos partidos perdidos
				estadistica_equipo.partidos_perdidos = estadistica_equipo.partidos_perdidos + 1;
				estadistica_equipo.partidos_perdidos_seguidos = estadistica_equipo.partidos_perdidos_seguidos + 1;
				estadistica_equipo.ultimo_partido_ganado = false;
				// Reiniciamos partidos ganados seguidos
				estadistica_equipo.partidos_ganados_seguidos = 0;
				// Actualizamos goles favor
				if (SiSoyEquipoLocal ()) {
					estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesLocal;
					estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesVisitante;
				} else {
					estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesVisitante;
					estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesLocal;
				}
				gestor_app.ActualizarEstadisticaEquipo (estadistica_equipo);
				// Guardamos resultados bot
				if (tipo_partido == 3 && datosClasificacionBot != null) {
					// The bot's goals are taken from golesVisitante, so the bot's team is held in
					// the visitor slot.
					datos_equipo_visitante.xp = datos_equipo_visitante.xp + 1;
					datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + juego.puntos_ganador;
					datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;

					// Guardamos en la BD
					BD.ActualizarDatosClasificacionAsync(datosClasificacionBot);
					BD.ActualizarDatosEquipoBotAsync(datos_equipo_visitante);
				}
			}

			// Guardamos goles favor y contra
			if (SiSoyEquipoLocal()) {
				estadistica_partido.goles_favor = golesLocal;
				estadistica_partido.goles_contra = golesVisitante;
			} else {
				estadistica_partido.goles_favor = golesVisitante;
				estadistica_partido.goles_contra = golesLocal;
			}

			// Subtracts the ability quantity still left in the inventory from the stored count.
			// For example, if the field holds 5 and 3 remain, it becomes 2. FinPartido does the
			// same.
			estadistica_partido.habilidad_bombeo_usadas = estadistica_partido.habilidad_bombeo_usadas - inventario_bombeo.cantidad_producto;

			AbandonarConexion ();
			GuardarAjustesAudio ();
		}


		/// <summary>
		/// menuActivo is set when the pause menu opens and cleared by BotonCerrarMenu and
		/// FinPartido.
		/// </summary>
		void MenuActivo()
		{
			menuActivo = true;
		}


		void MenuNoActivo()
		{
			menuActivo = false;
		}


		/// <summary>
		/// Ends the versus intro that ActivarEfectoVersus started by hiding the player panel, then
		/// hands off to the camera's opening effect.
		/// </summary>
		public void FinEfectoVersus()
		{
			
			panel_jugadores.SetActive (false);
			control_camaras.EfectoInicial();
		}


		/*
		 * Activa el efecto de inicio de partido.
		 */
		public void InicioPartido()
		{
			// In atc mode the kickoff effect is skipped entirely. Otherwise FinInicioPartido is
			// the matching end step that hides amj again.
			if (atc) {
				return;
			}
				
			amj.SetActive (true);
			amj.GetComponent<Animator> ().SetTrigger ("activar_inicio_partido");
			han_HUD.SetBool ("activar_HUD", true);

			controladorAudio.SonidoPitidoInicioPartido ();
		}




		/// <summary>
		/// Finishes kickoff: it resets the turn timer, turns on the out and goal whistle flags,
		/// makes the ball and caps playable, and starts the first-time messages for players with
		/// fewer than 3 matches played.
		/// </summary>
		public void FinInicioPartido()
		{
			amj.SetActive (false);

			// Reiniciamos tiempo de turno
			RestablecerCronometroTurno();
			asn = true;
			aso = true;

			pitadoFuera = true;
			pitadoGol = true;

			// Only the local side goes straight into cap selection; the visitor only sees the turn
			// marks.
			if (SiSoyEquipoLocal()) {
				EstadoSeleccionChapa ();
			} else {
				controlador_equipos.MostrarMarcasTurno (equipo_turno);
			}

			turno_chapa_local.SetActive(true);
			// Saque inicial: el balón y las chapas pasan a ser jugables (reciben el tipo de partido).
			objBalon.InicioPartido(tipo_partido);
			controlador_equipos.InicioPartido(tipo_partido);

              // trigger training message if played less than 3 games
              if (estadistica_equipo.partidos_jugados < 3)
              {
                  StartCoroutine(MensajesFTUE());
              }          
		}


		/// <summary>
		/// Ends the goal banner. A cancelled goal clears its flag and hands control to the GOL
		/// state. A scored goal shows the floating score with the side that scored, then waits for
		/// it through EsperarFinMarcadorFlotante.
		/// </summary>
		public void FinEfectoBandaGol()
		{
			efecto_banda_gol.SetActive (false);
			// Evaluamos estado a llamar
			if (habilidadGolEnPropiaPuertaAplicada) {
				habilidadGolEnPropiaPuertaAplicada = false;
				estado_partido = Estado.GOL;
			} else {
				marcador_flotante.SetActive (true);
				marcadorL.text = golesLocal.ToString ();
				marcadorV.text = golesVisitante.ToString ();
				// IDEquipoGol 10 is the visitor's goal, matching the counter Gol increased, so the
				// visitor's animation flag is set and the local one cleared, and the reverse for
				// 20.
				if (IDEquipoGol == 10) { // Si marca equipo visitante
					han_MarcadorGol.SetBool ("gol_local_activar", false);
					han_MarcadorGol.SetBool ("gol_visitante_activar", true);
				} else {// Si marca equipo local
					han_MarcadorGol.SetBool ("gol_visitante_activar", false);
					han_MarcadorGol.SetBool ("gol_local_activar", true);
				}
				StartCoroutine (EsperarFinMarcadorFlotante ());
			}	
		}


		/// <summary>
		/// Opens the pause menu only if its animator flag is not already set, so repeated presses
		/// do nothing. The submenu flags are cleared and the camera is paused.
		/// </summary>
		public void BotonMenuPausaActivar()
		{
			if (!han_HUD.GetBool ("activar_menu_pausa")) {
				han_HUD.SetBool ("activar_menu_pausa", true);
				han_HUD.SetBool ("desactivar_menu_pausa", false);
				han_HUD.SetBool ("activar_submenu_pausa", false);
				han_HUD.SetBool ("desactivar_submenu_pausa", false);
				MenuActivo ();
				control_camaras.Detener();
			}
		}
		

		/// <summary>
		/// On close, a formation change is applied only if the toggle that is on differs from
		/// datosEquipo.id_formacion. In types 2 and 4 the new id is sent with PUNRPC_B so the
		/// opponent updates its copy of our formation. Audio settings are saved on every close.
		/// </summary>
		public void BotonCerrarMenu()
		{
			if (siCambioFormacion) {
				Toggle[] liFormaciones = objListaFormaciones.GetComponentsInChildren<Toggle> ();
				for(int i = 0; i < liFormaciones.Length; i++){
					if (liFormaciones [i].isOn) {
						if (!liFormaciones [i].name.Equals (datosEquipo.id_formacion.ToString ())) {
							// Guardamos datosJugadorActual 
							datos_formacion_local = BD.DameDatosFormacionPorId (int.Parse (liFormaciones [i].name));
							datosEquipo.id_formacion = datos_formacion_local.id;

							// Avisamos a contrario de cambio
							if (tipo_partido == 2 || tipo_partido == 4) {
								photonView.RPC ("PUNRPC_B", PhotonTargets.Others, new object[]{ datos_formacion_local.id});
							}
						}
					}
				}
				siCambioFormacion = false;
			}

			han_HUD.SetBool ("activar_menu_pausa", false);
			han_HUD.SetBool ("desactivar_menu_pausa", true);
			han_HUD.SetBool ("activar_submenu_pausa", false);
			han_HUD.SetBool ("desactivar_submenu_pausa", true);
			GuardarAjustesAudio ();
			MenuNoActivo ();
			control_camaras.Continuar();
		}


		/// <summary>
		/// Copies the six audio controls into the stored settings.
		/// PersonalizarControlesSegunAjustes does the reverse at load.
		/// </summary>
		public void GuardarAjustesAudio()
		{
			OpcionesAjustes lAjustes = gestor_app.DameAjustes ();
			lAjustes.efectos_activo = toggleActivarEfectosSonido.isOn;
			lAjustes.musica_activo = toggleActivarMusica.isOn;
			lAjustes.ambiente_partido_activo = toggleActivarAmbientePartido.isOn;
			lAjustes.nivel_efectos = sliderVolumenEfectos.value;
			lAjustes.nivel_musica = sliderVolumenMusica.value;
			lAjustes.nivel_ambiente_partido = sliderVolumenAudienciaPartido.value;
			gestor_app.ActualizarAjustes (lAjustes);
		}


		/// <summary>
		/// Switches the camera and, after half a second, may play the coin particles (see
		/// EfectoBotonCamaraPulsado).
		/// </summary>
		public void BotonCambiarCamara()
		{
			control_camaras.CambiarCamara();
			StartCoroutine (EfectoBotonCamaraPulsado ());
		}


		/// <summary>
		/// Mirrors the toggle state into the animator bool that shows or hides the ability menu.
		/// </summary>
		public void BotonMenuHabilidadesActivar()
		{
			if (toggle_habilidades.isOn) {
				han_MenuHabilidades.SetBool ("activar_menu_habilidades", true);
			} else {
				han_MenuHabilidades.SetBool ("activar_menu_habilidades", false);
			}
		}

		public void BotonMenuEmoticonosActivar()
		{
			if (boton_emoticonos.GetComponent<Toggle> ().isOn) {
				han_MenuEmoticonos.SetBool ("activar_menu_emoticonos", true);
			} else {
				han_MenuEmoticonos.SetBool ("activar_menu_emoticonos", false);
			}
		}

		/**
		 * Se llama cuando se realiza un cambio en la formacion, interruptor.
		 * 
		 */
		public void CambioEnFormacion()
		{
			// Only raises the flag; the new formation is read and applied when BotonCerrarMenu
			// closes the menu.
			siCambioFormacion = true;
		}


		/**
		 * Se encarga de mostrar el emoticono seleccionado por la persona.
		 *
		 */
		public void MostrarEmoticonoSeleccionado(int pId)
		{
			// Shows the chosen emoticon in my own slot (local or visitor), starts the cooldown on
			// the button, then sends the emoticon through MostrarEmoticonoEnContrario. A missing
			// Resources path leaves the sprite null.
			if (SiSoyEquipoLocal()) {
				spriteEmoticonoLocal.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			} else {
				spriteEmoticonoVisitante.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			}
			DesactivarBotonEmoticonos ();
			MostrarEmoticonoEnContrario (pId);
		}


		/// <summary>
		/// Runs on the receiving client through PUNRPC_C and puts the opponent's emoticon in the
		/// slot opposite my own.
		/// </summary>
		private void MostrarEmoticonoSeleccionadoPorContrario(int pId)
		{
			if (SiSoyEquipoLocal()) {
				spriteEmoticonoVisitante.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			} else {
				spriteEmoticonoLocal.sprite = Resources.Load<Sprite>("Emoticonos/Emoticono_"+pId.ToString());
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			}
		}


		/// <summary>
		/// Sets my own slot's animator flag again and, in types 2 and 4, sends the id to the other
		/// client.
		/// </summary>
		public void MostrarEmoticonoEnContrario(int pId)
		{
			if (SiSoyEquipoLocal()) {
				han_EmoticonoLocal.SetBool ("emoticono_activar", true);
			} else {
				han_EmoticonoVisitante.SetBool ("emoticono_activar", true);
			}
			// Avisamos a contrario de nuevo emoticono
			if (tipo_partido == 2 || tipo_partido == 4) {
				photonView.RPC ("PUNRPC_C", PhotonTargets.Others, new object[]{pId});
			}
		}


		/// <summary>
		/// Waits INTERVALO_SPAM_EMOTICONOS in real time, so a timeScale of 0 does not stretch the
		/// wait, then makes the button interactable again and turns it off.
		/// </summary>
		IEnumerator EmoticonosEnPantalla()
		{
			yield return new WaitForSecondsRealtime (INTERVALO_SPAM_EMOTICONOS);
			boton_emoticonos.GetComponent<Toggle> ().interactable = true;
			boton_emoticonos.GetComponent<Toggle> ().isOn = false;
		}


		/// <summary>
		/// After half a second, plays the coin particles only when datosClasificacionBot is set.
		/// </summary>
		IEnumerator EfectoBotonCamaraPulsado()
		{
			yield return new WaitForSeconds (0.5f);

			if (datosClasificacionBot != null) {
				particulas_monedas_local_versus.Play ();
			}
		}

		/// <summary>
		/// After one second, plays the victory coins on the winning side's client. A draw falls
		/// into the else branch, so on a draw they play for the visitor.
		/// </summary>
		IEnumerator EfectoFinPartido()
		{
			yield return new WaitForSeconds (1);
			if (golesLocal > golesVisitante) {
				if (SiSoyEquipoLocal ()) { // equipo local termina ganando el partido
					coinsLeftVictory.Play ();
					coinsRightVictory.Play ();
				}
			} else {
				if (SiSoyEquipoVisitante ()) { // equipo visitante termina ganando el partido
					coinsLeftVictory.Play ();
					coinsRightVictory.Play ();
				}
			}
		}


		/// <summary>
		/// After one second, closes the floating score and starts ActivarGol, which is the last
		/// step of the goal chain.
		/// </summary>
		IEnumerator EsperarFinMarcadorFlotante()
		{
			yield return new WaitForSeconds (1.0f);
			han_MarcadorGol.SetBool("activar", true);
			// Tras el marcador flotante se comprueba el fin por goles o se reanuda el juego.
			StartCoroutine (ActivarGol ());
		}

		/**
		 *	Establece los elementos de la clase a los ajustes, recogidos de SharedPreferences o los por defecto,
		 * pertinentes.
		 */
		private void PersonalizarControlesSegunAjustes()
		{
			// Loads the stored settings into the six audio controls.
			OpcionesAjustes lAjustes = gestor_app.DameAjustes ();
			toggleActivarEfectosSonido.isOn = lAjustes.efectos_activo;
			toggleActivarMusica.isOn = lAjustes.musica_activo;
			toggleActivarAmbientePartido.isOn = lAjustes.ambiente_partido_activo;
			sliderVolumenEfectos.value = lAjustes.nivel_efectos;
			sliderVolumenMusica.value = lAjustes.nivel_musica;
			sliderVolumenAudienciaPartido.value = lAjustes.nivel_ambiente_partido;
		}


		/**
		 * Se encarga de actualizar el escudo del equipo del GameObject pGameObject.
		 */
		private void ActualizarEscudoEquipo(GameObject pGameObject, Sprite pSprite)
		{
			// Needs a child named "Escudo" with an Image component on pGameObject.
			pGameObject.transform.Find("Escudo").gameObject.GetComponent<Image>().sprite = pSprite;
		}


		/**
		 * Se encarga de deshabilitar el botón de emoticonos un tiempo.
		 */
		private void DesactivarBotonEmoticonos()
		{
			// Starts the cooldown coroutine that later re-enables the emoticon button.
			StartCoroutine(EmoticonosEnPantalla());
		}


		/*
		 *	Se encarga de activar la secuencia del efecto versus al inicio del 
		 * partido con los nombres, escudos, etc.
		 */
		public IEnumerator ActivarEfectoVersus()
		{
			
			// Waits half a second of real time before showing the versus panel. FinEfectoVersus
			// hides it again.
			yield return new WaitForSecondsRealtime (0.5f);
			panel_jugadores.SetActive (true);
		}


		/// <summary>
		/// Shown when the opponent leaves. It shows my own crest with the opponent's name, and the
		/// coin particles start one real-time second later.
		/// </summary>
		private void PantallaContrarioAbandona()
		{
			controladorAudio.Activar (false);
			pantalla_contrario_abandona.SetActive (true);
			aqc.Play ();
			aqd.Play ();
			aqe.Play ();

			// Rellenamos escudo
			if (SiSoyEquipoLocal ()) { 
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/Escudo").GetComponent<Image> ().sprite = spriteEscudoLocal;
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/NombreEquipo").GetComponent<Text> ().text = nombre_visitante;
			} else {
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/Escudo").GetComponent<Image> ().sprite = spriteEscudoVisitante;
				GameObject.Find ("/Juego/GUI/PantallaContrarioAbandona/Ventana/NombreEquipo").GetComponent<Text> ().text = nombre_local;
			}

			StartCoroutine (EfectoMonedasPantallaContrarioAbandona ());
		}


		IEnumerator EfectoMonedasPantallaContrarioAbandona()
		{
			yield return new WaitForSecondsRealtime (1.0f);
			particulas_monedas_abandono.Play ();
			particulas_monedas_visitante_versus.Play ();
		}


		/*****************************/
		/* FIN ESTADO SELECCION CHAPA*/
		/*****************************/


		public bool SiEsMiTurno()
		{
			// Both values use 10 for local and 20 for visitor.
			return equipo_turno == IDJugador;
		}


		/// <summary>
		/// The finPartido guard makes a second call do nothing. This matters because PUNRPC_H calls
		/// this method on a client that may have ended the match already.
		/// </summary>
		private void FinPartido()
		{
			if (finPartido) {
				return;
			}

			finPartido = true;
			StartCoroutine (EfectoFinPartido ());
			// Letrero de fin del partido y, tras él, la pantalla de resultados.
			StartCoroutine (AnimacionFinalPartido ());
			als.SetActive (false);
			OcultarMarcadores ();
			MenuNoActivo ();
			controladorAudio.SonidoPitidoFinalPartido ();
			accion_jugada = Acciones.ACCION_ESPERANDO;
			pitadoFuera = false;
			pitadoGol = false;
			controlador_equipos.OcultarMarcasTurno (equipo_turno);

			// ONLINE
			if (tipo_partido == 4 || tipo_partido == 3) {
				if(tipo_partido == 4){
					if(SiSoyEquipoLocal()){
						// In type 4 only the local client sends the end signal, so the visitor's
						// FinPartido also runs from PUNRPC_H.
						photonView.RPC ("PUNRPC_H", PhotonTargets.Others, new object[]{});
					}
				}

				// Each result branch updates only my own side's records. A client whose IDJugador
				// is neither 10 nor 20 changes nothing in the win and loss branches.
				if (golesLocal > golesVisitante) { // Maestro gana

					if(SiSoyEquipoLocal()){ // Ganador
						// Apunta victoria
						estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1 ;
						estadistica_equipo.partidos_ganados = estadistica_equipo.partidos_ganados + 1;
						estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesLocal;
						estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesVisitante;
						estadistica_equipo.ultimo_partido_ganado = true;
						estadistica_equipo.partidos_perdidos_seguidos = 0;
						estadistica_equipo.partidos_ganados_seguidos = estadistica_equipo.partidos_ganados_seguidos + 1;
						// Guardamos en ranking
						datosClasificacion.puntuacion = datosClasificacion.puntuacion + juego.puntos_ganador;
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
						// Guardamos en campaña
						datosEquipo.monedas = datosEquipo.monedas + juego.monedas_premio;
						datosEquipo.xp = datosEquipo.xp + juego.xp_ganador;

						gestor_app.GananciaMonedas(juego.monedas_premio);

						// When the local player beats the bot, the bot gets 1 xp and its goals but
						// no points. When the bot wins it gets puntos_ganador, and on a draw it
						// gets puntos_empate.
						if (tipo_partido == 3 && datosClasificacionBot != null) {
							datos_equipo_visitante.xp = datos_equipo_visitante.xp + 1 ;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
						}

					}else if (SiSoyEquipoVisitante()){ // perdedor
						// Apunta derrota
						estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1 ;
						estadistica_equipo.partidos_perdidos = estadistica_equipo.partidos_perdidos + 1;
						estadistica_equipo.partidos_perdidos_seguidos = estadistica_equipo.partidos_perdidos_seguidos + 1;
						estadistica_equipo.partidos_ganados_seguidos = 0;
						estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesVisitante;
						estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesLocal;
						estadistica_equipo.ultimo_partido_ganado = false;
						// Guardamos en campaña
						datosEquipo.xp = datosEquipo.xp + juego.xp_perdedor;
						// Guardamos en ranking
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesVisitante;
					}

				} else if (golesLocal < golesVisitante) { // Contrario gana
					if(SiSoyEquipoLocal()){ // Perdedor
						// Apunta derrota
						estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1;
						estadistica_equipo.partidos_perdidos = estadistica_equipo.partidos_perdidos + 1;
						estadistica_equipo.partidos_perdidos_seguidos = estadistica_equipo.partidos_perdidos_seguidos + 1;
						estadistica_equipo.partidos_ganados_seguidos = 0;
						estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesLocal;
						estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesVisitante;
						estadistica_equipo.ultimo_partido_ganado = false;
						// Guardamos en campaña
						datosEquipo.xp = datosEquipo.xp + juego.xp_perdedor;
						// Guardamos en ranking
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
						if (tipo_partido == 3 && datosClasificacionBot != null) {
							datos_equipo_visitante.xp = datos_equipo_visitante.xp + 1 ;
							datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + juego.puntos_ganador;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
						}
					}else if (SiSoyEquipoVisitante()){ // ganador
						// Apunta victoria
						estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1 ;
						estadistica_equipo.partidos_ganados = estadistica_equipo.partidos_ganados + 1;
						estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesVisitante;
						estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesLocal;
						estadistica_equipo.ultimo_partido_ganado = true;
						estadistica_equipo.partidos_perdidos_seguidos = 0;
						estadistica_equipo.partidos_ganados_seguidos = estadistica_equipo.partidos_ganados_seguidos + 1;
						// Guardamos en ranking
						datosClasificacion.puntuacion = datosClasificacion.puntuacion + juego.puntos_ganador;
						datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesVisitante;
						// Guardamos en campaña
						datosEquipo.monedas = datosEquipo.monedas + juego.monedas_premio;
						datosEquipo.xp = datosEquipo.xp + juego.xp_ganador;

						gestor_app.GananciaMonedas(juego.monedas_premio);
					}

				} else if (golesLocal == golesVisitante) { // empate
					// Apuntamos empate
					estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1;
					estadistica_equipo.partidos_empatados = estadistica_equipo.partidos_empatados + 1;
					estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesLocal;
					estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesVisitante;
					estadistica_equipo.ultimo_partido_ganado = false;
					estadistica_equipo.partidos_perdidos_seguidos = 0;
					estadistica_equipo.partidos_ganados_seguidos = 0;
					// Guardamos en ranking
					datosClasificacion.puntuacion = datosClasificacion.puntuacion + juego.puntos_empate;
					datosClasificacion.goles_favor = datosClasificacion.goles_favor + golesLocal;
					// Guardamos en campaña
					datosEquipo.xp = datosEquipo.xp + juego.xp_empate;
					if (tipo_partido == 3 && datosClasificacionBot != null) {
							datos_equipo_visitante.xp = datos_equipo_visitante.xp + 1 ;
							datosClasificacionBot.puntuacion = datosClasificacionBot.puntuacion + juego.puntos_empate;
							datosClasificacionBot.goles_favor = datosClasificacionBot.goles_favor + golesVisitante;
					}
				}

				// Cerramos room
				if (tipo_partido == 4) {
					gestor_multiplayer.AbandonarRoom ();
				}
            
				// Guardamos datos inventarios
				gestor_app.ActualizarEstadisticaEquipo (estadistica_equipo);
				// Guardamos datosClasificacion
				gestor_app.ActualizarDatosClasificacion (datosClasificacion);
				// Guardamos datosEquipaciones
				gestor_app.ActualizarDatosEquipo (datosEquipo);

				// Actualizamos productos entrenamiento en inventario principal

				DatosInventario d = BD.DameDatosInventarioPorIdProducto (datosEquipo.id_equipacion, 2);
				// Adds my goals to the inventory entry found by id_equipacion with product type 2.
				if (SiSoyEquipoLocal ()) {
					d.goles_marcados = d.goles_marcados + golesLocal;
				} else {
					d.goles_marcados = d.goles_marcados + golesVisitante;
				}


				BD.ActualizarDatosInventario (d);

				// Guardamos resultados bot, si competimos contra bot PvEClas
				if (tipo_partido == 3 && datosClasificacionBot != null) {
					BD.ActualizarDatosClasificacionAsync (datosClasificacionBot);
					BD.ActualizarDatosEquipoBotAsync (datos_equipo_visitante);
				}
            
			} else if (tipo_partido == 2) {
				// Enviamos finPartido
				photonView.RPC ("PUNRPC_H",PhotonTargets.Others, new object[]{});
				// Actualizar Monedas
				if (golesLocal > golesVisitante && SiSoyEquipoLocal()) { // Maestro gana
					// In type 2 both clients send PUNRPC_H, and only the winner gets coins. Only
					// datosEquipo is saved; no statistics or rankings are changed.
					datosEquipo.monedas = datosEquipo.monedas + juego.monedas_premio;
					gestor_app.GananciaMonedas(juego.monedas_premio);
				} else if (golesLocal < golesVisitante && SiSoyEquipoVisitante()) { // Esclavo gana
					datosEquipo.monedas = datosEquipo.monedas + juego.monedas_premio;
					gestor_app.GananciaMonedas(juego.monedas_premio);
				}

				// Desconectamos
				gestor_multiplayer.AbandonarRoom ();

				// Guardamos datosEquipo
				gestor_app.ActualizarDatosEquipo (datosEquipo);
			}

			// Guardamos goles favor y contra
			if (SiSoyEquipoLocal()) {
				estadistica_partido.goles_favor = golesLocal;
				estadistica_partido.goles_contra = golesVisitante;
			} else {
				estadistica_partido.goles_favor = golesVisitante;
				estadistica_partido.goles_contra = golesLocal;
			}
			
			// Runs for every match type, type 1 included, after the type-specific branch.
			estadistica_partido.habilidad_bombeo_usadas = estadistica_partido.habilidad_bombeo_usadas - inventario_bombeo.cantidad_producto;
		}


		/**
		 * Restablece el cronometro del turno.
		 * 
		 */
		private void RestablecerCronometroTurno()
		{
			// Resets the countdown to the current turn length and refills the timer image to 1,
			// which is full.
			arc = DameTiempoTurno();
			anf.fillAmount = 1;
		}


		/**
		 * Cambia el turno del jugador.
		 * 
		 */
		private void CambioTurno()
		{
			// Swaps the turn between 10 and 20 and moves the HUD turn marker with it. Any value
			// other than 10 becomes 10.
			if (equipo_turno == 10) {
				equipo_turno = 20;
			
				// HUD
				turno_chapa_local.SetActive (false);
				turno_chapa_visitante.SetActive (true);
			} else {
				equipo_turno = 10;

				// HUD
				turno_chapa_local.SetActive (true);
				turno_chapa_visitante.SetActive (false);
			}
		}


		/*
		 *  Fin del turno actual.
		 *
		 */
		private void TurnoFinalizado()
		{
			// Only changes the state. The turn switch itself happens in the CAMBIO_TURNO state.
			estado_partido = Estado.CAMBIO_TURNO;
		}


		/**
		 * Devuelve si soy equipo local en el
		 * partido.
		 */
		private bool SiSoyEquipoLocal()
		{
			return IDJugador == 10;
		}


		/**
		 * Devuelve si soy equipo visitante en el
		 * partido.
		 */
		private bool SiSoyEquipoVisitante()
		{
			return IDJugador == 20;
		}


		/**
		 * Marco como equipo local.
		 */
		private void MarcarComoEquipoLocal()
		{
			IDJugador = 10;
		}


		/**
		 * Marco como equipo visitante.
		 */
		private void MarcarComoEquipoVisitante()
		{
			IDJugador = 20;
		}
		

		/// <summary>
		/// Records a win when the opponent leaves, guarded by finPartido like FinPartido. Ranking
		/// points are added only in type 4, but goals, coins and xp are added for any type.
		/// </summary>
		public void ContrarioAbandonaJuego()
		{
			// Reinicio variables
			if (finPartido) {
				return;
			}
			finPartido = true;

			// Cerramos room
			gestor_multiplayer.AbandonarRoom ();
				
			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;

			// Apuntamos victoria
			PantallaContrarioAbandona ();
			estadistica_equipo.partidos_jugados = estadistica_equipo.partidos_jugados + 1;
			estadistica_equipo.partidos_ganados = estadistica_equipo.partidos_ganados + 1 ;
			estadistica_equipo.ultimo_partido_ganado = true;
			estadistica_equipo.partidos_ganados_seguidos = estadistica_equipo.partidos_ganados_seguidos + 1;
			estadistica_equipo.ultimo_partido_ganado = true;
			estadistica_equipo.partidos_perdidos_seguidos = 0;
			datosEquipo.monedas = datosEquipo.monedas + juego.monedas_premio;
			if (SiSoyEquipoLocal ()) {
				estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesLocal;
				estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesVisitante;
			} else {
				estadistica_equipo.goles_favor = estadistica_equipo.goles_favor + golesVisitante;
				estadistica_equipo.goles_contra = estadistica_equipo.goles_contra + golesLocal;
			}

			// Guardamos en ranking
			if (tipo_partido == 4) {
				datosClasificacion.puntuacion = datosClasificacion.puntuacion + juego.puntos_ganador;
			}
			datosClasificacion.goles_favor = datosClasificacion.goles_favor + (SiSoyEquipoLocal () ? golesLocal : golesVisitante);

			datosEquipo.xp = datosEquipo.xp + juego.xp_ganador;

			// Guardamos datos inventarios
			gestor_app.ActualizarEstadisticaEquipo (estadistica_equipo);

			// Guardamos datosEquipaciones
			gestor_app.ActualizarDatosEquipo (datosEquipo);

			// Guardamos datosClasificacion
			gestor_app.ActualizarDatosClasificacion (datosClasificacion);
		}


		/// <summary>
		/// Sends the ball state in types 2 and 4, using the sync counter before it is increased.
		/// </summary>
		public void EnviarEstadoBalon(Vector3 pPosicion, Vector3 pDireCorreccion)
		{
			if (tipo_partido == 4 || tipo_partido == 2) {
				photonView.RPC ("PUNRPC_N", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal++});
			}
		}


		/// <summary>
		/// Sends the final state twice. The first copy carries the counter and then increases it,
		/// and the second carries the new value without increasing it. For example, with a counter
		/// of 7 the copies carry 7 and 8, and the counter ends at 8.
		/// </summary>
		public void EnviarEstadoFinalBalon(Vector3 pPosicion, Vector3 pDireCorreccion)
		{
			if (tipo_partido == 4 || tipo_partido == 2) {
				photonView.RPC ("PUNRPC_M", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal++});
				photonView.RPC ("PUNRPC_M", PhotonTargets.Others, new object[]{pPosicion, pDireCorreccion, syncIndentificadorLocal});
			}
		}


		/// <summary>
		/// Sends one cap's position in types 2 and 4, with the same counter as the ball messages.
		/// </summary>
		public void EnviarEstadoChapa(int pIDEquipo, int pIDJugador, Vector3 pPosicion)
		{
			if (tipo_partido == 4 || tipo_partido == 2) {
				photonView.RPC ("PUNRPC_L", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal++});
			}
		}


		/// <summary>
		/// Sends the final position twice, with the same counter pattern as EnviarEstadoFinalBalon.
		/// </summary>
		public void EnviarEstadoFinalChapa(int pIDEquipo, int pIDJugador, Vector3 pPosicion)
		{
			if (tipo_partido == 4 || tipo_partido == 2) {
				photonView.RPC ("PUNRPC_K", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal++});
				photonView.RPC ("PUNRPC_K", PhotonTargets.Others, new object[]{ pIDEquipo, pIDJugador, pPosicion, syncIndentificadorLocal});
			}

		}

		/****/
		/* RPCS */
		/****/

		[PunRPC]
		public void PUNRPC_P(Vector2 pDireccionDisparo, float pDistLin, float pDistMarcador)
		{
			// Receives the opponent's aim and shows it on this client's markers.
			vectorDireccionPunteria = pDireccionDisparo;
			distancia_puntero = pDistLin;
			distPInicialMarcador = pDistMarcador;
			MostrarMarcadores ();
		}

		/// <summary>
		/// Receives the opponent's exit (sent by AbandonarConexion) and records it as a win here.
		/// </summary>
		[PunRPC]
		public void PUNRPC_O()
		{
			ContrarioAbandonaJuego ();
		}

		/// <summary>
		/// Passes the opponent's ball update and its sync number to objBalon.
		/// </summary>
		[PunRPC]
		public void PUNRPC_N(Vector3 pPosicion, Vector3 pDireCorreccion, int pSync)
		{
			objBalon.NuevoEstadoBalon (pPosicion, pDireCorreccion, pSync);
		}

		[PunRPC]
		public void PUNRPC_M(Vector3 pPosicion, Vector3 pDireCorreccion, int pSync)
		{
			objBalon.EstadoFinalBalon (pPosicion, pDireCorreccion, pSync);
		}

		/// <summary>
		/// Passes the opponent's cap update, identified by team and player, to controlador_equipos.
		/// </summary>
		[PunRPC]
		public void PUNRPC_L(int pIDEquipo, int pIDJugador, Vector3 pPosicion, int pSync)
		{
			controlador_equipos.NuevoEstadoChapa (pIDEquipo, pIDJugador, pPosicion, pSync);
		}

		[PunRPC]
		public void PUNRPC_K(int pIDEquipo, int pIDJugador, Vector3 pPosicion, int pSync)
		{
			controlador_equipos.EstadoFinalChapa (pIDEquipo, pIDJugador, pPosicion, pSync);
		}

		/// <summary>
		/// Moves this client into a new play when the opponent requests it.
		/// </summary>
		[PunRPC]
		public void PUNRPC_J()
		{
			estado_partido = Estado.NUEVA_JUGADA;
		}

		[PunRPC]
		public void PUNRPC_I()
		{
			// Resets this client after the opponent shoots: it hides the aim, goes to waiting,
			// starts a new play for the ball and teams, and tells the selected cap that the shot
			// was made.
			OcultarMarcadores ();
			als.SetActive (false);
			flecha_puntero.SetActive (false);
			alt.SetActive (false);
			control_camaras.Continuar();
			pitadoFuera = false;
			accion_jugada = Acciones.ACCION_ESPERANDO;
			estado_partido = Estado.ESPERANDO;
			objBalon.InicioJugada ();
			controlador_equipos.InicioJugada ();
			controlador_chapa.DisparoRealizado ();
		}

		/// <summary>
		/// Receives the end of the match. FinPartido's guard stops it from running twice.
		/// </summary>
		[PunRPC]
		public void PUNRPC_H()
		{
			FinPartido ();
		}

		[PunRPC]
		public void PUNRPC_G(float pAnguloMarcado)
		{
			if (SiSoyEquipoVisitante()) {
				// Only the visitor takes the sent angle. Both sides end the turn.
				anguloMarcado = pAnguloMarcado;
			}
			TurnoFinalizado ();
		}

		[PunRPC]
		public void PUNRPC_F()
		{
			OcultarMarcadores ();
			als.SetActive (false);
			flecha_puntero.SetActive (false);
			alt.SetActive (false);
			controlador_equipos.MostrarMarcasTurno (equipo_turno);
		}

		[PunRPC]
		public void PUNRPC_E(int pIDJugadorMarcado)
		{
			if (SiSoyEquipoLocal()) {
				// The selected cap belongs to the sender, so a local receiver looks it up in team
				// 20 and a visitor looks it up in team 10.
				jugador_seleccionado = controlador_equipos.DameJugador (20, pIDJugadorMarcado);
			} else {
				jugador_seleccionado = controlador_equipos.DameJugador (10, pIDJugadorMarcado);
			}
			controlador_chapa = jugador_seleccionado.GetComponent<ControladorChapa> ();
			// Ocultamos marcadores activos
			controlador_equipos.OcultarMarcasTurno (equipo_turno);
			posicionInicialChapa = jugador_seleccionado.transform.position;
			objBalon.ActualizarChapaMarcada (jugador_seleccionado);
		}

		[PunRPC]
		public void PUNRPC_D(float pAnguloMarcado)
		{
			if (SiSoyEquipoVisitante()) {
				anguloMarcado = pAnguloMarcado;
				// The visitor takes the angle and forces team 20's state to modified, and the
				// local side forces team 10's. Both then wait for the play to end.
				controlador_equipos.ForzarEstadoModificado(20);
			} else {
				controlador_equipos.ForzarEstadoModificado(10);
			}
			objBalon.ForzarEstadoModificado ();
			estado_partido = Estado.ESPERANDO_FIN_JUGADA;
		}

		[PunRPC]
		public void PUNRPC_C(int pIdEmoticono)
		{
			MostrarEmoticonoSeleccionadoPorContrario (pIdEmoticono);
		}

		[PunRPC]
		public void PUNRPC_B(int pIdFormacionContrario)
		{
			datos_equipo_visitante.id_formacion = pIdFormacionContrario;
			// Updates this client's copy of the opponent's formation.
			datos_formacion_visitante = BD.DameDatosFormacionPorId(datos_equipo_visitante.id_formacion);
		}

		[PunRPC]
		public void PUNRPC_A(int pTiempoTurno)
		{
			// Stores the opponent's turn limit, which DameTiempoTurno uses while it is not my
			// turn.
			tiempo_maximo_equipo_visitante = pTiempoTurno;
		}

		/****/
		/* FIN RPCS */
		/****/

		public void AudioFX(int pTipo)
		{
			// Values 0 to 4 play menu sounds, 5 and 6 start and stop the turn clock, and any other
			// value does nothing.
			switch (pTipo) {
			case 0:
				controladorAudioMenu.AudioFXBotonPrincipal ();
				break;
			case 1:
				controladorAudioMenu.AudioFXBotonSecundario ();
				break;
			case 2:
				controladorAudioMenu.AudioFXBotonAceptar ();
				break;
			case 3:
				controladorAudioMenu.AudioFXBotonCancelar ();
				break;
			case 4:
				controladorAudioMenu.AudioFXDivisas ();
				break;
			case 5:
				controladorAudio.PlayRelojTurno ();
				break;
			case 6:
				controladorAudio.StopRelojTurno ();
				break;
			}
		}

		/// <summary>
		/// Sets three flags only; finTraining set to true also makes Gol return early outside atc
		/// mode.
		/// </summary>
		public void iLoginPorEmail(){
			
			hayUsuarioRegistrado = true;
			usuarioRegistroCorrecto = false;
			finTraining = true;
		}

		private void iDameNombreRoom(){
			
			System.Random rnd = new System.Random(System.DateTime.Now.Millisecond);
			// Next(1, 548) returns 1 to 547 inclusive, so 115 of 547 values (about 21%) turn on
			// the bot's ability. The seed comes from the current millisecond, 0 to 999.
			int nRandom = rnd.Next(1,548) ;

			if (nRandom<116){
				
				objBalon.HabilidadBombearBotActiva ();

			}
		}
	}
}
