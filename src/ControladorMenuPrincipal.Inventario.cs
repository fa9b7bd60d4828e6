/*
 * Handles in-game shop purchases for the main menu and builds the shop and inventory cards that
 * show products. ArticuloTiendaComprado is the entry point. Products of type 4 go to
 * tienda_google. The rest are paid in coins or notes, written to inventory through
 * AgregarEnInventario or ActualizarEnInventario, and shown on the reused PanelCompraRealizada;
 * kits and formations are also removed from the shop. That panel remembers the product type, so
 * BotonInventarioPanelCompraRealizada can later switch the shop to the matching inventory grid.
 * The card builders instantiate a prefab from Resources, name it after an id and parent it, then
 * find its children by scene path, so the name and parent must be set before any lookup.
 */
using UnityEngine;
using Firebase.Auth;
using Firebase.Database;
using Firebase;
using UnityEngine.UI;

namespace Drasarel
{
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        /// <summary>
        /// Entry point for a confirmed shop choice. The branch is picked by tipo_producto: 4 is
        /// handed to tienda_google, and every other value is paid from the team's balance and then
        /// handled by the inner switch. Insufficient funds return early, before anything is
        /// deducted or shown.
        /// </summary>
        public void ArticuloTiendaComprado(ProductoTienda producto_tienda)
        {
            // The flag on azp is raised on every call, including the early returns for
            // insufficient funds, because it is set before any check.
            azp.DeltaDNA_commonJustPaid = true;
            if (producto_tienda.tipo_producto == 4)
            {
                // The shop fields are copied one by one into a fresh ProductoGoogleStore marked as
                // not an offer.
                ProductoGoogleStore producto_google_store = new ProductoGoogleStore();
                producto_google_store.oferta = false;
                producto_google_store.tipo_divisa = producto_tienda.tipo_divisa;
                producto_google_store.cantidad_divisa = producto_tienda.cantidad_divisa;
                producto_google_store.cantidad_producto = producto_tienda.cantidad_producto;
                producto_google_store.id_producto = producto_tienda.id_producto;
                producto_google_store.tipo_producto = producto_tienda.tipo_producto;
                producto_google_store.id_google_store = producto_tienda.id_google_store;
                // The display name comes from the divisa catalog keyed by id_producto, so a type 4
                // id must exist there for this line to yield data.
                DatosDivisa datos_divisa = azr.DameDatosDivisaPorId(producto_tienda.id_producto);
                producto_google_store.nombre = datos_divisa.nombre;
                tienda_google.ComprarProducto(producto_google_store, null);
            }
            else
            {
                // Stays null unless one of the currency cases below matches, and every later Play
                // call checks for that. A tipo_divisa other than 1 or 2 therefore skips the
                // balance check, the deduction and the currency particles.
                ParticleSystem particulas_divisa = null;
                switch (producto_tienda.tipo_divisa)
                {
                    case 1:
                        // The price may equal the balance: 100 coins against a price of 100 passes
                        // and DisminuirMonedasEquipo leaves 0; 99 coins opens
                        // PanelSinMonedasSuficientes and returns.
                        if (datos_equipo.monedas < producto_tienda.cantidad_divisa)
                        {
                            PanelSinMonedasSuficientes();
                            return;
                        }

                        // The particle source is fetched here but only played later inside the
                        // product case, after the confirmation panel has been told to open.
                        particulas_divisa = GameObject.Find("/MenuPrincipal/ParticulasDivisas/FuenteMonedas").GetComponent<ParticleSystem>();
                        DisminuirMonedasEquipo((int)producto_tienda.cantidad_divisa);
                        break;

                    case 2:
                        // Notes follow the same rule as coins, with their own warning panel,
                        // deduction call and particle source.
                        if (datos_equipo.billetes < producto_tienda.cantidad_divisa)
                        {
                            PanelSinBilletesSuficientes();
                            return;
                        }

                        particulas_divisa = GameObject.Find("/MenuPrincipal/ParticulasDivisas/FuenteBilletes").GetComponent<ParticleSystem>();
                        DisminuirBilletesEquipo((int)producto_tienda.cantidad_divisa);
                        break;
                }

                // From here the purchase is committed: the sound and the master particle effect
                // run for every paid product type, even one the switch below has no case for.
                AudioFX(6);

                GameObject.Find("/MenuPrincipal/ParticulasExtras/master").GetComponent<ParticleSystem>().Play();

                // PanelCompraRealizada is reused for every purchase, so the next lines reset it to
                // a default layout: generic image visible, can and bottle images hidden, only
                // Botonera1 shown. Without this, a can image or button row left from an earlier
                // drink or currency purchase would stay visible. Cases 3 and 5 then override the
                // parts they need.
                GameObject panel_compra_realizada = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada");
                // These text and image references are taken once and shared by all cases; the
                // drink case hides the generic image and fills the can or bottle image instead.
                Text nombre_producto = panel_compra_realizada.transform.Find("Ventana/Articulo/Nombre").GetComponent<Text>();
                Animator animator_panel = panel_compra_realizada.GetComponent<Animator>();
                panel_compra_realizada.transform.Find("Ventana/Articulo/Imagen").gameObject.SetActive(true);
                panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenLata").gameObject.SetActive(false);
                panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenBotella").gameObject.SetActive(false);
                Image imagen_producto = panel_compra_realizada.transform.Find("Ventana/Articulo/Imagen").GetComponent<Image>();
                // Stores the product type on the panel; BotonInventarioPanelCompraRealizada reads
                // it back later to choose which inventory grid to reveal.
                panel_compra_realizada.GetComponent<GestorPanelCompraRealizada>().TipoProductoAsociado(producto_tienda.tipo_producto);
                panel_compra_realizada.transform.Find("Ventana/Botonera1").gameObject.SetActive(true);
                panel_compra_realizada.transform.Find("Ventana/Botonera2").gameObject.SetActive(false);
                panel_compra_realizada.transform.Find("Ventana/Botonera3").gameObject.SetActive(false);
                panel_compra_realizada.transform.Find("Ventana/Botonera4").gameObject.SetActive(false);
                // Botonera3's continue button is made interactable although Botonera3 is hidden by
                // default, so it is ready when the drink case shows that row.
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonContinuar").GetComponent<Button>().interactable = true;
                // parametro collects a label of the form tienda_<category>_<name>, e.g.
                // tienda_formacion_ followed by the formation name; the name always comes from the
                // Spanish nombre field, whatever idioma is.
                string parametro = "tienda_";
                // One record is created up front: cases 2, 1 and 5 fill it, case 6 replaces it
                // with the stored record and case 3 leaves it untouched.
                DatosInventario nuevo_producto_inventario = new DatosInventario();

                switch (producto_tienda.tipo_producto)
                {
                    // Currency pack: this case writes nothing to inventory. The panel switches to
                    // Botonera2 and shows cantidad_producto in CantidadMonedas, and PanelMonedas
                    // is told to close before the confirmation opens.
                    case 3:
                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/CantidadMonedas").GetComponent<Text>().text = producto_tienda.cantidad_producto.ToString();
                        DatosDivisa datos_divisa = azr.DameDatosDivisaPorId(producto_tienda.id_producto);
                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelMonedas").GetComponent<Animator>().SetTrigger("cerrar_panel");
                        panel_compra_realizada.SetActive(true);

                        panel_compra_realizada.transform.Find("Ventana/Botonera1").gameObject.SetActive(false);
                        panel_compra_realizada.transform.Find("Ventana/Botonera2").gameObject.SetActive(true);
                        panel_compra_realizada.transform.Find("Ventana/Botonera3").gameObject.SetActive(false);
                        panel_compra_realizada.transform.Find("Ventana/Botonera4").gameObject.SetActive(false);
                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/BotonContinuar").GetComponent<Button>().interactable = true;
                        // Language rule used throughout this file: idioma == 1 selects the Spanish
                        // texts, and any other value selects the English ones.
                        if (idioma == 1)
                        {
                            nombre_producto.text = datos_divisa.nombre;
                        }
                        else
                        {
                            nombre_producto.text = datos_divisa.nombre_ingles;
                        }

                        // The improved sprite, nombre_sprite plus _mejorada, is tried first; when
                        // DameSprite returns null for it, the plain sprite name is used instead.
                        imagen_producto.sprite = azp.DameSprite(datos_divisa.nombre_sprite + "_mejorada", 9);
                        if (imagen_producto.sprite == null) {
                            imagen_producto.sprite = azp.DameSprite(datos_divisa.nombre_sprite, 9);
                        }

                        animator_panel.SetTrigger("abrir_panel");
                        if (particulas_divisa != null)
                        {
                            particulas_divisa.Play();
                        }

                        parametro += "monedas_" + datos_divisa.nombre;
                        break;

                    // Kit: the new record starts with one unit and zero goals, and the kit's
                    // fuerza, tiempo and punteria are copied from the catalog entry, which also
                    // supplies the tipo passed to EliminarProductoTienda.
                    case 2:
                        DatosEquipacion datos_equipacion = azr.DameDatosEquipacionPorId(producto_tienda.id_producto);

                        nuevo_producto_inventario.id_equipo = datos_equipo.id_equipo;
                        nuevo_producto_inventario.id_producto = producto_tienda.id_producto;
                        nuevo_producto_inventario.tipo_producto = producto_tienda.tipo_producto;
                        nuevo_producto_inventario.cantidad_producto = 1;
                        nuevo_producto_inventario.fuerza = datos_equipacion.fuerza;
                        nuevo_producto_inventario.tiempo = datos_equipacion.tiempo;
                        nuevo_producto_inventario.punteria = datos_equipacion.punteria;
                        nuevo_producto_inventario.goles_marcados = 0;

                        // nivel_mejora points at the first stat still under 10, each stat owning a
                        // band of ten: fuerza 0–9 maps to 9–18, tiempo to 19–28 and punteria to
                        // 29–38. For example, fuerza 10 and tiempo 4 give 19 + 4 = 23, fuerza 7
                        // gives 16 whatever the others are, and all three at 10 or more give 0.
                        if (nuevo_producto_inventario.fuerza < 10)
                        {
                            nuevo_producto_inventario.nivel_mejora = 9 + nuevo_producto_inventario.fuerza;
                        }
                        else if (nuevo_producto_inventario.tiempo < 10)
                        {
                            nuevo_producto_inventario.nivel_mejora = 19 + nuevo_producto_inventario.tiempo;
                        }
                        else if (nuevo_producto_inventario.punteria < 10)
                        {
                            nuevo_producto_inventario.nivel_mejora = 29 + nuevo_producto_inventario.punteria;
                        }
                        else
                        {
                            nuevo_producto_inventario.nivel_mejora = 0;
                        }

                        // The record is stored first; EliminarProductoTienda then takes the kit
                        // out of the shop, receiving the product type, the catalog tipo and the
                        // id.
                        AgregarEnInventario(nuevo_producto_inventario);

                        EliminarProductoTienda(producto_tienda.tipo_producto, datos_equipacion.tipo, producto_tienda.id_producto);

                        panel_compra_realizada.SetActive(true);

                        if (idioma == 1)
                        {
                            nombre_producto.text = datos_equipacion.nombre;
                        }
                        else
                        {
                            nombre_producto.text = datos_equipacion.nombre_ingles;
                        }                        

                        imagen_producto.sprite = azp.DameSprite(datos_equipacion.nombre_sprite, 1);
                        animator_panel.SetTrigger("abrir_panel");
                        if (particulas_divisa != null)
                        {
                            particulas_divisa.Play();
                        }

                        parametro += "equipacion_" + datos_equipacion.nombre;
                        break;

                    // Formation: one unit with no stats. The catalog entry is fetched after the
                    // record is added because its tipo is passed to EliminarProductoTienda.
                    case 1:

                        nuevo_producto_inventario.id_equipo = datos_equipo.id_equipo;
                        nuevo_producto_inventario.id_producto = producto_tienda.id_producto;
                        nuevo_producto_inventario.tipo_producto = producto_tienda.tipo_producto;
                        nuevo_producto_inventario.cantidad_producto = 1;

                        AgregarEnInventario(nuevo_producto_inventario);

                        DatosFormacion datos_formacion = azr.DameDatosFormacionPorId(producto_tienda.id_producto);

                        EliminarProductoTienda(producto_tienda.tipo_producto, datos_formacion.tipo, producto_tienda.id_producto);

                        panel_compra_realizada.SetActive(true);

                        if (idioma == 1)
                        {
                            nombre_producto.text = datos_formacion.nombre;
                        }
                        else
                        {
                            nombre_producto.text = datos_formacion.nombre_ingles;
                        }

                        imagen_producto.sprite = azp.DameSprite(datos_formacion.nombre_sprite, 2);
                        animator_panel.SetTrigger("abrir_panel");
                        if (particulas_divisa != null)
                        {
                            particulas_divisa.Play();
                        }

                        parametro += "formacion_" + datos_formacion.nombre;
                        break;

                    // Drink: the quantity comes from the shop entry, so a pack puts that many
                    // units into one record. The record is attached to the panel through
                    // DatosInventarioAsociado, the panel uses Botonera3, and PanelBebidas is told
                    // to close.
                    case 5:

                        nuevo_producto_inventario.id_equipo = datos_equipo.id_equipo;
                        nuevo_producto_inventario.id_producto = producto_tienda.id_producto;
                        nuevo_producto_inventario.tipo_producto = producto_tienda.tipo_producto;
                        nuevo_producto_inventario.cantidad_producto = producto_tienda.cantidad_producto;

                        AgregarEnInventario(nuevo_producto_inventario);
                        panel_compra_realizada.GetComponent<GestorPanelCompraRealizada>().DatosInventarioAsociado(nuevo_producto_inventario);

                        panel_compra_realizada.transform.Find("Ventana/Botonera1").gameObject.SetActive(false);
                        panel_compra_realizada.transform.Find("Ventana/Botonera2").gameObject.SetActive(false);
                        panel_compra_realizada.transform.Find("Ventana/Botonera3").gameObject.SetActive(true);
                        panel_compra_realizada.transform.Find("Ventana/Botonera4").gameObject.SetActive(false);
                        DatosBebida datos_bebida = azr.DameDatosBebidaPorId(producto_tienda.id_producto);

                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBebidas").GetComponent<Animator>().SetTrigger("cerrar_panel");
                        panel_compra_realizada.SetActive(true);

                        if (idioma == 1)
                        {
                            nombre_producto.text = datos_bebida.nombre;
                        }
                        else
                        {
                            nombre_producto.text = datos_bebida.nombre_ingles;
                        }

                        // Drinks never use the generic image. Tipo 1 shows the can image and any
                        // other tipo the bottle, both loaded with the same sprite group argument.
                        panel_compra_realizada.transform.Find("Ventana/Articulo/Imagen").gameObject.SetActive(false);
                        if (datos_bebida.tipo == 1)
                        {
                            panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenLata").gameObject.SetActive(true);
                            panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenBotella").gameObject.SetActive(false);
                            Image imagen_producto_lata = panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenLata").GetComponent<Image>();
                            imagen_producto_lata.sprite = azp.DameSprite(datos_bebida.nombre_sprite, 5);
                        }
                        else
                        {
                            panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenLata").gameObject.SetActive(false);
                            panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenBotella").gameObject.SetActive(true);
                            Image imagen_producto_botella = panel_compra_realizada.transform.Find("Ventana/Articulo/ImagenBotella").GetComponent<Image>();
                            imagen_producto_botella.sprite = azp.DameSprite(datos_bebida.nombre_sprite, 5);
                        }

                        animator_panel.SetTrigger("abrir_panel");
                        if (particulas_divisa != null)
                        {
                            particulas_divisa.Play();
                        }

                        parametro += "bebida_" + datos_bebida.nombre;
                        break;

                    // Skill: purchases stack onto the stored inventory record instead of adding a
                    // new one. For example, 2 owned plus a pack of 3 stores 5 through
                    // ActualizarEnInventario, which also refreshes both skill grids. If the lookup
                    // returns null, the case ends before the panel is opened.
                    case 6:
                        nuevo_producto_inventario = azr.DameDatosInventarioPorIdProducto(producto_tienda.id_producto, producto_tienda.tipo_producto);

                        if (nuevo_producto_inventario == null)
                        {
                            break;
                        }

                        nuevo_producto_inventario.cantidad_producto += producto_tienda.cantidad_producto;

                        ActualizarEnInventario(nuevo_producto_inventario);
                        DatosHabilidad datos_habilidad = azr.DameDatosHabilidadPorId(producto_tienda.id_producto);

                        panel_compra_realizada.SetActive(true);

                        if(idioma == 1)
                        {
                            nombre_producto.text = datos_habilidad.nombre;
                        }
                        else
                        {
                            nombre_producto.text = datos_habilidad.nombre_ingles;
                        }

                        imagen_producto.sprite = azp.DameSprite(datos_habilidad.nombre_sprite, 10);
                        animator_panel.SetTrigger("abrir_panel");
                        if (particulas_divisa != null)
                        {
                            particulas_divisa.Play();
                        }

                        parametro += "habilidad_" + datos_habilidad.nombre;
                        break;
                }                
            }
        }

        /// <summary>
        /// Handler for the panel's inventory button. It reads back the type stored by
        /// TipoProductoAsociado and, in the shop's central panel, hides that category's shop grids
        /// and shows its inventory grid. Type 5 changes nothing, and a type with no case, such as
        /// 3, also leaves the view as it is.
        /// </summary>
        public void BotonInventarioPanelCompraRealizada()
        {
            switch (GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<GestorPanelCompraRealizada>().DameTipoProducto())
            {
                
                case 5:
                    break;

                case 6:
                    // Skills have a single shop grid, which is hidden in favour of the inventory
                    // grid.
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesBasicas").SetActive(false);
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesInventario").SetActive(true);
                    break;

                // Kits have four shop grids (basic, special, country and club), and all of them
                // are hidden before the inventory grid is shown.
                case 2:
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesBasicas").SetActive(false);
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesEspeciales").SetActive(false);

                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesPaises").SetActive(false);
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesClubs").SetActive(false);

                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario").SetActive(true);
                    break;
                case 1:
                    // Formations hide their basic and special grids before the inventory grid is
                    // shown.
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesBasicas").SetActive(false);
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesEspeciales").SetActive(false);

                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesInventario").SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Shows the challenge panel. Tooltips are cleared and the challenging team's name from azp
        /// is written in. The cerrar_panel trigger is reset before abrir_panel is set, because
        /// Animator triggers stay set until consumed and a leftover close request would otherwise
        /// run right after the open.
        /// </summary>
        public void RetoRecibido()
        {
            AnularTooltips();
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/TextoEquipoAmigo").GetComponent<Text>().text = azp.DameNombreEquipoQueReta();
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().ResetTrigger("cerrar_panel");
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().SetTrigger("abrir_panel");
        }

        /// <summary>
        /// Called on going back; it passes false to azp.ActivarAmbientePartido.
        /// </summary>
        public void SonidoVolverAtras()
        {
            azp.ActivarAmbientePartido(false);
        }

        /// <summary>
        /// Maps a currency type to its icon: 1 gives IconoMoneda and any other value gives
        /// IconoBillete, both requested with sprite group 9.
        /// </summary>
        private Sprite CargarSpriteImagenDivisa(int tipo)
        {
            Sprite imagen;
            if(tipo == 1)
            {
                imagen = azp.DameSprite("IconoMoneda", 9);
            }
            else
            {
                imagen = azp.DameSprite("IconoBillete", 9);
            }

            return imagen;
        }

        /// <summary>
        /// Lights the skill dots of a kit card: for each stat, Punto_1 up to Punto_n are enabled,
        /// e.g. fuerza 3 enables Punto_1 to Punto_3. Dots are only switched on, never off, so the
        /// method suits a freshly built card. A stat of 0 or less lights none, and each bar needs a
        /// Punto_i child for every i up to the stat's value.
        /// </summary>
        private void AjustarNivelesSkills(GameObject estructura, DatosEquipacion datos_equipacion)
        {
            Transform barra_skills_fuerza = estructura.transform.Find("Skills/FuerzaBarraPuntoSkills");
            for (int i = 1; i <= datos_equipacion.fuerza; i++)
            {
                barra_skills_fuerza.Find("Punto_" + i.ToString()).GetComponent<Image>().enabled = true;
            }

            Transform barra_skills_tiempo = estructura.transform.Find("Skills/TiempoBarraPuntoSkills");
            for (int i = 1; i <= datos_equipacion.tiempo; i++)
            {
                barra_skills_tiempo.Find("Punto_" + i.ToString()).GetComponent<Image>().enabled = true;
            }

            Transform barra_skills_punteria = estructura.transform.Find("Skills/PunteriaBarraPuntoSkills");
            for (int i = 1; i <= datos_equipacion.punteria; i++)
            {
                barra_skills_punteria.Find("Punto_" + i.ToString()).GetComponent<Image>().enabled = true;
            }
        }

        /// <summary>
        /// Adds one kit card to the shop under panel_destino unless the kit is already owned. The
        /// grid is chosen by the catalog tipo (1 basic, 2 special, 3 countries, 4 clubs). The card
        /// is named after id_producto and then filled by path lookups under that name, and its
        /// controller is bound to the shop entry through ProductoAsociado.
        /// </summary>
        private void MostrarEquipacionEnPanelTienda(string panel_destino, ProductoTienda datos_producto_tienda)
        {
            DatosInventario equipacion_en_inventario = azr.DameDatosInventarioPorIdProducto(datos_producto_tienda.id_producto, datos_producto_tienda.tipo_producto);
            DatosEquipacion datos_equipacion = azr.DameDatosEquipacionPorId(datos_producto_tienda.id_producto);

            // Owned kits are not listed: a matching inventory record ends the method before any
            // card is created.
            if(equipacion_en_inventario != null)
            {
                return;
            }
            
            string grid_destino = panel_destino + "/ContenedorEquipaciones";

            if (datos_equipacion.tipo == 1)
            {
                grid_destino += "/GridEquipacionesBasicas/Contenedor";
            }
            else if (datos_equipacion.tipo == 2)
            {
                grid_destino += "/GridEquipacionesEspeciales/Contenedor";
            }
            else if (datos_equipacion.tipo == 3)
            {
                grid_destino += "/GridEquipacionesPaises/Contenedor";
            }
            else if (datos_equipacion.tipo == 4)
            {
                grid_destino += "/GridEquipacionesClubs/Contenedor";
            }

            // The grid has to be active, since GameObject.Find does not return inactive objects.
            GameObject grid = GameObject.Find(grid_destino);
            // From here grid_destino is the path of the card itself. It only resolves because the
            // instance below is named and parented to grid before the first lookup.
            grid_destino = grid_destino + "/" + datos_producto_tienda.id_producto.ToString();

            // SetParent keeps world transforms by default, so local position and scale are reset
            // afterwards to place the card at the grid's own scale.
            GameObject equipacion_instanciada = Instantiate(Resources.Load("Prefabs/EquipacionTienda", typeof(GameObject))) as GameObject;
            equipacion_instanciada.tag = "EquipacionTienda";
            equipacion_instanciada.name = datos_producto_tienda.id_producto.ToString();
            equipacion_instanciada.transform.SetParent(grid.transform);
            equipacion_instanciada.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            equipacion_instanciada.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image imagen_equipacion = GameObject.Find(grid_destino + "/Equipacion").GetComponent<Image>();
            Sprite sprite_equipacion = azp.DameSprite(datos_equipacion.nombre_sprite, 1);
            // Both overrideSprite and sprite are set because overrideSprite wins whenever it is
            // set, and this keeps the two consistent.
            imagen_equipacion.overrideSprite = sprite_equipacion;
            imagen_equipacion.sprite = sprite_equipacion;

            Text nombre_equipacion = GameObject.Find(grid_destino + "/Nombre").GetComponent<Text>();
            Text texto_boton_equipacion = GameObject.Find(grid_destino + "/BotonComprar/Texto").GetComponent<Text>();

            if (idioma == 1)
            {
                nombre_equipacion.text = datos_equipacion.nombre;
                texto_boton_equipacion.text = "COMPRAR";

                GameObject.Find(grid_destino + "/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Fuerza";
                GameObject.Find(grid_destino + "/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Tiempo";
                GameObject.Find(grid_destino + "/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Puntería";
            }
            else
            {
                nombre_equipacion.text = datos_equipacion.nombre_ingles;
                texto_boton_equipacion.text = "PURCHASE";

                GameObject.Find(grid_destino + "/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Power";
                GameObject.Find(grid_destino + "/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Time";
                GameObject.Find(grid_destino + "/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Aim";
            }
            
            Text precio_equipacion = GameObject.Find(grid_destino + "/Precio").GetComponent<Text>();
            // The custom format groups digits in threes with spaces, so 1500 reads as 1 500.
            // Because every placeholder is #, a price of 0 prints no digit at all.
            precio_equipacion.text = datos_producto_tienda.cantidad_divisa.ToString("# ### ###");

            Sprite imagen = CargarSpriteImagenDivisa(datos_producto_tienda.tipo_divisa);
            Image imagen_tipo_divisa = GameObject.Find(grid_destino + "/TipoDivisa").GetComponent<Image>();
            imagen_tipo_divisa.overrideSprite = imagen;
            imagen_tipo_divisa.sprite = imagen;

            // Skill dots are lit only after the card exists under grid_destino, since
            // AjustarNivelesSkills searches its Skills children.
            AjustarNivelesSkills(GameObject.Find(grid_destino), datos_equipacion);

            ControladorPrefabArticuloTienda script_producto = GameObject.Find(grid_destino).GetComponent<ControladorPrefabArticuloTienda>();
            script_producto.ProductoAsociado(datos_producto_tienda);

            // Shop entries whose id is at or above datos_app.productos_nuevos count as new while
            // bax is true; with productos_nuevos 40, entry 40 is flagged and entry 39 is not. The
            // card's own Alerta is lit, and the matching MenuTienda tab alert only for kit types 1
            // to 3.
            if (datos_producto_tienda.id >= datos_app.productos_nuevos && bax)
            {
                GameObject.Find(grid_destino + "/Alerta").GetComponent<Image>().enabled = true;

                if (datos_equipacion.tipo == 1)
                {
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesBasicas/Alerta").GetComponent<Image>().enabled = true;
                }
                else if (datos_equipacion.tipo == 2)
                {
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesEspeciales/Alerta").GetComponent<Image>().enabled = true;
                }
                else if (datos_equipacion.tipo == 3)
                {
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesPaises/Alerta").GetComponent<Image>().enabled = true;
                }
            }
        }

        /// <summary>
        /// Formation counterpart of the kit builder. It has the same owned-item skip and the same
        /// order of naming, parenting and then path lookups. It differs in having two grids (tipo 1
        /// basic, 2 special), a description text and no skill bars. The currency icon is chosen
        /// inline with the same rule as CargarSpriteImagenDivisa.
        /// </summary>
        private void MostrarFormacionEnPanelTienda(string panel_destino, ProductoTienda datos_producto_tienda)
        {
            DatosInventario formacion_en_inventario = azr.DameDatosInventarioPorIdProducto(datos_producto_tienda.id_producto, datos_producto_tienda.tipo_producto);
            DatosFormacion datos_formacion = azr.DameDatosFormacionPorId(datos_producto_tienda.id_producto);

            if (formacion_en_inventario != null)
            {
                return;
            }

            string grid_destino = panel_destino + "/ContenedorFormaciones";

            if (datos_formacion.tipo == 1)
            {
                grid_destino += "/GridFormacionesBasicas/Contenedor";
            }
            else if (datos_formacion.tipo == 2)
            {
                grid_destino += "/GridFormacionesEspeciales/Contenedor";
            }

            // As with kits, the target grid must be active for GameObject.Find to return it.
            GameObject grid = GameObject.Find(grid_destino);
            grid_destino = grid_destino + "/" + datos_producto_tienda.id_producto.ToString();

            GameObject formacion_instanciada = Instantiate(Resources.Load("Prefabs/FormacionTienda", typeof(GameObject))) as GameObject;
            formacion_instanciada.tag = "FormacionTienda";
            formacion_instanciada.name = datos_producto_tienda.id_producto.ToString();
            formacion_instanciada.transform.SetParent(grid.transform);
            formacion_instanciada.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            formacion_instanciada.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            Image imagen_formacion = GameObject.Find(grid_destino + "/Formacion").GetComponent<Image>();
            Sprite sprite_formacion = azp.DameSprite(datos_formacion.nombre_sprite, 2);
            imagen_formacion.overrideSprite = sprite_formacion;
            imagen_formacion.sprite = sprite_formacion;

            Text nombre_formacion = GameObject.Find(grid_destino + "/Nombre").GetComponent<Text>();
            Text descripcion_formacion = GameObject.Find(grid_destino + "/Descripcion").GetComponent<Text>();
            Text texto_boton_formacion = GameObject.Find(grid_destino + "/BotonComprar/Texto").GetComponent<Text>();

            if (idioma == 1)
            {
                nombre_formacion.text = datos_formacion.nombre;
                descripcion_formacion.text = datos_formacion.descripcion;
                texto_boton_formacion.text = "COMPRAR";
            }
            else
            {
                nombre_formacion.text = datos_formacion.nombre_ingles;
                descripcion_formacion.text = datos_formacion.descripcion_ingles;
                texto_boton_formacion.text = "PURCHASE";
            }

            Text precio_formacion = GameObject.Find(grid_destino + "/Precio").GetComponent<Text>();
            precio_formacion.text = datos_producto_tienda.cantidad_divisa.ToString("# ### ###");

            Image imagen_tipo_divisa = GameObject.Find(grid_destino + "/TipoDivisa").GetComponent<Image>();
            Sprite sprite_tipo_divisa;
            if(datos_producto_tienda.tipo_divisa == 1)
            {
                sprite_tipo_divisa = azp.DameSprite("IconoMoneda", 9);
            }
            else
            {
                sprite_tipo_divisa = azp.DameSprite("IconoBillete", 9);
            }
            imagen_tipo_divisa.overrideSprite = sprite_tipo_divisa;
            imagen_tipo_divisa.sprite = sprite_tipo_divisa;

            ControladorPrefabArticuloTienda script_producto = GameObject.Find(grid_destino).GetComponent<ControladorPrefabArticuloTienda>();
            script_producto.ProductoAsociado(datos_producto_tienda);

            // Same new-product rule as for kits; here both formation types also light their tab
            // alert.
            if (datos_producto_tienda.id >= datos_app.productos_nuevos && bax)
            {
                GameObject.Find(grid_destino + "/Alerta").GetComponent<Image>().enabled = true;

                if (datos_formacion.tipo == 1)
                {
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesBasicas/Alerta").GetComponent<Image>().enabled = true;
                }
                else if (datos_formacion.tipo == 2)
                {
                    GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesEspeciales/Alerta").GetComponent<Image>().enabled = true;
                }
            }
        }
        
        /// <summary>
        /// The changed record is written through azr first, and then the cards that show it are
        /// refreshed.
        /// </summary>
        private void ActualizarEnInventario(DatosInventario producto)
        {
            azr.ActualizarDatosInventario(producto);
            ActualizarInventarioEnPaneles(producto);
        }

        /// <summary>
        /// Only skills (6) and kits (2) have cards to refresh here, each in two places: the profile
        /// inventory grid and the shop's inventory grid. Any other type changes nothing on screen.
        /// </summary>
        private void ActualizarInventarioEnPaneles(DatosInventario producto)
        {
            switch (producto.tipo_producto)
            {
                case 6:
                    ActualizarHabilidadEnPanelInventario(producto, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridHabilidades/Contenedor");
                    ActualizarHabilidadEnPanelInventario(producto, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesInventario/Contenedor");
                    break;
                case 2:
                    ActualizarEquipacionEnPanelInventario(producto, "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridEquipaciones/Contenedor");
                    ActualizarEquipacionEnPanelInventario(producto, "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario/Contenedor");
                    break;
            }
        }

        private void AgregarEnInventario(DatosInventario producto)
        {
            // The item gets its inventory id before the panels name its card after it.
            azr.AgregarDatosInventario(producto);
            AgregarInventarioEnPaneles(producto);
        }

        /// <summary>
        /// Refreshes an existing skill card. Cards are keyed by the skill's catalog id, the same
        /// name AgregarHabilidadEnPanelInventario gives them, so there is one card per skill. The
        /// controller is rebound to the new record and the count is rewritten, e.g. 5 units show as
        /// x5.
        /// </summary>
        private void ActualizarHabilidadEnPanelInventario(DatosInventario producto_inventario, string panel_destino)
        {
            DatosHabilidad datos_producto = azr.DameDatosHabilidadPorId(producto_inventario.id_producto);
            panel_destino = panel_destino + "/" + datos_producto.id.ToString();

            ControladorPrefabArticuloInventario producto_asociado = GameObject.Find(panel_destino).GetComponent<ControladorPrefabArticuloInventario>();
            producto_asociado.ProductoAsociado(producto_inventario);

            Text cantidad_producto = GameObject.Find(panel_destino + "/Cantidad").GetComponent<Text>();
            cantidad_producto.text = "x" + producto_inventario.cantidad_producto.ToString();
        }

        /// <summary>
        /// Creates a skill card in the grid at panel_destino. It is named after the catalog id so
        /// that the update method can find it again, and it must be named and parented before the
        /// path lookups below. The count shows as x followed by cantidad_producto, e.g. x2.
        /// </summary>
        private void AgregarHabilidadEnPanelInventario(DatosInventario producto_inventario, string panel_destino)
        {
            DatosHabilidad datos_producto = azr.DameDatosHabilidadPorId(producto_inventario.id_producto);

            GameObject grid = GameObject.Find(panel_destino);

            GameObject equipacion_instanciada = Instantiate(Resources.Load("Prefabs/HabilidadInventario", typeof(GameObject))) as GameObject;
            equipacion_instanciada.tag = "HabilidadInventario";
            equipacion_instanciada.name = datos_producto.id.ToString();
            equipacion_instanciada.transform.SetParent(grid.transform);
            equipacion_instanciada.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            equipacion_instanciada.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            panel_destino = panel_destino + "/" + datos_producto.id.ToString();

            ControladorPrefabArticuloInventario producto_asociado = GameObject.Find(panel_destino).GetComponent<ControladorPrefabArticuloInventario>();
            producto_asociado.ProductoAsociado(producto_inventario);

            Image imagen_producto = GameObject.Find(panel_destino + "/Habilidad").GetComponent<Image>();
            Sprite sprite_producto = azp.DameSprite(datos_producto.nombre_sprite, 10);
            imagen_producto.overrideSprite = sprite_producto;
            imagen_producto.sprite = sprite_producto;

            Text nombre_producto = GameObject.Find(panel_destino + "/Nombre").GetComponent<Text>();
            Text cantidad_producto = GameObject.Find(panel_destino + "/Cantidad").GetComponent<Text>();
            cantidad_producto.text = "x" + producto_inventario.cantidad_producto.ToString();
            Text descripcion_producto = GameObject.Find(panel_destino + "/Descripcion").GetComponent<Text>();

            if (idioma == 1)
            {
                nombre_producto.text = datos_producto.nombre;
                descripcion_producto.text = datos_producto.descripcion;
            }
            else
            {
                nombre_producto.text = datos_producto.nombre_ingles;
                descripcion_producto.text = datos_producto.descripcion_ingles;
            }            
        }

        /// <summary>
        /// Creates a drink card. Unlike skills, it is named after the inventory record id, so each
        /// record gets its own card. The button text reads USAR or APPLY depending on idioma.
        /// </summary>
        private void AgregarBebidaEnPanelInventario(DatosInventario producto_inventario, string panel_destino)
        {
            DatosBebida datos_producto = azr.DameDatosBebidaPorId(producto_inventario.id_producto);

            GameObject grid = GameObject.Find(panel_destino);

            GameObject articulo_instanciado = Instantiate(Resources.Load("Prefabs/BebidaInventario", typeof(GameObject))) as GameObject;
            articulo_instanciado.tag = "BebidaInventario";
            articulo_instanciado.name = producto_inventario.id.ToString();
            articulo_instanciado.transform.SetParent(grid.transform);
            articulo_instanciado.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            articulo_instanciado.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // The controller gets the record and the grid's GestorSistemaParticulas. That
            // component is read from panel_destino while it still points at the grid, before the
            // variable is reassigned to the card path below.
            ControladorPrefabArticuloInventario producto_asociado = GameObject.Find(panel_destino + "/" + producto_inventario.id).GetComponent<ControladorPrefabArticuloInventario>();
            producto_asociado.ProductoAsociado(producto_inventario);
            producto_asociado.SistemaParticulas(GameObject.Find(panel_destino).GetComponent<GestorSistemaParticulas>());

            panel_destino = panel_destino + "/" + producto_inventario.id;

            Image imagen_producto = GameObject.Find(panel_destino + "/BebidaMascara/Bebida").GetComponent<Image>();
            Sprite sprite_producto = azp.DameSprite(datos_producto.nombre_sprite, 5);
            imagen_producto.overrideSprite = sprite_producto;
            imagen_producto.sprite = sprite_producto;

            Text nombre_producto = GameObject.Find(panel_destino + "/Nombre").GetComponent<Text>();
            Text descripcion_producto = GameObject.Find(panel_destino + "/Descripcion").GetComponent<Text>();
            Text texto_boton_aplicar = GameObject.Find(panel_destino + "/BotonUsar/Texto").GetComponent<Text>();

            if (idioma == 1)
            {
                nombre_producto.text = datos_producto.nombre;
                descripcion_producto.text = datos_producto.descripcion;
                texto_boton_aplicar.text = "USAR";
            }
            else
            {
                nombre_producto.text = datos_producto.nombre_ingles;
                descripcion_producto.text = datos_producto.descripcion_ingles;
                texto_boton_aplicar.text = "APPLY";
            }            
        }
    }
}
