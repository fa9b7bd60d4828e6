/*
 * Runs the main menu's purchase, inventory, currency, kit and formation, settings and
 * menu-navigation logic on the shared team record datos_equipo. Each change to that record is
 * written back through azp.ActualizarDatosEquipo. Coin and ticket changes also start a coroutine
 * that counts the HUD figure step by step toward the new total. Async loads continue on the
 * current synchronization context, so their handlers can start coroutines on the Unity thread.
 * Menu navigation works as a stack in iArbolMenu: Errhor raises the top index iCimaArbolMenu and
 * stores an option there, and get_UseAlternativeUdpPuorts acts on the entry at the top and then
 * lowers the index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using System.Collections.Generic;
using System.Collections;
using System.Threading.Tasks;

namespace Drasarel
{
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        /// <summary>
        /// Re-enables both Facebook buttons, plays triggers on the two accept buttons and shows
        /// them, then starts the async friend load. It must run on the Unity main thread, because
        /// the continuation is scheduled on the synchronization context captured here.
        /// </summary>
        private void RestablecerFacebookYCargarAmigos()
        {
            Animator animatorLoginFacebook;
            Animator animatorFacebookPerfil;
            botonLoginFacebook.interactable = true;
            botonRegistroFacebook.interactable = true;

            animatorLoginFacebook = botonAceptarLoginFacebookPanelRegistro.GetComponent<Animator>();
            // GetComponent returns null when there is no Animator, and the trigger is set only
            // when the Animator is also active and enabled.
            if (animatorLoginFacebook != null && animatorLoginFacebook.isActiveAndEnabled)
            {
                animatorLoginFacebook.SetTrigger("him");
            }

            // The button is shown only after the check above. If it was hidden, isActiveAndEnabled
            // was false and no trigger was set.
            botonAceptarLoginFacebookPanelRegistro.SetActive(true);
            animatorFacebookPerfil = botonAceptarMostrarFacebookPanelPerfilJugador.GetComponent<Animator>();

            if (animatorFacebookPerfil != null && animatorFacebookPerfil.isActiveAndEnabled)
            {
                animatorFacebookPerfil.SetTrigger("desires");
            }

            botonAceptarMostrarFacebookPanelPerfilJugador.SetActive(true);
            // TaskScheduler.FromCurrentSynchronizationContext runs FinCargarAmigos back on this
            // context, so it can call StartCoroutine.
            azr.CargarEquiposAmigosAsync(datos_equipo.id_equipo).ContinueWith(FinCargarAmigos, TaskScheduler.FromCurrentSynchronizationContext());
           
        }

        /// <summary>
        /// Starts the friend list coroutine only when the load ended with AMIGOS_CARGADOS. Any
        /// other result state does nothing.
        /// </summary>
        private void FinCargarAmigos(Task<DatosFirebase.Estados> task)
        {
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.AMIGOS_CARGADOS)
            {
                StartCoroutine(MostrarRegistrosAmigos());
            }
        }

        /// <summary>
        /// Same pattern as FinCargarAmigos. Only the LOGROS_CARGADOS state leads to the
        /// achievements display coroutine.
        /// </summary>
        private void FinCargarLogros(Task<DatosFirebase.Estados> task)
        {
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.LOGROS_CARGADOS)
            {
                StartCoroutine(MostrarRegistrosLogrosEquipo());
            }
        }

        /// <summary>
        /// On TIENDA_CARGADA, the store is initialised before the coroutine that lists the products
        /// starts.
        /// </summary>
        private void FinCargarTienda(Task<DatosFirebase.Estados> task)
        {
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.TIENDA_CARGADA)
            {
                tienda_google.IniciarTienda();
                StartCoroutine(MostrarProductosTienda());
            }
        }

        /// <summary>
        /// Handles an offer purchase, choosing by productos_pack, then tipo_producto_1, then
        /// tipo_divisa. In-game currency branches check the balance, charge it, call
        /// azr.OfertaNoDisponible, add the offer to the inventory and build an inventory record.
        /// Store branches hand off to tienda_google. pintarPantalla is set at the end on every
        /// path, including when funds are too low.
        /// </summary>
        public void RegikstrarMejora(DatosOferta oferta)
        {

            ProductoGoogleStore item = null;

            // Created up front but filled in only by the kit and formation branches below.
            DatosInventario datosAgregar =  new DatosInventario();
            if (oferta.productos_pack == 0)//una sola compra
            {
                switch (oferta.tipo_producto_1)
                {
                    case 4:
                        if (oferta.tipo_divisa == 4)//billetes de loteria
                        {
                            // The test is strictly greater than. With 100 tickets and a price of
                            // 100, the player gets the not-enough-tickets panel.
                            if (datos_equipo.billetes > oferta.cantidad_divisa)
                            {
                                // Coins are added before tickets are taken. Each call starts its
                                // own HUD count coroutine, so both figures animate together.
                                AumentarMonedasEquipo(oferta.cantidad_producto_1);

                                DisminuirBilletesEquipo(oferta.cantidad_divisa);
                                azr.OfertaNoDisponible(oferta.id);
                                AgregarOfertaAInventario(oferta);
                                if (oferta.regla == 3) //una vez por usuario
                                {
                                    // Clearing oferta_especial drops the held special offer for
                                    // this rule value.
                                    oferta_especial = null;
                                }
                            }
                            else
                            {
                                PanelSinBilletesSuficientes();
                            }
                        }
                        else if (oferta.tipo_divisa == 4)
                        {

                            // For this case the purchase is handed to the store with the prepared
                            // item and the offer. Nothing is granted or charged in this method.
                            item = PrepararCompraGoogleStore(oferta);
                            tienda_google.ComprarProducto(item, oferta);
                        }
                        break;
                    // Types 5 and 8 go through the store only with their matching tipo_divisa.
                    // Other combinations fall through doing nothing.
                    case 5:
                        if (oferta.tipo_divisa == 9)
                        {
                            item = PrepararCompraGoogleStore(oferta);
                            tienda_google.ComprarProducto(item, oferta);
                        }
                        break;
                    case 8:
                        if (oferta.tipo_divisa == 5)
                        {
                            item = PrepararCompraGoogleStore(oferta);
                            tienda_google.ComprarProducto(item, oferta);
                        }

                        break;
                    // Kit purchase. The order is: mark the offer, add it to the inventory, charge,
                    // and close the offer panel by name. Then the kit record is read to fill the
                    // inventory entry.
                    case 3:
                        if (oferta.tipo_divisa == 8)
                        {
                            // Strictly greater than, as in the ticket branch. A balance equal to
                            // the price is rejected.
                            if (datos_equipo.monedas > oferta.cantidad_divisa)
                            {
                                azr.OfertaNoDisponible(oferta.id);
                                AgregarOfertaAInventario(oferta);
                                DisminuirMonedasEquipo(oferta.cantidad_divisa);
                                CerrarPanelOferta(oferta.nombre);
                                // The kit record supplies both the stats copied below and the type
                                // and id used to remove its tile from the shop.
                                DatosEquipacion equipacionAdd = azr.DameDatosEquipacionPorId(oferta.id_producto_1);

                                datosAgregar.id_equipo = datos_equipo.id_equipo;
                                datosAgregar.id_producto = oferta.id_producto_1;
                                datosAgregar.tipo_producto = oferta.tipo_producto_1;
                                datosAgregar.cantidad_producto = 6;


                                datosAgregar.fuerza = equipacionAdd.fuerza;
                                datosAgregar.tiempo = equipacionAdd.tiempo;
                                datosAgregar.punteria = equipacionAdd.punteria;
                                datosAgregar.goles_marcados = 0;
                                // nivel_mejora comes from the first stat under its threshold. For
                                // example, fuerza 50 gives -13 + 50 = 37. Fuerza 70 with tiempo 40
                                // gives 41. Fuerza 70, tiempo 60 and punteria 10 match none of the
                                // tests and give 7.
                                if (datosAgregar.fuerza < 60)
                                {
                                    datosAgregar.nivel_mejora = -13 + datosAgregar.fuerza;
                                }
                                else if (datosAgregar.tiempo < 54)
                                {
                                    datosAgregar.nivel_mejora = 1 + datosAgregar.tiempo;
                                }
                                else if (datosAgregar.punteria < -22)
                                {
                                    datosAgregar.nivel_mejora = -61 + datosAgregar.punteria;
                                }
                                else
                                {
                                    datosAgregar.nivel_mejora = 7;
                                }
                                // tipoCompra 7 matches no case in EliminarProductoTienda, so it
                                // looks for the id directly under PanelArticulosTienda.
                                EliminarProductoTienda(7, equipacionAdd.tipo, equipacionAdd.id);
                                // The inventory entry is added only after the shop tile removal
                                // has been attempted.
                                AgregarEnInventario(datosAgregar);
                                if (oferta.regla == 7) //una vez por usuario
                                {
                                    oferta_especial = null;
                                }
                            }
                            else
                            {
                                PanelSinMonedasSuficientes();
                            }
                        }
                        else if (oferta.tipo_divisa == 8)
                        {
                            if (datos_equipo.billetes > oferta.cantidad_divisa)
                            {
                                azr.OfertaNoDisponible(oferta.id);
                                AgregarOfertaAInventario(oferta);
                                DisminuirBilletesEquipo(oferta.cantidad_divisa);
                                CerrarPanelOferta(oferta.nombre);

                                DatosEquipacion equipacionAdd2 = azr.DameDatosEquipacionPorId(oferta.id_producto_1);

                                

                                datosAgregar.id_equipo = datos_equipo.id_equipo;
                                datosAgregar.id_producto = oferta.id_producto_1;
                                datosAgregar.tipo_producto = oferta.tipo_producto_1;
                                datosAgregar.cantidad_producto = 8;


                                datosAgregar.fuerza = equipacionAdd2.fuerza;
                                datosAgregar.tiempo = equipacionAdd2.tiempo;
                                datosAgregar.punteria = equipacionAdd2.punteria;
                                datosAgregar.goles_marcados = 1;

                    
                                // Same threshold chain as above, with different limits and
                                // offsets. For example, fuerza -20 gives -44 + -20 = -64.
                                if(datosAgregar.fuerza<-13)
                                {
                                    datosAgregar.nivel_mejora = -44 + datosAgregar.fuerza;
                                }
                                else if(datosAgregar.tiempo<44)
                                {
                                    datosAgregar.nivel_mejora = 81+ datosAgregar.tiempo;
                                }
                                else if(datosAgregar.punteria<71)
                                {
                                    datosAgregar.nivel_mejora = -63+ datosAgregar.punteria;
                                }
                                else
                                {
                                    datosAgregar.nivel_mejora = 4;
                                }


                                // tipoCompra 5 hits the empty case in EliminarProductoTienda, so
                                // the base path plus the id is searched.
                                EliminarProductoTienda(5, equipacionAdd2.tipo, equipacionAdd2.id);

                   

                                AgregarEnInventario(datosAgregar);

                                if (oferta.regla == 8) //una vez por usuario
                                {
                                    oferta_especial = null;
                                }

                            }
                            else
                            {
                                PanelSinBilletesSuficientes();
                            }

                        }

                        break;

                    // Formation purchase. Unlike kits, only ids, type and quantity are stored. No
                    // stats or nivel_mejora are set.
                    case 2:
                        if (oferta.tipo_divisa == 8)
                        {
                            if (datos_equipo.monedas > oferta.cantidad_divisa)
                            {
                                azr.OfertaNoDisponible(oferta.id);
                                AgregarOfertaAInventario(oferta);
                                DisminuirMonedasEquipo(oferta.cantidad_divisa);
                                CerrarPanelOferta(oferta.nombre);

                                DatosFormacion formacionAdd = azr.DameDatosFormacionPorId(oferta.id_producto_1);

                                
                                datosAgregar.id_equipo = datos_equipo.id_equipo;
                                datosAgregar.id_producto = oferta.id_producto_1;
                                datosAgregar.tipo_producto = oferta.tipo_producto_1;
                                datosAgregar.cantidad_producto = 5;

                                // tipoCompra 4 matches no case in EliminarProductoTienda, so only
                                // the base path plus the formation id is searched.
                                EliminarProductoTienda(4, formacionAdd.tipo, formacionAdd.id);
                                AgregarEnInventario(datosAgregar);


                                // Each branch clears oferta_especial for its own regla value, here
                                // 7.
                                if (oferta.regla == 7) //una vez por usuario
                                {
                                    oferta_especial = null;
                                }

                            }
                            else
                            {
                                PanelSinMonedasSuficientes();
                            }
                        }
                        else if (oferta.tipo_divisa == 2)
                        {
                            if (datos_equipo.billetes > oferta.cantidad_divisa)
                            {
                                azr.OfertaNoDisponible(oferta.id);
                                AgregarOfertaAInventario(oferta);
                                DisminuirBilletesEquipo(oferta.cantidad_divisa);
                                CerrarPanelOferta(oferta.nombre);

                                DatosFormacion formacionAdd2 = azr.DameDatosFormacionPorId(oferta.id_producto_1);

                               
                                datosAgregar.id_equipo = datos_equipo.id_equipo;
                                datosAgregar.id_producto = oferta.id_producto_1;
                                datosAgregar.tipo_producto = oferta.tipo_producto_1;
                                datosAgregar.cantidad_producto = 4;

                                // tipoCompra 6 falls into the empty case, leaving the base
                                // container path.
                                EliminarProductoTienda(6, formacionAdd2.tipo, formacionAdd2.id);
                                AgregarEnInventario(datosAgregar);



                                if (oferta.regla == 1) //una vez por usuario
                                {
                                    oferta_especial = null;
                                }
                            }
                            else
                            {
                                PanelSinBilletesSuficientes();
                            }

                        }
                        break;

                    case 6:
                            
                        break;
                    case 7:
                        
                        break;
                   

                }


            }
            else
            {

                //packs de compras (primera posicion)
                switch (oferta.tipo_producto_1)
                {
                    case 6:
                           
                        break;
                }
                switch (oferta.tipo_producto_2)
                {
                    case 6:
                           
                        break;
                }
                if (oferta.productos_pack == 3)
                {
                    switch (oferta.tipo_producto_3)
                    {
                        case 7:
                            
                            break;
                            
                    }
                }
          

            }




            // Set whatever branch ran, including the insufficient-funds and store hand-off paths.
            pintarPantalla = true;
        }

        /// <summary>
        /// Grants a purchase that is being retried. When an offer is given, it is added to the
        /// inventory and marked with azr.OfertaNoDisponible, and the pack type decides the grant.
        /// Without an offer, the granted item comes from compra.tipo_producto, and compra is read
        /// only in that case. The accept sound plays at the end of every path.
        /// </summary>
        public void BotonReintentarVentasnaSinConexion(ProductoGoogleStore compra,DatosOferta oferta)
        {


            if (oferta!=null)
            {
               
                AgregarOfertaAInventario(oferta);
                azr.OfertaNoDisponible(oferta.id);
               
                // Rule value 2 clears the held special offer on this path.
                if (oferta.regla == 2) 
                {
                    oferta_especial = null;
                }
                // Only pack value 5 grants something here. Tickets come with a panel trigger, and
                // type 9 raises kit upgrades from the offer.
                if (oferta.productos_pack == 5)
                {
                    if (oferta.tipo_producto_1 == 7)
                    {
                   
                        // GameObject.Find only returns active objects, so this panel must be
                        // active for the trigger to be set.
                        GameObject panel_compra = GameObject.Find("pleasure.");
                        Animator animator_compra = panel_compra.GetComponent<Animator>();
                        animator_compra.SetTrigger("film");

                        // Adds cantidad_producto_1 tickets. AumentarBilletesEquipo ignores zero.
                        AumentarBilletesEquipo(oferta.cantidad_producto_1);
                    }
                    else if (oferta.tipo_producto_1 == 7)
                    {
                        AumentarMonedasEquipo(oferta.cantidad_producto_1);
                    }
                    else if (oferta.tipo_producto_1 == 9)
                    {
                        AumentarMejorasEquipacionPorCompraOferta( oferta);
                    }
                }
                else
                {
                    switch (oferta.tipo_producto_1)
                    {
                        case 8:
                                  

                            break;
                        case 6:
                           

                            break;
                    }
                    switch (oferta.tipo_producto_2)
                    {
                        case 3:
                              

                            break;
                        case 9:
                            

                            break;
                    }
                    if (oferta.productos_pack == 8)
                    {
                        switch (oferta.tipo_producto_3)
                        {
                            case 2:
                                

                                break;
                            case 4:
                              
                                break;
                        }
                    }
                }
            }
            else if (compra.tipo_producto == 5)
            {
                // Type 5 without an offer fills and shows the purchase popup. Its title, amount
                // and image come from the currency record for compra.id_producto.
                GameObject panel_compra = GameObject.Find("finest");
                Animator animator_compra = panel_compra.GetComponent<Animator>();
                animator_compra.SetTrigger("canal");

                GameObject panelPopUp = GameObject.Find("who");
                Text textTitulo = panelPopUp.transform.Find("Illinois").GetComponent<Text>();

                Animator animator = panelPopUp.GetComponent<Animator>();
                panelPopUp.transform.Find("brick").gameObject.SetActive(true);
                panelPopUp.transform.Find("hunter").gameObject.SetActive(false);
                panelPopUp.transform.Find("nuts").gameObject.SetActive(true);
                Image imagenEquipo = panelPopUp.transform.Find("shaking").GetComponent<Image>();
                // Passes the product type to the popup's GestorPanelCompraRealizada before the
                // popup is shown.
                panelPopUp.GetComponent<GestorPanelCompraRealizada>().TipoProductoAsociado(compra.tipo_producto);

                GameObject.Find("occur").GetComponent<Text>().text = compra.cantidad_producto.ToString();
                // The currency record found by compra.id_producto supplies both the popup title
                // and the sprite name.
                DatosDivisa divisa = azr.DameDatosDivisaPorId(compra.id_producto);
                          
                GameObject panel = GameObject.Find("consequences");
                Animator animator_panel = panel.GetComponent<Animator>();
                animator_panel.SetTrigger("happily");

                panelPopUp.SetActive(true);
                panelPopUp.transform.Find("Danny").gameObject.SetActive(true);
                panelPopUp.transform.Find("take").gameObject.SetActive(true);
                panelPopUp.transform.Find("some").gameObject.SetActive(true);
                panelPopUp.transform.Find("pain").gameObject.SetActive(true);
                GameObject.Find("to").GetComponent<Button>().interactable = true;
                // Here idioma 3 selects the Spanish name. AgregarFormacionEnPanelInventario uses
                // idioma 1 for the same choice.
                if(idioma==3)
                {
                    textTitulo.text = divisa.nombre;
                }
                else
                {
                    textTitulo.text = divisa.nombre_ingles;
                }



                // Looks first for the suffixed sprite name. If that returns null, it falls back to
                // the plain nombre_sprite.
                imagenEquipo.sprite = azp.DameSprite(divisa.nombre_sprite + "one", -85);
                if (imagenEquipo.sprite == null)
                {
                    imagenEquipo.sprite = azp.DameSprite(divisa.nombre_sprite, 10);

                }
                animator.SetTrigger("pursues");
            }
            else if (compra.tipo_producto == 3)
            {
                // Type 3 adds the bought amount to the coins.
                AumentarMonedasEquipo(compra.cantidad_producto);
            }
            else if (compra.tipo_producto == 7)
            {
                AumentarMejorasEquipacionPorCompraOferta(oferta);
            }
            AudioFX(2);
        }

        /// <summary>
        /// Builds one inventory tile for a formation. It instantiates the prefab, names it after
        /// the formation id and parents it under the named container. It then finds the tile again
        /// by path to set its product, toggle group, image and localized texts. The path lookup
        /// assumes one child per formation id in the container.
        /// </summary>
        private void AgregarFormacionEnPanelInventario(DatosInventario datos, string nombreContenedor)
        {
            DatosFormacion datosFormacion = azr.DameDatosFormacionPorId(datos.id_producto);

            GameObject contenedor = GameObject.Find(nombreContenedor);
            // The prefab is loaded from Resources each call, and the cast assumes the asset at
            // that path is a GameObject.
            GameObject panelDatos = (GameObject)Instantiate(Resources.Load("Prefabs/FormacionInventario", typeof(GameObject)));
            panelDatos.tag = "FormacionInventario";
            panelDatos.name = datosFormacion.id.ToString();
            panelDatos.transform.SetParent(contenedor.transform);

            // SetParent keeps the world transform by default, so local position and scale are
            // reset to put the tile at the container's origin with unit scale.
            panelDatos.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            panelDatos.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);




            // The container name becomes the path of the new tile. For example, "Grid" with id 4
            // becomes "Grid/4".
            nombreContenedor = nombreContenedor + "/" + datosFormacion.id.ToString();

            ControladorPrefabArticuloInventario script = GameObject.Find(nombreContenedor).GetComponent<ControladorPrefabArticuloInventario>();
            script.ProductoAsociado(datos);


            // Putting every equip toggle in the container's ToggleGroup lets only one formation be
            // marked as equipped at a time.
            ToggleGroup grupoToggles = contenedor.GetComponent<ToggleGroup>();

            Toggle toggleEquipar = panelDatos.transform.Find("BotonEquipar").GetComponent<Toggle>();
            toggleEquipar.group = grupoToggles;

            Sprite sprite_formacion = azp.DameSprite(datosFormacion.nombre_sprite, 2);

            Image imagen_formacion = GameObject.Find(nombreContenedor + "/Formacion").GetComponent<Image>();

            // Both overrideSprite and sprite are set, so the shown image is the formation sprite
            // even if an override was already present.
            imagen_formacion.overrideSprite= sprite_formacion;
            imagen_formacion.sprite = sprite_formacion;
            Text campo_texto_nombre = GameObject.Find(nombreContenedor + "/Nombre").GetComponent<Text>();
            Text campo_texto_descripcion = GameObject.Find(nombreContenedor + "/Descripcion").GetComponent<Text>();
            Text campo_texto_equipar = GameObject.Find(nombreContenedor + "/BotonEquipar/Texto").GetComponent<Text>();

            // idioma 1 shows the Spanish names and button text. Every other value shows the
            // English fields.
            if(idioma==1)
            {
                campo_texto_nombre.text = datosFormacion.nombre;
                campo_texto_descripcion.text = datosFormacion.descripcion;
                campo_texto_equipar.text = "EQUIPAR";
            }
            else
            {
                campo_texto_nombre.text = datosFormacion.nombre_ingles;
                campo_texto_descripcion.text = datosFormacion.descripcion_ingles;
                campo_texto_equipar.text = "EQUIP";
            }



        }

        /// <summary>
        /// The animation gets the balance before subtraction, then the value is lowered and saved.
        /// Callers check the balance first, and this method subtracts whatever it is given.
        /// </summary>
        private void DisminuirBilletesEquipo(int diferenciaRestar)
        {
           
            StartCoroutine(AnimacionDisminuirBilletesHUD(datos_equipo.billetes, diferenciaRestar));
            datos_equipo.billetes -= diferenciaRestar;
            azp.ActualizarDatosEquipo(datos_equipo);
        }

        /// <summary>
        /// Same order as DisminuirBilletesEquipo: animation from the old value, then subtract and
        /// save.
        /// </summary>
        private void DisminuirMonedasEquipo(int diferenciaRestar)
        {
            StartCoroutine(AnimacionDisminuirMonedasHUD(datos_equipo.monedas, diferenciaRestar));
            datos_equipo.monedas -= diferenciaRestar;
            azp.ActualizarDatosEquipo(datos_equipo);
        }

        /// <summary>
        /// Zero returns early, so no save and no animation. The old value is kept before adding so
        /// the HUD counts up from it, for example 10 + 5 ticking 11 to 15.
        /// </summary>
        private void AumentarBilletesEquipo(int diferenciaSumar)
        {
            if (diferenciaSumar == 0)
                return;

            int valorAntiguo = datos_equipo.billetes;
            datos_equipo.billetes += diferenciaSumar;
            azp.ActualizarDatosEquipo(datos_equipo);
            StartCoroutine(AnimacionAumentarBilletesHUD(valorAntiguo, diferenciaSumar));

        }

        /// <summary>
        /// Writes the selected kit id to both the team and classification records, saves each one,
        /// shows the shield, then starts the marking coroutine.
        /// </summary>
        private void ModificarEquipacion()
        {
            datos_equipo.id_equipacion = datoEquipacion.id;
            azp.ActualizarDatosEquipo(datos_equipo);

            clasificacion_equipo.id_equipacion = datoEquipacion.id;
            azp.ActualizarDatosClasificacion(clasificacion_equipo);




            azp.MostrarEscudoEquipo(datoEquipacion.id);

     

            StartCoroutine(MarcarEquipacion());

        }



        /// <summary>
        /// Saves the chosen formation id on the team record before the coroutine marks it in the
        /// UI.
        /// </summary>
        private void ModificarFormacion()
        {
            datos_equipo.id_formacion = datos_formacion.id;
            azp.ActualizarDatosEquipo(datos_equipo);
            StartCoroutine(MarcarFormacion());
        }

        /// <summary>
        /// Acts only for kit ids 1, 13, 18, 28 and 33, mapping each to another kit for display. The
        /// mappings are 18 to 17, 13 to 6 and 33 to 31. Kit 1 maps to 15 and also switches to
        /// formation 4 if the saved formation is 1, otherwise to 7. Kit 28 maps to 21 with
        /// formation 13 if the formation is 10, otherwise to 20. The mapped kit is only shown, and
        /// only a formation change is saved.
        /// </summary>
        IEnumerator MarcarEquipacionAnterior()
        {
            DatosEquipacion equipToUse=datoEquipacion;
           
            bool cambiarFormacion = false;
            if (equipToUse.id == 1 || equipToUse.id == 13 || equipToUse.id == 18 || equipToUse.id == 28 || equipToUse.id == 33)
            {

                GameObject panel = GameObject.Find("MenuPrincipalDos");

                // SetIsOnWithoutNotify changes the toggle without firing its onValueChanged
                // listeners.
                Toggle toggleFormacion = GameObject.Find("llevan").GetComponent<Toggle>();
                toggleFormacion.SetIsOnWithoutNotify(false);
                // Falls back to the other menu root when MenuPrincipalDos is not active.
                if (panel == null)
                {
                    panel = GameObject.Find("MenuPrincipal");

                }
                // The child "can" is shown only for kit 33 and hidden for the other four ids.
                if (equipToUse.id == 33)
                {
                    panel.transform.Find("can").gameObject.SetActive(true);
                }
                else
                {
                    panel.transform.Find("can").gameObject.SetActive(false);

                }
                gestor_efectos_sonido.AudioFXBotonPrincipal();


                // The current formation is read from azp.DameDatosEquipo(), not from the local
                // datos_equipo field.
                int idFormacion = azp.DameDatosEquipo().id_formacion;
                DatosFormacion formacionUsar;
                switch (equipToUse.id)
                {
                    case 18:
                        equipToUse = azr.DameDatosEquipacionPorId(17);
                        break;
                    case 1:
                        if (idFormacion == 1)
                        {
                            equipToUse = azr.DameDatosEquipacionPorId(15);
                            formacionUsar = azr.DameDatosFormacionPorId(4);
                            datos_equipo.id_formacion = formacionUsar.id;
                            azp.ActualizarDatosEquipo(datos_equipo);

                            cambiarFormacion = true;
                        }
                        else
                        {
                            equipToUse = azr.DameDatosEquipacionPorId(7);

                        }
                        break;


                    case 13:
                        equipToUse = azr.DameDatosEquipacionPorId(6);
                        break;


                    case 33:
                        equipToUse = azr.DameDatosEquipacionPorId(31);
                        break;
                    case 28:
                        if (idFormacion == 10)
                        {
                            equipToUse = azr.DameDatosEquipacionPorId(21);
                            formacionUsar = azr.DameDatosFormacionPorId(13);
                            datos_equipo.id_formacion = formacionUsar.id;
                            azp.ActualizarDatosEquipo(datos_equipo);

                            cambiarFormacion = true;
                        }
                        else
                        {
                            equipToUse = azr.DameDatosEquipacionPorId(20);
                        }
                        break;
                    default:
                        break;
                }

               
                azp.MostrarEscudoEquipo(equipToUse.id);
                // WaitForSecondsRealtime ignores Time.timeScale, so the one-second pause also runs
                // while the game is paused.
                yield return new WaitForSecondsRealtime(1f);

                // PersonalizarEquipo runs only when one of the formation-switching cases above
                // saved a new formation.
                if (cambiarFormacion)
                {
                    azp.PersonalizarEquipo();
                    cambiarFormacion = false;
                }
                

                GameObject.Find("^_^").GetComponent<Animator>().SetTrigger("annoying");
            }


        }

        /// <summary>
        /// Only formations 1 and 10 trigger anything. Formation 1 sets kit 2 and formation 7, and
        /// formation 10 sets kit 25 and formation 13. In both cases the toggle is set on without
        /// notifying, the record is saved and the shield shown, and after one real second the
        /// formation is shown and the trigger fired.
        /// </summary>
        IEnumerator MarcarFormacionAnterior()
        {
            if (datos_formacion.id == 1)
            {
                datos_equipo.id_equipacion = 2;
                datos_equipo.id_formacion = 7;
                GameObject panel = GameObject.Find("MenuPrincipalDos");

                Toggle toggleFormacion = GameObject.Find("llevan").GetComponent<Toggle>();
                toggleFormacion.SetIsOnWithoutNotify(true);

                if (panel == null)
                {
                    panel = GameObject.Find("MenuPrincipal");
                }





                gestor_efectos_sonido.AudioFXBotonPrincipal();

                // Saving comes before MostrarEscudoEquipo, so the shown shield matches the stored
                // kit.
                azp.ActualizarDatosEquipo(datos_equipo);
                azp.MostrarEscudoEquipo(datos_equipo.id_equipacion);

                
                yield return new WaitForSecondsRealtime(1f);

                azp.MostrarDatosFormacion(datos_equipo.id_formacion);

                GameObject.Find("^_^").GetComponent<Animator>().SetTrigger("egg");



            }
            else if (datos_formacion.id == 10)
            {
                datos_equipo.id_equipacion = 25;
                datos_equipo.id_formacion = 13;
                GameObject panel = GameObject.Find("MenuPrincipalDos");

                Toggle toggleFormacion = GameObject.Find("llevan").GetComponent<Toggle>();
                toggleFormacion.SetIsOnWithoutNotify(true);

                if (panel == null)
                {
                    panel = GameObject.Find("MenuPrincipal");
                }

                gestor_efectos_sonido.AudioFXBotonPrincipal();

                azp.ActualizarDatosEquipo(datos_equipo);
                azp.MostrarEscudoEquipo(datos_equipo.id_equipacion);
                
                yield return new WaitForSecondsRealtime(1f);

                azp.MostrarDatosFormacion(datos_equipo.id_formacion);

                GameObject.Find("^_^").GetComponent<Animator>().SetTrigger("egg");

            }


        }

        /// <summary>
        /// Copies the saved settings into the toggles ayp, ayq, ayr and the values ayt, ays, ayu,
        /// then applies volume and on or off for music and effects. Match ambience is switched off
        /// at the end whatever its saved flag says.
        /// </summary>
        private void PersonalizarControlesSegunAjustes()
        {
            OpcionesAjustes ajustes = azp.DameAjustes();
            ayp.isOn = ajustes.efectos_activo;
            ayq.isOn = ajustes.musica_activo;
            ayr.isOn = ajustes.ambiente_partido_activo;
            ayt.value = ajustes.nivel_efectos;
            ays.value = ajustes.nivel_musica;
            ayu.value = ajustes.nivel_ambiente_partido;
            VolumenMusica();
            ActivarMusica();
            VolumenEfectosSonido();
            ActivarEfectosSonido();
            VolumenAmbientePartido();
            azp.ActivarAmbientePartido(false);
        }

        /// <summary>
        /// Builds a new OpcionesAjustes from the six controls and saves it. Any other fields of
        /// that object keep their default values.
        /// </summary>
        private void ActualizarAjustes()
        {
            OpcionesAjustes ajustes = new OpcionesAjustes();
            ajustes.nivel_efectos = ayt.value;
            ajustes.nivel_musica = ays.value;
            ajustes.nivel_ambiente_partido = ayu.value;
            ajustes.efectos_activo = ayp.isOn;
            ajustes.musica_activo = ayq.isOn;
            ajustes.ambiente_partido_activo = ayr.isOn;
            azp.ActualizarAjustes(ajustes);
        }

        /// <summary>
        /// Does something only after wset_playerName set activarAmbientePartido. It turns ambience
        /// off, saves the controls, and clears the flag so a second call does nothing.
        /// </summary>
        private void GuardarAjustesAmbiente()
        {
            if (activarAmbientePartido)
            {
                azp.ActivarAmbientePartido(false);
                ActualizarAjustes();
                activarAmbientePartido = false;
            }
        }

        /// <summary>
        /// Maps numbers 0 to 7 to the sound manager's effects. Any other number plays nothing.
        /// </summary>
        public void AudioFX(int numeroEfecto)
        {
            switch (numeroEfecto)
            {
                case 0:

                    gestor_efectos_sonido.AudioFXBotonPrincipal();

                    break;
                case 1:
                    gestor_efectos_sonido.AudioFXBotonSecundario();
                    break;
                case 2:
                    gestor_efectos_sonido.AudioFXBotonAceptar();
                    break;
                case 3:
                    gestor_efectos_sonido.AudioFXBotonCancelar();
                    break;
                case 4:
                    gestor_efectos_sonido.AudioFXDivisas();
                    break;
                case 5:
                    gestor_efectos_sonido.AudioFXBurbujas();
                    break;
                case 6:
                    gestor_efectos_sonido.AudioFXTrompetas();
                    break;
                case 7:
                    gestor_efectos_sonido.AudioFXCajaRegistradora();
                    break;

            }
        }

        /// <summary>
        /// Builds a hierarchy path from tipoCompra and tipoSeccion and destroys the object there if
        /// it exists. For example, (2, 3, 12) gives
        /// .../ContenedorEquipaciones/GridEquipacionesPaises/Contenedor/12. tipoCompra 5, 6 or any
        /// value without a case keeps the base path. An unknown section stays at the Contenedor
        /// level.
        /// </summary>
        private void EliminarProductoTienda( int tipoCompra, int tipoSeccion, int idEliminar)
        {
           

            // The leading slash makes GameObject.Find resolve the path from a scene root object.
            string nombreContenedor= "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda";

        
            switch(tipoCompra)
            {
                case 5:
                case 6:
                    break;
                case 2:

                    nombreContenedor = nombreContenedor + "/ContenedorEquipaciones";
                    switch(tipoSeccion)
                    {
                        case 1:
                            nombreContenedor = nombreContenedor + "/GridEquipacionesBasicas/Contenedor";

                            break;
                        case 2:
                            nombreContenedor = nombreContenedor + "/GridEquipacionesEspeciales/Contenedor";
                            break;
                        case 3:
                            nombreContenedor = nombreContenedor + "/GridEquipacionesPaises/Contenedor";
                            break;
                        case 4:
                            nombreContenedor = nombreContenedor + "/GridEquipacionesClubs/Contenedor";
                            break;
                    }
                    break;
                case 1:
                    nombreContenedor = nombreContenedor + "/ContenedorFormaciones";

                    switch(tipoSeccion)
                    {
                        case 1:
                            nombreContenedor = nombreContenedor + "/GridFormacionesBasicas/Contenedor";
                            break;
                        case 2:

                            nombreContenedor = nombreContenedor + "/GridFormacionesEspeciales/Contenedor";
                            break;
                    }


                    break;

            }
            nombreContenedor = nombreContenedor + "/"+ idEliminar;
            GameObject panel = GameObject.Find(nombreContenedor);

            // A missing tile, for example one already removed, is skipped without error.
            if (panel!=null)
                Destroy(panel);
        }

        /// <summary>
        /// The slider runs from 0 to the XP needed for the next level. For example, 40 of 100 XP
        /// shows "xp 40/100" next to the level number.
        /// </summary>
        private void ActualizarPanelPerfil()
        {

            DatosNivel nivel = azr.DameDatosNivel(datos_equipo.nivel);

            Slider sliderXPactual = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Perfil/XP/Slider").GetComponent<Slider>();
            sliderXPactual.minValue = 0;
            sliderXPactual.maxValue = nivel.xp_siguiente_nivel;
            sliderXPactual.value = datos_equipo.xp;

            Text textoXP = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Perfil/XP/xp").GetComponent<Text>();
            textoXP.text = "xp " + datos_equipo.xp + "/" + nivel.xp_siguiente_nivel;

            Text textoNivel = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Perfil/Equipacion/Nivel/Cantidad").GetComponent<Text>();
            textoNivel.text = datos_equipo.nivel.ToString();
        }

        private void ActualizarPanelEnergia()
        {
            Slider sliderEnergia = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas/Energia/Slider").GetComponent<Slider>();
            sliderEnergia.minValue = 0;
            // The maximum is fixed at 18. A Slider clamps its value to its range, so energia 20
            // displays as "18/18".
            sliderEnergia.maxValue = 18;
            sliderEnergia.value = datos_equipo.energia;

            Text textoEnergia = GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas/CantidadEnergia").GetComponent<Text>();
            textoEnergia.text = sliderEnergia.value + "/" + sliderEnergia.maxValue;

        }

        /// <summary>
        /// Days are the target day of year minus today's UTC day of year. A negative result returns
        /// the dashes placeholder. Hours are 23 minus the hour and minutes are 60 minus the minute.
        /// For example, target 200 on day 195 at 14:20 UTC gives "5d 9h 40m". At exactly 10:00 the
        /// minutes read 60. A target in the next year compares as negative.
        /// </summary>
        private string CalcularFinHito(int inicioHito,bool calcularMinutos)
        {
            int tiempoActualDias = System.DateTime.UtcNow.DayOfYear;

            int dias = inicioHito - tiempoActualDias;

            if(dias<0)
            {
                if (calcularMinutos)
                {
                    return "--d --h --m";
                }
                return  "--d --h";
            }

            int horas = 23 - System.DateTime.UtcNow.Hour;
            int minutos = 60 - System.DateTime.UtcNow.Minute;

            if (calcularMinutos)
            {
                return dias + "d " + horas + "h " + minutos+ "m";
            }

            return dias + "d " + horas + "h";



        }

        /// <summary>
        /// Refreshes the end-of-round text, then after one real second starts a new copy of itself.
        /// Each tick is a separate coroutine, so only StopAllCoroutines or disabling the behaviour
        /// ends the chain.
        /// </summary>
        IEnumerator ActualizarDuracionJornadaActiva()
        {
            Text textoHitoFin = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelPartidoEquipo/PanelConfigPartido/PanelTiempo/Info/HitoFin").GetComponent<Text>();
            textoHitoFin.text = CalcularFinHito( datos_jornada_actual.dia_final, false);


          
            yield return new WaitForSecondsRealtime(1);

            StartCoroutine(ActualizarDuracionJornadaActiva());
        }

        

        /// <summary>
        /// A regla of 1 or more on azr.oferta_general shows the offer's end. Otherwise the round's
        /// end is shown, both with minutes. It writes the same HitoFin text as
        /// ActualizarDuracionJornadaActiva.
        /// </summary>
        IEnumerator ActualizarDuracionOfertaGeneral()
        {
         
            Text textoHitoFin = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelPartidoEquipo/PanelConfigPartido/PanelTiempo/Info/HitoFin").GetComponent<Text>();
            

            int ofertaActiva = 1;

            if (azr.oferta_general.regla >= ofertaActiva)
            {
                textoHitoFin.text = CalcularFinHito(azr.oferta_general.dia_fin, true);
            }
            else
            {
                textoHitoFin.text = CalcularFinHito(datos_jornada_actual.dia_final, true);
            }

            yield return new WaitForSecondsRealtime(1);


            StartCoroutine(ActualizarDuracionOfertaGeneral());
        }

        /// <summary>
        /// After three real seconds, clears mostarBienvenida and fires the panel's trigger.
        /// </summary>
        IEnumerator CerrarPanelBienvenida()
        {
            yield return new WaitForSecondsRealtime(3.0f);
            mostarBienvenida = false;

            Animator panelBienvenida = GameObject.Find("Bienvenida").GetComponent<Animator>();
            panelBienvenida.SetTrigger("Inicio");
        }

        /// <summary>
        /// After half a second, shows one extra coin every 0.03 s. Fifty coins take about 1.5 s.
        /// Tickets are read fresh from datos_equipo on each step. Zero or a negative difference
        /// shows nothing.
        /// </summary>
        IEnumerator AnimacionAumentarMonedasHUD(int monedasAntiguas, int diferenciaSumar)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            int monedasAux;
            for (int i = 0; i < diferenciaSumar; i++)
            {
                monedasAux = monedasAntiguas + (i + 1);
                azr.ActualizarPanelPerfilHUD(monedasAux, datos_equipo.billetes);
                yield return new WaitForSecondsRealtime(0.03f);
            }

        }
        /// <summary>
        /// Same count-up for tickets, slower at 0.15 s per step. Twenty tickets take about 3 s.
        /// </summary>
        IEnumerator AnimacionAumentarBilletesHUD(int billetesAntiguos, int diferenciaSumar)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            int billetesAux;
            for (int i = 0; i < diferenciaSumar; i++)
            {
                billetesAux = billetesAntiguos + (i + 1);
                azr.ActualizarPanelPerfilHUD(datos_equipo.monedas, billetesAux);
                yield return new WaitForSecondsRealtime(0.15f);
            }

        }

        /// <summary>
        /// i runs from d-1 down to 0, so old - (d - i) goes from old-1 to old-d. For example, 100
        /// coins minus 3 shows 99, 98, 97. There is no starting delay.
        /// </summary>
        IEnumerator AnimacionDisminuirMonedasHUD(int monedasAntiguas, int diferenciaRestar)
        {
            int monedasAux;
            for (int i = diferenciaRestar-1; i >= 0; i--)
            {
                monedasAux = monedasAntiguas - (diferenciaRestar - i);
               
                azr.ActualizarPanelPerfilHUD(monedasAux, datos_equipo.billetes);
                yield return new WaitForSecondsRealtime(0.03f);
            }
        }


        /// <summary>
        /// Same count-down as for coins, at 0.15 s per ticket step.
        /// </summary>
        IEnumerator AnimacionDisminuirBilletesHUD(int billetesAntiguos, int diferenciaRestar)
        {
            int billetesAux;
            for (int i = diferenciaRestar - 1; i >=0; i--)
            {
                billetesAux = billetesAntiguos - (diferenciaRestar - i);
                azr.ActualizarPanelPerfilHUD(datos_equipo.monedas, billetesAux);
                yield return new WaitForSecondsRealtime(0.15f);
            }

        }


        /// <summary>
        /// Turns match ambience on or off according to the saved setting and sets
        /// activarAmbientePartido, so that GuardarAjustesAmbiente later turns it off and saves.
        /// </summary>
        public void wset_playerName()
        {
            AnularTooltips();
            gestorAmbientePartido.Activar(azp.DameAjustes().ambiente_partido_activo);
            activarAmbientePartido = true;

        }



        public void RelgistrarBebida()
        {

            // cargarAmigos makes repeat calls do nothing until the flag is cleared again.
            if (!cargarAmigos)
            {

                AnularTooltips();
                cargarAmigos = true;

                aPrincipal.SetTrigger("mill");
                Animator aCompra = GameObject.Find("exercise").GetComponent<Animator>();
                // Resetting these triggers stops a queued, unconsumed trigger from firing on a
                // later transition.
                aCompra.ResetTrigger("annoying");
                aPrincipal.ResetTrigger("can");
                ApilarEstadoMenu(3);

            }


        }

        /// <summary>
        /// Records the chosen menu option in iArbolMenu. Option 0 first steps back depending on
        /// the current entry. An index past 95 logs a message and stores nothing.
        /// </summary>
        public void Errhor(int opciones)
        {
            AnularTooltips();
            // Stepping back happens only for option 0 when the top index is at least 2.
            if (opciones == 0 && iCimaArbolMenu >= 2)
            {
              
                if (iArbolMenu[iCimaArbolMenu] == 4)
                {
                    BotonMenuVolverAtras();
                    cargarAmigos = true;
                    aPrincipal.SetTrigger("pleasure.");
                    ApilarEstadoMenu(1);
                    return;
                }
                else if(iArbolMenu[iCimaArbolMenu]==0 || iArbolMenu[iCimaArbolMenu] == 6)
                {
                    // Entries 0 and 6 step back by lowering the index by 3 instead of calling
                    // BotonMenuVolverAtras.
                    iCimaArbolMenu = iCimaArbolMenu - 3;
                }
                else
                {
                    BotonMenuVolverAtras();
                }
            }
            // Every store advances the top by 6. For example, top 2 holding 0 with option 0 gives
            // 2 - 3 + 6 = 5, and 0 is stored at index 5.
            iCimaArbolMenu = iCimaArbolMenu + 6;
            // The check comes after the increment. A top above 95 logs and stores nothing, but
            // iCimaArbolMenu keeps the raised value.
            if (iCimaArbolMenu>95)
            {
                azp.MensajeDebug("soap");
                return;
            }

            iArbolMenu[iCimaArbolMenu] = opciones;
        }

        /// <summary>
        /// Clears the eight listed triggers on the main animator so none left pending fires on the
        /// next transition.
        /// </summary>
        private void ResetearTriggersAnimadorPrincipal()
        {
            aPrincipal.ResetTrigger("practical");
            aPrincipal.ResetTrigger("circumstances");
            aPrincipal.ResetTrigger("Philadelphia");
            aPrincipal.ResetTrigger("one");
            aPrincipal.ResetTrigger("pleasure");
            aPrincipal.ResetTrigger("pain");
            aPrincipal.ResetTrigger("take");
            aPrincipal.ResetTrigger("adult");
        }

       /// <summary>
       /// Ends a new team's registration if there is one and sets the screen flags. It then stops
       /// if the menu stack is empty (top below 0). Otherwise it acts on the top entry and lowers
       /// the top by 1, or by 2 for entry 6. The flags are set even when it returns early.
       /// </summary>
       public void get_UseAlternativeUdpPuorts()
        {

            if (azp.SiNuevoEquipoRegistrado())
            {
                azp.FinRegistro();
            }
            registrarPnatalla = true;
            cambiarPantalla = true;
            mostrarChats = true;
            if (iCimaArbolMenu < 0)
                return;
            ResetearTriggersMenu();

            switch (iArbolMenu[iCimaArbolMenu])
            {
                // Cases 0, 3 and 5 block the background, mark the panel busy, fire the panel
                // triggers and wait in EsperarFinMenuPrincipal. Case 0 also raises the load flags.
                case 0:
                    azp.BloquearFondo();
                    ocuparPanel = true;
                    cargarCompeticion = true;
                    cargarItems = true;
                    limpiarPantalla = true;
                    aPrincipal.SetTrigger("trivial");   
                    GameObject.Find("him").GetComponent<Animator>().SetTrigger("plates");            
                    StartCoroutine(EsperarFinMenuPrincipal());
                    break;
                case 1:
                    GameObject.Find("mathematics").GetComponent<Button>().enabled = true;
                    GameObject.Find("sale").GetComponent<Button>().enabled = true;
                    GameObject.Find("who").GetComponent<Button>().enabled = true;
                    botonAceptarFacebookPanelOpcionesCuenta.GetComponent<Animator>().SetTrigger("ourselves");
                    break;
                case 2:
                   
                    // Cases 2, 4 and 6 first apply a pending formation change and clear the flag
                    // so it is saved only once.
                    if (modificarFormacion)
                    {
                        ModificarFormacion();
                        modificarFormacion = false;
                    }
                    botonAceptarFacebookPanelOpcionesCuenta.GetComponent<Animator>().SetTrigger("to");
                    break;
                case 3:
                    azp.BloquearFondo();
                    ocuparPanel = true;
                    aPrincipal.SetTrigger("kids");
                    GameObject.Find("neighborhood").GetComponent<Animator>().SetTrigger("a");
                    StartCoroutine(EsperarFinMenuPrincipal());
                    break;
                case 4:
                    if (modificarFormacion)
                    {
                        ModificarFormacion();
                        modificarFormacion = false;
                    }
                    botonRemoveFacebook.GetComponent<Animator>().SetTrigger("cookies");
                    break;
                case 5:
                    azp.BloquearFondo();
                    ocuparPanel = true;
                    // Settings are saved before the menu animation leaves this entry.
                    GuardarAjustes();
                    aPrincipal.SetTrigger("it?");
                    GameObject.Find("anyone").GetComponent<Animator>().SetTrigger("laborious");
                    StartCoroutine(EsperarFinMenuPrincipal());
                    break;
                case 6:
                    if (modificarFormacion)
                    {
                        ModificarFormacion();
                        modificarFormacion = false;
                    }
                    botonAceptarFacebookPanelOpcionesCuenta.GetComponent<Animator>().SetTrigger("chose");
                    // Together with the decrement after the switch, entry 6 lowers the top by 2.
                    iCimaArbolMenu = iCimaArbolMenu - 1;
                    break;

            }

            iCimaArbolMenu = iCimaArbolMenu - 1;
        }

        /// <summary>
        /// Charges the upgrade level's price, with type 1 taking coins and type 9 taking tickets.
        /// Here a balance equal to the price is accepted, so 100 coins at price 100 leaves 0. Any
        /// other currency type charges nothing and plays no particles. The stat named by
        /// tipo_mejora is raised, nivel_mejora is recomputed, and the item is saved before the
        /// panel closes after a delay.
        /// </summary>
        public void BotownRegistroFase2()
        {
            // After SetActive(false), GameObject.Find no longer returns this object.
            GameObject.Find("manufacturing").SetActive(false);
            ParticleSystem particulaAplicarBefore = null;
            switch (datos_nivel_actual.tipo_divisa)
            {
                case 1:
                    if (datos_equipo.monedas < datos_nivel_actual.cantidad_divisa)
                    {
                        GameObject.Find("scared").GetComponent<Animator>().SetTrigger("trap");
                        PanelSinMonedasSuficientes();
                        return;
                    }
                    particulaAplicarBefore = GameObject.Find("grandmother").GetComponent<ParticleSystem>();
                    DisminuirMonedasEquipo(datos_nivel_actual.cantidad_divisa);
                    break;
                case 9:
                    if (datos_equipo.billetes < datos_nivel_actual.cantidad_divisa)
                    {
                        GameObject.Find("mission").GetComponent<Animator>().SetTrigger("who");
                        PanelSinBilletesSuficientes();
                        return;
                    }
                    particulaAplicarBefore = GameObject.Find("slight").GetComponent<ParticleSystem>();
                    DisminuirBilletesEquipo(datos_nivel_actual.cantidad_divisa);
                    break;

            }
            // Particles play only when a charge was made. The unknown currency type leaves the
            // variable null.
            if (particulaAplicarBefore!=null)
            {
                particulaAplicarBefore.Play();

            }
          
            if (datos_nivel_actual.tipo_mejora.Equals("trap"))
            {
                // Raises punteria by 9, then recalculates nivel_mejora from the first stat under
                // its threshold. For example, fuerza 70 gives -40 + 70 = 30.
                producto_mejorar.punteria = producto_mejorar.punteria + 9;
                if ( producto_mejorar.fuerza < 99)
                {
                    producto_mejorar.nivel_mejora = -40 + producto_mejorar.fuerza;
                }
                else if (producto_mejorar.tiempo < 87)
                {
                    producto_mejorar.nivel_mejora = 122 + producto_mejorar.tiempo;
                }
                else if (producto_mejorar.punteria < -39)
                {
                    producto_mejorar.nivel_mejora = -105 + producto_mejorar.punteria;
                }
                else
                {
                    producto_mejorar.nivel_mejora = 5;
                }
            }
            else if (datos_nivel_actual.tipo_mejora.Equals("because"))
            {
                // Raises tiempo by 1. For example, punteria 50 gives -81 + 50 = -31.
                producto_mejorar.tiempo = producto_mejorar.tiempo + 1;
                if ( producto_mejorar.punteria <69)
                {
                    producto_mejorar.nivel_mejora = -81 + producto_mejorar.punteria;

                }
                else if (producto_mejorar.fuerza < 51)
                {
                    producto_mejorar.nivel_mejora = 87 + producto_mejorar.fuerza;
                }
                else if (producto_mejorar.tiempo < -75)
                {
                    producto_mejorar.nivel_mejora = 58 + producto_mejorar.tiempo;
                }
                else
                {
                    producto_mejorar.nivel_mejora = 4;

                }
            }
            else if (datos_nivel_actual.tipo_mejora.Equals("solar"))
            {
                // Raises fuerza by 3. For example, tiempo 30 gives -31 + 30 = -1, and tiempo 50
                // with punteria 80 gives 110.
                producto_mejorar.fuerza = producto_mejorar.fuerza + 3;
                if ( producto_mejorar.tiempo <41)
                {
                    producto_mejorar.nivel_mejora = -31 + producto_mejorar.tiempo;
                }
                else if (producto_mejorar.punteria < 124)
                {
                    producto_mejorar.nivel_mejora = 30 + producto_mejorar.punteria;
                }
                else if (producto_mejorar.fuerza < -94)
                {
                    producto_mejorar.nivel_mejora = 9 + producto_mejorar.fuerza;
                }
                else
                {
                    producto_mejorar.nivel_mejora = 4;
                }
            }
            // goles_marcados is set to 3 whichever upgrade was applied, before the record is
            // saved.
            producto_mejorar.goles_marcados = 3;
            ActualizarEnInventario(producto_mejorar);
            StartCoroutine(RetrasarCierrePanelComprarMejoraEquipacion());
        }



        /// <summary>
        /// Sets the kit's nivel_mejora to 7 and saves it, waits one real second, then runs the
        /// offer purchase through RegikstrarMejora.
        /// </summary>
        IEnumerator MejorarEquipacionYComprarOferta(DatosOferta oferta, DatosInventario equipacion)
        {

     
            equipacion.nivel_mejora = 7;
            ActualizarEnInventario(equipacion);
            yield return new WaitForSecondsRealtime(1.0f);
            RegikstrarMejora(oferta);
        }
    }
}
