/*
 * Coroutines of the main menu controller that fill two panels: a champions list built from stored
 * achievement records, and an equipment upgrade panel with Fuerza, Tiempo and Punteria skill bars.
 * Every request to azr is started and then polled with OperacionCompleta once per frame, so only
 * one request runs at a time, and its result is read through CodigoOperacion and the Dame* getters
 * before the next call. azp blocks the background and shows a loading effect while the champions
 * list loads. Both upgrade coroutines redraw the bars over three frames and share the
 * datosInventario and datos_nivel_actual fields. EsperarInicioMenuPrincipal waits on
 * carga_inicial_completa before marking the menu active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Drasarel
{
	public partial class ControladorMenuPrincipal : MonoBehaviour {
		
		/// <summary>
		/// Builds one row per achievement the first time it runs. Later calls see
		/// panel_campeones_abierto and only fire the open trigger again, reusing the rows built
		/// before.
		/// </summary>
		IEnumerator ObtenerLosMejoresEquiposDeCadaCampeonato()
		{
			if (panel_campeones_abierto) {
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones").GetComponent<Animator>().SetTrigger("abrir_panel");
				yield break;
			}

			// These are undone only at the end of the coroutine, so a step that throws in between
			// leaves the background blocked and the loading effect on.
			azp.BloquearFondo ();
			azp.ActivarEfectoCargando ();
			AnularTooltips ();

			// ELIMINAMOS LOS LOGROS QUE YA TENIAMOS Y VOLVEMOS A RECAUPERARLOS
			GameObject[] clones = GameObject.FindGameObjectsWithTag("Campeones");
			// Removes rows left from an earlier build so they are not listed twice. Unity's
			// Destroy takes effect at the end of the frame, so old rows may still be visible until
			// then.
			for (int i = 0; i < clones.Length; i++) {
				Destroy (clones[i]);
			}

			GameObject contenedorMejoresEquipos = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Grid/Contenedor");

			// Each azr call below is followed by the same wait loop. The next call must not start
			// until OperacionCompleta is true, because results are read back from azr's shared
			// state.
			azr.CargarTodosLogros ();
			while(!azr.OperacionCompleta() )
			{
				yield return null;
			}

			// The count is only valid after the loading loop above has finished.
			int num_logros = azr.DameNumTodosLogros ();

			for (int i = 0; i < num_logros; i++) 
			{
				LogroEquipo logro = azr.DameLogro (i);

				// A record may already carry the team name. Otherwise it is fetched by id_equipo.
				// Unlike the day name below, the fetched team name is not written back, so this
				// lookup runs again each time the list is rebuilt.
				string nombre_equipo = logro.nombre_equipo;
				if (string.IsNullOrEmpty (nombre_equipo)) 
				{	// OBTENEMOS EL NOMBRE DEL EQUIPO DE FIREBASE
					azr.BuscarEquipoPorId (logro.id_equipo);
					while(!azr.OperacionCompleta() ){
						yield return null;
					}

					// If the team is not found, nombre_equipo stays empty and the check below
					// skips this record, so no row is shown for it.
					if (azr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO) {
						nombre_equipo = azr.DameDatosEquipo ().nombre;
					}
				}

				if (!string.IsNullOrEmpty (nombre_equipo)) 
				{	// SI SE HA OBTENIDO EL NOMBRE DEL EQUIPO, MOSTRAMOS EL PRECIOSO LOGRO!!
					// The prefab is loaded from Resources for each row. The "Campeones" tag is
					// what lets the next rebuild find and destroy it. The name is the record
					// index, so skipped records leave gaps: rows may be named 0, 2, 3 if record 1
					// had no team name.
					GameObject logro_equipo = Instantiate(Resources.Load("Prefabs/RegistroCampeones", typeof(GameObject)) ) as GameObject;
					logro_equipo.tag = "Campeones";
					logro_equipo.name = i.ToString ();
					// SetParent keeps the world transform by default, so local position and scale
					// are reset to zero and one afterwards to place the row cleanly in the grid
					// container.
					logro_equipo.transform.SetParent (contenedorMejoresEquipos.transform);
					logro_equipo.GetComponent < RectTransform>().localPosition = new Vector3(0f,0f, 0f); 
					logro_equipo.GetComponent < RectTransform>().localScale = new Vector3(1f,1f, 1f); 

					// Category data is read from data azr already holds, so no wait is needed
					// here.
					DatosCategoria categoria = azr.DameDatosCategoriaPorId (logro.id_categoria);

					string nombre_jornada = logro.nombre_jornada;
					if (string.IsNullOrEmpty (nombre_jornada)) 
					{	// OBTENEMOS EL NOMBRE DE LA JORNADA DE FIREBASE
						// On success the fetched day name is stored in the record and
						// ActualizarLogroAsync is called without waiting, so later rebuilds can
						// skip this lookup. On failure nombre_jornada stays empty and the row
						// still shows, with an empty Jornada text.
						azr.CargarJornada (logro.id_jornada);
						while(!azr.OperacionCompleta() ){
							yield return null;
						}

						if (azr.CodigoOperacion() == DatosFirebase.Estados.JORNADA_CARGADA) {
							nombre_jornada = azr.DameDatosJornada ().nombre;

							logro.nombre_jornada = nombre_jornada;
							azr.ActualizarLogroAsync (logro);
						}
					}

					// idioma 1 selects the category's nombre, and any other value selects
					// nombre_ingles. The day name is the same in both branches.
					if (idioma == 1) {
						logro_equipo.transform.Find("Jornada").GetComponent<Text>().text = nombre_jornada;
						logro_equipo.transform.Find("Categoria").GetComponent<Text>().text = categoria.nombre;
					} else {
						logro_equipo.transform.Find("Jornada").GetComponent<Text>().text = nombre_jornada;
						logro_equipo.transform.Find("Categoria").GetComponent<Text>().text = categoria.nombre_ingles;
					}
						
					logro_equipo.transform.Find("Puesto").GetComponent<Text>().text = logro.puesto.ToString();
					logro_equipo.transform.Find("Equipo").GetComponent<Text>().text = nombre_equipo;
				}

				// Waits one frame per record, so a long list is built across frames instead of all
				// in one.
				yield return null;
			}

			// MOSTRAMOS EL PANEL
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones").GetComponent<Animator>().SetTrigger("abrir_panel");
			// The flag is set only after every record has been processed, so a rebuild can only
			// happen if this coroutine stops before this point.
			panel_campeones_abierto = true;

			azp.DesactivarEfectoCargando ();
			azp.DesbloquearFondo ();
		}

		/// <summary>
		/// carga_inicial_completa is checked once per frame, then the menu is unblocked and the
		/// "menu_principal" screen is reported through azp before the flags switch.
		/// </summary>
		IEnumerator EsperarInicioMenuPrincipal()
		{
			while (!carga_inicial_completa) {
				yield return null;
			}

			azp.DesbloquearFondo ();
			azp.PantallaActualDeltaDNA ("menu_principal");
			menu_principal_activo = true;
			cargando_menu_principal = false;
		}

		/// <summary>
		/// Shows what an offer would add to an item: its current skill points, plus the offer's
		/// extra points blinking green. The goals and price texts read datos_nivel_actual, which
		/// this method does not set, so it must already hold the item's level data, as
		/// FondoOKAbrirPanelEquipacion sets it.
		/// </summary>
		IEnumerator FondoOKAbrirPanelComprarMejoraEquipacion( DatosInventario equipacion, DatosOferta oferta)
		{
			// The copy in datosInventario is a clone, so later changes to the caller's
			// object do not change it.
			datosInventario = (DatosInventario)equipacion.Clone ();

			DatosEquipacion datos_equipacion = azr.DameDatosEquipacionPorId (equipacion.id_producto);
			GameObject panelMejorarEquipacion = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion");
			panelMejorarEquipacion.transform.Find("Ventana/Articulo/Imagen").GetComponent<Image>().sprite = azp.DameSprite(datos_equipacion.nombre_sprite, 1);

			// The loops below use only Punto_2 to Punto_10 of each bar, so Punto_1 keeps whatever
			// state it has.
			GameObject barraSkillsFuerza = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaBarraPuntoSkills");
			GameObject barraSkillsTiempo = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoBarraPuntoSkills");
			GameObject barraSkillsPunteria = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaBarraPuntoSkills");

			// Phase one: every point still lit from the item shown before gets the "amarillo"
			// trigger.
			for (int i = 2; i <= 10; i++) {
				if( barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			// Waits one frame so the animators handle the trigger before the points are hidden.
			yield return null;

			// Phase two: the trigger is cleared and each lit point is hidden, leaving Punto_2 to
			// Punto_10 off on all three bars.
			for (int i = 2; i <= 10; i++) {
				if( barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}				

			// A further frame passes before the new values are drawn.
			yield return null;

			// Phase three lights Punto_2 up to the skill value. For example, fuerza 4 lights
			// Punto_2, Punto_3 and Punto_4, and a value of 1 or less lights none of them.
			for (int i = 2; i <= equipacion.fuerza; i++) {
				barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			for (int i = 2; i <= equipacion.tiempo; i++) {
				barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			for (int i = 2; i <= equipacion.punteria; i++) {
				barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			// Product ids 1, 2 and 3 choose the Fuerza, Tiempo and Punteria bars. The offered
			// amount is drawn just after the current value: fuerza 4 with cantidad_producto_1 2
			// makes Punto_5 and Punto_6 blink green.
			if (oferta.id_producto_1 == 1) {
				for (int i = 1; i <= oferta.cantidad_producto_1; i++) {
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Image>().enabled = true;
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_1 == 2) {
				for (int i = 1; i <= oferta.cantidad_producto_1; i++) {
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Image>().enabled = true;
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_1 == 3) {
				for (int i = 1; i <= oferta.cantidad_producto_1; i++) {
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Image>().enabled = true;
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			}

			// Each product slot counts from the item's own value, not from the points a previous
			// slot added. If slots 1 and 2 both give fuerza 2 to an item with fuerza 4, both mark
			// Punto_5 and Punto_6.
			if (oferta.id_producto_2 == 1) {
				for (int i = 1; i <= oferta.cantidad_producto_2; i++) {
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Image>().enabled = true;
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_2 == 2) {
				for (int i = 1; i <= oferta.cantidad_producto_2; i++) {
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Image>().enabled = true;
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_2 == 3) {
				for (int i = 1; i <= oferta.cantidad_producto_2; i++) {
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Image>().enabled = true;
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			}

			if (oferta.id_producto_3 == 1) {
				for (int i = 1; i <= oferta.cantidad_producto_3; i++) {
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Image>().enabled = true;
					barraSkillsFuerza.transform.Find("Punto_"+(equipacion.fuerza+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_3 == 2) {
				for (int i = 1; i <= oferta.cantidad_producto_3; i++) {
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Image>().enabled = true;
					barraSkillsTiempo.transform.Find("Punto_"+(equipacion.tiempo+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			} else if (oferta.id_producto_3 == 3) {
				for (int i = 1; i <= oferta.cantidad_producto_3; i++) {
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Image>().enabled = true;
					barraSkillsPunteria.transform.Find("Punto_"+(equipacion.punteria+i)).GetComponent<Animator>().SetTrigger("verde_parpadeo");
				}
			}

			// The goals text shows goals scored by the item over the goals needed at its current
			// upgrade level. Only the leading word and the item name change with idioma.
			if (idioma == 1)
			{
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Goles").GetComponent<Text>().text = "Goles "+equipacion.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Nombre").GetComponent<Text>().text = datos_equipacion.nombre;
			}
			else
			{
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Goles").GetComponent<Text>().text = "Goals "+equipacion.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Nombre").GetComponent<Text>().text = datos_equipacion.nombre_ingles;
			}

			// The currency icon and price come from datos_nivel_actual, like the goals target
			// above.
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Precio/Divisa").GetComponent<Image>().sprite = CargarSpriteImagenDivisa(datos_nivel_actual.tipo_divisa);
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Precio/Cantidad").GetComponent<Text>().text = datos_nivel_actual.cantidad_divisa.ToString();
			}

		/// <summary>
		/// Uses the same three-frame bar redraw as the offer version. It then looks up the level
		/// data for the item's nivel_mejora, previews one upgrade point and fills in the price,
		/// goals and name.
		/// </summary>
		IEnumerator FondoOKAbrirPanelEquipacion( DatosInventario equipacion )
		{
			datosInventario = (DatosInventario)equipacion.Clone ();

			DatosEquipacion datos_equipacion = azr.DameDatosEquipacionPorId (equipacion.id_producto);

			GameObject barraSkillsFuerza = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaBarraPuntoSkills");
			GameObject barraSkillsTiempo = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoBarraPuntoSkills");
			GameObject barraSkillsPunteria = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaBarraPuntoSkills");

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Animator>().SetTrigger("amarillo");
				}
			}

			yield return null;

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}

			for (int i = 2; i <= 10; i++) {
				if( barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled ){					
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Animator>().ResetTrigger("amarillo");
					barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled = false;
				}
			}				

			yield return null;

			for (int i = 2; i <= equipacion.fuerza; i++) {
				barraSkillsFuerza.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			for (int i = 2; i <= equipacion.tiempo; i++) {
				barraSkillsTiempo.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			for (int i = 2; i <= equipacion.punteria; i++) {
				barraSkillsPunteria.transform.Find("Punto_"+i).GetComponent<Image>().enabled = true;
			}

			// This assignment updates the shared datos_nivel_actual field that
			// FondoOKAbrirPanelComprarMejoraEquipacion later reads. tipo_mejora picks the bar, and
			// the check against 10 keeps the preview within Punto_10. For example, tiempo 7 with
			// "tiempo" makes Punto_8 blink, while a stat already at 10 gets no preview point.
			datos_nivel_actual = azr.DameDatosNivelMejoraPorNivel (equipacion.nivel_mejora);
			if (datos_nivel_actual.tipo_mejora.Equals ("fuerza") && equipacion.fuerza < 10) {
				barraSkillsFuerza.transform.Find ("Punto_" + (equipacion.fuerza + 1)).GetComponent<Image> ().enabled = true;
				barraSkillsFuerza.transform.Find ("Punto_" + (equipacion.fuerza + 1)).GetComponent<Animator> ().SetTrigger ("verde_parpadeo");
			} else if (datos_nivel_actual.tipo_mejora.Equals ("tiempo") && equipacion.tiempo < 10) {
				barraSkillsTiempo.transform.Find ("Punto_" + (equipacion.tiempo + 1)).GetComponent<Image> ().enabled = true;
				barraSkillsTiempo.transform.Find ("Punto_" + (equipacion.tiempo + 1)).GetComponent<Animator> ().SetTrigger ("verde_parpadeo");
			} else if (datos_nivel_actual.tipo_mejora.Equals ("punteria") && equipacion.punteria < 10) {
				barraSkillsPunteria.transform.Find ("Punto_" + (equipacion.punteria + 1)).GetComponent<Image> ().enabled = true;
				barraSkillsPunteria.transform.Find ("Punto_" + (equipacion.punteria + 1)).GetComponent<Animator> ().SetTrigger ("verde_parpadeo");
			}

			// The price is taken from the level data just loaded, so it matches the upgrade
			// previewed above.
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Precio/Divisa").GetComponent<Image>().sprite = CargarSpriteImagenDivisa(datos_nivel_actual.tipo_divisa);
			GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Precio/Cantidad").GetComponent<Text>().text = datos_nivel_actual.cantidad_divisa.ToString();

			GameObject panelMejorarEquipacion = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion");
			panelMejorarEquipacion.transform.Find("Ventana/Articulo/Imagen").GetComponent<Image>().sprite = azp.DameSprite(datos_equipacion.nombre_sprite, 1);

			// As in the offer version, idioma 1 gives the Spanish label and name, and any other
			// value gives the English ones.
			if (idioma == 1)
			{
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Goles").GetComponent<Text>().text = "Goles "+equipacion.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();
				panelMejorarEquipacion.transform.Find("Ventana/Articulo/Nombre").GetComponent<Text>().text = datos_equipacion.nombre;
			}
			else
			{
				GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Goles").GetComponent<Text>().text = "Goals "+equipacion.goles_marcados.ToString()+"/"+datos_nivel_actual.goles_necesarios.ToString();
				panelMejorarEquipacion.transform.Find("Ventana/Articulo/Nombre").GetComponent<Text>().text = datos_equipacion.nombre_ingles;
			}
		}
	}
}
