using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Database;

namespace Drasarel
{
    public partial class ControladorJuego : Photon.MonoBehaviour 
    {
        /// <summary>
        /// The three flags are checked before anything else, so while any one of them is set the
        /// whole match state machine freezes. That covers input, network waits and shot execution.
        /// </summary>
        private void Update()
        {
            if (asv)
                return;

            if (ast)
                return;

            if (pausado)
                return;

            // estado_partido holds the single current state. Each case either moves estado_partido forward or leaves it
            // alone so the same case runs again next frame.
            switch (estado_partido)
            {
                case Estado.ESPERANDO: // A la espera de que se cumpla una acciï¿½n o evento que cambie el comportamiento del estado del juego (pasar a otro estado.
                    {
                        
                    } 
                    break;
                case Estado.ESPERAR_CONTRARIO:
                    {
                        // tipo_partido selects the match mode, as the comments here label it: 1 training, 2
                        // Player.IO, 3 Photon, 4 Firebase. Every later switch on tipo_partido relies on
                        // these same four values.
                        switch(tipo_partido)
                        {
                            // The match only starts once this side is ready and the rival is
                            // connected. The cancel button is turned off first so the search
                            // cannot be cancelled after the match has been committed to.
                            case 4: // FIREBASE
                                {
                                    if (gestor_multiplayer.SiPreparadoParaJugar() && gestor_multiplayer.SiContrarioConectado())
                                    {
                                        gestor_app.DesactivarBotonCancelarPantallaBuscandoAdversario();
                                        estado_partido = Estado.PREPARAR_JUEGO_1; // Cuando el contrario nos ha acompaï¿½ado a una sala.
                                    }
                                }
                                break;
                            case 3: // PHOTON
                                {
                                    // In Photon mode the match starts at once, with no readiness
                                    // or rival check.
                                    estado_partido = Estado.PREPARAR_JUEGO_1;
                                }
                                break;
                            case 2: // IOPLAY
                                {
                                    // For a received challenge, readiness and connection are
                                    // enough. For a normal match the rival team id must also be
                                    // non-empty, because PREPARAR_JUEGO_2 loads the rival by that
                                    // id.
                                    if (gestor_app.SiRetoRecibido()) // En el caso de que sea un reto
                                    {
                                        if (gestor_multiplayer.SiPreparadoParaJugar() && gestor_multiplayer.SiContrarioConectado())
                                        {
                                            estado_partido = Estado.PREPARAR_JUEGO_1; // Para comenzar una partida de equipo necesitamos los datos del equipo contrario y estos vendrï¿½n en el mensaje 41
                                        }
                                    }
                                    else
                                    {
                                        if (gestor_multiplayer.SiPreparadoParaJugar() && gestor_multiplayer.SiContrarioConectado() && !string.IsNullOrEmpty(gestor_multiplayer.DameIdEquipoContrario()))
                                        {
                                            estado_partido = Estado.PREPARAR_JUEGO_1;
                                        }
                                    }

                                } 
                                break;
                        }
                    }
                    break;
                // This state runs for exactly one frame. It loads teams, applies control settings
                // and the pitch texture, and creates the pump ability toggle, then always moves
                // on.
                case Estado.PREPARAR_JUEGO_1: // INICIALIZACION JUEGO 1
                    {
                        controlador_equipos.CargarEquipos(); // Carga los equipos y la localizaciï¿½n de los jugadores dependiendo de la chapa que hay por cada cuadrado.
                        PersonalizarControlesSegunAjustes();
                        CargarCampo();

                        ToggleGroup tg = contenedor_habilidades.GetComponent<ToggleGroup>();
                        habilidad_bombear = CargarPrefab("RegistroHabilidad", "Bombear", contenedor_habilidades, tg, "habilidad_bombear", 10).GetComponent<ControladorHabilidad>();
                        estado_partido = Estado.PREPARAR_JUEGO_2;
                    } 
                    break;
                case Estado.PREPARAR_JUEGO_2:
                    {
                        // The state is retried every frame until the team controller reports
                        // ready. The HUD and the kick-off must not touch teams that are still
                        // loading.
                        if (!controlador_equipos.ControladorEquiposPreparado())
                            break; // Si el equipo de los jugadores no ha finalizado no accedemos

                        // estado_partido is set to ESPERANDO before the mode switch below. Any branch that
                        // does not set its own state therefore leaves the machine idle.
                        estado_partido = Estado.ESPERANDO;

                        //////////////////////////
                        /// INICIALIZACION HUD ///
                        //////////////////////////
                        habilidad_bombear.CodigoHabilidad(1);
                        gestor_app.MostrarEscudoEquipo(datos_equipo_local.id_equipacion); // El escudo del equipo del jugador aparece en la pantalla justo cuando comienza el partido
                        
                        // In training the pump ability is unlimited and there is no formation
                        // menu. In the other modes the ability count comes from the owned quantity
                        // in inventario_bombeo.
                        if (tipo_partido == 1)
                        {
                            boton_emoticonos.SetActive(false); // Al modo entrenamiento no se le pone el botï¿½n flotante
                            habilidad_bombear.HabilidadInfinita();
                        }
                        else
                        {
                            CargarFormacionesEnMenuHUD();
                            MarcarFormacion(datos_formacion_local);
                            habilidad_bombear.ValorDisponible(inventario_bombeo.cantidad_producto);
                        }
                        
                        ////////////////////////
                        /// ACCION DE JUGAR ///
                        //////////////////////
                        switch (tipo_partido) 
                        {
                            // The player who created the room is the local team and kicks off. The
                            // rival's data is then requested and the state waits for it.
                            case 4: // FIREBASE EQUIPO CONTRARIO
                                {
                                    if (gestor_multiplayer.SiHeCreadoRoom())
                                    {
                                        MarcarComoEquipoLocal(); // El que crea una sala es el equipo local y por lo tanto saca primero de centro
                                    }
                                    else
                                    {
                                        MarcarComoEquipoVisitante(); // El invitado es el equipo visitante
                                    }

                                    // asc counts load retries for this request. It must be zeroed
                                    // before the first load so that ESPERANDO_DATOS_CONTRARIO
                                    // allows its full number of retries.
                                    asc = 0; // Inicializamos los reintentos

                                    BD.CargarDatosEquipoContrarioPorId(gestor_multiplayer.DameIdEquipoContrario());

                                    
                                    estado_partido = Estado.ESPERANDO_DATOS_CONTRARIO; // Esperamos que se carguen los datos del contrario de forma desde la base de datos
                                } 
                                break;

                            case 2: // IOPLAY EQUIPO CONTRARIO
                                {
                                    if (gestor_multiplayer.SiHeCreadoRoom())
                                    {
                                        MarcarComoEquipoLocal(); // El que crea una sala es el equipo local y por lo tanto saca primero de centro
                                    }
                                    else
                                    {
                                        MarcarComoEquipoVisitante(); // El invitado es el equipo visitante
                                    }

                                    asc = 0; // Inicializamos los reintentos

                                    string id_equipo_elegido = gestor_multiplayer.DameIdEquipoContrario();

                                    BD.CargarDatosEquipoContrarioPorId(id_equipo_elegido);


                                    estado_partido = Estado.ESPERANDO_DATOS_CONTRARIO; // Esperamos que se carguen los datos del contrario de forma desde la base de datos
                                } 
                                break;


                            // Photon mode never loads the rival's data. It uses the placeholder
                            // photo and always makes this side the local team, since nothing
                            // decides who kicks off.
                            case 3: // PHOTON EQUIPO CONTRARIO
                                {
                                    aph = (Sprite)Resources.Load("SinFotoFacebook", typeof(Sprite));

                                    gestor_app.ModificarTipoPartido(3); // Ponemos en la cabecera "Amistoso" y no "Versus"
                                    MarcarComoEquipoLocal(); // Comenzamos a sacar nosotros, pues no hay un criterio para saber quiï¿½n saca

                                    estadistica_partido.id_equipacion_usada_contrario = datos_equipo_visitante.id_equipacion;
                                    ConsumirActivos();

                                    PrepararInicioPartido();
                                }
                                break;

                            // Training mirrors the player's own team as the rival, so both sides
                            // share the same formation and kit. Only the name changes, by
                            // language: ash equal to 1 gives the Spanish name, anything else the
                            // English one.
                            case 1: // ENTRENAMIENTO EQUIPO RIVAL
                                {
                                    datos_equipo_visitante = (DatosEquipo)datos_equipo_local.Clone(); // Clonamos el mismo equipo para que coincidan a nivel estratï¿½gico    
                                    estadistica_partido.id_equipacion_usada_contrario = datos_equipo_visitante.id_equipacion;

                                    if (ash == 1) 
                                    {
                                        datos_equipo_visitante.nombre = "Visitante"; // CAMBIO PERFILES: Los controladores dependiendo del idioma depende del equipo
                                    }
                                    else
                                    {
                                        datos_equipo_visitante.nombre = "Away Team"; // CAMBIO PERFILES: Los controladores dependiendo del idioma depende del equipo
                                    }
                                    

                                    MarcarComoEquipoLocal(); // El sorteo indica que comenzamos ataca
                                    ConsumirActivos();

                                    PrepararInicioPartido();
                                }
                                break;
                        }

                        // The camera is started after the local/visitor role has been set in the
                        // switch above, because its setup depends on that role.
                        control_camaras.IniciarCamara(SiSoyEquipoLocal(), false, ash); // CAMBIO PERFILES: El control de la cï¿½mara depende de la posiciï¿½n que vamos a adoptar (Local/Visitante).
                    } 
                    break;
                case Estado.ESPERANDO_DATOS_CONTRARIO: // ESPERAR CONTRARIO DE FIREBASE O IOPLAY
                    {
                        // The state polls until the database operation finishes. Until then it
                        // does nothing and keeps its state.
                        if (BD.OperacionCompleta())
                        {
                            if (BD.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_CARGADO)
                            {
                                datos_equipo_visitante = BD.DameDatosEquipo();

                                estadistica_partido.id_equipacion_usada_contrario = datos_equipo_visitante.id_equipacion;

                                // Only a tipo_cuenta value of 3 triggers a profile photo load.
                                // Every other account type goes straight to kick-off with the
                                // placeholder sprite.
                                if (datos_equipo_visitante.tipo_cuenta == 3)
                                {
                                    asc = 0; // Inicializamos los reintentos
                                    BD.CargarFotoFacebook(datos_equipo_visitante.id_equipo);
                                    estado_partido = Estado.CARGANDO_FOTO_FACEBOOK; // El equipo contrario tiene cuenta de facebook, vamos a buscar su perfil
                                }
                                else
                                {
                                    aph = (Sprite)Resources.Load("SinFotoFacebook", typeof(Sprite));

                                    estado_partido = Estado.ESPERANDO;
                                    ConsumirActivos();
                                
                                    PrepararInicioPartido();
                                }
                            }
                            else
                            { // NO EXISTE EL JUGADOR EN LA BASE DE DATOS: EL JUGADOR SE HA DESCONECTADO DE OTRO DISPOSITIVO: DESCONECTAR
                                // After a failed load the request is retried while asc is 3 or
                                // less. That makes five loads in total: the first one plus four
                                // retries. The fifth failure gives the owned pump quantity back to
                                // the used-ability counter and leaves the connection.
                                if (asc > 3) 
                                {
                                    estadistica_partido.habilidad_bombeo_usadas =  estadistica_partido.habilidad_bombeo_usadas - inventario_bombeo.cantidad_producto;
                                    AbandonarConexion();
                                }
                                else
                                {
                                    asc = asc + 1;
                                    BD.CargarDatosEquipoContrarioPorId(gestor_multiplayer.DameIdEquipoContrario());
                                    estado_partido = Estado.ESPERANDO_DATOS_CONTRARIO; // Esperamos que se carguen los datos del contrario de forma desde la base de datos
                                }

                            }
                        }   
                    }
                    break;
                case Estado.CARGANDO_FOTO_FACEBOOK: // ESPERAR EQUIPO CONTRARIO DE FIREBASE O IOPLAY
                    {
                        if (BD.OperacionCompleta())
                        {
                            // A failed or missing photo never blocks the match. It falls back to
                            // the placeholder sprite and the kick-off goes ahead either way.
                            if (BD.CodigoOperacion() == DatosFirebase.Estados.EXISTE_FOTO)
                            {
                                aph = gestor_app.DameSpriteFotoPerfilFacebook(BD.DameFotoPerfilFacebook());
                            }
                            else
                            {
                                aph = (Sprite)Resources.Load("SinFotoFacebook", typeof(Sprite));
                            }

                            estado_partido = Estado.ESPERANDO;
                            ConsumirActivos();
                                
                            PrepararInicioPartido();
                        }   
                    }
                    break;

                case Estado.ESPERANDO_SELECCION_JUGADOR: // Nos encontramos esperando a que el jugador seleccione al jugador para disparo. El manager del panel gestionarï¿½ la salida de estado.
                    {
                        // While asm is set, turn input is ignored entirely, so the state simply
                        // waits.
                        if (asm) // Si la vuelta ha cambiado el escenario. Todo se queda quieto. No se puede interaccionar.
                            break;

                        // In Photon mode the rival's turn is played by SimulandoSeleccion. The
                        // state drops to ESPERANDO first so the coroutine is started only once and
                        // not every frame.
                        if (tipo_partido == 3 && !SiEsMiTurno()) // En caso de que estemos jugando contra la consola. La consola decide su jugada
                        {
                            estado_partido = Estado.ESPERANDO;
                            
                            StartCoroutine(SimulandoSeleccion());
                        }
                        else
                        {
                            if (Input.GetMouseButtonDown(0)) // ACCION DEL USUARIO
                            {
                                
                                // Training lets one device move both sides, so the layer mask
                                // follows whose turn it is. In online modes the player may only
                                // pick discs of their own side, local or visitor.
                                if (tipo_partido == 1) // En el caso de que sea un entrenamiento
                                {
                                    if (SiEsMiTurno()) // Comprobamos si el turno es nuestro o es de rival y sobre que chapas podemos hacer click: Los del jugador o los de la consola
                                    {
                                        arv = LayerSoloChapaLocal();
                                    }
                                    else
                                    {
                                        arv = LayerSoloChapaVisitante();
                                    }
                                }
                                else
                                {
                                    if (SiSoyEquipoLocal())
                                    {
                                        arv = LayerSoloChapaLocal();
                                    }
                                    else
                                    {
                                        arv = LayerSoloChapaVisitante();
                                    }
                                }        

                                anq = Camera.main.ScreenPointToRay(Input.mousePosition); // Obtenemos punto de impacto

                                // The ray reaches 30 units and includes triggers, so disc trigger
                                // colliders can be picked. A miss leaves the state unchanged and
                                // waits for the next click.
                                if (Physics.Raycast(anq, out atp, 30.0f, arv, QueryTriggerInteraction.Collide)) // Si hay impacto
                                {                 
                                    // Tutorial landmarks fire only in campaign with a newly
                                    // registered team. ftue_nivel_actual chooses which tutorial step gets
                                    // logged.
                                    if (gestor_app.SiNuevoEquipoRegistrado() && atc) // Comprobamos si disponemos de Tutorial digital (Nuevo Equipo Registrado) y si estamos en Campaï¿½a (atc == true)
                                    {
                                        switch(ftue_nivel_actual)
                                        {
                                            case 1: // ATACAR
                                                {
                                                    gestor_deltaDNA.ftueLandmark(12, "PulsaJugador_1",null, null, null);
                                                }
                                            break;
                                            case 2: // DEFENDER
                                                {
                                                    gestor_deltaDNA.ftueLandmark(15, "PulsaJugador_2",null, null, null);
                                                }
                                                break;
                                            case 3: // PORTERIA
                                                {
                                                    gestor_deltaDNA.ftueLandmark(18, "PulsaJugador_3",null, null, null);
                                                }
                                                break;
                                        }
                                    }

                                    if (atc)
                                    {
                                        flecha_ftue_jugador.SetActive(false);
                                    }

                                    // Recogemos Key
                                    anv = new Vector2(atp.point.x , atp.point.z);
                                    jugador_seleccionado = atp.collider.gameObject;
                                    controlador_chapa = jugador_seleccionado.GetComponent<ControladorChapa>();

                                    control_camaras.Detener(); // Detenemos el ciclo que sigue a la Chapa 
                                    controlador_equipos.OcultarMarcasTurno(equipo_turno); // Ocultamos mira y circunferencia

                                    ant = new Vector2(jugador_seleccionado.transform.position.x, jugador_seleccionado.transform.position.z); // Recogemos punto de inicio escogido
                                    objBalon.ActualizarChapaMarcada(jugador_seleccionado); // Avisamos a la chapa que comience a parpadear
                                    // asy starts false. It only turns true once the drag has gone
                                    // past the 0.5 power threshold. Releasing with asy still false
                                    // then means "move the shot's start point" and not "cancel".
                                    asy = false; // No queremos que el disparo se haga instantáneamente (y siga a continuacion DEFINIR_POTENCIA)
                                   
                                    // anu begins at the disc position.
                                    // DEFINIENDO_POTENCIA_DISPARO_EXTERNO may later replace it
                                    // with a ground point for a pushed shot.
                                    anu = new Vector2(jugador_seleccionado.transform.position.x, jugador_seleccionado.transform.position.z); // Recogemos punto de inicio modificado o no
                                    
                                    //////////////////////////////////////
                                    /// Mostramos marcador de punto inicial
                                    /////////////////////////////////////
                                    distancia_puntero = 0.0f;
                                    tiempoActualPulsacionMarcadorFlotante = 0.0f;
                                    als.transform.position = new Vector3(jugador_seleccionado.transform.position.x, 0.01f, jugador_seleccionado.transform.position.z); // Nos ponemos a la misma altura que la Chapa seleccionada o el equipo en caso de que el rival se salga de sus expectativas
                                    als.SetActive(true); // Lo mostramos para el jugador

                                    // In the online modes the rival is told which disc was picked,
                                    // using its id on side equipo_turno, so both screens show the same
                                    // selection.
                                    if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                    {
                                        photonView.RPC("PUNRPC_E", PhotonTargets.Others, controlador_equipos.DameIdChapa(equipo_turno, jugador_seleccionado));
                                    }
                                    
                                    siFlechas = false; // Inicio chapa, la flecha de inicio de disparo se pinta.
                                    estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO; //Cambio estado
                                }
                            }
                            break;
                        }
                    }
                    break;
                case Estado.DEFINIENDO_POTENCIA_DISPARO: // A la espera de que el jugador agrande la flecha y por lo tanto la fuerza con la direcciï¿½n prevista.
                    {
                        // On mobile, a release can only be seen as touchCount going back to zero.
                        // ata records that a touch existed, so the release logic runs once per
                        // lift and not on every frame with no touch.
                        if (Application.isMobilePlatform) // MOVIL
                        {
                            if (Input.touchCount == 0)
                            {
                                if (ata) // Si acabamos de tocar la pantalla (con el dedo que seleccionï¿½ la chapa)
                                {
                                    ata = false;
                                    // Only a power above 0.5 fires the shot. Below that, the
                                    // outcome depends on whether the drag ever passed the
                                    // threshold: asy true cancels, asy false switches to choosing
                                    // an external start point.
                                    if (distancia_puntero > 0.5f) // En el caso de haber cogido toda la fuerza posible, disparamos
                                    {
                                        asn = false;
                                        estado_partido = Estado.EJECUTAR_DISPARO;
                                    }
                                    else // En el caso de no haberla cogido, reiniciamos_
                                    {
                                        ////////////////////////////
                                        /// SE QUEDA DONDE ESTï¿½ ///
                                        //////////////////////////
                                        if (asy) // Si se queda donde estï¿½ y no mueve ficha, se considera como INTENCION DE PREPARAR DESPLAZAMIENTO, SUSTITUCIï¿½N o descartar el disparo.
                                        {
                                            if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                            {
                                                photonView.RPC("PUNRPC_F", PhotonTargets.Others);
                                            }
                                            EstadoSeleccionChapa(); // La operaciï¿½n es cancelada.
                                        }    
                                        ///////////////////////
                                        /// SE DESPLAZA //////
                                        /////////////////////
                                        else
                                        {
                                            ant = new Vector2(jugador_seleccionado.transform.position.x , jugador_seleccionado.transform.position.z);
                                            // ant is reset to the disc position before entering
                                            // external mode, so the arrow base starts from the
                                            // disc again.
                                            estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO_EXTERNO;
                                        }
                                               
                                    }
                                }
                            }
                            else if (Input.touchCount > 0)
                            {
                                // Each frame with a touch re-aims at the ground point under the
                                // first finger. asy latches true once power has exceeded 0.5 and
                                // is not cleared here, even if the drag shrinks again.
                                ata = true;
                                anq = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                                arv = LayerSoloSuelo();
                                if (Physics.Raycast(anq, out atp, 30.0f, arv))
                                {
                                    anv = new Vector2(atp.point.x , atp.point.z);
                                    PrepararMarcadores();
                                    MostrarMarcadores();

                                    if (distancia_puntero > 0.5f)
                                    {
                                        asy = true;
                                    }
                                }
                            }
                        }
                        else // ORDENADOR
                        {
                            // The desktop branch follows the same rules as mobile, but uses the
                            // mouse button: release decides, hold re-aims.
                            if (Input.GetMouseButtonUp(0))
                            {
                                if (distancia_puntero > 0.5f)
                                {
                                    asn = false;
                                    estado_partido = Estado.EJECUTAR_DISPARO;
                                }
                                else
                                {
                                    if (asy)
                                    {
                                        if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                        {
                                            photonView.RPC("PUNRPC_F", PhotonTargets.Others);
                                        }
                                        EstadoSeleccionChapa();
                                    }
                                    else
                                    {
                                        ant = new Vector2(jugador_seleccionado.transform.position.x , jugador_seleccionado.transform.position.z);
                                        estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO_EXTERNO;
                                    }
                                }
                                
                            }
                            else if (Input.GetMouseButton(0))
                            {
                                anq = Camera.main.ScreenPointToRay(Input.mousePosition);
                                arv = LayerSoloSuelo();
                                if (Physics.Raycast(anq, out atp, 30.0f, arv))
                                {
                                    anv = new Vector2(atp.point.x , atp.point.z);
                                    PrepararMarcadores();
                                    MostrarMarcadores();

                                    if (distancia_puntero > 0.5f)
                                    {
                                        asy = true;
                                    }
                                }
                            }
                        }                       
                    }
                    break;
                case Estado.DEFINIENDO_POTENCIA_DISPARO_EXTERNO: // A la espera de que topemos en el caso de seleccionar jugador a distancia con empuje.
                    {
                        if (Application.isMobilePlatform) // MOVIL
                        {
                            // On mobile any touch counts, so there is no release check. Touching
                            // the same selected disc cancels the aim. Touching the ground sets a
                            // new start point anu and shows its marker.
                            if (Input.touchCount > 0) // No comprobamos si se ha liberado debido a que si hemos tocado estamos en good position
                            {
                                if (tipo_partido == 1) // En el caso de que sea un entrenamiento
                                {
                                    if (SiEsMiTurno())
                                    {
                                        arv = LayerSoloChapaLocal();
                                    }
                                    else
                                    {
                                        arv = LayerSoloChapaVisitante();
                                    }
                                }
                                else
                                {
                                    // Outside training only the local-side layer is tested here,
                                    // unlike the selection state, which picks the layer by role.
                                    arv = LayerSoloChapaLocal(); // El jugador siempre va a tocar en local
                                }
                            
                                anq = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                                if (Physics.Raycast(anq, out atp, 30.0f, arv)) // En el caso de que la seleccion sea con chapa, se cancela el desplazamiento indirecto y la operaciï¿½n es cancelada
                                {
                                    anv = new Vector2(atp.point.x , atp.point.z);

                                    // Only the disc already selected cancels. Touching another own
                                    // disc keeps the external mode and neither ground-raycasts nor
                                    // re-selects.
                                    if (jugador_seleccionado == atp.collider.gameObject)
                                    {
                                        if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                        {
                                            photonView.RPC("PUNRPC_F", PhotonTargets.Others);
                                        }
                                        EstadoSeleccionChapa();      
                                    }
                                }
                                else // En caso de no ser con chapa, se continua el desplazamiento (siempre y cuando sea dentro del campo)
                                {
                                    arv = LayerSoloSuelo();
                                    if (Physics.Raycast(anq, out atp, 30.0f, arv))
                                    {
                                        anv = new Vector2(atp.point.x , atp.point.z);
                                        anu = new Vector2(atp.point.x , atp.point.z);

                                        //////////////////////////////////////
                                        /// Mostramos marcador de punto inicial
                                        /////////////////////////////////////
                                        alt.transform.position = new Vector3(anu.x, 0.01f, anu.y);
                                        alt.SetActive(true);

                                        // siFlechas marks that the shot starts from an external point,
                                        // not from the disc itself.
                                        siFlechas = true;

                                        // On mobile the aim continues in the two-finger state. On
                                        // desktop asy is forced true, so a release below the
                                        // threshold cancels and does not loop back into external
                                        // mode.
                                        if (Application.isMobilePlatform) // MOVIL
                                        {
                                            estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO_MOBILE;
                                        }
                                        else
                                        {
                                            asy = true;
                                            estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (Input.GetMouseButtonDown(0))
                            {
                                if (tipo_partido == 1) // En el caso de que sea un entrenamiento
                                {
                                    if (SiEsMiTurno())
                                    {
                                        arv = LayerSoloChapaLocal();
                                    }
                                    else
                                    {
                                        arv = LayerSoloChapaVisitante();
                                    }
                                }
                                else
                                {
                                    arv = LayerSoloChapaLocal(); // El jugador siempre va a tocar en local
                                }
                            
                                anq = Camera.main.ScreenPointToRay(Input.mousePosition);
                                if (Physics.Raycast(anq, out atp, 30.0f, arv)) // En el caso de que la seleccion sea con chapa, se cancela el desplazamiento indirecto y la operaciï¿½n es cancelada
                                {
                                    anv = new Vector2(atp.point.x , atp.point.z);

                                    if (jugador_seleccionado == atp.collider.gameObject)
                                    {
                                        if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                        {
                                            photonView.RPC("PUNRPC_F", PhotonTargets.Others);
                                        }
                                        EstadoSeleccionChapa();
                                    }
                                }
                                else // En caso de no ser con chapa, se continua el desplazamiento (siempre y cuando sea dentro del campo)
                                {
                                    arv = LayerSoloSuelo();
                                    if (Physics.Raycast(anq, out atp, 30.0f, arv))
                                    {
                                        anv = new Vector2(atp.point.x , atp.point.z);
                                        anu = new Vector2(atp.point.x , atp.point.z);

                                        //////////////////////////////////////
                                        /// Mostramos marcador de punto inicial
                                        /////////////////////////////////////
                                        alt.transform.position = new Vector3(anu.x, 0.01f, anu.y);
                                        alt.SetActive(true);

                                        siFlechas = true;

                                        if (Application.isMobilePlatform) // MOVIL
                                        {
                                            estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO_MOBILE;
                                        }
                                        else
                                        {
                                            asy = true;
                                            estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO;
                                        }
                                    }
                                }
                            }
                        }
                    }
                break;
                // On mobile a single gesture both places the aim and, with a second finger, bends
                // the shot. Releasing every finger resolves it with the same threshold rules as
                // DEFINIENDO_POTENCIA_DISPARO.
                case Estado.DEFINIENDO_POTENCIA_DISPARO_MOBILE: // MOVIL: ESPECIAL: Con un solo toque sirve tanto para los movimientos de radar seleccionando punto de direcciï¿½n como para las seleccion directa de chapa o punto a mover
                    {
                        int ciz = 0;

                        if (Input.touchCount == 0)
                        {
                            if (distancia_puntero > 0.5f) // En el caso de haber cogido toda la fuerza posible, disparamos
                            {
                                asn = false;
                                estado_partido = Estado.EJECUTAR_DISPARO;
                            }
                            else // En el caso de no haberla cogido, reiniciamos_
                            {
                                ////////////////////////////
                                /// SE QUEDA DONDE ESTï¿½ ///
                                //////////////////////////
                                if (asy) // Si se queda donde estï¿½ y no mueve ficha, se considera como INTENCION DE PREPARAR DESPLAZAMIENTO, SUSTITUCIï¿½N o descartar el disparo.
                                {
                                    if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                                    {
                                        photonView.RPC("PUNRPC_F", PhotonTargets.Others);
                                    }
                                    EstadoSeleccionChapa(); // La operaciï¿½n es cancelada.
                                }    
                                ///////////////////////
                                /// SE DESPLAZA //////
                                /////////////////////
                                else
                                {
                                    ant = new Vector2(jugador_seleccionado.transform.position.x , jugador_seleccionado.transform.position.z);
                                    estado_partido = Estado.DEFINIENDO_POTENCIA_DISPARO_EXTERNO;
                                }
                            }                            
                        }
                        else if (Input.touchCount == 1) // MODO NORMAL
                        {
                            // With only one finger down, the curve circle is hidden and asz is
                            // cleared. A later second finger then starts a fresh curve anchor
                            // instead of reusing an old one.
                            alw.SetActive(false); // En el caso de que resbalemos con el segundo dedo
                            asz = false;

                            anq = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                            arv = LayerSoloSuelo();
                            if (Physics.Raycast(anq, out atp, 30.0f, arv))
                            {
                                anv = new Vector2(atp.point.x , atp.point.z);
                                PrepararMarcadores();
                                MostrarMarcadores();

                                if (distancia_puntero > 0.5f)
                                {
                                    asy = true;
                                }
                            }
                        }
                        else if (Input.touchCount == 2) // EN EL CASO DE PONER UN SEGUNDO DEDO, ACTIVAMOS TIRO CURVO
                        {
                            arv = LayerSoloSuelo();

                            anq = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                            if (Physics.Raycast(anq, out atp, 30.0f, arv))
                            {
                                anv = new Vector2(atp.point.x , atp.point.z);
                            }   




                            arv = LayerSoloSuelo();

                            anq = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
                            if (Physics.Raycast(anq, out atp, 30.0f, arv))
                            {
                                if (asz)
                                {
                                    // ciz is the truncated distance along z from the anchor. A
                                    // movement under one unit either way gives 0 and shows the
                                    // "off" sprite, although the curve already applied is not
                                    // undone. For example, 0.8 gives 0, while -1.2 gives -1 and
                                    // curves right.
                                    ciz = (int)(atp.point.z - aoa.y);
                                    if (ciz == 0)
                                    {
                                        alw.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EfectosCampo/CirculoExternoTiroCurvo_OFF");
                                    }
                                    else if (atp.point.z < aoa.y)
                                    {
                                                                                                 
                                            CurvarDerechaLineaDireccion();

                                            // atb and atg make sure the direction sprite is loaded
                                            // only once when the side changes, and not every
                                            // frame. Each one clears the other.
                                            if (!atb)
                                            {
                                                alw.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EfectosCampo/CirculoExternoTiroCurvo_ON_DRC");
                                                atb = true;
                                                atg = false;
                                            }
                                    }
                                    else
                                    { 

                                        CurvarIzquierdaLineaDireccion();

                                        if (!atg)
                                        {
                                            alw.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EfectosCampo/CirculoExternoTiroCurvo_ON_IZQ");
                                            atg = true;
                                            atb = false;
                                        }
                                    }
                                }
                                else
                                {
                                    asz = true;
                                    aoa = new Vector2(atp.point.x , atp.point.z);
                                            
                                    alw.SetActive(true);
                                    alw.transform.position = new Vector3(atp.point.x , 0.01f, atp.point.z);

                                    atg = false;
                                    atb = false;
                                    alw.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EfectosCampo/CirculoExternoTiroCurvo_OFF");
                                }
                            }


                            // The markers are refreshed every two-finger frame, even when the
                            // second raycast misses, and the same power latch applies here.
                            PrepararMarcadores();
                            MostrarMarcadores();
                            if (distancia_puntero > 0.5f)
                            {
                                asy = true;
                            }
                        }
                    }
                    break;
                // Markers are hidden before the shot. control_camaras.Continuar resumes the camera cycle that
                // was stopped on selection. The state then idles until shot movement or a goal
                // moves it on.
                case Estado.EJECUTAR_DISPARO:
                    {
                        OcultarMarcadores();

                        als.SetActive(false);
                        alt.SetActive(false);
                        alw.SetActive(false);
                        
                        

                        objBalon.DisparoChapa();
                        control_camaras.Continuar();

                        // The power tiempoActualPulsacionMarcadorFlotante and the value vectorDireccionPunteria are applied after DisparoChapa. Changing
                        // this order changes which values the shot sees.
                        ModificarFuerzaDisparo(vectorDireccionPunteria,  tiempoActualPulsacionMarcadorFlotante);


                        accion_jugada = Acciones.ACCION_DISPARAR;
                        estado_partido = Estado.ESPERANDO;
                    } 
                    break;
                // A goal validated from outside sets the kick-off side equipo_turno from IDEquipoGol before the
                // turn marks are shown, so the marks appear for the new side.
                case Estado.GOL:
                    {
                        controlador_equipos.OcultarMarcasTurno(equipo_turno); // Ocultamos mis flechas y mi circunferencia

                        // finTraining stays true until NUEVA_JUGADA clears it. Goal detection is suspended
                        // while play restarts.
                        finTraining = true; // Flag que a la vuelta de animaciï¿½n de gol reinicia el partido.
                        esperandoPulsarBalon = false; // El gol ha sido validado desde fuera, por lo tanto no hay que actualizar el marcador.

                        equipo_turno = IDEquipoGol; // Actualizamos equipo que ha sacado desde centro

                        // Side 10 gets the left centre circle. Any other value gets the right one.
                        if (equipo_turno == 10)
                        {
                            turno_chapa_local.SetActive(true); // Cï¿½rculo de centro a la izquierda
                            turno_chapa_visitante.SetActive(false);
                        }
                        else
                        {
                            turno_chapa_local.SetActive(false); // Cï¿½rculo de centro a la derecha
                            turno_chapa_visitante.SetActive(true);
                        }

                        controlador_equipos.MostrarMarcasTurno(equipo_turno);
                        // The turn timer is reset and both clocks re-enabled. ath and the colour
                        // are cleared so the blink coroutine stops and can start again on the next
                        // low-time warning.
                        RestablecerCronometroTurno();

                        asn = true; // VALIDO DE NUEVO EL TIEMPO
                        aso = true;
                        ath = false;
                        anf.color = aty; // Sin latido de corazï¿½n

                        // Online, only the player whose turn it is may select. The other one idles
                        // until the rival's network messages move the state on. Offline modes
                        // always go to selection.
                        if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                        {
                            if (SiEsMiTurno())
                            {
                                EstadoSeleccionChapa();
                            }
                            else
                            {
                                estado_partido = Estado.ESPERANDO;
                            }
                        }
                        else // OTROS MODOS NO BASADOS EN TURNOS
                        {
                            EstadoSeleccionChapa();
                        }

                        accion_jugada = Acciones.ACCION_ESPERANDO;
                    } 
                    break;
                // Marks are hidden for the current side before CambioTurno changes equipo_turno, then shown
                // for the new side. Reversing these steps would leave stale marks on screen.
                case Estado.CAMBIO_TURNO:
                    {
                        // En el caso de no ser una falta o un gol en este instante unidades aï¿½n se mueven. Hay que marcar bien el turno y jugar cuando termine la llamada
                        if (tipo_partido == 1) // ENTRENAMIENTO
                        {
                            DesactivarHabilidad(1);
                        }

                        OcultarMarcadores();
                        als.SetActive(false);
                        alt.SetActive(false);
                        alw.SetActive(false);

                        controlador_equipos.OcultarMarcasTurno(equipo_turno); // Ocultamos mis flechas y mi circunferencia

                        CambioTurno();
                        controlador_equipos.MostrarMarcasTurno(equipo_turno);
                        RestablecerCronometroTurno();

                        asn = true; // VALIDO DE NUEVO EL TIEMPO
                        aso = true;
                        ath = false;
                        anf.color = aty; // Sin latido de corazï¿½n

                        if (SiEsMiTurno())
                        {
                            EstadoSeleccionChapa();
                        }
                        else
                        {
                            if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                            { // Es el turno del contrario

                                estado_partido = Estado.ESPERANDO;
                            }
                            else if (tipo_partido == 1) // ENTRENAMIENTO
                            {
                                EstadoSeleccionChapa();
                            }
                            else if (tipo_partido == 3) // PHOTON
                            {
                                EstadoSeleccionChapa();
                            }
                        }

                        accion_jugada = Acciones.ACCION_ESPERANDO;
                    } 
                    break;
                case Estado.NUEVA_JUGADA:
                    {
                        // art is set to 0.01 here. It is also the step ParpadeoTiempoTurno adds to
                        // its lerp speeds each frame.
                        art = 0.01f; // No se comprueba si han habido goles en el ciclo de detenciï¿½n. Esto nos permite la acciï¿½n de NUEVA_JUGADA
                        
                        if (tipo_partido == 1) // ENTRENAMIENTO
                        {
                            DesactivarHabilidad(1);
                        }

                        // CONTINUACIï¿½N NUEVA_JUGADA
                        
                        CambioTurno(); // Actualiza a la localizaciï¿½n de las chapas a los nuevos cuadrados designados
                        controlador_equipos.MostrarMarcasTurno(equipo_turno);

                        // Clearing finTraining re-enables goal checking. It must happen only after
                        // CambioTurno has placed the discs on their new squares.
                        finTraining = false; // Se finaliza proceso de reinicio. Comprobaciï¿½n de goles.
                        RestablecerCronometroTurno();

                        asn = true; // VALIDO DE NUEVO EL TIEMPO
                        aso = true;
                        ath = false;
                        anf.color = aty; // Sin latido de corazï¿½n

                        // Both the ball/disc controller and the team controller are told that a
                        // new play is starting, after the timers are reset.
                        objBalon.InicioJugada();
                        controlador_equipos.InicioJugada();
                        

                        // Selection goes ahead in every mode on the player's own turn. On the
                        // rival's turn only the online modes idle, while training and Photon hand
                        // the selection to the other side locally.
                        if (SiEsMiTurno())
                        {
                            if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                            {
                                EstadoSeleccionChapa();
                            }
                            else if (tipo_partido == 1) // ENTRENAMIENTO
                            {
                                EstadoSeleccionChapa();
                            }
                            else if (tipo_partido == 3) // PHOTON
                            {
                                EstadoSeleccionChapa();
                            }
                        }
                        else
                        {
                            if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                            { // Es el turno del contrario

                                estado_partido = Estado.ESPERANDO;
                            }
                            else if (tipo_partido == 1) // ENTRENAMIENTO
                            {
                                EstadoSeleccionChapa();
                            }
                            else if (tipo_partido == 3) // PHOTON
                            {
                                EstadoSeleccionChapa();
                            }
                        }

                        accion_jugada = Acciones.ACCION_ESPERANDO;
                    }                    
                    break;
                // Only online modes finish a play here. Once both the ball and all discs are
                // still, the rival is told first, then the state moves on, so both sides start
                // NUEVA_JUGADA.
                case Estado.ESPERANDO_FIN_JUGADA: // En este punto nos encontramos cuando ni el balï¿½n ni las fichas se mueven
                    {
                        if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                        {
                            if (objBalon.SiBalonParado() && controlador_equipos.SiChapasParadas())
                            {
                                photonView.RPC("PUNRPC_J", PhotonTargets.Others);
                                estado_partido = Estado.NUEVA_JUGADA;
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Blinks the turn timer between its normal colour aty and translucent red while the turn
        /// clock runs low. It plays a tick on each colour change and stops once the state leaves
        /// the turn states or aso becomes true.
        /// </summary>
        private IEnumerator ParpadeoTiempoTurno()
        {
            bool boNegro = true;
            float vrTiempoToTape = 0.5f;
            float vrTiempoToWhite = 0.5f;

            while ((estado_partido == Estado.ESPERANDO_SELECCION_JUGADOR || estado_partido == Estado.ESPERANDO || estado_partido == Estado.GOL || estado_partido == Estado.CAMBIO_TURNO) && !aso)
            {
                if (boNegro)
                {
                    // The lerp always starts from aty, not from the current colour, and Color.Lerp
                    // clamps t. Exact red is therefore reached only when 2 * vrTiempoToTape *
                    // deltaTime reaches 1. The speeds grow by art each frame until they do.
                    anf.color = Color.Lerp(aty, new Color(1.0f, 0.0f, 0.0f, 150.0f / 255.0f), 2.0f * vrTiempoToTape * Time.deltaTime);
                }
                else
                {
                    anf.color = Color.Lerp(anf.color, aty, 2.0f * vrTiempoToWhite * Time.deltaTime);
                }

                // Exact colour equality decides each flip. Both speeds go back to 0.5 so every
                // half-cycle starts slow again.
                if (anf.color == new Color(1.0f, 0.0f, 0.0f, 150.0f / 255.0f) && boNegro)
                {
                    boNegro = false;
                    vrTiempoToTape = 0.5f;
                    vrTiempoToWhite = 0.5f;
                    AudioFX(2);
                }
                else if (anf.color == aty && !boNegro)
                {
                    boNegro = true;
                    vrTiempoToTape = 0.5f;
                    vrTiempoToWhite = 0.5f;
                    AudioFX(2);
                }

                vrTiempoToTape = vrTiempoToTape + art;
                vrTiempoToWhite = vrTiempoToWhite + art;
                yield return null;
            }

            // The normal colour is restored when the loop exits, so no red tint is left behind.
            anf.color = aty;

            yield break;
        }

        private void LateUpdate()
        {
            // Campaign has no clocks: play continues until a goal is scored.
            if (atc) // CAMPAï¿½A. No hay cronï¿½metro. Sin tiempo establecido. Jugar hasta que se marque un gol
            {
                return;
            }

            if (asv)
                return;

            if (ast)
                return;

            if (pausado)
                return;

            // asn drives the turn clock and aso the match clock. With both off, nothing is
            // counted.
            if (!aso && !asn) // Dejar de contar el tiempo del turno y sobretodo de cronï¿½metro 
                return;

            if (asn)
            {
                // arc is clamped at 0. The exact-zero test further down relies on this to end the
                // turn once.
                arc = arc - Time.deltaTime;
                if (arc <= 0)
                {
                    arc = 0.0f;
                }

                // The low-time warning starts below 5 seconds, once per turn because of the ath
                // latch. Online it fires only on the player's own turn, while training warns for
                // both sides.
                if (tipo_partido == 1) // Entrenamiento
                {
                    if (arc < 5 && !ath)
                    {
                        ath = true;
                        StartCoroutine(ParpadeoTiempoTurno());
                        AudioFX(5);
                    }
                }
                else
                {
                    if (SiEsMiTurno() && arc < 5 && !ath)
                    {
                        ath = true;
                        StartCoroutine(ParpadeoTiempoTurno());
                        AudioFX(5);
                    }
                }



                // The fill is the share of turn time left. For example, 7.5 seconds of a 15-second
                // turn gives 0.5.
                anf.fillAmount = arc / DameTiempoTurno();
            }

            if (aso)
            {
                // Actualizar la variable de tiempo
                arz = Mathf.FloorToInt(are / 60.0f);
                asa = Mathf.FloorToInt(are % 60.0f);

                texto_tiempo_partido.text = arz.ToString("00") + ":" + asa.ToString("00");

                ard = ard + Time.deltaTime;
            }

            // are is recalculated every frame even while the match clock is paused. The clamp
            // keeps it at 0 so the exact-zero test below works.
            are = juego.duracion_partido - ard;
            if (are <= 0.0f)
            {
                are = 0.0f;
            }

            if (asn)
            {
                // Online, only the player whose turn it is ends the turn. That player sends their
                // elapsed match time ard with the turn-end message, while the other side just
                // stops its turn clock and waits.
                if (arc == 0.0f)
                {
                    if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                    {
                        if (SiEsMiTurno())
                        {
                            photonView.RPC("PUNRPC_G", PhotonTargets.Others, ard);
                            TurnoFinalizado();
                        }
                        else
                        {
                            asn = false;
                        }
                    }
                    else
                    {
                        TurnoFinalizado();

                    }
                }
            }

            if (aso)
            {
                // Online, only the local team ends the match. The visitor stops its match clock
                // and waits, so the end is never triggered twice.
                if (are == 0.0f)
                {
                    if (tipo_partido == 4 || tipo_partido == 2) // FIREBASE E IOPLAY
                    {
                        if (SiSoyEquipoLocal())
                        {
                            FinPartido();
                        }
                        else
                        {
                            aso = false;
                        }   
                    }
                    else
                    {
                        FinPartido();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the power line renderers and the two arrow objects. The start-point and curve
        /// markers are hidden separately by the callers.
        /// </summary>
        private void OcultarMarcadores()
        {
            // Ocultamos marca lï¿½nea de potencia
            lineaPunteria_tercera.enabled = false;
            lineaPunteria.enabled = false;
            lineRenderer.enabled = false;
            flecha_puntero.SetActive(false);
            circulo_linea_potencia.SetActive(false);
        }
        
        /// <summary>
        /// The pitch texture is looked up by its hierarchy path, so that object must exist under
        /// this path when PREPARAR_JUEGO_1 runs.
        /// </summary>
        private void CargarCampo()
        {
            Material ptrm = GameObject.Find("/Juego/Escenario/CampoFutbol/CapaSuperior").GetComponent<MeshRenderer>().material;
            // The texture named in juego is applied to the top layer's material instance, using the
            // value 7 passed to gestor_app.DameTextura.
            ptrm.mainTexture = gestor_app.DameTextura(juego.nombre_textura_campo, 7);
        }

        /// <summary>
        /// Fills the end-of-match screen. Training uses the amf panel with no coins. Other modes
        /// use amh, with coin counters that the win coroutines animate.
        /// </summary>
        private void PantallaResultadoPartido()
        {
            Text colocalMonedas = null;
            Text covisitanteMonedas = null;
            Text ctotalMonedas = null;

            // Desactivar el botï¿½n de Pausa
            controladorAudio.Activar(false);

            GameObject pcorona_local, pcorona_visitante, pestrella_local, pestrella_visitante, pfondo_linea_local, pfondo_linea_visitante;

            // The coin Text fields are assigned only outside training. Every later use of them is
            // guarded by tipo_partido != 1.
            if (tipo_partido == 1) // ENTRENAMIENTO
            {
                amf.SetActive(true);
                amf.transform.Find("PanelLocal/MarcadorLocal").GetComponent<Text>().text = golesLocal.ToString();
                amf.transform.Find("PanelVisitante/MarcadorVisitante").GetComponent<Text>().text = golesVisitante.ToString();

                pcorona_local = amf.transform.Find("PanelLocal/CoronaLocal").gameObject;
                pcorona_visitante = amf.transform.Find("PanelVisitante/CoronaVisitante").gameObject;
                pestrella_local = amf.transform.Find("PanelLocal/EstrellasLocal").gameObject;
                pestrella_visitante = amf.transform.Find("PanelVisitante/EstrellasVisitante").gameObject;
                pfondo_linea_local = amf.transform.Find("PanelLocal/FondoLineas").gameObject;
                pfondo_linea_visitante = amf.transform.Find("PanelVisitante/FondoLineas").gameObject;

                Animator agUI = amf.GetComponent<Animator>();

                agUI.SetBool("Entrenamiento", true); // ENTRENAMIENTO PC
            }
            else
            {
                amh.SetActive(true);
                amh.transform.Find("PanelLocal/MarcadorLocal").GetComponent<Text>().text = golesLocal.ToString();
                amh.transform.Find("PanelVisitante/MarcadorVisitante").GetComponent<Text>().text = golesVisitante.ToString();

                colocalMonedas = amh.transform.Find("AnimacionMonedas/ApuestaLocal/Cantidad").GetComponent<Text>();
                covisitanteMonedas = amh.transform.Find("AnimacionMonedas/ApuestaVisitante/Cantidad").GetComponent<Text>();
                ctotalMonedas = amh.transform.Find("AnimacionMonedas/ApuestaTotal/Cantidad").GetComponent<Text>();

                pcorona_local = amh.transform.Find("PanelLocal/CoronaLocal").gameObject;
                pcorona_visitante = amh.transform.Find("PanelVisitante/CoronaVisitante").gameObject;
                pestrella_local = amh.transform.Find("PanelLocal/EstrellasLocal").gameObject;
                pestrella_visitante = amh.transform.Find("PanelVisitante/EstrellasVisitante").gameObject;
                pfondo_linea_local = amh.transform.Find("PanelLocal/FondoLineas").gameObject;
                pfondo_linea_visitante = amh.transform.Find("PanelVisitante/FondoLineas").gameObject;
            }

            // Photos are placed by role: the player's own photo apg goes on the panel of the side
            // they played.
            if (SiSoyEquipoLocal())
            {
                GameObject ptref7 = GameObject.Find("/Juego/GUI/PantallaResultadoPartido");
                ptref7.transform.Find("PanelLocal/Contenedor/Contenedor/FotoPerfil").GetComponent<Image>().sprite = apg;
                ptref7.transform.Find("PanelVisitante/Contenedor/Contenedor/FotoPerfil").GetComponent<Image>().sprite = aph;
            }
            else
            {
                GameObject ptref7 = GameObject.Find("/Juego/GUI/PantallaResultadoPartido");
                ptref7.transform.Find("PanelLocal/Contenedor/Contenedor/FotoPerfil").GetComponent<Image>().sprite = aph;
                ptref7.transform.Find("PanelVisitante/Contenedor/Contenedor/FotoPerfil").GetComponent<Image>().sprite = apg;
            }

            // The winner is decided by the score fields golesLocal and golesVisitante. Winning plays one of two sets
            // of three sources and starts the coin animation for that side. A draw shows no
            // crowns, zero stakes and the full prize unchanged.
            if (golesLocal > golesVisitante)
            {
                pcorona_local.SetActive(true);
                pestrella_local.SetActive(true);

                apw.Play();
                apx.Play();
                apy.Play();

                pfondo_linea_local.SetActive(true);
                pcorona_visitante.SetActive(false);
                pestrella_visitante.SetActive(false);
                pfondo_linea_visitante.SetActive(false);

                if (tipo_partido != 1) // En los ventas se ingresan monedas
                {
                    StartCoroutine(EfectoMonedasResultadoPartidoGanaLocal(colocalMonedas, covisitanteMonedas, ctotalMonedas));
                }
            }
            else if (golesLocal < golesVisitante)
            {
                pcorona_local.SetActive(false);
                pestrella_local.SetActive(false);
                pfondo_linea_local.SetActive(false);

                pcorona_visitante.SetActive(true);
                pestrella_visitante.SetActive(true);

                apz.Play();
                aqa.Play();
                aqb.Play();

                pfondo_linea_visitante.SetActive(true);

                if (tipo_partido != 1) // En los ventas se ingresan monedas
                {
                    StartCoroutine(EfectoMonedasResultadoPartidoGanaVisitante(colocalMonedas, covisitanteMonedas, ctotalMonedas));
                }
            }
            else
            {
                pcorona_local.SetActive(false);
                pestrella_local.SetActive(false);
                pfondo_linea_local.SetActive(false);

                pcorona_visitante.SetActive(false);
                pestrella_visitante.SetActive(false);
                pfondo_linea_visitante.SetActive(false);

                if (tipo_partido != 1) // En los ventas se ingresan monedas
                {
                    colocalMonedas.text = "0";
                    covisitanteMonedas.text = "0";

                    ctotalMonedas.text = juego.monedas_premio.ToString();
                }
            }
        }

        /// <summary>
        /// Counts the local stake down into the total. After that it drains the total to zero, with
        /// coin sounds that speed up and rise in pitch with the amount. It runs only outside
        /// training, so its training branches never run.
        /// </summary>
        private IEnumerator EfectoMonedasResultadoPartidoGanaLocal(Text colocalMonedas, Text covisitanteMonedas, Text ctotalMonedas)
        {
            // The coin sounds play on the audio source of the winning side's confetti object (the field
            // apw holds that object's ParticleSystem).
            AudioSource apw = this.apw.GetComponent<AudioSource>();
            int vrApuestaLocal = juego.monedas_entrada;
            int vrApuestaVisitante = juego.monedas_entrada;
            int vrApuestaTotal = juego.monedas_premio;

            int vrVComisional = 0;
            int vrContadorSonido = 0;
            int vrDivisor = 1;
            int vrModf = 0;


            float vrDenominador = 0.0f;
            float vrVUltima = 0.0f;
            if (tipo_partido != 1) // VENTAS
            { 
                 // The commission is a rounded-up percentage of the stake. With comision 5 and a
                 // stake of 100 it is ceil(5 * 100 / 100) = 5, which gives a local stake of 95 and
                 // a total of 190.
                 vrVComisional = Mathf.CeilToInt(juego.monedas_partida.comision * juego.monedas_entrada / 100.0f);
                 vrApuestaLocal = juego.monedas_entrada - vrVComisional;
                 vrApuestaTotal = 2 * vrApuestaLocal;

                 vrContadorSonido = 0;
                 vrDivisor = 1;
                 vrModf = 0;

                 // The commission size picks how many steps pass between pitched sounds: 30 up to
                 // 100 times vrMcMonedasEntrada, 20 up to 1000 times, and 15 above that.
                 if (vrVComisional <= 10 * vrMcMonedasEntrada)
                 {
                     vrDenominador = 30.0f;
                 }
                 else
                 {
                     vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrVComisional));
                     vrContadorSonido = (int)(Mathf.Log10((float)vrVComisional));
                     vrModf = (int)(vrVComisional % Mathf.Pow(10.0f, vrDivisor));

                     if (vrVComisional <= 100 * vrMcMonedasEntrada)
                     {
                         vrDenominador = 30.0f;
                     }
                     else if (vrVComisional <= 1000 * vrMcMonedasEntrada)
                     {
                         vrDenominador = 20.0f;
                     }
                     else
                     {
                         vrDenominador = 15.0f;
                     }
                 }
            }
           

            yield return new WaitForSeconds(1.0f);

            int vrModfT = 0;
            // Each step moves one coin from the stake to the total, at 15 steps per second.
            for (int i = vrApuestaLocal; i > 0; i = i - 1)
            {
                vrApuestaLocal = vrApuestaLocal - 1;
                colocalMonedas.text = vrApuestaLocal.ToString();

                vrApuestaTotal = vrApuestaTotal - 1;
                ctotalMonedas.text = vrApuestaTotal.ToString();

                if (tipo_partido == 1) // ENTRENAMIENTO
                {
                    vrVUltima = vrVUltima + 1.0f;
                    
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        apw.pitch = 1.0f;
                        apw.timeSamples = 0;
                        apw.PlayOneShot(swCoinFall);
                    }
                }
                else // VENTAS
                {
                    // The divisor is the number of digits minus one. With a total of 250 the
                    // modulus is 250 % 100 = 50. A sound plays when the remainder hits 0 or rises
                    // by one against the last one heard. For totals of 1 to 9 the modulus is by 1,
                    // so every step plays.
                    vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrApuestaTotal));
                    vrContadorSonido = (int)(Mathf.Log10((float)vrApuestaTotal));
                    int vrModfTNuevo = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                    if (vrModfTNuevo == 0 || vrModfTNuevo == vrModfT + 1)
                    {
                        apw.pitch = 1.0f;
                        apw.timeSamples = 0;
                        apw.PlayOneShot(swCoinFall);
                        vrModfT = vrModfTNuevo;
                    }

                    vrVUltima = vrVUltima + 1.0f;
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        // Pitch rises by a third per digit. A total of 250 has log10 of about 2.4,
                        // which truncates to 2, giving a pitch of 1.67.
                        apw.pitch = 1.0f +  vrContadorSonido / 3.0f;
                        apw.timeSamples = 0;
                        apw.PlayOneShot(swCoinFall);
                    }
                }
               

                yield return new WaitForSeconds(1.0f / 15.0f); // Linea atrevida para que sea mas rï¿½pido de 30fps a 30fps
            }

            int vrce = 0;
            int vrv = 0;
            float vrT1;
            float vrT2;
            while (true)
            {
                vrApuestaTotal = vrApuestaTotal - 1;
                // The drain stops at zero and shows 0. A total that is already 0 or below leaves
                // after a single step.
                if (vrApuestaTotal <= 0)
                {
                    vrApuestaTotal = 0;
                    ctotalMonedas.text = vrApuestaTotal.ToString();
                    break;
                }

                if (vrv == 0)
                {
                    // The pause grows slowly with the amount. A total of 1000 gives floor(4 *
                    // 1000^0.1) = floor(7.98) = 7, so it waits 0.7 seconds.
                    vrce = (int)Mathf.Floor(4.0f * Mathf.Pow(vrApuestaTotal, 0.1f));
                    vrT1 = juego.duracion_marcador_pp / vrApuestaTotal;
                    vrT2 = vrT1 / 1.0f;
                    // vrT2 is equal to vrT1, so their ratio is 1 and vrv is recomputed as 1 on
                    // every step. It then drops to 0, so each step takes the vrce wait and never
                    // the single-frame one.
                    vrv = (int)Mathf.Ceil(vrT1 / vrT2);
                }
                vrv = vrv - 1;

                ctotalMonedas.text = vrApuestaTotal.ToString();

                vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrApuestaTotal));
                vrContadorSonido = (int)(Mathf.Log10((float)vrApuestaTotal));
                vrModf = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                // A round remainder on a step that waits plays the count sound. Otherwise the fall
                // sounds follow the same rules as in the first loop.
                if (vrModf == 0 && vrv == 0)
                {
                    apw.pitch = 1.0f;
                    apw.timeSamples = 0;
                    apw.PlayOneShot(swCoinCount);
                }
                else
                {
                    int vrModfTNuevo = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                    if (vrModfTNuevo == 0 || vrModfTNuevo == vrModfT + 1)
                    {
                        apw.pitch = 1.0f;
                        apw.timeSamples = 0;
                        apw.PlayOneShot(swCoinFall);
                        vrModfT = vrModfTNuevo;
                    }

                    vrVUltima = vrVUltima + 1.0f;
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        apw.pitch = 1.0f + vrContadorSonido / 3.0f;
                        apw.timeSamples = 0;
                        apw.PlayOneShot(swCoinFall);
                    }
                }

                if (vrv == 0)
                {
                    yield return new WaitForSeconds(vrce / 10.0f);
                }
                else
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// This is the same animation as for the local team, but it counts the visitor's stake into
        /// the total and plays on the apz source.
        /// </summary>
        private IEnumerator EfectoMonedasResultadoPartidoGanaVisitante(Text colocalMonedas, Text covisitanteMonedas, Text ctotalMonedas)
        {
            AudioSource apz = this.apz.GetComponent<AudioSource>();

            int vrApuestaLocal = juego.monedas_entrada;
            int vrApuestaVisitante = juego.monedas_entrada;
            int vrApuestaTotal = juego.monedas_premio;

            int vrVComisional = 0;
            int vrContadorSonido = 0;
            int vrDivisor = 1;
            int vrModf = 0;


            float vrDenominador = 0.0f;
            float vrVUltima = 0.0f;
            if (tipo_partido != 1) // VENTAS
            {
                // The commission is computed step by step in float. It has the same value as in
                // the local version: ceil(comision * stake / 100).
                float vrVCalculo = (float)juego.monedas_partida.comision;
                float vrVCalculo2 = vrVCalculo * juego.monedas_entrada;
                float vrVCalculo3 = Mathf.Ceil(vrVCalculo2 / 100.0f);

                vrVComisional = (int)vrVCalculo3;

                vrApuestaVisitante = juego.monedas_entrada - vrVComisional;
                vrApuestaTotal = 2 * vrApuestaVisitante;

                vrContadorSonido = 0;
                vrDivisor = 1;
                vrModf = 0;

                if (vrVComisional <= 10 * vrMcMonedasEntrada)
                {
                    vrDenominador = 30.0f;
                }
                else
                {
                    vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrVComisional));
                    vrContadorSonido = (int)(Mathf.Log10((float)vrVComisional));
                    vrModf = (int)(vrVComisional % Mathf.Pow(10.0f, vrDivisor));

                    if (vrVComisional <= 100 * vrMcMonedasEntrada)
                    {
                        vrDenominador = 30.0f;
                    }
                    else if (vrVComisional <= 1000 * vrMcMonedasEntrada)
                    {
                        vrDenominador = 20.0f;
                    }
                    else
                    {
                        vrDenominador = 15.0f;
                    }
                }
            }
            

            yield return new WaitForSeconds(1.0f);

            int vrModfT = 0;
            for (int i = vrApuestaVisitante; i > 0; i = i - 1)
            {
                vrApuestaVisitante = vrApuestaVisitante - 1;
                covisitanteMonedas.text = vrApuestaVisitante.ToString();

                vrApuestaTotal = vrApuestaTotal - 1;
                ctotalMonedas.text = vrApuestaTotal.ToString();

                if (tipo_partido == 1) // ENTRENAMIENTO
                {
                    vrVUltima = vrVUltima + 1.0f;
                    
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        apz.pitch = 1.0f;
                        apz.timeSamples = 0;
                        apz.PlayOneShot(swCoinFall);
                    }
                }
                else // VENTAS
                {
                    vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrApuestaTotal));
                    vrContadorSonido = (int)(Mathf.Log10((float)vrApuestaTotal));
                    int vrModfTNuevo = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                    if (vrModfTNuevo == 0 || vrModfTNuevo == vrModfT + 1)
                    {
                        apz.pitch = 1.0f;
                        apz.timeSamples = 0;
                        apz.PlayOneShot(swCoinFall);
                        vrModfT = vrModfTNuevo;
                    }

                    vrVUltima = vrVUltima + 1.0f;
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        apz.pitch = 1.0f + vrContadorSonido / 3.0f;
                        apz.timeSamples = 0;
                        apz.PlayOneShot(swCoinFall);
                    }
                }
                
                yield return new WaitForSeconds(1.0f / 15.0f); // Linea atrevida para que sea mas rï¿½pido de 30fps a 30fps
            }

            int vrce = 0;
            int vrv = 0;
            float vrT1;
            float vrT2;
            while (true)
            {
                vrApuestaTotal = vrApuestaTotal - 1;
                if (vrApuestaTotal <= 0)
                {
                    vrApuestaTotal = 0;
                    ctotalMonedas.text = vrApuestaTotal.ToString();
                    break;
                }

                if (vrv == 0)
                {
                    vrce = (int)Mathf.Floor(4.0f * Mathf.Pow(vrApuestaTotal, 0.1f));
                    vrT1 = juego.duracion_marcador_pp / vrApuestaTotal;
                    vrT2 = vrT1 / 1.0f;
                    vrv = (int)Mathf.Ceil(vrT1 / vrT2);
                }
                vrv = vrv - 1;

                ctotalMonedas.text = vrApuestaTotal.ToString();

                vrDivisor = Mathf.FloorToInt(Mathf.Log10((float)vrApuestaTotal));
                vrContadorSonido = (int)(Mathf.Log10((float)vrApuestaTotal));
                vrModf = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                if (vrModf == 0 && vrv == 0)
                {
                    apz.pitch = 1.0f;
                    apz.timeSamples = 0;
                    apz.PlayOneShot(swCoinCount);
                }
                else
                {
                    int vrModfTNuevo = (int)(vrApuestaTotal % Mathf.Pow(10.0f, vrDivisor));
                    if (vrModfTNuevo == 0 || vrModfTNuevo == vrModfT + 1)
                    {
                        apz.pitch = 1.0f;
                        apz.timeSamples = 0;
                        apz.PlayOneShot(swCoinFall);
                        vrModfT = vrModfTNuevo;
                    }

                    vrVUltima = vrVUltima + 1.0f;
                    if (vrVUltima > vrDenominador)
                    {
                        vrVUltima = 0.0f;
                        apz.pitch = 1.0f + vrContadorSonido / 3.0f;
                        apz.timeSamples = 0;
                        apz.PlayOneShot(swCoinFall);
                    }
                }

                if (vrv == 0)
                {
                    yield return new WaitForSeconds(vrce / 10.0f);
                }
                else
                {
                    yield return null;
                }
            }
        }


        /// <summary>
        /// Turns off pause, then plays the coin animations under the second and third children of
        /// amj one after another. Each waits a random 0.05 to 0.10 seconds, so the coins land
        /// staggered.
        /// </summary>
        private IEnumerator ActivarMonedasEfectoVersus()
        {
            controladorAudio.Activar(false); // Desactivar el botï¿½n de Pausa

            // amj must have at least three children, and every coin under child 1 and child 2
            // needs an Animation component.
            int vrClose = amj.transform.GetChild(1).transform.childCount;
            for (int i = 0; i < vrClose; i = i + 1)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.10f));
                amj.transform.GetChild(1).transform.GetChild(i).GetComponent<Animation>().Play();
            }

            vrClose = amj.transform.GetChild(2).transform.childCount;
            for (int i = 0; i < vrClose; i = i + 1)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.10f));
                amj.transform.GetChild(2).transform.GetChild(i).GetComponent<Animation>().Play();
            }
        }

    }
}
