/*
 * Runs the timed sequences of a match as Unity coroutines: tutorial layouts, a blinking rival
 * photo while searching, coin counters that tick up or down in the UI, a fallback to a bot when no
 * rival joins, the AI's aimed shot, and the goal and end-of-match screens. They share state with
 * the rest of the partial class through fields such as estado_partido, vectorDireccionPunteria,
 * distancia_puntero, datos_equipo_visitante and tipo_partido. Several of them hand control back by
 * setting estado_partido instead of returning a value. The longer ones test finPartido after each
 * wait so that a match ending mid-animation stops them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Photon;
using UnityEngine.SceneManagement;
using System.Linq;
using System;
using UnityEngine.Purchasing;

namespace Drasarel
{
	public partial class ControladorJuego : Photon.MonoBehaviour {
		/// <summary>
		/// States held in estado_partido. In this file PrepararPartido, DisparoIA and ActivarGol
		/// set it, and EsperarContrarioOBot only acts while it is still ESPERAR_CONTRARIO.
		/// </summary>
		enum Estado
		{
			CARGANDO_FOTO_FACEBOOK,
			ESPERAR_CONTRARIO,
			ESPERANDO_SELECCION_JUGADOR,
			EJECUTAR_DISPARO,
			ESPERANDO_FIN_JUGADA,
			ESPERANDO,
			PREPARAR_JUEGO_1,
			PREPARAR_JUEGO_2,
			ESPERANDO_DATOS_CONTRARIO,
			NUEVA_JUGADA,
			GOL,
			CAMBIO_TURNO,
			DEFINIENDO_POTENCIA_DISPARO,
			DEFINIENDO_POTENCIA_DISPARO_EXTERNO,
			DEFINIENDO_POTENCIA_DISPARO_MOBILE,
			DEFINIENDO_POTENCIA_DISPARO_EXTERNO_MOBILE,
			CAMBIO_MEDIO_CAMPO,
			FIN_JUEGO,
			GUI_MENSAJE_GOL_MARCADO,
			GUI_MENSAJE_GOL_NULO,
			GUI_MENSAJE_GOL_NULO_SAQUE_DE_CAMPO,
			INICIALIZANDO_PARTIDO
		}

		enum Acciones
		{
			ACCION_ESPERANDO,
			ACCION_DISPARAR,
			ACCION_ESPERANDO_JUEGO_PARADO,
			ACCION_FIN_JUGADA,
			ACCION_INICIO_PACK_CHAPAS_VISITANTE
		}

		/// <summary>
		/// Builds a tutorial match with one cap per team. The first state depends on atc:
		/// ESPERANDO_SELECCION_JUGADOR when it is true, ESPERANDO when it is false.
		/// </summary>
		IEnumerator PrepararPartido() {
			objBalon.InicioJugada();
			hayZoom = false;
			if (atc) {
				estado_partido = Estado.ESPERANDO_SELECCION_JUGADOR;
			} else {
				estado_partido = Estado.ESPERANDO;
			}

			controlador_equipos.LimpiarEquiposFTUE();
			controlador_equipos.ChapasPorEquipo(1);

			controlador_equipos.CargarEquipos ();

			// CargarEquipos may finish over later frames, so this yields one frame at a time until
			// the team controller reports ready; kits and cap placement run only after that.
			while (!controlador_equipos.ControladorEquiposPreparado()) {
				yield return null;
			}

			controlador_equipos.CargarEquipaciones(textura_equipacion_local, textura_equipacion_visitante);

			GameObject.Find("/Juego/GUI/PanelFTUE/BotonSaltarPaso").SetActive(true);

			// Each tutorial step places cap 0 of team 10 and the player at fixed spots and turns
			// on the arrows and camera for that lesson; other values of ftue_nivel_actual change no
			// layout.
			switch (ftue_nivel_actual) {
			case 1:
				gestor_deltaDNA.ftueLandmark (11, "AparecePopUp_1");
				controlador_equipos.MostrarMarcasTurno (10);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(-2.0f, 0.3f, -1.5f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.OcultarChapasEquipo (20);
				GameObject.Find ("/Juego/GUI/HUDBotones").SetActive (false);
				objBalon.APosicion (new Vector3 (-1.5f, 0.3f, -3f));
				flecha_ftue.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				control_camaras.CamaraFTUE (0);
				break;

			case 2:
				gestor_deltaDNA.ftueLandmark (14, "AparecePopUp_2");
				controlador_equipos.MostrarMarcasTurno (10);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(4.3f, 0.3f, -1.5f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.OcultarChapasEquipo (20);
				GameObject.Find ("/Juego/GUI/HUDBotones").SetActive (false);
				objBalon.APosicion (new Vector3 (3.3f, 0.3f, -3f));
				flecha_ftue.SetActive (false);
				flecha_ftue_turno.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				control_camaras.CamaraFTUE (0);
				break;

			case 3:
				gestor_deltaDNA.ftueLandmark (20, "AparecePopUp_3");
				Vector3 posicion_inicial = new Vector3(-1.0f, 0.3f, -4.0f);
				controlador_equipos.CargarBarreraFTUE(posicion_inicial);
				// Kits are applied again here, after CargarBarreraFTUE has added the barrier.
				controlador_equipos.CargarEquipaciones(textura_equipacion_local, textura_equipacion_visitante);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(0.0f, 0.3f, 2.0f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.MostrarChapasEquipo (20);
				controlador_equipos.MostrarMarcasTurno (10);
				GameObject.Find ("/Juego/GUI/HUDBotonesFTUE").SetActive (true);
				GameObject.Find ("/Juego/GUI/Habilidades/Menu/Grid/Contenedor/Bombear").SetActive (true);
				han_MenuHabilidades.SetBool ("activar_menu_habilidades", true);
				habilidad_bombear.DesactivarHabilidad ();
				objBalon.APosicion (new Vector3 (0.0f, 0.3f, 0.0f));
				flecha_ftue_turno.SetActive (false);
				flecha_ftue_barrera.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				control_camaras.CamaraFTUE (2);
				break;
			}

			// The match and play start only after the lesson layout is in place, so they begin
			// from the positions set above.
			controlador_equipos.InicioPartido(tipo_partido);
			objBalon.InicioPartido(tipo_partido);
			controlador_equipos.InicioJugada ();
		}

		/// <summary>
		/// Flips the rival's image between black and its starting colour every 0.4 seconds while
		/// hay_que_ratonear holds. The flag is only checked between ticks, so whichever colour was
		/// set last stays when the loop stops.
		/// </summary>
		IEnumerator RatoneandoFotosJugadores() {
			bool empezar_blanco = true;
			while (hay_que_ratonear) {
				if (empezar_blanco) {
					imagen_contrario.color = Color.black;
				} else {
					imagen_contrario.color = color_inicial_imagen;
				}
				empezar_blanco = !empezar_blanco;
				yield return new WaitForSeconds (0.4f);
			}
		}

		/// <summary>
		/// Counts the winner's figure up from 0 while the pot counts down. The step is max(1,
		/// prize/10): a prize of 25 steps by 2 and shows 0, 2 … 24, then the lines after the loop
		/// snap to 25 and 0. A prize of 0 shows 0 once. text_perdedor is only zeroed and never
		/// changes.
		/// </summary>
		IEnumerator AnimacionPremioMonedas(Text text_ganador, Text text_perdedor, Text text_premio) {

			yield return new WaitForSeconds (0.8f);

			audio_premio_monedas.Play ();
			int cantidad = 0;

			text_ganador.text = "0";
			text_perdedor.text = "0";
			text_premio.text = juego.monedas_premio.ToString ();

			yield return new WaitForSeconds (0.1f);

			while (cantidad <= juego.monedas_premio) {
				text_ganador.text = cantidad.ToString ();
				text_premio.text = (juego.monedas_premio - cantidad).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + Mathf.Max (1, (int)(juego.monedas_premio / 10));
			}

			text_ganador.text = juego.monedas_premio.ToString ();
			text_premio.text = "0";
		
		}

		/// <summary>
		/// Same count as AnimacionPremioMonedas, but with a different sound and with the loser's
		/// text as the first parameter, so callers must pass the texts in this order.
		/// </summary>
		IEnumerator AnimacionPremioMonedasMultiplayer(Text text_perdedor, Text text_ganador, Text text_premio) {

			yield return new WaitForSeconds (0.8f);

			audio_marcador_multiplayer.Play ();
			int cantidad = 0;

			text_perdedor.text = "0";
			text_ganador.text = "0";
			text_premio.text = juego.monedas_premio.ToString ();

			yield return new WaitForSeconds (0.1f);

			while (cantidad <= juego.monedas_premio) {
				text_ganador.text = cantidad.ToString ();
				text_premio.text = (juego.monedas_premio - cantidad).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + Mathf.Max (1, (int)(juego.monedas_premio / 10));
			}

			text_ganador.text = juego.monedas_premio.ToString ();
			text_premio.text = "0";

		}

		/// <summary>
		/// Plays the entry fee going into the pot. Both stakes count down from monedas_entrada
		/// while the pot shows twice the amount moved. With an entry of 50 the step is 5 and the
		/// pot runs 0, 10 … 100. The final pot shows monedas_premio, not twice the entry.
		/// </summary>
		IEnumerator AnimacionEntradaPartidoMonedas() {
			Transform contenedor = panel_efecto_versus.transform.Find ("AnimacionMonedas");

			Text ganador = contenedor.transform.Find ("ApuestaLocal/Cantidad").GetComponent<Text> ();
			Text perdedor = contenedor.transform.Find ("ApuestaVisitante/Cantidad").GetComponent<Text> ();
			Text premio = contenedor.transform.Find ("ApuestaTotal/Cantidad").GetComponent<Text> ();

			int cantidad = 0;

			ganador.text = juego.monedas_entrada.ToString ();
			perdedor.text = juego.monedas_entrada.ToString ();
			premio.text = "0";

			yield return new WaitForSeconds (1.0f);

			audio_comprando_butacas.Play ();
			audio_marcador.Play ();

			yield return new WaitForSeconds (0.5f);

			// The step is worked out once before the loop, because monedas_entrada does not change
			// during the count.
			int incremento = Mathf.Max (1, (int)(juego.monedas_entrada / 10));

			while (cantidad <= juego.monedas_entrada) {
				ganador.text = (juego.monedas_entrada - cantidad).ToString ();
				perdedor.text = (juego.monedas_entrada - cantidad).ToString ();
				premio.text = (cantidad * 2).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + incremento;
			}

			ganador.text = "0";
			perdedor.text = "0";
			premio.text = juego.monedas_premio.ToString ();
		
		}

		// Opciones para modo de juego Random 
		private IEnumerator EsperarContrarioOBot()
		{
			// After six seconds, if no rival has connected and the match is still waiting, the
			// room is left and a bot is loaded instead. The rest of the work runs in task
			// continuations after this coroutine has already finished. Every path through them
			// ends by setting tipo_partido to CONTRA_BOT once datos_equipo_visitante has its final
			// value.
			yield return new WaitForSeconds(6f);
			// Cleared before the check so a standing row left from an earlier bot match is never
			// updated; the later writes all test datosClasificacionBot for null first.
			datosClasificacionBot = null;

			if (!gestor_multiplayer.SiContrarioConectado() && estado_partido == Estado.ESPERAR_CONTRARIO)
			{ 
				gestor_app.DesactivarBotonCancelarPantallaBuscandoAdversario();
				gestor_multiplayer.AbandonarRoom();
				// Loads a bot for the local team's category. The result is read through the state
				// code returned by the task.
				BD.CargarBotAsync(datos_equipo_local.id_categoria).ContinueWith(task_1 =>
					{
						// Any failed or cancelled load falls back to a guest bot, so a match against
						// the bot still starts without Firebase data.
						if (task_1.IsFaulted || task_1.IsCanceled) 
						{
							datos_equipo_visitante = CreaBotInvitado();
							tipo_partido = TipoPartido.CONTRA_BOT;
						}
						else if (task_1.IsCompleted)
						{
							// A bot was loaded, so its standing for the current round is fetched
							// next.
							if (task_1.Result == DatosFirebase.Estados.BOT_CARGADO)
							{
								datos_equipo_visitante = BD.DameEquipoBotDisponible();
								DatosJornada jornada = gestor_app.DameDatosJornadaActual();
								// The round's id and the bot's category and team ids select the
								// standing row.
								BD.CargarClasificacionEquipoAsync(jornada.id, datos_equipo_visitante.id_categoria, datos_equipo_visitante.id_equipo)
								.ContinueWith(task_2 => {
									if (task_2.IsFaulted || task_2.IsCanceled)
									{
										datos_equipo_visitante = CreaBotInvitado();
										tipo_partido = TipoPartido.CONTRA_BOT;
									}
									else if (task_2.IsCompleted)
									{
										// With no standing row yet, a fresh one is built with zero
										// points and goals for this round, stamped with the
										// current UTC year.
										if (task_2.Result == DatosFirebase.Estados.CLASIFICACION_NO_EXISTE)
										{
										
											datosClasificacionBot = new DatosClasificacion();
											datosClasificacionBot.id_equipo = datos_equipo_visitante.id_equipo;
											datosClasificacionBot.id_jornada = jornada.id;
											datosClasificacionBot.nombre_equipo = datos_equipo_visitante.nombre;
											datosClasificacionBot.ano_jornada = DateTime.UtcNow.Year;
											datosClasificacionBot.nivel_equipo = datos_equipo_visitante.nivel;
											datosClasificacionBot.puntuacion = 0;
											datosClasificacionBot.goles_favor = 0;
											datosClasificacionBot.id_equipacion = datos_equipo_visitante.id_equipacion;
											datosClasificacionBot.id_categoria = datos_equipo_visitante.id_categoria;

											bool crear_equipo_nuevo = false;
											// se valida si hay que subir la liga en caso de llegar al top de su nivel actual
											DatosNivel nv = BD.DameDatosNivel(datos_equipo_visitante.nivel);
											// Levels up once the bot's XP reaches the threshold of
											// its current level. XP resets to 0 and the level
											// rises by one, for example level 4 becomes 5.
											if (datos_equipo_visitante.xp >= nv.xp_siguiente_nivel)
											{
												// subimos de nivel
												datos_equipo_visitante.xp = 0;
												datos_equipo_visitante.nivel = datos_equipo_visitante.nivel + 1;

												// vemos si con el nivel ganado de tal manera hay que subir de liga
												DatosCategoria ddb = BD.DameDatosCategoriaPorId(datos_equipo_visitante.id_categoria);
												// The category moves up only when the new level
												// passes the category's upper level.
												if (datos_equipo_visitante.nivel > ddb.nivel_superior)
												{
													// se sube de categoría
													datos_equipo_visitante.id_categoria++;
													crear_equipo_nuevo = true;
												}
												// en todos los casos se suben XP y Nivel
												BD.ActualizarDatosEquipoBotAsync(datos_equipo_visitante);
											}

											// After a category change the loaded bot is swapped
											// for a guest bot, and the standing built above is not
											// registered.
											if (crear_equipo_nuevo)
											{
												datos_equipo_visitante = CreaBotInvitado();
												tipo_partido = TipoPartido.CONTRA_BOT;
											}
											else
											{
												BD.RegistrarClasificacionAsync(datosClasificacionBot); 
												tipo_partido = TipoPartido.CONTRA_BOT; 
											}
										}
										else if (task_2.Result == DatosFirebase.Estados.CLASIFICACION_CARGADA)
										{
											// With an existing standing the same level-up test
											// applies. Here the standing's level is updated and
											// saved with it, and the category is not checked.
											datosClasificacionBot = BD.DameDatosClasificacionEquipo();
											// se valida si hay que subir la liga en caso de llegar al top de su nivel actual
											DatosNivel nv = BD.DameDatosNivel(datos_equipo_visitante.nivel);
											if (datos_equipo_visitante.xp >= nv.xp_siguiente_nivel)
											{
												// subimos de nivel
												datos_equipo_visitante.xp = 0;
												datos_equipo_visitante.nivel = datos_equipo_visitante.nivel + 1;
												BD.ActualizarDatosEquipoBotAsync(datos_equipo_visitante);
												datosClasificacionBot.nivel_equipo = datos_equipo_visitante.nivel;
												BD.ActualizarClasificacionAsync(datosClasificacionBot);
											}
											tipo_partido = TipoPartido.CONTRA_BOT;
										}
										else {
											datos_equipo_visitante = CreaBotInvitado();
											tipo_partido = TipoPartido.CONTRA_BOT; 
										}
									}
								});

							}
							else
							{
								datos_equipo_visitante = CreaBotInvitado();
								tipo_partido = TipoPartido.CONTRA_BOT;
							}
						}
					});
			}
		}

		/// <summary>
		/// Plays the AI's shot: a wait, then the charge drawn as markers, then the force and
		/// direction passed to ModificarFuerzaDisparo, and finally the state set to
		/// EJECUTAR_DISPARO so the shot runs.
		/// </summary>
		IEnumerator DisparoIA(bool disparo_directo) {
			if (finPartido) {
				yield break;
			}

			int segundos_espera;
			// A direct shot waits 2 seconds. Otherwise Next(2, 5) gives 2, 3 or 4, since the upper
			// bound is excluded.
			if (disparo_directo) {
				segundos_espera = 2;
			} else {
				System.Random aleatorio_espera = new System.Random (DateTime.Now.Millisecond);
				segundos_espera = aleatorio_espera.Next (2, 5);
			}

			yield return new WaitForSeconds ((float)segundos_espera);

			if (finPartido) {
				yield break;
			}

			controlador_equipos.OcultarMarcasTurno (numero_equipo_ia);
			objBalon.ActualizarChapaMarcada (jugador_seleccionado);

			float tiempo_carga;
			if (disparo_directo) {
				tiempo_carga = 2f;
			} else {
				System.Random aleatorio = new System.Random (DateTime.Now.Millisecond);
				float parte_decimal = (float)aleatorio.NextDouble ();
				// Next(1, 3) gives 1 or 2. Adding a fraction in [0, 1) gives a charge from 1 up to
				// 3, which is capped at 2 (for example 2 + 0.3 becomes 2). This keeps a non-direct
				// charge between 1 and 2, so the 0.5 floor below it is never hit.
				int parte_entera = aleatorio.Next (Mathf.CeilToInt (0.5f), Mathf.CeilToInt (2f) + 1);
				tiempo_carga = parte_entera + parte_decimal;
				if (tiempo_carga > 2f) {
					tiempo_carga = 2f;
				} else if (tiempo_carga < 0.5f) {
					tiempo_carga = 0.5f;
				}
			}

			// A direct shot keeps the prepared aim and clears siguiente_disparo_exacto.
			if (disparo_directo) {
				siguiente_disparo_exacto = false;
				vectorDireccionPunteria = new Vector2 (vectorDireccionPunteria.x, vectorDireccionPunteria.y);
			} else {
				// Both generators are seeded from the same millisecond value. When they are
				// created in the same millisecond they produce the same deviation for x and y.
				System.Random aleatorio_x = new System.Random (DateTime.Now.Millisecond);
				System.Random aleatorio_y = new System.Random (DateTime.Now.Millisecond);
				float desvio_x = (float)(aleatorio_x.NextDouble () / 2d);
				float desvio_y = (float)(aleatorio_y.NextDouble () / 2d);
				// The exact-shot flag is used once. It keeps the aim unchanged for this shot and
				// is then cleared, so the next shot gets a deviation again.
				if (siguiente_disparo_exacto) {
					siguiente_disparo_exacto = false;
					vectorDireccionPunteria = new Vector2 (vectorDireccionPunteria.x, vectorDireccionPunteria.y);
				} else {
					// Each deviation is below 0.5. x is raised and y lowered before normalising,
					// which turns the aim to one side.
					vectorDireccionPunteria = new Vector2 (vectorDireccionPunteria.x + desvio_x, vectorDireccionPunteria.y - desvio_y);
				}
			}

			// The aim is reduced to a direction here, and its strength is passed separately as the
			// force.
			vectorDireccionPunteria.Normalize ();
			apuntando = false;
			ant = new Vector2 (jugador_seleccionado.transform.position.x, jugador_seleccionado.transform.position.z);
			distancia_puntero = 0.3f;

			// The marker grows from 0.3 by 0.1 about every 0.01 seconds until it reaches the
			// charge. A charge of 2 takes about 17 steps.
			while (distancia_puntero < tiempo_carga) {
				MostrarMarcadores ();
				yield return new WaitForSeconds (0.01f);
				if (finPartido) {
					yield break;
				}
				distancia_puntero += 0.1f;
			}

			yield return new WaitForSeconds (0.5f);

			if (finPartido) {
				yield break;
			}

			controlador_chapa = jugador_seleccionado.GetComponent<ControladorChapa> ();
			// The marker length is set to the exact charge, since the loop above stops on a float
			// step that may overshoot it.
			distancia_puntero = tiempo_carga;
			// Maps the charge to force: 0.5 gives 0 (then raised to the 0.1 floor), 1.5 gives half
			// of fuerza_minima_contrario, 2 gives three quarters; the charge never exceeds 2, so
			// full force is never reached.
			tiempoActualPulsacionMarcadorFlotante = fuerza_minima_contrario * (1f - (2f - (tiempo_carga - 0.5f)) / 2f);
			// A non-direct charge of 1 to 2 gives a quarter to three quarters of
			// fuerza_minima_contrario.
			if (tiempoActualPulsacionMarcadorFlotante < 0.1f) {
				tiempoActualPulsacionMarcadorFlotante = 0.1f;
			}
			ModificarFuerzaDisparo (vectorDireccionPunteria, tiempoActualPulsacionMarcadorFlotante);
			estado_partido = Estado.EJECUTAR_DISPARO;
		}

		/// <summary>
		/// Blocks the action button for three seconds, then enables it again.
		/// </summary>
		IEnumerator BloquearBotonTemporalmente() {
			boton_accion.interactable = false;
			yield return new WaitForSeconds (3f);
			boton_accion.interactable = true;
		}

		IEnumerator ActivarImagenVersus() {
			imagen_versus.enabled = true;
			yield return new WaitForSeconds(1f);
			imagen_versus.enabled = false;
		}

		/// <summary>
		/// Shows the final countdown for three seconds before the result screen.
		/// </summary>
		IEnumerator AnimacionFinalPartido() {
			cuentaatrasfinal.SetActive (true);
			cuentaatrasfinal.GetComponent<Animator> ().SetTrigger ("activar_final_partido");
			yield return new WaitForSeconds (3f);
			cuentaatrasfinal.SetActive (false);
			PantallaResultadoPartido ();
		}

		/// <summary>
		/// After the goal animation the goal flags are cleared. Then either the match ends or play
		/// resumes.
		/// </summary>
		IEnumerator ActivarGol() {
			yield return new WaitForSeconds (1.5f);

			han_MarcadorGol.SetBool ("gol_local_activar", false);
			han_MarcadorGol.SetBool ("gol_visitante_activar", false);

			// The match ends when either side reaches 9 goals, or reaches goles_final when that is
			// above zero. Only the local side calls FinPartido.
			if (golesLocal == 9 || golesVisitante == 9 || (juego.goles_final > 0 && (juego.goles_final == golesLocal || juego.goles_final == golesVisitante)))  {
				if (SiSoyEquipoLocal ()) {
					FinPartido ();
				}
			} else {
				// Play resumes with the whistle. The floating marker is hidden and the state
				// becomes GOL.
				controladorAudio.SonidoPitidoInicioPartido ();
				yield return new WaitForSeconds (1.0f);
				marcador_flotante.SetActive (false);
				estado_partido = Estado.GOL;
			}
		}

		/// <summary>
		/// Shows the rival's photo and, two seconds later, the versus panel.
		/// </summary>
		IEnumerator MostrarEfectoVersus() {
			gestor_app.MostrarFotoFacebookContrario (aph, other_player.nombre);
			yield return new WaitForSeconds (2f);
			controladorAudio.Activar (gestor_app.DameAjustes ().ambiente_partido_activo);
			panel_efecto_versus.SetActive (true);
			panel_efecto_versus.GetComponent<Animator> ().SetBool ("activar_efecto_versus", true);
			// A match type of 1 hides the coin animation. Any other type starts
			// ActivarMonedasEfectoVersus, which runs alongside this coroutine.
			if (tipo_partido == 1) {
				panel_efecto_versus.transform.Find ("AnimacionMonedas").gameObject.SetActive (false);
			} else {
				StartCoroutine (ActivarMonedasEfectoVersus ());
			}
			// The teams and ball start right away, without waiting for the versus or coin
			// animations to end.
			controlador_equipos.InicioPartido (tipo_partido);
			objBalon.InicioPartido (tipo_partido);
		}

		/// <summary>
		/// Counts the prize into the reward window with the same step rule as
		/// AnimacionPremioMonedas, but with no loser figure and after a one-second wait.
		/// </summary>
		IEnumerator AnimacionPremioVentana() {
			yield return new WaitForSeconds (1f);

			audio_premio_ventana.Play ();

			Text ganador = ventana_premio.transform.Find ("Ventana/AnimacionMonedas/ApuestaLocal/Cantidad").GetComponent<Text> ();
			Text premio = ventana_premio.transform.Find ("Ventana/AnimacionMonedas/ApuestaTotal/Cantidad").GetComponent<Text> ();

			int cantidad = 0;

			ganador.text = "0";
			premio.text = juego.monedas_premio.ToString ();

			while (cantidad <= juego.monedas_premio) {
				ganador.text = cantidad.ToString ();
				premio.text = (juego.monedas_premio - cantidad).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + Mathf.Max (1, (int)(juego.monedas_premio / 10));
			}

			ganador.text = juego.monedas_premio.ToString ();
			premio.text = "0";
		}
	}
}
