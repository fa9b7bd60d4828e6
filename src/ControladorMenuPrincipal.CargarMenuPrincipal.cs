using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DatosAplicacion = Drasarel.DatosApp;

namespace Drasarel{
    public partial class ControladorMenuPrincipal : MonoBehaviour{
        
        /// <summary>
        /// Main-menu start-up coroutine. It runs once per menu load and yields at every window it
        /// shows, so the windows appear one after another. The three tutorial branches never
        /// return, so nothing after them runs for a team in a tutorial step.
        /// </summary>
        IEnumerator CargarMenuPrincipal(int valor_invitado, int valor_sesion_resuelta, int tipo_imagen_principal, int monedas_extra, bool no_es_primera_vez) {

			// PlayerPrefs returns 0 for a missing key, so 0 means "never set". When the key is
			// missing, English is stored as the default so later loads take the first branch.
			if (PlayerPrefs.GetInt ("idioma") != 0) {
                idioma = PlayerPrefs.GetInt ("idioma");
            } else {
                idioma = (int)DatosAplicacion.Idiomas.INGLES;
                PlayerPrefs.SetInt ("idioma", idioma);
                PlayerPrefs.Save ();
            }


            // Cargamos los datos del equipo
            datos_equipo = azp.DameDatosEquipo ();

            // Establecemos si se han recibido ofertas especiales 
            gestor_mensajes.ConectarCanalReto();


            // Asigamos el id del equipo a los textos necesarios
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(true);
            // The panel is switched on only for this assignment and then off again.
            // GameObject.Find does not return inactive objects, so the path would not be found
            // while the panel is hidden.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/TextoID").GetComponent<Text>().text = datos_equipo.id_equipo;
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(false);


            // Si tiene una cuenta registrada, activamos la asignación del código de equipo
            if(datos_equipo.tipo_cuenta == (int)Constantes.TipoCuenta.REGISTRO_FACEBOOK || datos_equipo.tipo_cuenta == (int)Constantes.TipoCuenta.REGISTRO_NORMAL){
                // Only Facebook and normal registered accounts get the ID button. Any other
                // account type, anonymous included, has it hidden.
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID").SetActive(true);
            // Si no lo es, lo desactivamos
            }else{
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID").SetActive(false);
            }

            Idiomatizar ();

            // The background stays blocked and the loading effect stays on until a window below is
            // opened. Each branch that shows something to the player unblocks the background
            // first.
            azp.BloquearFondo();
        	azp.ActivarEfectoCargando();
            azp.PantallaActualDeltaDNA("menu_principal");
            
            TratamientoCasoEspecialCamara();

            // These values are kept in fields so that other methods of the class can read them
            // after this coroutine has yielded.
            jugando_como_invitado = valor_invitado;
            sesion_resuelta = valor_sesion_resuelta;
            
            // Cargamos datos de aplicación
            datos_app = azr.DameDatosApp();

            // Actualizamos los sprites del equipo y nombre de la temporada
            azp.MostrarEscudoEquipo(datos_equipo.id_equipacion);
            azp.MostrarNombreEquipo();

            // Actualizamos el perfil
            ActualizarPanelPerfil();

            // Actualizamos el panel de rayo
            ActualizarPanelEnergia();

            
            // Desactivamos el ticker de notificaciones
            m_Ticker_Notificaciones.enabled = false;


            // Actualizamos el texto del HUD
            m_MonedasHUD.text = "0";
            // The HUD starts at zero so that no stale balance is shown before the branch below
            // decides what to display.
            m_BilletesHUD.text = "0";

            // Cargamos la equipación del equipo
            datoEquipacion = azr.DameDatosEquipacionPorId (datos_equipo.id_equipacion);

            // Cargamos la formación del equipo
            datos_formacion = azr.DameDatosFormacionPorId (datos_equipo.id_formacion);

            // Compruebo que sea de los nuevos registrados
            if (azp.SiNuevoEquipoRegistrado() && tipo_imagen_principal <= (int)Constantes.ImagenPrincipal.TUTORIAL_ENTRENAMIENTO){
                

                // For anonymous new teams the HUD stays at zero, so the welcome pack can later be
                // shown as the source of their balance.
                if(datos_equipo.tipo_cuenta == (int)Constantes.TipoCuenta.ANONIMO){

                    // Actualizamos el texto del HUD
                    m_MonedasHUD.text = "0";
                    m_BilletesHUD.text = "0";

                // Si tiene una cuenta registrada
                }else{

                    // Recupero las cantidades que se le han regalado
                    int monedas_regaladas = datos_equipo.monedas - datos_app.monedas_bienvenida_registrado ;
                    // Only the part of the balance above the registered welcome amount is shown as
                    // gifted. Example: 1500 coins with a 1000 welcome amount shows 500. A result
                    // of zero or less leaves "0".
                    int billetes_regalados = datos_equipo.billetes - datos_app.billetes_bienvenida_registrado ;

                    // Actualizamos el texto del HUD
                    m_MonedasHUD.text = "0";
                    m_BilletesHUD.text = "0";
                    if(monedas_regaladas > 0){
                        // The "# ### ### " pattern groups digits by spaces and prints nothing for
                        // the digits of a zero value. That is why only positive amounts are
                        // formatted with it.
                        m_MonedasHUD.text = monedas_regaladas.ToString("# ### ### ");
                    }
                    if(billetes_regalados > 0){
                        m_BilletesHUD.text = billetes_regalados.ToString("# ### ### ");
                    }
                }
                
            }else{

                // Actualizamos el texto del HUD
                ActualizarHUD();

                // Está recibiendo monedas extra. 
                if(monedas_extra > 0){
                    // The HUD shows the balance from before the extra coins were added.
                    // SimularActualizacionMonedasHUD later counts the extra coins up onto it.
                    m_MonedasHUD.text = (datos_equipo.monedas - monedas_extra).ToString("# ### ### ");
                }

            }


            // Preparamos y comprobamos la conexión con photon.
            int contador_reintento_photon = 0;
            // The wait polls every 0.1 s. Each time the counter reaches 60, about 6 s, a recovery
            // is started and the counter resets, so recovery is retried roughly every 6 s with no
            // upper limit.
            if(!servicio_photon.SiConexionIniciada()){
                while(!servicio_photon.SiConexionIniciada()){
                    yield return new WaitForSeconds(0.1f);
                    contador_reintento_photon = contador_reintento_photon + 1;

                    // Si han pasado 6 segundos intentan reconectar
                    if(contador_reintento_photon == 60){
                        // While the waiting panel is shown, the loading effect is hidden. It is
                        // switched back on at the end of the wait.
                        azp.DesactivarEfectoCargando();
                        AbrirPanelEsperandoPhoton();
                        StartCoroutine(servicio_photon.RecuperarConexionPhoton());
                        contador_reintento_photon = 0;
                    }
                }

                // Si la conexión de Photon se ha recuperado
                CerrarPanelEsperandoPhoton();
                // The loading effect is restored here because the windows further down expect it
                // to be active until they open.
                azp.ActivarEfectoCargando();
            }

            // Si es una cuenta anónima
            if(datos_equipo.tipo_cuenta == (int)Constantes.TipoCuenta.ANONIMO){
                // The admin button is shown only to anonymous accounts.
                m_BotonAdmin.SetActive(true);
            }else{
                m_BotonAdmin.SetActive(false);
            }


            // Cargamos la estadística del equipo
            estadistica_equipo = azp.DameEstadisticaEquipo();

            // Cargamos los datos de la jornada actual y anterior
            datos_jornada_actual = azp.DameDatosJornadaActual ();
            // Both matchdays are loaded here. The previous matchday's id is used for the standings
            // query in the new-matchday branch further down.
            datos_jornada_anterior = azp.DameDatosJornadaAnterior ();

            // Cargamos la clasificación del equipo asociada a la temporada
            clasificacion_equipo = azp.DameClasificacionEquipo();




            // Actualizamos las promos del balon
            azf.transform.Find ("Ventana/MonedasGratis/BotonMonedasGratis/Cantidad")
                           .GetComponent<Text> ().text = datos_app.regalo_monedas_gratis.ToString ();
            // The button amounts are filled in now so that the purchase panel shows current values
            // whenever it is opened.
            azf.transform.Find ("Ventana/VerVideo/BotonVerVideo/Cantidad")
                           .GetComponent<Text> ().text = datos_app.regalo_monedas_ver_video.ToString ();


            // Comprobamos si hay novedades
            if(datos_app.mensajes_nuevos > PlayerPrefs.GetInt("mensajes_nuevos")){
                // The stored counter is raised to the server value, so the "new" flag is set only
                // once for each increase and not again on the next load.
                hay_mensajes_nuevos = true;
                PlayerPrefs.SetInt("mensajes_nuevos", datos_app.mensajes_nuevos);
                PlayerPrefs.Save();
            }

            // Comprobamos si hay novedades
            if(datos_app.productos_nuevos > PlayerPrefs.GetInt("productos_nuevos")){
                // The product counter works the same way as the message counter. In addition it
                // turns on the notification ticker that was disabled earlier.
                hay_productos_nuevos = true;
                m_Ticker_Notificaciones.enabled = true;
                PlayerPrefs.SetInt("productos_nuevos", datos_app.productos_nuevos);
                PlayerPrefs.Save();
            }

            // Cargamos el inventario
            StartCoroutine(CargarInventario ());


            // ---------------------------------------------------
            // PRIMERO COMPRUEBO SI HA SIDO UN NUEVO                                  
            // ---------------------------------------------------
            if (azp.SiNuevoEquipoRegistrado()&& tipo_imagen_principal == (int)Constantes.ImagenPrincipal.TUTORIAL_INICIO) {

                // ESPERA hasta que se cierre UNA ventana
                while(!m_ventana_anterior_cerrada){
                    // m_ventana_anterior_cerrada is set outside this method. Each window waits for
                    // it so that it never opens on top of another one.
                    yield return null;
                }

                // INFORMO DE QUE HA LLEGADO
                gestor_delta_dna.ftueLandmark(7, "CargaPantallaBienvenida", null, null, null);

                // The tutorial start is the first window the player sees, so the background and
                // loading effect are released here.
                azp.DesbloquearFondo();
                azp.DesactivarEfectoCargando();

                // SI AÚN NO HA JUGADO NINGÚN PARTIDO
                if (estadistica_equipo.partidos_jugados == 0) {

                    // PERSONALIZO EL IDIOMA
                    if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {   
                         // Every language other than Spanish gets the English text.
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo1")
                                .GetComponent<Text> ().text = "¡Bienvenid@ a la liga!";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo2")
                                .GetComponent<Text> ().text = "Vamos  a comenzar con un tutorial para que aprendas los controles del juego.";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo3")
                                .GetComponent<Text> ().text = "¡Sólo son 3 sencillos pasos!";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/BotonComenzar/Texto")
                                .GetComponent<Text> ().text = "COMENZAR";
                    } else {
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo1")
                                .GetComponent<Text> ().text = "Welcome to the League!";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo2")
                                .GetComponent<Text> ().text = "Let's start with a tutorial for you to learn the game controls.";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/TextoExplicativo3")
                                .GetComponent<Text> ().text = "There are only 3 simple steps!";
                         GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/BotonComenzar/Texto")
                                .GetComponent<Text> ().text = "START";
                    }
                    
                    // ABRO LA VENTANA
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE").GetComponent<Animator> ().SetTrigger ("abrir_panel");

                    // ME QUEDO ESPERANDO EN EL TUTORIAL
                    while(true){
                        // The coroutine parks here for good. The tutorial window moves the game
                        // on, and none of the steps below run for this team.
                        yield return null;
                    }
                }
            }

            // ---------------------------------------------------
            // SI MUESTRO PRIMERO UNA VENTANA DE BIENVENIDA                                  
            // ---------------------------------------------------
            if (azp.SiNuevoEquipoRegistrado()&& tipo_imagen_principal == (int)Constantes.ImagenPrincipal.TUTORIAL_ENTRENAMIENTO) {

                // ESPERA hasta que se cierre UNA ventana
                while(!m_ventana_anterior_cerrada){
                    yield return null;
                }

                // This flag must be set before the window opens. The wait at the end of this block
                // lasts until code outside this method clears it.
                baw = true;
                
                // GUARDO LA VENTANA DE BIENVENIDA               
                ventana_actual = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida");
                
                // PERSONALIZO EL IDIOMA
                switch (datos_equipo.tipo_cuenta) {
                
                // PARA ANÓNIMO
                case (int)Constantes.TipoCuenta.ANONIMO:
                    // The window image is chosen by account type and language. Facebook and normal
                    // registered accounts share the registered pack image.
                    if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {   
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaAnonimo", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "RECOGER";
                    } else {
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaAnonimo_English", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "PICK UP";
                    }
                    break;
                
                // PARA REGISTRADO
                case (int)Constantes.TipoCuenta.REGISTRO_NORMAL:
                    if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {  
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaRegistrado", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "RECOGER";
                    } else {
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaRegistrado_English", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "PICK UP";
                    }
                    break;

                // PARA FACEBOOK
                case (int)Constantes.TipoCuenta.REGISTRO_FACEBOOK:
                    if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) { 
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaRegistrado", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "RECOGER";
                    } else {
                        ventana_actual.transform.Find ("Ventana")
                                .GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Ofertas/PackBienvenidaRegistrado_English", typeof(Sprite));
                        GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Ventana/BotonRecoger/Texto")
                                .GetComponent<Text> ().text = "PICK UP";
                    }
                    break;
                }

                // ACTIVO Y ABRO LA VENTANA
                ventana_actual.SetActive (true);
                Animator animator = ventana_actual.GetComponent<Animator> ();
                animator.SetTrigger ("abrir_panel");

                // OCULTO EL EFECTO
                azp.DesactivarEfectoCargando();

                // DESBLOQUEO EL FONDO
                azp.DesbloquearFondo();
                
                // ESPERA hasta que se cierre LA VENTANA
                while(baw){
                    yield return null;
                }
            }


            // ---------------------------------------------------
            // SI MUESTRO PRIMERO UNA VENTANA DE ENTRENAMIENTO                                  
            // ---------------------------------------------------
            if (azp.SiNuevoEquipoRegistrado()&& tipo_imagen_principal == (int)Constantes.ImagenPrincipal.TUTORIAL_ENTRENAMIENTO) {

                // Cargo la ofertas de la ciudad del jugador
                dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, datos_equipo.id_categoria);
                // If the player's own category has no bill offer, the offer of category 0 is used
                // instead.
                if(dOfertaTemporada == null){
                    dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, 0);
                }

                // These timers are started here because this branch never reaches the point
                // further down where they are normally started.
                StartCoroutine(ActualizarDuracionOfertaGeneral());
                StartCoroutine(ActualizarDuracionJornadaActiva());
                StartCoroutine(MarcarFormacion());

                // ESPERA hasta que se cierre UNA ventana
                while(!m_ventana_anterior_cerrada){
                    yield return null;
                }

                // OCULTO EL EFECTO DE CARGA
                azp.DesactivarEfectoCargando();

                // DESBLOQUEO EL FONDO
                azp.DesbloquearFondo();
                
                // ACTIVO LA VENTANA DE ENTRENAR               
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio").SetActive(false);
                // Only the training window of the tutorial panel is active, so the panel's open
                // animation shows just that step.
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar").SetActive(true);
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir").SetActive(false);


                // PERSONALIZO EL IDIOMA
                if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {   
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo1")
                            .GetComponent<Text> ().text = "En esta liga hay grandes equipos\npero todos comenzaron entrenando duro.";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo2")
                            .GetComponent<Text> ().text = "¡Comencemos con una sesión de entrenamiento!";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo3")
                            .GetComponent<Text> ().text = "Pulsa sobre el botón para comenzar";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/BotonEntrenar/Titulo")
                            .GetComponent<Text> ().text = "ENTRENAR";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/BotonComenzar/Texto")
                            .GetComponent<Text> ().text = "COMENZAR";
                } else {
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo1")
                            .GetComponent<Text> ().text = "There are big teams in this league,\nbut they all started training hard.";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo2")
                            .GetComponent<Text> ().text = "Let's start with a training session!";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/TextoExplicativo3")
                            .GetComponent<Text> ().text = "Click on the button to start";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/BotonEntrenar/Titulo")
                            .GetComponent<Text> ().text = "TRAINING";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar/BotonComenzar/Texto")
                            .GetComponent<Text> ().text = "START";
                }

                // ABRO LA VENTANA
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE").GetComponent<Animator> ().SetTrigger ("abrir_panel");

                // ME QUEDO ESPERANDO EN EL TUTORIAL
                while(true){
                    // The coroutine parks here for good, as the first tutorial step does.
                    yield return null;
                }
            }

            
            // ---------------------------------------------------
            // SI MUESTRO LA VENTANA DE COMPETIR                                  
            // ---------------------------------------------------
            if (azp.SiNuevoEquipoRegistrado()&& tipo_imagen_principal == (int)Constantes.ImagenPrincipal.TUTORIAL_COMPETICION) {

                // Cargo la ofertas de la ciudad del jugador
                dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, datos_equipo.id_categoria);
                // Same fallback as above: category 0 is used when the player's category has no
                // bill offer.
                if(dOfertaTemporada == null){
                    dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, 0);
                }

                // This branch also never returns, so the timers have to be started here.
                StartCoroutine(ActualizarDuracionOfertaGeneral());
                StartCoroutine(ActualizarDuracionJornadaActiva());
                StartCoroutine(MarcarFormacion());

                // ESPERA hasta que se cierre UNA ventana
                while(!m_ventana_anterior_cerrada){
                    yield return null;
                }

                azp.DesactivarEfectoCargando();

                // DESBLOQUEO EL FONDO
                azp.DesbloquearFondo();

                // ACTIVO LA VENTANA DE COMPETIR               
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio").SetActive(false);
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaEntrenar").SetActive(false);
                // Only the competition window of the tutorial panel is active when the panel
                // opens.
                GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir").SetActive(true);


                // PERSONALIZO EL IDIOMA
                if (idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {   
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo1")
                            .GetComponent<Text> ().text = "Ya estás preparado para tu primer partido en competición.";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo2")
                            .GetComponent<Text> ().text = "¡Comencemos con un partido en CARDENAL!";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo3")
                            .GetComponent<Text> ().text = "Pulsa sobre el botón para comenzar";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/BotonCompetir/Titulo")
                            .GetComponent<Text> ().text = "PARTIDO";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/BotonComenzar/Texto")
                            .GetComponent<Text> ().text = "COMENZAR";
                } else {
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo1")
                            .GetComponent<Text> ().text = "You're ready for your first match in competition.";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo2")
                            .GetComponent<Text> ().text = "Let's start with a match at CARDENAL!";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/TextoExplicativo3")
                            .GetComponent<Text> ().text = "Click on the button to start";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/BotonCompetir/Titulo")
                            .GetComponent<Text> ().text = "MATCH";
                      GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaCompetir/BotonComenzar/Texto")
                            .GetComponent<Text> ().text = "START";
                }

                

                // ABRO LA VENTANA
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE").GetComponent<Animator> ().SetTrigger ("abrir_panel");

                // ME QUEDO ESPERANDO EN EL TUTORIAL
                while(true){
                    // The coroutine parks here for good, as the other tutorial steps do.
                    yield return null;
                }
            }
            
            // ---------------------------------------------------
            // SI MUESTRO LOS NÚMEROS                                 
            // ---------------------------------------------------

            // Reiniciamos la bandera
            bool falta_mostrar_xp = false;
                
            // Compruebo si es el primer partido que se juega de la jornada
            if(!azp.SiNuevoEquipoRegistrado() && azp.SiNuevaJornada() && tipo_imagen_principal == (int)Constantes.ImagenPrincipal.INICIO){

                // Busco los datos de clasificación para mi temporada
                azr.CargarClasificacionEquipo (datos_jornada_anterior.id, 
                                                          datos_equipo.id_categoria, 
                                                          datos_equipo.id_equipo);
                // The data service is polled each frame until the operation completes. The result
                // is then checked through CodigoOperacion.
                while(!azr.OperacionCompleta ()){
                    yield return null;
                }

                // On any other result code, the comparison with the previous matchday and the
                // level-up check in this branch are both skipped.
                if(azr.CodigoOperacion() == DatosFirebase.Estados.CLASIFICACION_CARGADA){

                    // Guardamos la clasificacion anterior y cargamos la actual
                    datosClasificacionDrasarelMundial = azr.DameDatosClasificacionEquipo();
                    // The standings are loaded with the previous matchday's category and score, so
                    // the position read afterwards is the team's position on that matchday.
                    azr.CargarClasificaciones (datos_equipo.id_equipo,
                                                          datos_jornada_anterior.id,
                                                          datosClasificacionDrasarelMundial.id_categoria,
                                                          datosClasificacionDrasarelMundial.puntuacion);
                    while(!azr.OperacionCompleta ()){
                        yield return null;
                    }



                    // Guardamos la posición anterior en la clasificación
                    totalTempClasificacion = azr.DamePosicionEquipoEnClasificacion();

                    // Reiniciamos la bandera
                    datos_jornada_anterior_preseentadas = false;

                    // Esperamos a cerrar el panel anterior
                    while(!m_ventana_anterior_cerrada){
                        // The background is unblocked only after any earlier window has closed.
                        yield return null;
                    }

                    // Desbloqueamos la UI principal
                    azp.DesbloquearFondo();
                    azp.DesactivarEfectoCargando();

                    // Mostramos los datos en pantalla
                    PresentarDatosJornadaAnterior();

                    // Esperamos a que se pulse el botón de jugar
                    while(!datos_jornada_anterior_preseentadas){
                        // This flag is cleared just before the presentation, and the flow waits
                        // here until the play button sets it.
                        yield return null;
                    }


                    // Mostramos el efecto de espera
                    azp.BloquearFondo();


                    // Recupero los datos de nivel del equipo
                    datos_nivel_equipo = azr.DameDatosNivel (datos_equipo.nivel);

                    // Si su XP es suficiente para subir de nivel, entonces lo subimos
                    if(datos_equipo.xp >= datos_nivel_equipo.xp_siguiente_nivel) {

                        // Subimos de nivel al equipo
                        datos_equipo.nivel ++;
                        datos_equipo.xp = 0;

                        // Actualizamos los datos de perfil del equipo
                        azp.ActualizarDatosEquipo (datos_equipo);

                        // Actualizamos la clasificación
                        clasificacion_equipo.nivel_equipo = datos_equipo.nivel;
                        // The standings copy is updated too, so the level shown in the standings
                        // matches the profile.
                        azp.ActualizarDatosClasificacion (clasificacion_equipo);
                        
                        // Actualizamos el panel de perfil adecuadamente
                        ActualizarPanelPerfil();

						// Indicamos que tenemos que mostrar el premio de nivel
						falta_mostrar_xp = true;
                    }
                }

                
                // Cargo los datos de categoría de mi ciudad
                var datos_categoria_equipo = azr.DameDatosCategoriaPorId (datos_equipo.id_categoria);
                // A team moves up at most one category per load, and only once its level is above
                // the category's upper level.
                if(datos_equipo.nivel > datos_categoria_equipo.nivel_superior){                       

                    // Subimos nuestra categoría y actualizamos en la base de datos
                    datos_equipo.id_categoria++;
                    azp.ActualizarDatosEquipo (datos_equipo);

                    // Cargamos las ofertes de mi nueva categoría
                    azr.CargarOfertas(datos_equipo.id_categoria);
                    while(!azr.OperacionCompleta ()) {
                        yield return null;
                    }

                    // Actualizamos mi categoria en la clasificación para la temporada
                    clasificacion_equipo.id_categoria = datos_equipo.id_categoria;
                    azp.ActualizarDatosClasificacion (clasificacion_equipo);

                    // Esperamos a cerrar el panel anterior
                    while(!m_ventana_anterior_cerrada){
                        yield return null;
                    }

                    // Desbloqueamos el fondo de la UI principal
                    azp.DesbloquearFondo();
                    azp.DesactivarEfectoCargando();  

                    // Mostramos el aviso de que ha subido de liga
                    if(idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {
                        MensajeAviso("¡Enhorabuena! Has subido de categoría");
                    } else {                                       
                        MensajeAviso("Congratulations! You've upgraded your tournament");
                    }    

                }

            // Si no es el primer partido cargamos los datos de xp del nivel
            }else{

                // Recupero los datos de nivel del equipo
                datos_nivel_equipo = azr.DameDatosNivel (datos_equipo.nivel);


                // Si su XP es suficiente para subir de nivel, entonces lo subimos
                if(datos_equipo.xp >= datos_nivel_equipo.xp_siguiente_nivel) {

                    // This branch is the same level-up check as in the new-matchday path, for
                    // every other start-up.
                    azp.MensajeDebug("Subiendo de nivel");

                    // Subimos de nivel al equipo
                    datos_equipo.nivel ++;
                    datos_equipo.xp = 0;

                    // Actualizamos los datos de perfil del equipo
                    azp.ActualizarDatosEquipo (datos_equipo);

                    // Actualizamos la clasificación
                    clasificacion_equipo.nivel_equipo = datos_equipo.nivel;
                    azp.ActualizarDatosClasificacion (clasificacion_equipo);

                    // Actualizamos el panel de perfil adecuadamente
                    ActualizarPanelPerfil();

					// Indicamos que tenemos que mostrar el premio de nivel
					falta_mostrar_xp = true;

                // Compruebo que tengo puntos extra por haber jugado
                } else {
                    // A value of 0 is taken as the plain start-up case, so the XP window is
                    // considered only for later values and only for teams that are not new.
                    if(!azp.SiNuevoEquipoRegistrado() && tipo_imagen_principal > 0 ){  
                        
                        azp.MensajeDebug("Mensaje XP [1]");

                        // Guardo la XP anterior antes de comprobar los resultados
                        var xp_anterior = azp.DameXPAnterior();

                        // Ahora comprobamos si hay un aviso de que me han dado puntos extra por haber ganado
                        if(datos_equipo.xp > xp_anterior && estadistica_equipo.ultimo_partido_ganado && sesion_resuelta != 0) {

                            azp.MensajeDebug("Mensaje XP [2]");
                            

                            // Cargo la clasificación del equipo en la jornada en curso para la catgoría actual.                       
                            azr.CargarClasificaciones (datos_equipo.id_equipo,
                                                                datos_jornada_actual.id,
                                                                clasificacion_equipo.id_categoria,
                                                                clasificacion_equipo.puntuacion);
                            // These are the current matchday's standings, so the position shown is
                            // the one after the match just played.
                            while(!azr.OperacionCompleta ()){
                                yield return null;
                            }
                            


                            // Rellenamos los datos                                
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/NombreEquipo")
                                      .GetComponent<Text> ().text = datos_equipo.nombre;
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/Escudo")
                                      .GetComponent<Image> ().sprite = azp.DameSprite(azr.DameDatosEquipacionPorId (datos_equipo.id_equipacion).nombre_sprite, 1);
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/xpGanado/Cantidad")
                                      .GetComponent<Text> ().text = "+" + (datos_equipo.xp - xp_anterior).ToString() + " XP";

                            // Rellenamos los datos del nivel
                            var datos_nivel_xp = azr.DameDatosNivel (datos_equipo.nivel);

                            // Presentamos los datos de la barra de XP
                            Slider slider = GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/XP/Slider")
                                                      .GetComponent<Slider> ();
                            slider.minValue = 0;
                            // The bar's range is 0 up to the XP needed for the next level, so it
                            // shows progress through the current level.
                            slider.maxValue = datos_nivel_xp.xp_siguiente_nivel;
                            slider.value = datos_equipo.xp;
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/XP/xp")
                                      .GetComponent<Text> ().text = "xp " + datos_equipo.xp.ToString() + "/" + datos_nivel_xp.xp_siguiente_nivel.ToString();

                            
                            

                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/Nivel/Cantidad")
                                      .GetComponent<Text> ().text = datos_equipo.nivel.ToString();

                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Grid/Contenedor/RegistroPlayer01/TextoPosicion")
                                      .GetComponent<Text> ().text = azr.DamePosicionEquipoEnClasificacion().ToString();
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Grid/Contenedor/RegistroPlayer01/TextoEquipo")
                                      .GetComponent<Text> ().text = datos_equipo.nombre;
                            GameObject.Find ("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Grid/Contenedor/RegistroPlayer01/TextoPuntos")
                                      .GetComponent<Text> ().text = clasificacion_equipo.puntuacion.ToString();
                            
                            

                            // Esperamos a cerrar el panel anterior
                            while(!m_ventana_anterior_cerrada){
                                yield return null;
                            }

                            // Desbloqueamos el fondo de la UI principal
                            azp.DesbloquearFondo();
                            azp.DesactivarEfectoCargando();  

                            // Activamos el panel de XP
                            baw = true;
                            // The flag is set before the animation starts, and the wait below
                            // lasts until code outside this method clears it.
                            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP").GetComponent<Animator> ().SetTrigger ("abrir_panel");

                        	// Esperamos a que se cierre la ventana
                            while(baw){
                                yield return null;
                            }

                            
                        }
                    }
                }
            }
            

            // Esperamos a cerrar el panel anterior
            while(!m_ventana_anterior_cerrada){
                // The extra coins are animated only after the last open window has closed.
                yield return null;
            }
                    
            // Ahora presentamos los premios
            if (monedas_extra > 0) {                                
                           
                // Emitimos el sonido de muelles en metal
                AudioFX (7);

                // Simulamos el regalo de monedas
                SimularActualizacionMonedasHUD (monedas_extra);
                // The one-second pause lets the coin count-up play before the next window opens.
                yield return new WaitForSeconds (1.0f);
            }

            // Desbloqueamos el fondo de la UI principal
            azp.DesbloquearFondo();
            azp.DesactivarEfectoCargando();
        




            
            // Mostramos el panel de subida de nivel si hay que mostrarlo
            if(falta_mostrar_xp){

                // Activamos el panel de subida de nivel
                baw = true;
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/Nivel/Cantidad").GetComponent<Text> ().text = datos_equipo.nivel.ToString();
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger").GetComponent<Button>().interactable = true;
                // The prize amount comes from the level read before the level went up, so it is
                // the reward for the level just completed.
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger/Premio").GetComponent<Text> ().text = datos_nivel_equipo.cantidad_billetes_premio.ToString("# ### ### ");
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP").GetComponent<Animator> ().SetTrigger ("abrir_panel");
                AudioFX(6);

               // Esperamos a que se cierre la ventana
             while(baw){
                yield return null;
               }
            }


            // Calculo el antiguo tiempo de la energía gratuita y muestro la ventana.
            if(!azp.SiNuevoEquipoRegistrado() && tipo_imagen_principal == (int)Constantes.ImagenPrincipal.INICIO){  

                // Cargamos la hora que indica que pudo haber sacado su energía gratuita
                DateTime tiempo_proxima_energia_gratuita = new DateTime(estadistica_equipo.proxima_energia_gratuita);
                TimeSpan diferencia_tiempo = System.DateTime.UtcNow.Subtract(tiempo_proxima_energia_gratuita);

                // Si ha pasado más de un minuto mostramos el mensaje de energía gratuita.
                if((int)diferencia_tiempo.TotalMinutes > 0) {
                    // Activamos el panel de energía gratuita
                    baw = true;
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis").GetComponent<Animator> ().SetTrigger ("abrir_panel");

                    // Esperamos a que se cierre la ventana
                    while(baw){
                        yield return null;
                    }
                }
            }




            // Cargamos y mostramos la información de las ofertas
            // Si no se ha subido de nivel se muestra acción de acceso al mercado
            if(!falta_mostrar_xp && !azp.SiNuevoEquipoRegistrado() && tipo_imagen_principal == (int)Constantes.ImagenPrincipal.INICIO){        
                // The auto-opened purchase panel is skipped when a level-up window was shown on
                // this load.
                baw = true;
                Monetizacion((int)DatosAplicacion.TipoOferta.PANEL_COMPRA_AUTO);

                // Esperamos a que se cierre la ventana
                while(baw){
                    yield return null;
                }

            // Cargo la ofertas de la ciudad del jugador
            }else{
                // When the purchase panel is not opened, the bill offer is loaded here, with the
                // same fallback to category 0.
                dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, datos_equipo.id_categoria);
                if(dOfertaTemporada == null){
                    dOfertaTemporada = azr.DameDatosOferta((int)DatosAplicacion.TipoOferta.BILLETES, 0);
                }
            }

            // Actualizamos la barra de tiempo
            StartCoroutine(ActualizarDuracionOfertaGeneral());


            // COMPRUEBO SI SE DEBE MOSTRAR ALGÚN MENSAJE DE ÁNIMO TRAS SU PRIMERA DERROTA
            if(azp.SiNuevoEquipoRegistrado() && jugando_como_invitado != 0 && 
               !estadistica_equipo.ultimo_partido_ganado && estadistica_equipo.partidos_jugados == 1 && !no_es_primera_vez){
                if(idioma == (int)DatosAplicacion.Idiomas.ESPANOL) {
                    MensajeAviso("¡Ánimo! No siempre se gana. ¿Entrenamos?");
                } else {                                       
                    MensajeAviso("Cheer up! You don't always win. Shall we train?");
                }
            }

            // Para los que no son nuevos
            if(!azp.SiNuevoEquipoRegistrado() && tipo_imagen_principal > 0){  
                
                // This flag is set before the monetization coroutine starts. The wait below
                // depends on that coroutine, or the window it opens, clearing the flag.
                baw = true;

                // Si se ha abierto el panel de nivel se setea para no comprobarse
                StartCoroutine(ComprobarMonetizacion(tipo_imagen_principal, falta_mostrar_xp, no_es_primera_vez));                                  
                
                // Esperamos
                while(baw){
                    yield return null;
                }
            }


            // Si es el cierre de sesión de un nuevo jugador se desactiva la marca.
            if (azp.SiNuevoEquipoRegistrado()) {
                // The new-team mark is cleared only now, after all the checks above that depend on
                // it, so they still see the new-team state.
                azp.FinRegistro ();
            }

            // Actualizamos la duración de la jornada actual
            StartCoroutine(ActualizarDuracionJornadaActiva());

            // Marcamos el boton de equipaciones si hay nuevos productos
            StartCoroutine(MarcarFormacion());

            // Indicamos que el jugador terminado de jugar para que pueda recibir las ofertas especiales
            azp.PreparadoParaRecibirRetos();
            

            // Mostramos mensajes de marcapasos
            if(estadistica_equipo.partidos_jugados < 3) {                                
                // The guidance messages run only for teams with fewer than three matches played.
                StartCoroutine(MensajesFTUE());
            }
        }


    }
}
