using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Photon;
using UnityEngine.SceneManagement;
using System.Linq;
using System;
using Tracking;
using Scripts;
using UnityEngine.Purchasing;

namespace Drasarel
{
	public partial class ControladorJuego : Photon.MonoBehaviour {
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
			DEFINIENDO_POTENCIA_DISPARO_EXTERNO_MOBILE
		}

		enum Acciones
		{
			ACCION_ESPERANDO,
			ACCION_DISPARAR,
			ACCION_ESPERANDO_JUEGO_PARADO,
			ACCION_FIN_JUGADA
		}

		IEnumerator PrepararPartido() {
			controlador_jugador.InicioJugada();
			hayZoom = false;
			// Tutorial matches start waiting for the player to pick a cap; other matches start in
			// the plain waiting state.
			if (esFTUE) {
				estado = Estado.ESPERANDO_SELECCION_JUGADOR;
			} else {
				estado = Estado.ESPERANDO;
			}

			controlador_equipos.LimpiarEquiposFTUE();
			// The tutorial plays with one cap per team, set before the teams are loaded.
			controlador_equipos.ChapasPorEquipo(1);

			controlador_equipos.CargarEquipos ();

			// Kits can only be loaded once the team controller reports it is ready, so this waits
			// a frame at a time.
			while (!controlador_equipos.ControladorEquiposPreparado()) {
				yield return null;
			}

			controlador_equipos.CargarEquipaciones(id_equipo_local, id_equipo_visitante);

			GameObject.Find("/Juego/GUI/PanelFTUE/BotonSaltarPaso").SetActive(true);

			// Each tutorial step places cap 0 of team 10 and the player at fixed spots and turns
			// on the arrows and camera for that lesson; other values of numero_ftue change no
			// layout.
			switch (numero_ftue) {
			case 1:
				controlador_tracking.ftueLandmark (11, "AparecePopUp_1");
				controlador_equipos.MostrarMarcasTurno (10);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(-2.0f, 0.3f, -1.5f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.OcultarChapasEquipo (20);
				GameObject.Find ("/Juego/GUI/HUDBotones").SetActive (false);
				controlador_jugador.APosicion (new Vector3 (-1.5f, 0.3f, -3f));
				flecha_ftue.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				controlador_camara.CamaraFTUE (0);
				break;

			case 2:
				controlador_tracking.ftueLandmark (14, "AparecePopUp_2");
				controlador_equipos.MostrarMarcasTurno (10);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(4.3f, 0.3f, -1.5f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.OcultarChapasEquipo (20);
				GameObject.Find ("/Juego/GUI/HUDBotones").SetActive (false);
				controlador_jugador.APosicion (new Vector3 (3.3f, 0.3f, -3f));
				flecha_ftue.SetActive (false);
				flecha_ftue_turno.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				controlador_camara.CamaraFTUE (0);
				break;

			case 3:
				controlador_tracking.ftueLandmark (20, "AparecePopUp_3");
				Vector3 posicion_inicial = new Vector3(-1.0f, 0.3f, -4.0f);
				controlador_equipos.CargarBarreraFTUE(posicion_inicial);
				// Kits are loaded again because this step adds the wall and shows team 20's caps
				// after the first load.
				controlador_equipos.CargarEquipaciones(id_equipo_local, id_equipo_visitante);
				controlador_equipos.DameControladorChapa (10, 0).PosicionFormacion (new Vector3(0.0f, 0.3f, 2.0f), Quaternion.LookRotation(-1 * GameObject.Find( "/Juego/Escenario/CentroCampo").transform.forward));
				controlador_equipos.MostrarChapasEquipo (20);
				controlador_equipos.MostrarMarcasTurno (10);
				GameObject.Find ("/Juego/GUI/HUDBotonesFTUE").SetActive (true);
				GameObject.Find ("/Juego/GUI/Habilidades/Menu/Grid/Contenedor/Bombear").SetActive (true);
				animator_habilidades.SetBool ("activar_menu_habilidades", true);
				habilidad_bombear.DesactivarHabilidad ();
				controlador_jugador.APosicion (new Vector3 (0.0f, 0.3f, 0.0f));
				flecha_ftue_turno.SetActive (false);
				flecha_ftue_barrera.SetActive (true);
				flecha_ftue_jugador.SetActive (true);
				controlador_camara.CamaraFTUE (2);
				break;
			}

			// Match and play start run after the per-step layout, so they see the positions set
			// above.
			controlador_equipos.InicioPartido(mi_numero_local);
			controlador_equipos.InicioJugada ();
		}

		IEnumerator RatoneandoFotosJugadores() {
			bool empezar_blanco = true;
			// Alternates black and the original colour every 0.4 s until hay_que_ratonear is
			// cleared; the final colour depends on where the loop stopped.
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

		IEnumerator AnimacionPremioMonedas(Text text_ganador, Text text_perdedor, Text text_premio) {

			yield return new WaitForSeconds (0.8f);

			audio_premio_monedas.Play ();
			int cantidad = 0;

			text_ganador.text = "0";
			text_perdedor.text = "0";
			text_premio.text = juego.monedas_premio.ToString ();

			yield return new WaitForSeconds (0.1f);

			// With a prize of 25 the step is max(1, 2) = 2, so values run 0, 2, ..., 24 and the
			// lines after the loop set the exact total; a prize of 0 shows 0 once.
			while (cantidad <= juego.monedas_premio) {
				text_ganador.text = cantidad.ToString ();
				text_premio.text = (juego.monedas_premio - cantidad).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + Mathf.Max (1, (int)(juego.monedas_premio / 10));
			}

			text_ganador.text = juego.monedas_premio.ToString ();
			text_premio.text = "0";
		
		}

		IEnumerator AnimacionPremioMonedasMultiplayer(Text text_perdedor, Text text_ganador, Text text_premio) {

			yield return new WaitForSeconds (0.8f);

			audio_marcador_multiplayer.Play ();
			int cantidad = 0;

			text_perdedor.text = "0";
			text_ganador.text = "0";
			text_premio.text = juego.monedas_premio.ToString ();

			yield return new WaitForSeconds (0.1f);

			while (cantidad <= juego.monedas_premio) {
				// Only the winner's text counts up here; the loser's text stays at the 0 set
				// above.
				text_ganador.text = cantidad.ToString ();
				text_premio.text = (juego.monedas_premio - cantidad).ToString ();
				yield return new WaitForSeconds (0.1f);
				cantidad = cantidad + Mathf.Max (1, (int)(juego.monedas_premio / 10));
			}

			text_ganador.text = juego.monedas_premio.ToString ();
			text_premio.text = "0";

		}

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

			// With an entry of 35 the step is 3; each side's stake counts down while the pot shows
			// twice the amount moved, and the pot is then set to monedas_premio, which may differ
			// from twice the entry.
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

		IEnumerator DisparoIA(bool disparo_directo) {
			if (partido_finalizado) {
				yield break;
			}

			int segundos_espera;
			if (disparo_directo) {
				segundos_espera = 2;
			} else {
				// Next(2, 5) excludes the upper bound, so the computer waits 2, 3 or 4 whole
				// seconds.
				System.Random aleatorio_espera = new System.Random (DateTime.Now.Millisecond);
				segundos_espera = aleatorio_espera.Next (2, 5);
			}

			yield return new WaitForSeconds ((float)segundos_espera);

			if (partido_finalizado) {
				yield break;
			}

			controlador_equipos.OcultarMarcasTurno (numero_equipo_ia);
			controlador_jugador.ActualizarChapaMarcada (chapa_ia);

			float tiempo_carga;
			if (disparo_directo) {
				tiempo_carga = 2f;
			} else {
				// Next(1, 3) gives 1 or 2, so with the fraction added the charge lies between 1
				// and 3 before the clamp; the 0.5 lower bound is never hit and about half the
				// draws end at exactly 2.
				System.Random aleatorio = new System.Random (DateTime.Now.Millisecond);
				float parte_decimal = (float)aleatorio.NextDouble ();
				int parte_entera = aleatorio.Next (Mathf.CeilToInt (0.5f), Mathf.CeilToInt (2f) + 1);
				tiempo_carga = parte_entera + parte_decimal;
				if (tiempo_carga > 2f) {
					tiempo_carga = 2f;
				} else if (tiempo_carga < 0.5f) {
					tiempo_carga = 0.5f;
				}
			}

			if (disparo_directo) {
				// A direct shot also clears the exact-shot flag, so a pending exact request is not
				// carried over to a later random shot.
				siguiente_disparo_exacto = false;
				vector_disparo = new Vector2 (vector_disparo.x, vector_disparo.y);
			} else {
				// Both generators are seeded from the same millisecond, so they normally yield the
				// same value and the x and y deviations come out equal.
				System.Random aleatorio_x = new System.Random (DateTime.Now.Millisecond);
				System.Random aleatorio_y = new System.Random (DateTime.Now.Millisecond);
				float desvio_x = (float)(aleatorio_x.NextDouble () / 2d);
				float desvio_y = (float)(aleatorio_y.NextDouble () / 2d);
				if (siguiente_disparo_exacto) {
					siguiente_disparo_exacto = false;
					vector_disparo = new Vector2 (vector_disparo.x, vector_disparo.y);
				} else {
					// Each deviation is in [0, 0.5); x grows and y shrinks before the vector is
					// normalized, so the miss always leans the same way.
					vector_disparo = new Vector2 (vector_disparo.x + desvio_x, vector_disparo.y - desvio_y);
				}
			}

			vector_disparo.Normalize ();
			apuntando = false;
			posicion_inicio_disparo = new Vector2 (chapa_ia.transform.position.x, chapa_ia.transform.position.z);
			carga_disparo = 0.3f;

			// The loop adds 0.1 per 0.01 s wait, so the charge meter climbs from 0.3 to the target
			// in a fraction of a second; the real frame rate sets the true duration.
			while (carga_disparo < tiempo_carga) {
				MostrarMarcadores ();
				yield return new WaitForSeconds (0.01f);
				// The match can end during any wait, so the flag is checked again after each yield
				// before the shot state is touched.
				if (partido_finalizado) {
					yield break;
				}
				carga_disparo += 0.1f;
			}

			yield return new WaitForSeconds (0.5f);

			if (partido_finalizado) {
				yield break;
			}

			controlador_chapa = chapa_ia.GetComponent<ControladorChapa> ();
			// The displayed charge is snapped to the exact target, since the 0.1 steps can
			// overshoot it.
			carga_disparo = tiempo_carga;
			// Maps the charge to force: 0.5 gives 0 (then raised to the 0.1 floor), 1.5 gives half
			// of fuerza_disparo_maxima, 2 gives three quarters; the charge never exceeds 2, so
			// full force is never reached.
			fuerza_disparo = fuerza_disparo_maxima * (1f - (2f - (tiempo_carga - 0.5f)) / 2f);
			if (fuerza_disparo < 0.1f) {
				fuerza_disparo = 0.1f;
			}
			ModificarFuerzaDisparo (vector_disparo, fuerza_disparo);
			estado = Estado.EJECUTAR_DISPARO;
		}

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

		IEnumerator AnimacionFinalPartido() {
			cuentaatrasfinal.SetActive (true);
			cuentaatrasfinal.GetComponent<Animator> ().SetTrigger ("activar_final_partido");
			yield return new WaitForSeconds (3f);
			cuentaatrasfinal.SetActive (false);
			PantallaResultadoPartido ();
		}

		IEnumerator ActivarGol() {
			yield return new WaitForSeconds (1.5f);

			animator_arbitro.SetBool ("gol_local_activar", false);
			animator_arbitro.SetBool ("gol_visitante_activar", false);

			// A team reaching 9 goals always ends the match; goles_final adds another limit only
			// when above 0. Only the local side calls FinPartido, so it runs once per match.
			if (marcador_local == 9 || marcador_visitante == 9 || (juego.goles_final > 0 && (juego.goles_final == marcador_local || juego.goles_final == marcador_visitante)))  {
				if (SiSoyEquipoLocal ()) {
					FinPartido ();
				}
			} else {
				controlador_sonido.SonidoPitidoInicioPartido ();
				yield return new WaitForSeconds (1.0f);
				fin_menu_gol.SetActive (false);
				// GOL is set only after the whistle and a one second pause, so play does not
				// restart while the goal menu is showing.
				estado = Estado.GOL;
			}
		}

		IEnumerator MostrarEfectoVersus() {
			controlador_principal.MostrarFotoFacebookContrario (id_facebook_contrario, other_player.nombre);
			yield return new WaitForSeconds (2f);
			controlador_sonido.Activar (controlador_principal.DameAjustes ().ambiente_partido_activo);
			panel_efecto_versus.SetActive (true);
			panel_efecto_versus.GetComponent<Animator> ().SetBool ("activar_efecto_versus", true);
			// Player number 1 does not get the coin animation; other players run it.
			if (mi_numero_local == 1) {
				panel_efecto_versus.transform.Find ("AnimacionMonedas").gameObject.SetActive (false);
			} else {
				StartCoroutine (ActivarMonedasEfectoVersus ());
			}
			controlador_equipos.InicioPartido (mi_numero_local);
			controlador_jugador.InicioPartido (mi_numero_local);
		}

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
