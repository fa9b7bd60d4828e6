/*
 * Main menu coroutines, each paced by Unity yields: a timed run of first-use tooltips, a chain of
 * checks that opens at most one offer or panel, minute countdowns that re-enable two reward
 * buttons, applying a drink to energy, filling the shop once tienda_google is ready, and a bounded
 * wait on the session check through gestor_mensajes. The offer check sets tooltipBloqueado, which
 * the tooltip run reads. bar, baq and bah are raised or lowered as their coroutines run. Most UI
 * is reached by absolute GameObject.Find paths, so renaming scene objects breaks these lookups.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using System.Security.Cryptography;

namespace Drasarel{
	public partial class ControladorMenuPrincipal : MonoBehaviour {
		/// <summary>
		/// Shows seven tooltips in a fixed order, one every 8 seconds after a 3-second start delay.
		/// contador advances only when bInfo is set and tooltipBloqueado is clear. Otherwise
		/// AnularTooltips runs and the same tooltip is retried on the next tick, so the run can
		/// stall for as long as it is blocked.
		/// </summary>
		IEnumerator MensajesFTUE()
		{
			int cantidadTooltips = 7;
			int contador = 0;
			yield return new WaitForSeconds(3f);
			while (contador < cantidadTooltips)
			{
				if(bInfo && !tooltipBloqueado){
					switch(contador){
						case 0:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Tienda/PosicionToolTip").transform.position;
							tooltip.SetTrigger("tienda");
							break;
						case 1:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Regalos/PosicionToolTip").transform.position;
							tooltip.SetTrigger("regalos");
							break;
						case 2:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Monedas/PosicionToolTip").transform.position;
							tooltip.SetTrigger("monedas");
							break;
						case 3:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Perfil/PosicionToolTip").transform.position;
							tooltip.SetTrigger("perfil");
							break;
						case 4:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Ofertas/PosicionToolTip").transform.position;
							tooltip.SetTrigger("ofertas");
							break;
						case 5:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Clasificacion/PosicionToolTip").transform.position;
							tooltip.SetTrigger("clasificacion");
							break;
						case 6:
							tooltip.transform.position = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas/PosicionToolTip").transform.position;
							tooltip.SetTrigger("energia");
							break;
					}
					contador++;
				}
				else{
					AnularTooltips();
				}
				yield return new WaitForSeconds(8f);
			}
		}

		/// <summary>
		/// Runs five checks in priority order, one per frame, and stops at the first match.
		/// tooltipBloqueado is cleared only when all five checks pass without a match, so every
		/// yield break leaves it set.
		/// </summary>
		IEnumerator ComprobarObjetivosExtraordinarios(){
			tooltipBloqueado = true;
			for (int i = 1; i <= 5; i++){
				switch (i){
					case 1:
						// A balance of 50 coins or fewer opens the gifts panel instead of an
						// offer.
						if(datos_equipo.monedas <= 50){
							AbrirPanelRegalos();
							yield break;
						}
						break;
					case 2:
						// Needs a non-zero objetivo_vestuario that cantidad_partidos exceeds, plus
						// a last match won. The flag is cleared and saved first, so the same win
						// does not fire this offer again.
						if(objetivo_vestuario != 0 && cantidad_partidos > objetivo_vestuario){
							if(estadistica_equipo.ultimo_partido_ganado){
								estadistica_equipo.ultimo_partido_ganado = false;
								azp.ActualizarEstadisticaEquipo(estadistica_equipo);
								Monetizacion(5);
								yield break;
							}
						}
						break;
					case 3:
						// Streak counters are reset and saved before the offer, so a streak fires
						// once. For example, 4 losses in a row reset to 0 and call
						// Monetizacion(5).
						if(estadistica_equipo.partidos_perdidos_seguidos >= 3){
							estadistica_equipo.partidos_perdidos_seguidos = 0;
							azp.ActualizarEstadisticaEquipo(estadistica_equipo);
							Monetizacion(5);
							yield break;
						}
						break;
					case 4:
						if(estadistica_equipo.partidos_ganados_seguidos >= 3){
							estadistica_equipo.partidos_ganados_seguidos = 0;
							azp.ActualizarEstadisticaEquipo(estadistica_equipo);
							Monetizacion(8);
							yield break;
						}
						break;
					case 5:
						System.Random Obj8 = new System.Random(DateTime.Now.Millisecond);
						// Next(0,100) returns 0 to 99, so only 51 to 99 pass, 49 chances in 100.
						// On a pass, Next(16,19) picks 16, 17 or 18.
						int pobj8 = Obj8.Next(0,100);
						if(pobj8 > 50){
							System.Random ObjN = new System.Random(DateTime.Now.Millisecond);
							int idObj = ObjN.Next(16,19);
							Monetizacion(idObj);
							yield break;	
						}
						break;
				}
				yield return null;
			}
			tooltipBloqueado = false;
		}

		// Ofertas al volver al menú: ComprobarObjetivosExtraordinarios elige una y Monetizacion marca baw
		// mientras se ve; el inicio del menú no espera a esa elección.
		IEnumerator ComprobarMonetizacion(int tipo_imagen_principal, bool falta_mostrar_xp, bool no_es_primera_vez){
			baw = false;
			yield return StartCoroutine(ComprobarObjetivosExtraordinarios());
		}

		IEnumerator RetrasarCierrePanelComprarMejoraEquipacion(){
			yield return new WaitForSeconds(1.5f);
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion").GetComponent<Animator>().SetTrigger("cerrar_panel");
		}

		/// <summary>
		/// Counts down whole minutes, writing the label in Spanish when idioma is 1 and in English
		/// otherwise. For example, 3 shows 3, 2 and 1 m over about 180 seconds. bar stays true
		/// throughout. A value of 0 or less skips the loop and enables the button at once.
		/// </summary>
		IEnumerator HabilitarBotonVerVideoPanelRegalos(int tiempoVideo){
			bar = true;
			GameObject recoger = azf.transform.Find("Ventana/VerVideo/RecogerEn").gameObject;
			recoger.SetActive(true);
			while (tiempoVideo > 0){
				if(idioma == 1){
					recoger.transform.Find("Cantidad").GetComponent<Text>().text = "Disponible de nuevo en\n" + tiempoVideo + " m";
				}
				else{
					recoger.transform.Find("Cantidad").GetComponent<Text>().text = "Available again in\n" + tiempoVideo + " m";
				}
				yield return new WaitForSeconds(60);
				tiempoVideo--;
			}
			// Once the countdown ends, the button comes back and the notification bar opens for 3
			// seconds.
			azf.transform.Find("Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable = true;
			recoger.SetActive(false);
			bar = false;
			GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion").GetComponent<Animator>().SetTrigger("abrir_notificacion");
			yield return new WaitForSeconds(3f);
			GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion").GetComponent<Animator>().SetTrigger("cerrar_notificacion");
			yield break;
		}

		/// <summary>
		/// Same countdown as the video button, applied to the free coins button and tracked by baq.
		/// </summary>
		IEnumerator HabilitarBotonRecogerMonedasGratisPanelRegalos(int tiempoMonedasGratis){
			baq = true;
			GameObject recoger = azf.transform.Find("Ventana/MonedasGratis/RecogerEn").gameObject;
			recoger.SetActive(true);
			while (tiempoMonedasGratis > 0){
				if(idioma == 1){
					recoger.transform.Find("Cantidad").GetComponent<Text>().text = "Disponible de nuevo en\n" + tiempoMonedasGratis + " m";
				}
				else{
					recoger.transform.Find("Cantidad").GetComponent<Text>().text = "Available again in\n" + tiempoMonedasGratis + " m";
				}
				yield return new WaitForSeconds(60);
				tiempoMonedasGratis--;
			}
			azf.transform.Find("Ventana/MonedasGratis/BotonMonedasGratis").GetComponent<Button>().interactable = true;
			recoger.SetActive(false);
			baq = false;
			GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion").GetComponent<Animator>().SetTrigger("abrir_notificacion");
			yield return new WaitForSeconds(3f);
			GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion").GetComponent<Animator>().SetTrigger("cerrar_notificacion");
			yield break;
		}

		/// <summary>
		/// The particle effect on Botonera3 plays only when c is null; otherwise c confirms the
		/// use. The background stays locked through the 1.5-second delay until the panel closes.
		/// </summary>
		IEnumerator CerrarPanelCompraRealizadaBebida(DatosInventario d, ControladorPrefabArticuloInventario c){
			azp.BloquearFondo();
			AudioFX(5);
			if(c != null)
				c.ConfirmarUsoBebida();
			else
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3").GetComponent<GestorSistemaParticulas>().Play();
			datos_equipo.energia += d.cantidad_producto;
			// Energy is capped at 18 after adding, so 15 plus a drink of 5 gives 20, which is
			// stored as 18.
			if (datos_equipo.energia > 18){
				datos_equipo.energia = 18; // MAXIMO DE ENERGIA
			}
			// Team data and the inventory deletion go out before the delay. The item leaves both
			// menu grids only afterwards, when BotonUsar is re-enabled.
			azp.ActualizarDatosEquipo(datos_equipo);
			azr.EliminarDatosInventarioAsync(datos_equipo.id_equipo,d.id);
			ActualizarPanelEnergia();
			yield return new WaitForSeconds(1.5f);
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonUsar").GetComponent<Button>().interactable = true;
			EliminarDeInventarioEnMenu(d,"/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridBebidas/Contenedor");
			EliminarDeInventarioEnMenu(d,"/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasInventario/Contenedor");
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<Animator>().SetTrigger("cerrar_panel");
			azp.DesbloquearFondo();
		}

		IEnumerator CargarArticulosTienda(){
			// Polls every frame until the store reports it has started, then draws one product per
			// frame by tipo_producto. Types 3, 4 and 5 are drawn into two containers each, types
			// 1, 2 and 6 into one, and any other type is skipped.
			while(!tienda_google.TiendaIniciada())
				yield return null;
			for(int i = 0; i < azr.DameNumElementosTienda(); i++){
				ProductoTienda producto = azr.DameProductoTienda(i);
				string ruta;
				switch(producto.tipo_producto){
					case 2:
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda";
						MostrarEquipacionEnPanelTienda(ruta,producto);
						break;
					case 1:
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda";
						MostrarFormacionEnPanelTienda(ruta,producto);
						break;
					case 5:
						ruta = "/MenuPrincipal/GUI/Paneles/PanelBebidas/Ventana/Grid/Contenedor";
						MostrarBebidaEnPanelTienda(ruta,producto);
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasEnergeticas/Contenedor";
						MostrarBebidaEnPanelTienda(ruta,producto);
						break;
					case 3:
						ruta = "/MenuPrincipal/GUI/Paneles/PanelMonedas/Ventana/Grid/Contenedor";
						MostrarMonedasEnPanelTienda(ruta,producto);
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasMonedas/Contenedor";
						MostrarMonedasEnPanelTienda(ruta,producto);
						break;
					case 4:
						ruta = "/MenuPrincipal/GUI/Paneles/PanelBilletes/Ventana/Grid/Contenedor";
						MostrarBilletesEnPanelTienda(ruta,producto);
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasBilletes/Contenedor";
						MostrarBilletesEnPanelTienda(ruta,producto);
						break;
					case 6:
						ruta = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesBasicas/Contenedor";
						CargarHabilidadEnTienda(ruta,producto);
						break;
				}
				yield return null;
			}
			// The background is unlocked and bah (shop drawn) is set only after every product is
			// placed.
			azp.DesbloquearFondo();
			azp.DesactivarEfectoCargando();
			bah = true;
		}
		
		IEnumerator RetardoSesionDuplicada(){
			gestor_mensajes.ConectarCanalSesion();
			// Polls every 0.1 s for at most 60 tries, about 6 seconds. If the channel state is not
			// 1 by then, the coroutine exits without checking the session.
			for(int i = 0; gestor_mensajes.EstadoCanalSesion() == 0 && i < 60; i++){
				yield return new WaitForSeconds(0.1f);
			}
			if(gestor_mensajes.EstadoCanalSesion() == 1){
				gestor_mensajes.ComprobarSesionDuplicada();
				for(int i = 0; gestor_mensajes.EstadoSesion() == 0 && i < 60; i++){ // 6 segundos
					yield return new WaitForSeconds(0.1f);
				}
				// State 2 shows the warning panel only once the main menu is active, after lifting
				// the loading overlay.
				if(gestor_mensajes.EstadoSesion() == 2){
					while(!menu_principal_activo)
						yield return null;
					azp.DesbloquearFondo();
					azp.DesactivarEfectoCargando();
					ayx.GetComponent<Animator>().SetTrigger("abrir_panel");
					// After the panel opens, the coroutine yields forever and never reaches the
					// final yield break.
					while(true)
						yield return null;
				}
			}
			yield break;
		}
	}
}
