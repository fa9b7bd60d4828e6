/*
 * Builds and drives the main menu screen. Awake caches scene objects and app services by absolute
 * hierarchy path. Start resets the menu's runtime state and fills the first UI values. The
 * remaining methods open offer and no-energy panels, switch the language and place inventory
 * entries into grids. Offers flow from MostrarPanelOferta, which shows a loading state and waits
 * for the store when needed, into CrearPanelOferta, which reuses or instantiates the panel, fills
 * it and plays its open animation. The shared idioma value, read once in Awake, picks Spanish or
 * English text, and every method relies on the references Awake caches, which Unity sets up before
 * Start runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 162
#pragma warning disable CS0642
#pragma warning disable CS0108 // v433: debe usar la palabra clave new

namespace Drasarel {

	public partial class ControladorMenuPrincipal : MonoBehaviour {

		/// <summary>
		/// Shows the panel for one offer. A panel already in the hierarchy under the offer's name
		/// is reopened as it is. Otherwise the panel is loaded from an asset bundle, parented,
		/// filled according to datos.regla and then activated. Each path that cannot show a panel
		/// sets baw to false and returns.
		/// </summary>
		private void CrearPanelOferta(DatosOferta datos) {
			// Without loaded bundles no panel can be built or found, so only baw is cleared.
			if (azp.SiBundlesCargados ()) {
				GestorPanelOferta gestor_panel;
				Animator oferta_animator;
				// GameObject.Find returns only active objects, so this reuse path applies only
				// while the named panel is active under PanelesDinamicos.
				GameObject panel_oferta = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelesDinamicos/" + datos.nombre);
				// A reused panel keeps the texts and sprites it was given when it was created;
				// only activation and the open trigger happen here.
				if (panel_oferta != null) {
					gestor_panel = panel_oferta.GetComponent <GestorPanelOferta> ();
					panel_oferta.SetActive (true);
					oferta_animator = panel_oferta.GetComponent <Animator> ();
					if (oferta_animator != null) // v360:fixed bug - v413:fixed bug - v521:fixed bug
						oferta_animator.SetTrigger ("abrir_panel");
					else 
						baw = false;
				} else {
					// Any missing link in the chain (no bundle data, no loaded bundle, or a failed
					// instantiate) ends the method with baw cleared and nothing shown.
					DatosBundle datos_bundle = azr.DameDatosBundlePorTipo (4);
					if (datos_bundle != null) {
						if (datos_bundle.asset_bundle != null) {
							// The prefab inside the bundle must carry exactly datos.nombre as its
							// asset name, or LoadAsset yields null and the cast and instantiate
							// cannot produce a panel.
							panel_oferta = (GameObject)Instantiate (datos_bundle.asset_bundle.LoadAsset (datos.nombre));
							panel_oferta.name = datos.nombre; // para que podamos saber si esta o no dentro del canvas, si lo esta no son necesarios cargarlos ni instaciarlos
							// Parenting under PanelesDinamicos is what makes the path searched
							// earlier in this method match this panel on a later call.
							panel_oferta.transform.SetParent (GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelesDinamicos").transform);
							// SetParent keeps the world transform by default, so the local
							// position and scale are reset afterwards to centre the panel at unit
							// scale inside the canvas.
							panel_oferta.GetComponent <RectTransform> ().localPosition = new Vector3 (0, 0, 0); 
							panel_oferta.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
						} else {
							baw = false;
							return;
						}
					} else {
						baw = false;
						return;
					}
					if (panel_oferta == null) {
						baw = false;
						return;
					}
					DatosEquipacion datos_equipacion;
					DatosFormacion datos_formacion;
					// Every text and image below is looked up relative to this Ventana child, so
					// the prefab must contain that child and the named sub-paths used in each
					// case.
					GameObject ventana_oferta = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelesDinamicos/" + datos.nombre + "/Ventana");
					// Only rules 1, 5 and 8 fill extra content; any other rule gets just the buy
					// button text, price and currency icon set after the switch.
					switch (datos.regla) {
						case 1: // Hitos
							// The end time text is computed from dia_fin and written to
							// TiempoFinalizacion after the pack text is chosen by language.
							string s = CalcularFinHito (datos.dia_fin,true);
							// idioma selects the language: 1 gives the Spanish text, anything else
							// gives English.
							if (idioma == 1) {
								ventana_oferta.transform.Find ("Pack_01/Texto").GetComponent <Text> ().text = datos.linea_texto_1;
							} else {
								ventana_oferta.transform.Find ("Pack_01/Texto").GetComponent <Text> ().text = datos.linea_texto_1_ingles;
							}
							ventana_oferta.transform.Find ("TiempoFinalizacion/Cantidad").GetComponent <Text> ().text = s;
							break;
						case 5: // Equipaciones
							// The product looked up by id_producto_1 supplies the name, a sprite
							// fetched with category 1 and the skill levels adjusted by
							// AjustarNivelesSkills.
							datos_equipacion = azr.DameDatosEquipacionPorId (datos.id_producto_1);
							ventana_oferta.transform.Find ("ContenedorEquipacion/Nombre").GetComponent <Text> ().text = datos_equipacion.nombre;
							ventana_oferta.transform.Find ("ContenedorEquipacion/Sprite").GetComponent <Image> ().sprite = azp.DameSprite (datos_equipacion.nombre_sprite, 1);
							AjustarNivelesSkills (ventana_oferta,datos_equipacion);
							break;
						case 8: // Formaciones
							// Same pattern as the previous case, but the formation name goes to a
							// top-level Nombre text and its sprite is fetched with category 2.
							datos_formacion = azr.DameDatosFormacionPorId (datos.id_producto_1);
							ventana_oferta.transform.Find ("Nombre").GetComponent <Text> ().text = datos_formacion.nombre;
							ventana_oferta.transform.Find ("ContenedorFormacion/Sprite").GetComponent <Image> ().sprite = azp.DameSprite (datos_formacion.nombre_sprite, 2);
							break;
					}
					if (idioma == 1) {
						ventana_oferta.transform.Find ("BotonComprar/Texto").GetComponent <Text> ().text = "COMPRAR";	
					} else {
						ventana_oferta.transform.Find ("BotonComprar/Texto").GetComponent <Text> ().text = "BUY";
					}

					// The custom format uses # digit placeholders with literal spaces between
					// groups, so a price of 1500 prints as 1 500. The trailing space in the
					// pattern also appears in the text.
					ventana_oferta.transform.Find ("BotonComprar/Precio").GetComponent <Text> ().text = datos.cantidad_divisa.ToString ("# ### ### ");
					ventana_oferta.transform.Find ("BotonComprar/TipoDivisa").GetComponent <Image> ().sprite = CargarSpriteImagenDivisa (datos.tipo_divisa);

					gestor_panel = panel_oferta.GetComponent <GestorPanelOferta> (); // las ofertas de nuevo producto tienen un animador propio aparte del animador del propio panel
					gestor_panel.DatosOferta (datos); // v90: pasamos los datos de la oferta al panel para que sea el mismo panel el que actualice estos cambios
					panel_oferta.SetActive (true);// v325: tenemos que hacer el setActive cuando ya tengamos toda la informacion preparada

					oferta_animator = panel_oferta.GetComponent <Animator> ();
					if (oferta_animator != null) // v360:fixed bug - v413:fixed bug - v521:fixed bug
						oferta_animator.SetTrigger ("abrir_panel");
				}
			} else {
				baw = false;
			}
		}

		/// <summary>
		/// The button opens the inventory's Bebidas grid when inventory of product type 5 exists,
		/// and the energy menu otherwise. This is the same test PanelSinEnergiaSuficiente uses to
		/// choose the button label.
		/// </summary>
		public void BotonPanelSinEnergiaSuficiente() {
			if (azr.SiExisteInventarioPorTipoProducto (5)) {
				// The inventory toggle is enabled first so that the profile inventory can respond
				// before the Bebidas button's onClick listeners are invoked directly.
				GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonInventario").GetComponent <Toggle> ().enabled = true;
				GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Bebidas").GetComponent <Button> ().onClick.Invoke ();
			} else {
				MenuEnergia ();
			}
		}

		/// <summary>
		/// Open tooltips are cleared, and the label of the no-energy panel's button is set to
		/// inventory or shop in the current language before the panel animates open.
		/// </summary>
		private void PanelSinEnergiaSuficiente() {
			AnularTooltips ();
			if (azr.SiExisteInventarioPorTipoProducto (5)) {
				if (idioma == 1)
					GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent <Text> ().text = "INVENTARIO";
				else
					GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent <Text> ().text = "INVENTORY";
			} else {
				if (idioma == 1)
					GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent <Text> ().text = "TIENDA";
				else
					GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent <Text> ().text = "SHOP";
			}
			// The panel opens through its animator trigger rather than SetActive, so it is
			// expected to be active in the scene already.
			GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelSinEnergia").GetComponent <Animator> ().SetTrigger ("abrir_panel");
		}

		/// <summary>
		/// The background is blocked and the loading effect is shown before any work starts. Every
		/// branch below undoes both once CrearPanelOferta has run.
		/// </summary>
		private void MostrarPanelOferta(DatosOferta datos) {
			azp.BloquearFondo();
			azp.ActivarEfectoCargando ();
			// Rules 5 and 8 read product data from the store, so the store must be loaded before
			// the panel is created; other rules build at once.
			if (datos.regla == 5 || datos.regla == 8) { // v403: 5 es equipaciones, 8 es formaciones
				if (!azr.SiTiendaCargada ()) {
					// The continuation is scheduled on the captured synchronization context so
					// that it runs on Unity's main thread, where scene objects may be touched.
					// ContinueWith with no options runs after any completion, including a faulted
					// load, so the background is unblocked in every case.
					azr.CargarTiendaAsync ().ContinueWith (
						Task => {
							CrearPanelOferta (datos);
							azp.DesactivarEfectoCargando ();
							azp.DesbloquearFondo();
						},
						TaskScheduler.FromCurrentSynchronizationContext ()
					);
				} else {
					CrearPanelOferta (datos);
					azp.DesactivarEfectoCargando ();
					azp.DesbloquearFondo();
				}
			} else {
				CrearPanelOferta (datos);
				azp.DesactivarEfectoCargando ();
				azp.DesbloquearFondo();
			}

		}

		/// <summary>
		/// Every cached reference comes from an absolute path. A renamed or inactive object makes
		/// Find return null, and the chained GetComponent calls then throw during Awake.
		/// </summary>
		private void Awake () {
			tooltip = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelAyuda").GetComponent <Animator> ();
			azf = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelRegalos");
			azg = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelAvisoGenerico");
			gameObjectPanelAdMobBienvenida = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida");
			azh = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo");
			ayx = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelAvisoSesionAbierta");
			ventana_nuevo_amigo = GameObject.Find ("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo");
			ventana_eliminar_amigo = GameObject.Find ("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo");
			ayw = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Grid/Contenedor/SinLogros");
			azd = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Registrar");
			m_BotonAdmin = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/BotonAdmin");
			m_Ticker_Notificaciones = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion/Texto").GetComponent <Text> ();
			aze = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelRegistro");
			mTienda = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda");
			mEquipacion = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil");
			// The GestorApp and DatosFirebase references cached here are used by nearly every
			// other method in this class.
			azp = GameObject.Find ("/App").GetComponent <GestorApp> ();
			azr = GameObject.Find ("/App/Firebase").GetComponent <DatosFirebase> ();
			servicio_photon = GameObject.Find ("/App/Photon").GetComponent <GestorMultiplayer> ();
			gestorAmbientePartido = GameObject.Find ("/App/GestorAudio/AmbientePartido").GetComponent <GestorAmbientePartido> ();
			gestor_efectos_sonido = GameObject.Find ("/App/GestorAudio/EfectosSonidos").GetComponent <GestorEfectosSonidos> ();
			tienda_google = GameObject.Find ("/App/GoogleStore").GetComponent <GoogleStore> ();
			contenedor_carrusel = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor").GetComponent <RectTransform> ();
			centro_carrusel = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Centro");
			bce = GameObject.Find ("/MenuPrincipal/GUI/PanelInferior/Tienda/Alerta").GetComponent <Image> ();
			campo_id_amigo = GameObject.Find ("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/EmailAmigo").GetComponent <InputField> ();
			ayp = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/EfectosDeSonido/Fondo/ToggleEfectosSonido").GetComponent <Toggle> ();
			ayq = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Musica/Fondo/ToggleMusica").GetComponent <Toggle> ();
			ayr = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/AmbientePartido/Fondo/ToggleAmbientePartido").GetComponent <Toggle> ();
			ayt = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/EfectosDeSonido/Fondo/SliderEfectosSonido").GetComponent <Slider> ();
			ays = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Musica/Fondo/SliderMusica").GetComponent <Slider> ();
			ayu = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/AmbientePartido/Fondo/SliderAmbientePartido").GetComponent <Slider> ();
			azo = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/BotonVolver").GetComponent <Button> ();
			boton_retar_amigo = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonRetarAmigo").GetComponent <Button> ();
			boton_eliminar_amigo = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonEliminarAmigo").GetComponent <Button> ();
			baa = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Monedas/CantidadAnimacion").GetComponent <Text> ();
			bab = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Billetes/CantidadAnimacion").GetComponent <Text> ();
			azz = GameObject.Find ("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/EliminarAmigo").GetComponent <Text> ();
			m_MonedasHUD = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad").GetComponent <Text> ();
			m_BilletesHUD = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Billetes/Cantidad").GetComponent <Text> ();
			animatorTextoInfoMonedasFin = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Monedas/CantidadAnimacion").GetComponent <Animator> ();
			animatorTextoInfoBilletesFin = GameObject.Find ("/MenuPrincipal/GUI/PanelSuperior/Billetes/CantidadAnimacion").GetComponent <Animator> ();
			azy = GameObject.Find ("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/MensajeAvisoError").GetComponent <Text> ();
			bac = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/BotonJugar/Precio/Texto").GetComponent <Text> ();
			gestor_delta_dna = GameObject.Find ("/App/DeltaDNA").GetComponent <GestorDeltaDNA> ();
			aPrincipal = GameObject.Find ("/MenuPrincipal/GUI").GetComponent <Animator> ();
			gestor_mensajes = GameObject.Find ("/App/PlayerIO").GetComponent <GestorMensajes> ();
			// Only a stored 1 selects Spanish. Any other value maps to 2 (English), including the
			// default 0 that PlayerPrefs returns when the key was never saved.
			idioma = PlayerPrefs.GetInt ("idioma") == 1 ? 1 : 2;
			mLogrosEquipo = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelLogrosEquipo");
			mAmistadesEquipo = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelAmistadesEquipo");
			bBotonMostrarLogrosEquipo = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonMostrarLogrosEquipo").GetComponent <Button> ();
			bBotonMostrarAmistadesEquipo = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonMostrarAmistadesEquipo").GetComponent <Button> ();
			aFormacion = GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuPerfil").GetComponent <Animator> ();
		}

		/// <summary>
		/// The entry coin cost of the Reto competition is written to both the challenge button and
		/// the confirmation panel, so the two labels always show the same price.
		/// </summary>
		private void ActualizarPrecioBotonRetar() {
			DatosCompeticion info = azr.DameDatosCompeticionPorNombre ("Reto");
			GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonRetarAmigo/Precio/Texto").GetComponent <Text> ().text = info.monedas_entrada.ToString ();
			GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/BotonSI/Precio/Texto").GetComponent <Text> ().text = info.monedas_entrada.ToString ();
		}

		/// <summary>
		/// Acts only when the language actually changes. The choice is saved and flushed, and then
		/// the main menu is reloaded so that every text set from idioma is built again.
		/// </summary>
		public void BotonIdiomaSpanish() {
			if (idioma == 2) {
				idioma = 1;
				PlayerPrefs.SetInt ("idioma", idioma);
				PlayerPrefs.Save ();
				azp.CargarMenuPrincipal ();
			}
		}

		public void BotonIdiomaEnglish() {
			if (idioma == 1) {
				idioma = 2;
				PlayerPrefs.SetInt ("idioma", idioma);
				PlayerPrefs.Save ();
				azp.CargarMenuPrincipal ();
			}
		}

		/// <summary>
		/// Start restores the menu's flags, lists and selections to their initial values on every
		/// load, and then fills the first UI values.
		/// </summary>
		private void Start () {
			bbc = false;
			bah = false;
			ayw.SetActive (false);
			registros_amigos = null;
			// iArbolMenu is created here with 10 entries, and Start sets all the runtime state for each
			// menu load.
			iArbolMenu = new int[10];
			// The index starts at -1, before the first of the ten slots in iArbolMenu.
			iCimaArbolMenu = -1;
			reintentos = 0;
			bbk = 0;
			indice_competicion_centrada = 0;
			azy.text = String.Empty;
			m_MonedasHUD.text = "0";
			m_BilletesHUD.text = "0";
			m_ventana_anterior_cerrada = true;
			baj = false;
			eliminando_amigo = false;
			buscando_amigo = false;
			registrando_amigo = false;
			carrusel_activo = false;
			bam = false;
			// Both friend buttons start out non-interactable on every load of the menu.
			boton_retar_amigo.interactable = false;
			boton_eliminar_amigo.interactable = false;
			ban = true;
			bao = false;
			centrando_competicion = false;
			bat = true;
			bba = true;
			bal = true;
			bbb = true;
			baz = true;
			bax = false;
			bay = true;
			bau = false;
			bav = false;
			baw = false;
			baq = false;
			bar = false;
			dOfertaTemporada = null;
			datos_equipo = null;
			clasificacion_equipo = null;
			datosClasificacionSiguiente = null;
			datoEquipacion = null;
			datos_formacion = null;
			datos_jornada_actual = null;
			datoJornadaSiguiente = null;
			competicion_elegida = null;
			competiciones_carrusel = new List <DatosCompeticion> ();
			rect_botones_carrusel = new List <RectTransform> ();
			botones_carrusel = new List <Button> ();
			bbg = 0;
			bbh = 0;
			bbi = 0;
			bas = false;
			pCarruselEquipacionLocal = null;
			pCarruselFormacionLocal = null;
			pCarruselEquipacionVisitante = null;
			pCarruselFormacionVisitante = null;
			// These store subpanels are deactivated here, so path-based GameObject.Find calls
			// cannot reach them again until they are reactivated.
			GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades").SetActive (false);
			GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones").SetActive (false);
			GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas").SetActive (false);
			GameObject.Find ("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas").SetActive (false);
			// The timer, control settings and challenge price are prepared first; GestorApp is
			// told that the menu has loaded only after all of them.
			BotonTiempoEntrenamiento ();
			PersonalizarControlesSegunAjustes ();
			ActualizarPrecioBotonRetar ();
			azp.MenuPrincipalCargado ();
		}

		/// <summary>
		/// The coroutine only waits until CargarArticulosTienda has finished.
		/// </summary>
		IEnumerator MostrarProductosTienda() {
			yield return StartCoroutine(CargarArticulosTienda());
		}

		/// <summary>
		/// Each handled product type is added to two grids: one under the profile inventory and one
		/// under the store articles panel. Types 2 and 1 also set bat to true, and any other type
		/// is ignored.
		/// </summary>
		private void AgregarInventarioEnPaneles(DatosInventario dinv) {
			switch (dinv.tipo_producto) {
				case 5:
					AgregarBebidaEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridBebidas/Contenedor");
					AgregarBebidaEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasInventario/Contenedor");
					break;
				case 6:
					AgregarHabilidadEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridHabilidades/Contenedor");
					AgregarHabilidadEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesInventario/Contenedor");
					break;
				case 2:
					bat = true;
					AgregarEquipacionEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridEquipaciones/Contenedor");
					AgregarEquipacionEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario/Contenedor");
					break;
				case 1:
					bat = true;
					AgregarFormacionEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridFormaciones/Contenedor");
					AgregarFormacionEnPanelInventario (dinv, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesInventario/Contenedor");
					break;
			}
		}
	}
}
