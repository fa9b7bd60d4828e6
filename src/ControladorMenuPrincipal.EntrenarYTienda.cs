/*
 * Drives the main menu's inventory picks, training setup, shop item cards, HUD currency counters,
 * previous-matchday results panel and offer panel. Inventory data from azr fills four
 * CarruselEntrenamiento carousels when MenuEntrenar runs. CargarJuego later reads the ids selected
 * in those carousels and the kit stats from the inventory to build the match data it hands to azp.
 * The shop methods each instantiate a Resources prefab under a parent found by scene path, then
 * reach its children through that path plus the name just given to the instance. Texts switch on
 * the shared idioma field: 1 gives the Spanish strings, any other value the English ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel
{
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        /// <summary>
        /// Reacts to a tapped inventory item according to its tipo_producto; product types not
        /// matched by a case leave the state unchanged. Kits are applied at once through
        /// ModificarEquipacion. Formations are only stored in datos_formacion. Drinks either start
        /// the coroutine that closes the purchase panel or leave the panel open with a warning.
        /// </summary>
        public void ArticuloInventarioSeleccionado(DatosInventario datosInventario, ControladorPrefabArticuloInventario controladorPrefabArticuloInventario)
        {
            switch(datosInventario.tipo_producto)
            {
                case (int)TipoProducto.EQUIPACION:
                    {
                        // Comparing ids skips the reload and ModificarEquipacion when the tapped
                        // kit is already worn, e.g. current id 3 and tapped id 3 do nothing.
                        if(datoEquipacion.id != datosInventario.id_producto)
                        {
                            // datoEquipacion is replaced before ModificarEquipacion runs, so that
                            // call sees the new kit.
                            datoEquipacion = azr.DameDatosEquipacionPorId(datosInventario.id_producto);
                            ModificarEquipacion();
                        }                            
                    }
                    break;
                case (int)TipoProducto.FORMACION:
                    {
                        // The flag marks the new formation as pending: leaving the shop or kit panel
                        // (BotonMenuVolverAtras) saves it with ModificarFormacion.
                        bVerSimulacionSeleccionFormacion = true;
                        datos_formacion = azr.DameDatosFormacionPorId(datosInventario.id_producto);                        
                    }
                    break;
                case (int)TipoProducto.BEBIDA:
                    {
                        // A drink is used only while energia is below 18: with 17 the coroutine
                        // starts, while 18 or more takes the warning branch and the drink stays in
                        // the inventory.
                        if (datos_equipo.energia < 18)
                        {
                            StartCoroutine(CerrarPanelCompraRealizadaBebida(datosInventario, controladorPrefabArticuloInventario));
                        }
                        else
                        {
                            // Both buttons are looked up by absolute scene path on every call. If
                            // the hierarchy is renamed, GameObject.Find returns null and the
                            // GetComponent call that follows throws.
                            GameObject ObjetoBotonContinuar = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonContinuar");
                            Button BotonContinuar = ObjetoBotonContinuar.GetComponent<Button>();
                            BotonContinuar.interactable = true;

                            GameObject ObjetoBotonUsar = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonUsar");
                            Button BotonUsar = ObjetoBotonUsar.GetComponent<Button>();
                            BotonUsar.interactable = true;

                            if (idioma == 1)
                            {
                                MensajeAviso("Ya dispones de la máxima energía");
                            }
                            else
                            {
                                MensajeAviso("You already have the maximum energy");
                            }
                        }
                    }
                    break;                                   
            }
        }

        /// <summary>
        /// Coroutine that removes a used drink from three places in order: the PlayerPrefs key, the
        /// azr inventory entry at pos_lista, and the card GameObject. The key is built from the
        /// inventory id, e.g. id 42 gives "bebida:42". When that key is not stored, nothing is
        /// removed and the coroutine ends at once.
        /// </summary>
        IEnumerator EliminarBebidaUsadaDeInventarios(DatosInventario pDatosInventario, ControladorPrefabArticuloInventario pControladorPrefabArticuloInventario)
        {
            string key = "bebida:" + pDatosInventario.id;

            if(azp.existeEnPlayerPrefs(key))
            {
                azp.eliminarEnPlayerPrefs(key);
                // Removal is by list position, so pos_lista must still match the entry's current
                // place in the azr inventory list when this runs.
                azr.EliminarDatosInventarioPorPos(pDatosInventario.pos_lista);
                Destroy(pControladorPrefabArticuloInventario.gameObject);
                // Yielding once after the removals ends the coroutine on the next frame.
                yield return null;
            }            
        }

        /// <summary>
        /// Prepares the training screen. It loads the "Entrenamiento" competition into
        /// competicion_elegida and shows its entry price. The carousels are built only while bat is
        /// true, and the loading effect is shown around the whole work.
        /// </summary>
        public void MenuEntrenar()
        {
            AnularTooltips();

            //Datos de la competición de entrenamiento
            competicion_elegida = azr.DameDatosCompeticionPorNombre("Entrenamiento");
            azp.ActivarEfectoCargando();

            //Mostramos el precio del partido de entrenamiento amistoso
            bac.text = competicion_elegida.monedas_entrada.ToString("# ### ### ");

            // Once the carousels are built, bat is cleared, so later visits reuse the existing
            // carousels until something sets bat again.
            if (bat)
            {
                CargarCarruselesEntrenamiento();
                bat = false;
            }

            // bas is set on every call, whether or not the carousels were rebuilt.
            bas = true;
            azp.DesactivarEfectoCargando();
        }

        /// <summary>
        /// Builds the four training carousels in a fixed order: local kits, visitor kits, local
        /// formations, visitor formations. Each one resets and refills its own grid, so the order
        /// does not change the content.
        /// </summary>
        private void CargarCarruselesEntrenamiento()
        {
            //Cargar carruseles con los elementos de los inventarios
            CargarCarruselEquipacionesLocal();
            CargarCarruselEquipacionesVisitante();
            CargarCarruselFormacionesLocal();
            CargarCarruselFormacionesVisitante();
        }

        /// <summary>
        /// Fills the local-team kit carousel from the inventory. The grid is reset first, then the
        /// current kit id is preselected before any item is added. Every EQUIPACION entry is then
        /// added between two AgregarFantasma entries of the same 0.8 scale, and the carousel is
        /// centred last. Example: an inventory of [kit 2, formation 5, kit 7] gives fantasma, kit
        /// 2, kit 7, fantasma.
        /// </summary>
        private void CargarCarruselEquipacionesLocal()
        {
            //Obtenemos el carrusel del equipo local
            GameObject gridCarrusel = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoLocal/GridEquipacion");
            // The component reference is kept in pCarruselEquipacionLocal because CargarJuego
            // reads the selected id from it later.
            pCarruselEquipacionLocal = gridCarrusel.GetComponent<CarruselEntrenamiento>();
            pCarruselEquipacionLocal.Resetear();

            //Establecemos la seleccion con la equipacion actual del equipo local
            pCarruselEquipacionLocal.IdSeleccionado(datoEquipacion.id);

            // The whole inventory is walked by position each time, so the count is read before the
            // loop and each entry is fetched by its index.
            int numElementos = azr.DameNumElementosInventario();
            pCarruselEquipacionLocal.AgregarFantasma(0.8f);
            for (int i = 0; i < numElementos; i++)
            {
                DatosInventario datosInventario = azr.DameDatosInventarioPorPos(i);
                if(datosInventario.tipo_producto == (int)TipoProducto.EQUIPACION)
                {
                    DatosEquipacion datosEquipacion = azr.DameDatosEquipacionPorId(datosInventario.id_producto);
                    // Each item passes the kit id, name and sprite; the carousel returns this id
                    // from DameIdSeleccionado, and CargarJuego uses it to look up the kit's
                    // inventory stats.
                    pCarruselEquipacionLocal.Agregar(datosEquipacion.id, datosEquipacion.nombre, azp.DameSprite(datosEquipacion.nombre_sprite, 1), 0.8f);
                }
            }
            pCarruselEquipacionLocal.AgregarFantasma(0.8f);
            pCarruselEquipacionLocal.Centrar();
        }

        /// <summary>
        /// Same build as the kit carousel, but for FORMACION entries at 0.6 scale, with sprites
        /// requested with the second argument 2. The current datos_formacion id is preselected.
        /// </summary>
        private void CargarCarruselFormacionesLocal()
        {
            //Obtenemos el carrusel de formación del equipo local
            GameObject gridCarrusel = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoLocal/GridFormacion");
            pCarruselFormacionLocal = gridCarrusel.GetComponent<CarruselEntrenamiento>();
            pCarruselFormacionLocal.Resetear();

            //Establecemos la seleccion con la formacion actual del equipo local           
            pCarruselFormacionLocal.IdSeleccionado(datos_formacion.id);

            // Formations are filtered out of the same shared inventory list that the kit carousels
            // read.
            int numElementos = azr.DameNumElementosInventario();
            pCarruselFormacionLocal.AgregarFantasma(0.6f);
            for (int i = 0; i < numElementos; i++)
            {
                DatosInventario datosInventario = azr.DameDatosInventarioPorPos(i);
                if (datosInventario.tipo_producto == (int)TipoProducto.FORMACION)
                {
                    DatosFormacion datosFormacion = azr.DameDatosFormacionPorId(datosInventario.id_producto);
                    pCarruselFormacionLocal.Agregar(datosFormacion.id, datosFormacion.nombre, azp.DameSprite(datosFormacion.nombre_sprite, 2), 0.6f);
                }
            }
            pCarruselFormacionLocal.AgregarFantasma(0.6f);
            pCarruselFormacionLocal.Centrar();
        }

        /// <summary>
        /// The visitor kit carousel starts on the team's current kit too, so both sides begin with
        /// the same kit until the player scrolls one of them.
        /// </summary>
        private void CargarCarruselEquipacionesVisitante()
        {
            //Obtenemos el carrusel del equipo visitante
            GameObject gridCarrusel = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoVisitante/GridEquipacion");
            pCarruselEquipacionVisitante = gridCarrusel.GetComponent<CarruselEntrenamiento>();
            pCarruselEquipacionVisitante.Resetear();

            //Establecemos la seleccion con la equipacion actual del equipo visitante
            pCarruselEquipacionVisitante.IdSeleccionado(datoEquipacion.id);

            int numElementos = azr.DameNumElementosInventario();
            pCarruselEquipacionVisitante.AgregarFantasma(0.8f);
            for (int i = 0; i < numElementos; i++)
            {
                DatosInventario datosInventario = azr.DameDatosInventarioPorPos(i);
                if (datosInventario.tipo_producto == (int)TipoProducto.EQUIPACION)
                {
                    DatosEquipacion datosEquipacion = azr.DameDatosEquipacionPorId(datosInventario.id_producto);
                    pCarruselEquipacionVisitante.Agregar(datosEquipacion.id, datosEquipacion.nombre, azp.DameSprite(datosEquipacion.nombre_sprite, 1), 0.8f);
                }
            }
            pCarruselEquipacionVisitante.AgregarFantasma(0.8f);
            pCarruselEquipacionVisitante.Centrar();
        }

        /// <summary>
        /// The visitor formation carousel is built like the local one and also starts on the team's
        /// current formation.
        /// </summary>
        private void CargarCarruselFormacionesVisitante()
        {
            //Obtenemos el carrusel de formacion del equipo visitante
            GameObject gridCarrusel = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoVisitante/GridFormacion");
            pCarruselFormacionVisitante = gridCarrusel.GetComponent<CarruselEntrenamiento>();
            pCarruselFormacionVisitante.Resetear();

            //Establecemos la seleccion con la formacion actual del equipo visitante           
            pCarruselFormacionVisitante.IdSeleccionado(datos_formacion.id);

            int numElementos = azr.DameNumElementosInventario();
            pCarruselFormacionVisitante.AgregarFantasma(0.6f);
            for (int i = 0; i < numElementos; i++)
            {
                DatosInventario datosInventario = azr.DameDatosInventarioPorPos(i);
                if (datosInventario.tipo_producto == (int)TipoProducto.FORMACION)
                {
                    DatosFormacion datosFormacion = azr.DameDatosFormacionPorId(datosInventario.id_producto);
                    pCarruselFormacionVisitante.Agregar(datosFormacion.id, datosFormacion.nombre, azp.DameSprite(datosFormacion.nombre_sprite, 2), 0.6f);
                }
            }
            pCarruselFormacionVisitante.AgregarFantasma(0.6f);
            pCarruselFormacionVisitante.Centrar();
        }

        /// <summary>
        /// Only clears the panelOfertaGeneral flag; no UI object is touched here.
        /// </summary>
        public void CerrarPanelOfertaGeneral()
        {
            panelOfertaGeneralAbierto = false;
        }

        #region MostrarProductosTienda
        /// <summary>
        /// Creates one skill card in the shop. The HabilidadTienda prefab is instantiated under
        /// rutaPadre and named after id_producto, and its Habilidad, Nombre, Descripcion,
        /// BotonComprar/Texto, Precio, Cantidad and Alerta children are filled in. The card is then
        /// linked to its ProductoTienda. Because children are found through rutaPadre/id_producto,
        /// two skills with the same id_producto under one parent would both resolve to the first
        /// card.
        /// </summary>
        private void CargarHabilidadEnTienda(string rutaPadre, ProductoTienda productoTienda)
        {
            GameObject parent = GameObject.Find(rutaPadre);

            // rutaPadre is extended only after the parent has been found, so from here on it
            // points at the new card instead of the container.
            rutaPadre = rutaPadre + '/' + productoTienda.id_producto;

            GameObject habilidadTienda = Instantiate(Resources.Load("Prefabs/HabilidadTienda", typeof(GameObject))) as GameObject;
            habilidadTienda.tag = "HabilidadTienda";
            habilidadTienda.name = productoTienda.id_producto.ToString();
            // SetParent keeps the world position by default, so the local position and scale are
            // reset afterwards to place the card at the parent origin at unit size.
            habilidadTienda.transform.SetParent(parent.transform);
            habilidadTienda.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            habilidadTienda.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image ImagenHabilidad = GameObject.Find(rutaPadre + '/' + "Habilidad").GetComponent<Image>();

            DatosHabilidad datosHabilidad = azr.DameDatosHabilidadPorId(productoTienda.id_producto);
            Sprite nuevoSprite = azp.DameSprite(datosHabilidad.nombre_sprite, 10);
            // Both fields are set because a non-null overrideSprite takes precedence over sprite
            // in a UI Image; setting both keeps the two consistent.
            ImagenHabilidad.overrideSprite = nuevoSprite;
            ImagenHabilidad.sprite = nuevoSprite;

            Text textoNombre = GameObject.Find(rutaPadre + '/' + "Nombre").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(rutaPadre + '/' + "Descripcion").GetComponent<Text>();
            Text textoBotonComprar = GameObject.Find(rutaPadre + '/' + "BotonComprar/Texto").GetComponent<Text>();

            if (idioma == 1)
            {
                textoNombre.text = datosHabilidad.nombre;
                textoDescripcion.text = datosHabilidad.descripcion;
                textoBotonComprar.text = "COMPRAR";
            }
            else
            {
                textoNombre.text = datosHabilidad.nombre_ingles;
                textoDescripcion.text = datosHabilidad.descripcion_ingles;
                textoBotonComprar.text = "PURCHASE";
            }


            Text textoPrecio = GameObject.Find(rutaPadre + '/' + "Precio").GetComponent<Text>();
            textoPrecio.text = productoTienda.cantidad_divisa.ToString("# ### ### ");

            Text textoCantidad = GameObject.Find(rutaPadre + '/' + "Cantidad").GetComponent<Text>();
            // A char plus a string concatenates, so a cantidad_producto of 3 shows "x3".
            textoCantidad.text = 'x' + productoTienda.cantidad_producto.ToString();

            ControladorPrefabArticuloTienda controladorArticuloTienda = GameObject.Find(rutaPadre).GetComponent<ControladorPrefabArticuloTienda>();
            // ProductoAsociado gives the card's controller the ProductoTienda it will act on when
            // its button is used.
            controladorArticuloTienda.ProductoAsociado(productoTienda);

            // Products whose shop id is at or above datos_app.productos_nuevos count as new while
            // bax is true. With productos_nuevos 20, ids 20 and 21 get the alert and id 19 does
            // not. The group alert is only ever switched on here.
            if (productoTienda.id >= datos_app.productos_nuevos && bax)
            {
                GameObject ObjetoAlertaArticuloTienda = GameObject.Find(rutaPadre + '/' + "Alerta");
                Image ImagenAlertaArticuloTienda = ObjetoAlertaArticuloTienda.GetComponent<Image>();
                ImagenAlertaArticuloTienda.enabled = true;

                GameObject ObjetoAlertaGrupoArticulosTienda = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/GridHabilidades/Contenedor/HabilidadesBasicas/" + "Alerta");
                Image ImagenAlertaGrupoArticulosTienda = ObjetoAlertaGrupoArticulosTienda.GetComponent<Image>();
                ImagenAlertaGrupoArticulosTienda.enabled = true;
            }
        }

        /// <summary>
        /// Builds a drink card in the same way as the skill card. It uses the BebidaTienda prefab,
        /// whose image sits under BebidaMascara, and it has no quantity text. New drinks light the
        /// BebidasEnergeticas group alert.
        /// </summary>
        private void MostrarBebidaEnPanelTienda(string rutaPadre, ProductoTienda productoTienda)
        {
            GameObject parent = GameObject.Find(rutaPadre);

            rutaPadre = rutaPadre + '/' + productoTienda.id_producto;

            // Resources.Load is typed to GameObject and cast with as, so a missing prefab makes
            // Instantiate fail before any field is filled.
            GameObject bebidaTienda = Instantiate(Resources.Load("Prefabs/BebidaTienda", typeof(GameObject))) as GameObject;
            bebidaTienda.tag = "BebidaTienda";
            bebidaTienda.name = productoTienda.id_producto.ToString();
            bebidaTienda.transform.SetParent(parent.transform);
            bebidaTienda.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            bebidaTienda.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image ImagenBebida = GameObject.Find(rutaPadre + '/' + "BebidaMascara/" + "Bebida").GetComponent<Image>();

            DatosBebida datosBebida = azr.DameDatosBebidaPorId(productoTienda.id_producto);
            Sprite nuevoSprite = azp.DameSprite(datosBebida.nombre_sprite, 5);
            ImagenBebida.overrideSprite = nuevoSprite;
            ImagenBebida.sprite = nuevoSprite;

            Text textoNombre = GameObject.Find(rutaPadre + '/' + "Nombre").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(rutaPadre + '/' + "Descripcion").GetComponent<Text>();
            Text textoBotonComprar = GameObject.Find(rutaPadre + '/' + "BotonComprar/Texto").GetComponent<Text>();

            if (idioma == 1)
            {
                textoNombre.text = datosBebida.nombre;
                textoDescripcion.text = datosBebida.descripcion;
                textoBotonComprar.text = "COMPRAR";
            }
            else
            {
                textoNombre.text = datosBebida.nombre_ingles;
                textoDescripcion.text = datosBebida.descripcion_ingles;
                textoBotonComprar.text = "PURCHASE";
            }

            Text textoPrecio = GameObject.Find(rutaPadre + '/' + "Precio").GetComponent<Text>();
            textoPrecio.text = productoTienda.cantidad_divisa.ToString("# ### ### ");

            ControladorPrefabArticuloTienda controladorArticuloTienda = GameObject.Find(rutaPadre).GetComponent<ControladorPrefabArticuloTienda>();
            controladorArticuloTienda.ProductoAsociado(productoTienda);

            if(productoTienda.id >= datos_app.productos_nuevos && bax)
            {
                GameObject ObjetoAlertaArticuloTienda = GameObject.Find(rutaPadre + '/' + "Alerta");
                Image ImagenAlertaArticuloTienda = ObjetoAlertaArticuloTienda.GetComponent<Image>();
                ImagenAlertaArticuloTienda.enabled = true;

                GameObject ObjetoAlertaGrupoArticulosTienda = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasEnergeticas/" + "Alerta");
                Image ImagenAlertaGrupoArticulosTienda = ObjetoAlertaGrupoArticulosTienda.GetComponent<Image>();
                ImagenAlertaGrupoArticulosTienda.enabled = true;
            }
        }

        /// <summary>
        /// Builds a coin pack card. Unlike skills and drinks, the instance is named after the shop
        /// entry id rather than id_producto. Several packs of the same currency product therefore
        /// each get their own path, as long as their shop ids differ.
        /// </summary>
        private void MostrarMonedasEnPanelTienda(string rutaPadre, ProductoTienda productoTienda)
        {
            GameObject parent = GameObject.Find(rutaPadre);

            rutaPadre = rutaPadre + '/' + productoTienda.id.ToString();

            GameObject divisaMonedaTienda = Instantiate(Resources.Load("Prefabs/DivisaMonedaTienda", typeof(GameObject))) as GameObject;
            divisaMonedaTienda.tag = "DivisaMonedaTienda";
            divisaMonedaTienda.name = productoTienda.id.ToString();
            divisaMonedaTienda.transform.SetParent(parent.transform);
            divisaMonedaTienda.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            divisaMonedaTienda.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image ImagenDivisa = GameObject.Find(rutaPadre + '/' + "MascaraDivisa/" + "Divisa").GetComponent<Image>();

            // The currency data is still looked up by id_producto, because it only supplies the
            // sprite name.
            DatosDivisa datosDivisa = azr.DameDatosDivisaPorId(productoTienda.id_producto);

            Sprite nuevoSprite = azp.DameSprite(datosDivisa.nombre_sprite, 9);
            ImagenDivisa.overrideSprite = nuevoSprite;
            ImagenDivisa.sprite = nuevoSprite;

            Text textoCantidadProducto = GameObject.Find(rutaPadre + '/' + "CantidadProducto/" + "Cantidad").GetComponent<Text>();
            // Both amounts use the same literal-space pattern as the other prices, so a pack's
            // size and its price are formatted alike.
            textoCantidadProducto.text = productoTienda.cantidad_producto.ToString("# ### ### ");

            Text textoCantidadDivisa = GameObject.Find(rutaPadre + '/' + "CantidadDivisa/" + "Cantidad").GetComponent<Text>();
            textoCantidadDivisa.text = productoTienda.cantidad_divisa.ToString("# ### ### ");

            GameObject popUpDescuento = GameObject.Find(rutaPadre + '/' + "Descuento");
            // The discount badge is shown only for a positive ahorro: 25 shows "25%" with the
            // localized label, while 0 or a negative value hides the badge.
            if (productoTienda.ahorro > 0)
            {
                popUpDescuento.SetActive(true);
                Text textoDescuento = GameObject.Find(rutaPadre + '/' + "Descuento/" + "Cantidad").GetComponent<Text>();
                textoDescuento.text = productoTienda.ahorro.ToString() + '%';
                if (idioma == 1)
                {
                    GameObject.Find(rutaPadre + '/' + "Descuento/" + "Informacion").GetComponent<Text>().text = "AHORRO";
                }
                else
                {
                    GameObject.Find(rutaPadre + '/' + "Descuento/" + "Informacion").GetComponent<Text>().text = "SAVE";
                }
            }
            else
            {
                popUpDescuento.SetActive(false);
            }
            ControladorPrefabArticuloTienda controladorArticuloTienda = GameObject.Find(rutaPadre).GetComponent<ControladorPrefabArticuloTienda>();
            controladorArticuloTienda.ProductoAsociado(productoTienda);
        }

        /// <summary>
        /// Builds a banknote pack card like the coin card. Its price text comes from the Google
        /// Play listing instead of cantidad_divisa.
        /// </summary>
        private void MostrarBilletesEnPanelTienda(string rutaPadre, ProductoTienda productoTienda)
        {
            GameObject parent = GameObject.Find(rutaPadre);

            rutaPadre = rutaPadre + '/' + productoTienda.id.ToString();

            GameObject divisaBilleteTienda = Instantiate(Resources.Load("Prefabs/DivisaBilleteTienda", typeof(GameObject))) as GameObject;
            divisaBilleteTienda.tag = "DivisaBilleteTienda";
            divisaBilleteTienda.name = productoTienda.id.ToString();
            divisaBilleteTienda.transform.SetParent(parent.transform);
            divisaBilleteTienda.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            divisaBilleteTienda.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image ImagenDivisa = GameObject.Find(rutaPadre + '/' + "MascaraDivisa/" + "Divisa").GetComponent<Image>();

            DatosDivisa datosDivisa = azr.DameDatosDivisaPorId(productoTienda.id_producto);

            Sprite nuevoSprite = azp.DameSprite(datosDivisa.nombre_sprite, 9);
            ImagenDivisa.overrideSprite = nuevoSprite;
            ImagenDivisa.sprite = nuevoSprite;

            Text textoCantidadProducto = GameObject.Find(rutaPadre + '/' + "CantidadProducto/" + "Cantidad").GetComponent<Text>();
            textoCantidadProducto.text = productoTienda.cantidad_producto.ToString("# ### ### ");

            #region Google Play
            Text textoCantidadDivisa = GameObject.Find(rutaPadre + '/' + "CantidadDivisa/" + "Cantidad").GetComponent<Text>();
            // "---" stays as the price whenever the product has no id_google_store. Otherwise it
            // is replaced with whatever string tienda_google.DamePrecio returns.
            textoCantidadDivisa.text = "---";
            if(!String.IsNullOrEmpty(productoTienda.id_google_store))
            {
                textoCantidadDivisa.text = tienda_google.DamePrecio(productoTienda.id_google_store);
            }
            #endregion

            GameObject popUpDescuento = GameObject.Find(rutaPadre + '/' + "Descuento");
            if (productoTienda.ahorro > 0)
            {
                popUpDescuento.SetActive(true);
                Text textoDescuento = GameObject.Find(rutaPadre + '/' + "Descuento/" + "Cantidad").GetComponent<Text>();
                textoDescuento.text = productoTienda.ahorro.ToString() + '%';
                if (idioma == 1)
                {
                    GameObject.Find(rutaPadre + '/' + "Descuento/" + "Informacion").GetComponent<Text>().text = "AHORRO";
                }
                else
                {
                    GameObject.Find(rutaPadre + '/' + "Descuento/" + "Informacion").GetComponent<Text>().text = "SAVE";
                }
            }
            else
            {
                popUpDescuento.SetActive(false);
            }
            ControladorPrefabArticuloTienda controladorArticuloTienda = GameObject.Find(rutaPadre).GetComponent<ControladorPrefabArticuloTienda>();
            controladorArticuloTienda.ProductoAsociado(productoTienda);
        }
        #endregion

        /// <summary>
        /// Starts a match through azp.CargarJuego. For training, it reads the four carousel
        /// selections, which needs MenuEntrenar to have built the carousels first. Formations add
        /// only their ids, while each kit also adds fuerza, tiempo and punteria from its inventory
        /// entry. Every other match type passes null as the training data.
        /// </summary>
        private void CargarJuego(int pTipoCategoria, DatosCompeticion pDatosCompeticion)
        {
            if (pTipoCategoria == (int)TipoPartido.ENTRENAMIENTO)
            {                
                DatosPartidoEntrenamiento datosPartidoEntrenamiento = new DatosPartidoEntrenamiento();               
                
                datosPartidoEntrenamiento.id_equipacion_local = pCarruselEquipacionLocal.DameIdSeleccionado();
                datosPartidoEntrenamiento.id_equipacion_visitante = pCarruselEquipacionVisitante.DameIdSeleccionado();
                datosPartidoEntrenamiento.id_formacion_local = pCarruselFormacionLocal.DameIdSeleccionado();
                datosPartidoEntrenamiento.id_formacion_visitante = pCarruselFormacionVisitante.DameIdSeleccionado();

                DatosInventario datosInventario;
                // The kit's stats are taken from its inventory entry, looked up by product id and
                // EQUIPACION type, so the stats follow what the team owns for that kit.
                datosInventario = azr.DameDatosInventarioPorIdProducto(pCarruselEquipacionLocal.DameIdSeleccionado(), (int)TipoProducto.EQUIPACION);                
                datosPartidoEntrenamiento.fuerza_local = datosInventario.fuerza;
                datosPartidoEntrenamiento.tiempo_local = datosInventario.tiempo;
                datosPartidoEntrenamiento.punteria_local = datosInventario.punteria;

                // The visitor side repeats the lookup with its own selection, so choosing the same
                // kit on both sides gives both teams equal stats.
                datosInventario = azr.DameDatosInventarioPorIdProducto(pCarruselEquipacionVisitante.DameIdSeleccionado(), (int)TipoProducto.EQUIPACION);                
                datosPartidoEntrenamiento.fuerza_visitante = datosInventario.fuerza;
                datosPartidoEntrenamiento.tiempo_visitante = datosInventario.tiempo;
                datosPartidoEntrenamiento.punteria_visitante = datosInventario.punteria;

                azp.CargarJuego(pTipoCategoria, pDatosCompeticion, datosPartidoEntrenamiento);
            }
            else
            {
                azp.CargarJuego(pTipoCategoria, pDatosCompeticion, null);
            }
        }

        /// <summary>
        /// Adds coins to the team, saves the team data through azp, and starts the HUD count
        /// animation from the old total. An increment of 0 returns before anything is saved or
        /// animated. Example: 1200 coins plus 300 stores 1500 and animates from 1200 by 300.
        /// </summary>
        private void AumentarMonedasEquipo(int pIncremento)
        {

            if (pIncremento == 0)
            {
                return;
            }

            // The old total is captured before the addition, because the animation needs its
            // starting value.
            int monedasOriginales = datos_equipo.monedas;
            datos_equipo.monedas += pIncremento;
            azp.ActualizarDatosEquipo(datos_equipo);

            StartCoroutine(AnimacionAumentarMonedasHUD(monedasOriginales, pIncremento));
        }


        /// <summary>
        /// Updates the banknote counter after datos_equipo.billetes already holds the new total.
        /// The text first shows the total from before the change, then an animation moves it by the
        /// amount. With 50 banknotes and cantidad 10, it shows 40 and animates up by 10. With 45
        /// and cantidad -5, it shows 50 and animates down by 5. A cantidad of 0 sets the text and
        /// starts no animation.
        /// </summary>
        private void SimularActualizacionBilletesHUD(int cantidad)
        {
            if (datos_equipo.billetes > 0)
            {
                if (cantidad > 0)
                {
                    m_BilletesHUD.text = (datos_equipo.billetes - cantidad).ToString("# ### ### ");
                }
                else
                {
                    m_BilletesHUD.text = (datos_equipo.billetes - cantidad).ToString("# ### ### ");
                }
            }
            else
            {
                // A non-positive stored total is shown as "0" directly, but the animation below
                // still starts from the value before the change.
                m_BilletesHUD.text = "0";
            }
            if (cantidad > 0)
            {
                StartCoroutine(AnimacionAumentarBilletesHUD(datos_equipo.billetes - cantidad, cantidad));
            }
            else if (cantidad < 0)
            {
                StartCoroutine(AnimacionDisminuirBilletesHUD(datos_equipo.billetes - cantidad, -cantidad));
            }   
        }

        /// <summary>
        /// Same behaviour as the banknote version, for coins: the counter starts at monedas minus
        /// cantidad and animates toward the stored total.
        /// </summary>
        private void SimularActualizacionMonedasHUD(int cantidad)
        {
            if (datos_equipo.monedas > 0)
            {
                if (cantidad > 0)
                {
                    m_MonedasHUD.text = (datos_equipo.monedas - cantidad).ToString("# ### ### ");
                }
                else
                {
                    m_MonedasHUD.text = (datos_equipo.monedas - cantidad).ToString("# ### ### ");
                }
            }
            else
            {
                m_MonedasHUD.text = "0";
            }
            if (cantidad > 0)
            {
                StartCoroutine(AnimacionAumentarMonedasHUD(datos_equipo.monedas - cantidad, cantidad));
            }
            else if (cantidad < 0)
            {
                StartCoroutine(AnimacionDisminuirMonedasHUD(datos_equipo.monedas - cantidad, -cantidad));
            }            
        }

        /// <summary>
        /// Opens the results panel through its Animator's "abrir_panel" bool and fills it in. It
        /// shows the team's crest from the current kit sprite, its name, its position from
        /// totalTempClasificacion and its points. It also shows the category name, level range and
        /// trophy, the three prize amounts, and the top three rows of the ranking.
        /// </summary>
        private void PresentarDatosJornadaAnterior()
        {
            Animator animacionPanelResultado = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada").GetComponent<Animator>();
            animacionPanelResultado.SetBool("abrir_panel", true);

            Image escudoEquipo = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/NombreEquipo/ImagenEscudoEquipo").GetComponent<Image>();
            escudoEquipo.overrideSprite = azp.DameSprite(datoEquipacion.nombre_sprite, 1);

            Text nombreEquipo = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/NombreEquipo/TextoNombreEquipo").GetComponent<Text>();
            nombreEquipo.text = datos_equipo.nombre;

            Text puesto = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuestoClasificacion/Puesto").GetComponent<Text>();
            puesto.text = totalTempClasificacion.ToString();

            Text puntuacion = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuntosTotales/Puntos").GetComponent<Text>();
            puntuacion.text = datosClasificacionDrasarelMundial.puntuacion.ToString();

            // Category and prizes are both looked up by the id_categoria of
            // datosClasificacionDrasarelMundial, so that record must be loaded before this runs.
            DatosCategoria datosCategoria = azr.DameDatosCategoriaPorId(datosClasificacionDrasarelMundial.id_categoria);

            Text nombreCategoria = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Categoria/Contenedor/TextoCategoria").GetComponent<Text>();
            nombreCategoria.text = datosCategoria.nombre;

            Text nivelCategoria = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Categoria/Contenedor/TextoNivel").GetComponent<Text>();
            if (idioma == 1)
            {
                nivelCategoria.text = "Niveles del ";
            }
            else
            {
                nivelCategoria.text = "Levels  ";
            }

            // Levels below 100 are padded to two digits and the rest to three, so nivel_inferior 5
            // and nivel_superior 120 give "Niveles del 05 al 120".
            if (datosCategoria.nivel_inferior < 100)
            {
                nivelCategoria.text += datosCategoria.nivel_inferior.ToString("00");
            }
            else
            {
                nivelCategoria.text += datosCategoria.nivel_inferior.ToString("000");
            }

            nivelCategoria.text += " al ";

            if (datosCategoria.nivel_superior < 100)
            {
                nivelCategoria.text += datosCategoria.nivel_superior.ToString("00");
            }
            else
            {
                nivelCategoria.text += datosCategoria.nivel_superior.ToString("000");
            }

            Image trofeoCategoria = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Categoria/Contenedor/Trofeo").GetComponent<Image>();
            trofeoCategoria.overrideSprite = azp.DameSprite(datosCategoria.sprite_trofeo, 8);

            DatosPremio datosPremio = azr.DameDatosPremio(datosClasificacionDrasarelMundial.id_categoria);

            Text premioPrimero = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Premio/Primero/Cantidad").GetComponent<Text>();
            premioPrimero.text = datosPremio.cantidad_divisa_premio_1.ToString();

            Text premioSegundo = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Premio/Segundo/Cantidad").GetComponent<Text>();
            premioSegundo.text = datosPremio.cantidad_divisa_premio_2.ToString();

            Text premioTercero = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Premio/Tercero/Cantidad").GetComponent<Text>();
            premioTercero.text = datosPremio.cantidad_divisa_premio_3.ToString();

            // The ranking rows are filled by index 0, 1 and 2, each only when the count is large
            // enough. With two entries, the third row shows "---" for both name and points.
            int numClasificaciones = azr.DameNumElementosClasificaciones();

            Text nombreEquipo1 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer01/TextoEquipo").GetComponent<Text>();
            Text puntosEquipo1 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer01/TextoPuntos").GetComponent<Text>();

            if (numClasificaciones > 0)
            {
                DatosClasificacion datosEquipo = azr.DameElementoClasificaciones(0);
                nombreEquipo1.text = datosEquipo.nombre_equipo;
                puntosEquipo1.text = datosEquipo.puntuacion.ToString();
            }
            else
            {
                nombreEquipo1.text = "---";
                puntosEquipo1.text = "---";
            }

            Text nombreEquipo2 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer02/TextoEquipo").GetComponent<Text>();
            Text puntosEquipo2 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer02/TextoPuntos").GetComponent<Text>();

            if (numClasificaciones > 1)
            {
                DatosClasificacion datosEquipo = azr.DameElementoClasificaciones(1);
                nombreEquipo2.text = datosEquipo.nombre_equipo;
                puntosEquipo2.text = datosEquipo.puntuacion.ToString();
            }
            else
            {
                nombreEquipo2.text = "---";
                puntosEquipo2.text = "---";
            }

            Text nombreEquipo3 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer03/TextoEquipo").GetComponent<Text>();
            Text puntosEquipo3 = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Grid/Contenedor/RegistroPlayer03/TextoPuntos").GetComponent<Text>();

            if (numClasificaciones > 2)
            {
                DatosClasificacion datosEquipo = azr.DameElementoClasificaciones(2);
                nombreEquipo3.text = datosEquipo.nombre_equipo;
                puntosEquipo3.text = datosEquipo.puntuacion.ToString();
            }
            else
            {
                nombreEquipo3.text = "---";
                puntosEquipo3.text = "---";
            }
        }

        /// <summary>
        /// Closes the results panel. A position below 4 credits the prize for that place, in coins
        /// or banknotes according to tipo_divisa, and stores a LogroEquipo with the matchday,
        /// position, points and amount. datos_jornada_anterior_preseentadas is set in every case,
        /// so it marks the results as shown even when no prize is given. Example: position 2 with a
        /// MONEDA prize of 500 adds 500 coins and records 500.
        /// </summary>
        public void BotonCerrarPanelResultadoJornada()
        {
            //Si el jugador ha quedado en posicion de entrar en el podio habra recibido quizas premio y medalla, guardaremos el historial de logro
            if (totalTempClasificacion < 4)
            {
                cerrarPanelResultadoJornada = true;

                LogroEquipo datosLogroEquipo = new LogroEquipo();
                datosLogroEquipo.id_categoria = datosClasificacionDrasarelMundial.id_categoria;                
                datosLogroEquipo.id_equipo = datosClasificacionDrasarelMundial.id_equipo;
                datosLogroEquipo.id_jornada = datosClasificacionDrasarelMundial.id_jornada;
                datosLogroEquipo.puesto = totalTempClasificacion;
                datosLogroEquipo.nombre_equipo = datos_equipo.nombre;
                datosLogroEquipo.puntuacion = datosClasificacionDrasarelMundial.puntuacion;
                // The matchday name comes from azp.DameDatosJornadaAnterior, while the year comes
                // from the ranking record.
                datosLogroEquipo.nombre_jornada = azp.DameDatosJornadaAnterior().nombre;
                datosLogroEquipo.ano_jornada = datosClasificacionDrasarelMundial.ano_jornada;

                DatosPremio datosPremioEquipo = azr.DameDatosPremio(datosClasificacionDrasarelMundial.id_categoria);

                // The three position checks are separate ifs, but totalTempClasificacion holds one
                // value, so at most one prize branch runs.
                if (totalTempClasificacion == 1)
                {
                    datosLogroEquipo.cantidad_divisa = datosPremioEquipo.cantidad_divisa_premio_1;
                    if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.MONEDA)
                    {
                        AumentarMonedasEquipo(datosPremioEquipo.cantidad_divisa_premio_1);
                    }
                    else if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.BILLETE)
                    {
                        AumentarBilletesEquipo(datosPremioEquipo.cantidad_divisa_premio_1);
                    }
                }
                if (totalTempClasificacion == 2)
                {
                datosLogroEquipo.cantidad_divisa = datosPremioEquipo.cantidad_divisa_premio_2;
                    if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.MONEDA)
                    {
                        AumentarMonedasEquipo(datosPremioEquipo.cantidad_divisa_premio_2);
                    }
                    else if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.BILLETE)
                    {
                        AumentarBilletesEquipo(datosPremioEquipo.cantidad_divisa_premio_2);
                    }
                }
                if (totalTempClasificacion == 3)
                {
                    datosLogroEquipo.cantidad_divisa = datosPremioEquipo.cantidad_divisa_premio_3;
                    if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.MONEDA)
                    {
                        AumentarMonedasEquipo(datosPremioEquipo.cantidad_divisa_premio_3);
                    }
                    else if (datosPremioEquipo.tipo_divisa == (int)TipoDivisa.BILLETE)
                    {
                        AumentarBilletesEquipo(datosPremioEquipo.cantidad_divisa_premio_3);
                    }
                }

                // tipo_divisa is recorded even when it matches neither MONEDA nor BILLETE. In that
                // case nothing is credited, but the achievement is still stored with the amount.
                datosLogroEquipo.tipo_divisa = datosPremioEquipo.tipo_divisa;
                azr.AgregarLogroEquipo(datosLogroEquipo);
            }

            datos_jornada_anterior_preseentadas = true;

        }

        #region Oferta
        /// <summary>
        /// Opens the offer flow only when a seasonal offer is loaded. It clears tooltips, reports
        /// the current screen as "ofertas" through azp and calls Monetizacion(1). With no offer
        /// loaded, only a localized warning is shown.
        /// </summary>
        public void AbrirPanelOfertaGeneral()
        {
            if(dOfertaTemporada != null)
            {
                AnularTooltips();
                azp.PantallaActualDeltaDNA("ofertas");
                Monetizacion(1);
            }
            else
            {
                if(idioma == 1)
                {
                    MensajeAviso("De momento no hay más ofertas");
                }
                else
                {
                    MensajeAviso("At the moment there are no more offers");
                }
                
            }                
        }

        /// <summary>
        /// Turns an offer into a store purchase request marked oferta = true. It copies the
        /// currency type and amount, the Google Play id and the name, but only the first product of
        /// the offer (fields ending in _1).
        /// </summary>
        private ProductoGoogleStore PrepararCompraGoogleStore(DatosOferta pOferta)
        {
            return new ProductoGoogleStore() { oferta = true, tipo_divisa = pOferta.tipo_divisa,  cantidad_divisa = pOferta.cantidad_divisa, cantidad_producto = pOferta.cantidad_producto_1, id_producto = pOferta.id_producto_1, tipo_producto = pOferta.tipo_producto_1, id_google_store = pOferta.id_google_store, nombre = pOferta.nombre };
        }
        #endregion
    }
}
