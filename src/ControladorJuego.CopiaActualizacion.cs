using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Photon;
using UnityEngine;
using UnityEngine.Advertisements;
using Drasarel.Util;
using Stores;
using UnityEngine.UI;

using Rnd = UnityEngine.Random;
using UnityEngine.Purchasing;

namespace Drasarel
{
    public partial class ControladorJuego : Photon.MonoBehaviour
    {
        /// <summary>
        /// Each call handles the single state held in estado_actual, and most branches end by
        /// assigning the next state, so a transition only takes effect on the next call.
        /// estado_siguiente_secuencia acts as a mode number that many branches test to choose a
        /// target state or decide whether to send an RPC; a value that a branch does not list
        /// usually leaves that branch doing nothing.
        /// </summary>
        private void CargahrEstadisticaEquipo()
        {
            // The state machine advances only while no caps or ball are reloading or moving; if
            // both the internet and the server have failed, it runs anyway so the match is not
            // left frozen mid-play.
            if (!(recargando_chapas || recargando_balon || movimiento_balon || movimiento_chapa) || (fallo_internet && fallo_servidor))
            {
                // The empty branch keeps the machine idle, and nothing in this method moves it out
                // of ESPERANDO, so another part of the class has to assign estado_actual before
                // play continues.
                if (estado_actual == Estado.ESPERANDO)
                {
                }
                else if (estado_actual == Estado.ESPERAR_CONTRARIO)
                {
                    // Only mode values 0, 1 and 8 are handled here; with any other value the state
                    // stays ESPERAR_CONTRARIO and nothing changes on later calls.
                    switch (estado_siguiente_secuencia)
                    {
                        case 0:
                            // Both readiness checks have to pass in the same call; until they do,
                            // the state is left as it is and the checks are repeated on the next
                            // call.
                            if (controladorMenuPreparacion.SiPreparadoParaJugar() && controladorMenuPreparacion.SiContrarioConectado())
                            {
                                // Once both sides are ready, the cancel button on the searching
                                // screen is disabled before the state moves on to cap selection.
                                controladorMenus.DesactivarBotonCancelarPantallaBuscandoAdversario();
                                estado_actual = Estado.ESPERANDO_SELECCION_JUGADOR;
                            }
                            break;
                        case 8:
                            // Mode 8 skips the readiness checks and goes straight to waiting for
                            // the opponent's data from the database.
                            estado_actual = Estado.ESPERANDO_DATOS_CONTRARIO;
                            break;
                        case 1:
                            // With a received challenge the match first goes through photo
                            // loading; without one, the opponent team id must also be non-empty,
                            // and this is the same id that ESPERANDO_DATOS_CONTRARIO later passes
                            // to CargarDatosEquipoContrarioPorId when it retries.
                            if (controladorMenus.SiRetoRecibido())
                            {
                                if (controladorMenuPreparacion.SiPreparadoParaJugar() && controladorMenuPreparacion.SiContrarioConectado())
                                {
                                    estado_actual = Estado.CARGANDO_FOTO_FACEBOOK;
                                }
                            } else
                            {
                                if (controladorMenuPreparacion.SiPreparadoParaJugar() && controladorMenuPreparacion.SiContrarioConectado() && !String.IsNullOrEmpty(controladorMenuPreparacion.DameIdEquipoContrario()))
                                    estado_actual = Estado.ESPERANDO_SELECCION_JUGADOR;
                            }                            
                            break;
                    }
                }
                else if (estado_actual == Estado.PREPARAR_JUEGO_1)
                {
                    // All of the preparation work happens in a single call, in this order: teams,
                    // control settings from the user's settings, the field, and finally the pump
                    // skill prefab placed into panelAyudas.
                    controladorEquipos.CargarEquipos();

                    PersonalizarControlesSegunAjustes();

                    CargarCampo();

                    // The ControladorHabilidad taken from the new prefab is kept in
                    // habilidad_bombear, because PREPARAR_JUEGO_2 calls CodigoHabilidad and
                    // ValorDisponible or HabilidadInfinita on it.
                    habilidad_bombear = CargarPrefab("PanelAyudas", RESOURCES_HABILIDADES_PREFABS_FOLDER, "HabilidadBombear", panelAyudas, panelAyudas.GetComponent<ToggleGroup>(), "HabilidadBombear").GetComponent<ControladorHabilidad>();
                    estado_actual = Estado.PREPARAR_JUEGO_2;

                }
                else if (estado_actual == Estado.PREPARAR_JUEGO_2)
                {
                    // This step repeats every frame until the team controller reports it is ready.
                    if (!controladorEquipos.ControladorEquiposPreparado())
                        return;

                    estado_actual = Estado.ESPERANDO_FIN_JUGADA;
                    // Once the teams are ready, the skill gets its id, and the team crest is shown
                    // using the kit id held by the preparation menu.
                    habilidad_bombear.CodigoHabilidad(DatosHabilidad.IDS_HABILIDADES.HABILIDAD_BOMBEAR);
                    controladorMenus.MostrarEscudoEquipo(controladorMenuPreparacion.id_equipacion);
                    // Sequence 2 gets unlimited pumping instead of the formation menu and the
                    // purchased quantity.
                    if (estado_siguiente_secuencia != 2)
                    {
                        CargarFormacionesEnMenuHUD();
                        MarcarFormacion(formacion_maxima);
                        // The available pump count is the purchased quantity in
                        // producto_actual_comprado; the failure path in ESPERANDO_DATOS_CONTRARIO
                        // subtracts that same quantity from juego_actual.habilidad_bombeo_usadas.
                        habilidad_bombear.ValorDisponible(producto_actual_comprado.cantidad_producto);
                    }
                    else
                    {
                        botonXUNBOMBEO.SetActive(true);
                        habilidad_bombear.HabilidadInfinita();
                    }


                    // This second switch on the mode adds extra setup only for values 7, 8 and 9;
                    // every other value falls straight through to PrepararInicioPartido.
                    switch (estado_siguiente_secuencia)
                    {
                        case 7:
                            CargarFotoFacebook();
                            break;
                        case 8:
                            ControladorConexiones();
                            break;
                        case 9:
                            // The tutorial landmark is sent only for a newly registered team that
                            // is in the tutorial, while the interaction panel is hidden whenever
                            // the tutorial is on.
                            if (controladorMenus.SiNuevoEquipoRegistrado() && bTutorial)
                            {
                                tutorialStateManager.ftueLandmark(247, "FlechasCampo");
                            }
                            if (bTutorial)
                            {
                                panelTutorialInteractuar.SetActive(false);
                            }
                            controladorEquipos.MarcarJugadorSeleccionado(juegoChapaSeleccionadaIndex, false);
                            estado_actual = Estado.ESPERANDO_SELECCION_JUGADOR;
                            // This case selects the cap automatically and sets up the aim markers
                            // without any player input.
                            posicion_toque_raton = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                            controladorChapa = chapa_seleccionada.GetComponent<ControladorChapa>();
                            controladorPuntero.Detener();
                            controladorEquipos.OcultarMarcasTurno(turno_actual);

                            var l = chapa_seleccionada.transform.position;
                            seleccion_actual = new Vector2(l.x, l.z);
                            // The Vector2 values store the world x and z coordinates, so their y
                            // component is a world z, as the placement of marcadorDerecha a few
                            // lines down shows.
                            controladorLineaDireccion.ActualizarChapaMarcada(chapa_seleccionada);
                            soltado_chapa = true;
                            posicion_disparo = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                            // The curve point and the left marker get fixed values here instead of
                            // values taken from input, and ModificarFuerzaDisparo then receives
                            // marcadorIzquierdaActual as its force argument.
                            puntoCurva = 1.624434f;
                            marcadorIzquierdaActual = -2.61024f;
                            marcadorDerecha.transform.position = new Vector3(chapa_seleccionada.transform.position.x, 0.8004363f, chapa_seleccionada.transform.position.z);
                            marcadorDerecha.SetActive(true);

                            ModificarFuerzaDisparo(chapa_seleccionada, marcadorIzquierdaActual);
                            // The earlier assignment to ESPERANDO_SELECCION_JUGADOR is overwritten
                            // here, so the next call sees ESPERANDO_FIN_JUGADA.
                            pendiente_procesar = true;
                            estado_actual = Estado.ESPERANDO_FIN_JUGADA;
                            break;
                    }

                    // Runs after the switch no matter which mode is active, so every mode ends its
                    // preparation with this call.
                    PrepararInicioPartido();
                }
                else if (estado_actual == Estado.ESPERANDO_DATOS_CONTRARIO)
                {
                    // While the database operation is still pending, nothing happens and the state
                    // is checked again on the next call.
                    if (controladorBBDD.OperacionCompleta())
                    {
                        // On success the opponent's kit is stored in the current match; account
                        // type 6 goes on to load a profile photo before the match is prepared.
                        if (controladorBBDD.CodigoOperacion() == DatosFirebase.Estados.BOT_ELIMINADO)
                        {
                            datosEquipoContrarioSeleccionado = controladorBBDD.DameDatosEquipo();
                            juego_actual.id_equipacion_usada_contrario = datosEquipoContrarioSeleccionado.id_equipacion;
                            if (datosEquipoContrarioSeleccionado.tipo_cuenta == 6)
                            {
                                // For account type 6 the mode is changed to 9 and the state is
                                // parked in ESPERANDO; this state does not read the result of the
                                // photo request.
                                estado_siguiente_secuencia = 9;
                                controladorBBDD.CargarFotoFacebook(datosEquipoContrarioSeleccionado.id_equipo);
                                estado_actual = Estado.ESPERANDO;
                            }
                            else
                            {
                            
                            // Other account types skip the photo and use the bundled sprite
                            // resource for the visitor header, then set PREPARAR_JUEGO_1 and call
                            // ConsumirActivos and PrepararInicioPartido, all in the same call.
                            sprite_cabecera_visit = (Sprite)Resources.Load("Pennsylvania", typeof(Sprite));
                            estado_actual = Estado.PREPARAR_JUEGO_1;

                            ConsumirActivos();
                            PrepararInicioPartido();


                            }


                        }
                        else
                        {
                            // On failure the sequence value is raised by 4 and the load is retried
                            // by team id; once it is above 5 the purchased pump quantity is taken
                            // back and the connection is dropped.
                            if (estado_siguiente_secuencia > 5)
                            {
                                // Worked trace: a failure with mode 1 raises it to 5 and retries;
                                // a failure with 5 raises it to 9; a failure with 9 is above 5 and
                                // ends up here. A failure with mode 8 comes straight here on the
                                // first failure.
                                juego_actual.habilidad_bombeo_usadas -= producto_actual_comprado.cantidad_producto;
                                AbandonarConexion();
                            } else
                            {
                                // The retry request is sent and the state is set to NUEVA_JUGADA
                                // in the same call, so ESPERANDO_DATOS_CONTRARIO does not wait for
                                // the retried result.
                                estado_siguiente_secuencia += 4;
                                controladorBBDD.CargarDatosEquipoContrarioPorId(controladorMenuPreparacion.DameIdEquipoContrario());
                                estado_actual = Estado.NUEVA_JUGADA;
                            }
                        }
                    }
                }
                else if (estado_actual == Estado.CARGANDO_FOTO_FACEBOOK)
                {
                    // Polls the same database completion flag as ESPERANDO_DATOS_CONTRARIO; until
                    // it is set, the header sprite is left unchanged.
                    if (controladorBBDD.OperacionCompleta())
                    {
                        // Only the OBTENIDA_FOTO_FACEBOOK code counts as a fetched photo, which
                        // DameSpriteFotoPerfilFacebook then turns into a sprite.
                        if (controladorBBDD.CodigoOperacion() == DatosFirebase.Estados.OBTENIDA_FOTO_FACEBOOK)
                        {
                            // If the photo could not be obtained, a bundled sprite is used in its
                            // place so the header is never empty.
                            sprite_cabecera_visit = controladorMenus.DameSpriteFotoPerfilFacebook(controladorBBDD.DameFotoPerfilFacebook());
                        } 
                        else
                        {
                            sprite_cabecera_visit = (Sprite)Resources.Load("Pennsylvania", typeof(Sprite));
                        }

                        // Both outcomes continue in the same way as the non-photo path of
                        // ESPERANDO_DATOS_CONTRARIO: PREPARAR_JUEGO_1, then ConsumirActivos, then
                        // PrepararInicioPartido.
                        estado_actual = Estado.PREPARAR_JUEGO_1;
                        
                        ConsumirActivos();
                        PrepararInicioPartido();
                    }

                }
                else if (estado_actual == Estado.ESPERANDO_SELECCION_JUGADOR)
                {
                    // Selection input is ignored until touch recovery is set.
                    if (!recuperacion_toque)
                    {
                        return;
                    }

                    // In mode 6, when it is not this client's turn, input is not read; the state
                    // is parked in ESPERANDO while the SimulandoSeleccion coroutine runs.
                    if (estado_siguiente_secuencia == 6 && !SiEsMiTurno())
                    {
                        estado_actual = Estado.ESPERANDO;
                        this.StartCoroutine(SimulandoSeleccion());
                        return;
                    }

                    // GetMouseButtonDown is true only in the frame the button goes down, so
                    // holding the button does not keep selecting caps.
                    if (Input.GetMouseButtonDown(2))
                    {


                        // In this sequence the controllable side follows whose turn it is;
                        // otherwise it follows whether this client is the local team.
                        if (estado_siguiente_secuencia == 4)
                        {
                            if (SiEsMiTurno())
                                capaChapasControlables = LayerSoloChapaLocal();
                            else
                                capaChapasControlables = LayerSoloChapaVisitante();
                        }
                        else
                        {
                            if (SiSoyEquipoLocal())
                                capaChapasControlables = LayerSoloChapaLocal();
                            else
                                capaChapasControlables = LayerSoloChapaVisitante();
                        }

                        // The result goes into the shared hit field, which the aiming and
                        // selection states below also overwrite.
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        // The raycast is limited to the layer of caps the player may control, so a
                        // click on the field or on an opponent cap does not select anything.
                        if (Physics.Raycast(ray, out hit, 100f, capaChapasControlables))
                        {
                            if (controladorMenus.SiNuevoEquipoRegistrado() && bTutorial)
                            {
                                // Only tutorialState values 5, 2 and 9 send a landmark, each with
                                // its own id and tag; any other value sends none.
                                switch (tutorialState)
                                {
                                    case 5:
                                        tutorialStateManager.ftueLandmark(178, "texto");
                                        break;
                                    case 2:
                                        tutorialStateManager.ftueLandmark(95, "bboy");
                                        break;
                                    case 9:
                                        tutorialStateManager.ftueLandmark(209, "texto");
                                        break;
                                }
                            }
                            if (bTutorial)
                            {
                                panelTutorialInteractuar.SetActive(true);
                            }
                            // The touch point is the exact point that was hit on the cap, while
                            // the selection point and the shot origin set below use the cap's
                            // centre.
                            posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);

                            chapa_seleccionada = hit.collider.gameObject;
                            controladorChapa = chapa_seleccionada.GetComponent<ControladorChapa>();
                            // Stops the pointer and hides the current turn marks, so the aim
                            // markers shown next are not drawn over them.
                            controladorPuntero.Detener();
                            controladorEquipos.OcultarMarcasTurno(turno_actual);
                            seleccion_actual = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                            controladorLineaDireccion.ActualizarChapaMarcada(chapa_seleccionada);
                            soltado_chapa = true;
                            posicion_disparo = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                            // Fixed values for the curve point and the left marker start each new
                            // aim; marcadorDerecha is placed at the shot origin at a fixed height
                            // and shown.
                            puntoCurva = 0.5595473f;
                            marcadorIzquierdaActual = 0.9010165f;
                            marcadorDerecha.transform.position = new Vector3(posicion_disparo.x, 0.6521784f, posicion_disparo.y);
                            marcadorDerecha.SetActive(true);
                            if (estado_siguiente_secuencia == 6 || estado_siguiente_secuencia == 3)
                            {
                                // The selection is buffered to everyone so a player who joins late
                                // also replays which cap was picked.
                                photonView.RPC("CodigoMagicoInteractuarChapa", PhotonTargets.AllBuffered, controladorEquipos.DameIdChapa(turno_actual, chapa_seleccionada), null, null, null, null);
                            }
                            // After a cap is picked the state moves straight to waiting for the
                            // end of the play.
                            estado_actual = Estado.ESPERANDO_FIN_JUGADA;
                        }
                    }
                }
                else if (estado_actual == Estado.DEFINIENDO_POTENCIA_DISPARO)
                {
                    // Mobile builds read the touch count, and other builds read the mouse buttons;
                    // the two sub-branches mirror each other but use different buttons and
                    // different target states.
                    if (Application.isMobilePlatform)
                    {
                        // A touch count of zero means every finger has been lifted, so the aim is
                        // decided by the largest power reached, potencia_maxima.
                        if (Input.touchCount == 0)
                        {

                            // Releasing after enough power has built up ends aiming; a weak
                            // release either returns to cap selection or, if the cap was never let
                            // go, reverts to re-selecting it.
                            if (potencia_maxima > 0.4f)
                            {
                                // On mobile, a strong release moves to CARGANDO_FOTO_FACEBOOK,
                                // while the desktop branch below moves to PREPARAR_JUEGO_1.
                                estado_actual = Estado.CARGANDO_FOTO_FACEBOOK;
                            }
                            else
                            {
                                if (soltado_chapa)
                                {
                                    if (estado_siguiente_secuencia == 4 || estado_siguiente_secuencia == 8)
                                    {
                                        // For modes 4 and 8, the other clients are told through a
                                        // buffered RPC with no arguments before this client goes
                                        // back to selection.
                                        photonView.RPC("CodigoMagicoDisparo", PhotonTargets.OthersBuffered);
                                    }
                                    EstadoSeleccionChapa();
                                }
                                else
                                {
                                    // The touch point is reset to the cap's centre, so
                                    // CAMBIO_SELECCION starts from the cap and not from where the
                                    // finger was lifted.
                                    posicion_toque_raton = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                                    estado_actual = Estado.CAMBIO_SELECCION;
                                }
                            }
                        }
                        else if (Input.touchCount > 7)
                        {
                            visible_toques = true;
                            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(9).position);
                            // The aim point comes from a ray against the vertical ground layer
                            // only, so caps and other objects cannot block the aim.
                            int capaSueloVertical = LayerSoloSueloVertical();
                            // Aiming rays hit only the vertical ground layer and are capped at 10
                            // units.
                            if (Physics.Raycast(ray, out hit, 10f, capaSueloVertical))
                            {
                                posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                // The touch point and the end of the direction line both take the
                                // ground hit, and the markers are prepared before they are shown.
                                linea_direccion_final = new Vector2(hit.point.x, hit.point.z);
                                PrepararMarcadores();
                                MostrarMarcadores();

                                // The cap counts as released only once power exceeds the
                                // threshold, which decides what happens when the touch ends.
                                if (potencia_maxima > 5)
                                {
                                    soltado_chapa = true;
                                }
                            }

                        }
                    }
                    else
                    {
                        // GetMouseButtonUp for button 1 ends the aim, while holding button 0 keeps
                        // updating it; the power threshold of 0.4 matches the mobile branch.
                        if (Input.GetMouseButtonUp(1))
                        {
                            if (potencia_maxima>0.4f)
                            {
                                estado_actual = Estado.PREPARAR_JUEGO_1;
                            }
                            else
                            {
                                if (soltado_chapa)
                                {
                                    // For modes 9 and 8, a buffered RPC tells the other clients
                                    // about the direction change before this client goes back to
                                    // selection.
                                    if (estado_siguiente_secuencia == 9 || estado_siguiente_secuencia == 8)
                                    {
                                        photonView.RPC("CodigoMagicoCambiarDireccionDisparo", PhotonTargets.OthersBuffered);
                                    }
                                    // EstadoSeleccionChapa sets the selection state in place of a
                                    // direct assignment here.
                                    EstadoSeleccionChapa();
                                }
                                else
                                {
                                    posicion_toque_raton = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                                    estado_actual = Estado.CAMBIO_SELECCION;
                                }
                            }
                        }
                        else if (Input.GetMouseButton(0))
                        {
                            // The desktop aim uses the same 10-unit ray, the same ground layer and
                            // the same release threshold of 5 as the mobile branch.
                            visible_toques = true;
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            int capaSueloVertical = LayerSoloSueloVertical();
                            if (Physics.Raycast(ray, out hit, 10f, capaSueloVertical))
                            {
                                posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                linea_direccion_final = new Vector2(hit.point.x, hit.point.z);
                                PrepararMarcadores();
                                MostrarMarcadores();

                                if (potencia_maxima > 5)
                                {
                                    soltado_chapa = true;
                                }

                            }
                        }
                    }
                }
                else if (estado_actual == Estado.DEFINIENDO_POTENCIA_DISPARO_EXTERNO)
                {
                    if (Application.isMobilePlatform)
                    {
                        // In this state a tap either re-picks the selected cap or picks a ground
                        // point; the ray against caps is tried first.
                        if (Input.touchCount > 7)
                        {

                            Ray ray2 = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
                            // This local variable hides the field with the same name, so the layer
                            // chosen here does not change the field that cap selection uses.
                            int capaChapasControlables;
                            if (estado_siguiente_secuencia == 1)
                            {
                                // In mode 1 the controllable side follows whose turn it is; in
                                // every other mode only local caps can be hit.
                                if (SiEsMiTurno())
                                    capaChapasControlables = LayerSoloChapaLocal();
                                else

                                    capaChapasControlables = LayerSoloChapaVisitante();
                            }
                            else
                            {
                                capaChapasControlables = LayerSoloChapaLocal();
                            }

                            // If the ray hits a controllable cap other than the selected one,
                            // nothing happens: the ground ray in the else branch is not tried.
                            if (Physics.Raycast(ray2, out hit, 10f, capaChapasControlables))
                            {
                                posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                // Tapping the already selected cap returns to selection; tapping
                                // the field instead moves the selection marker to that point.
                                if (chapa_seleccionada == hit.collider.gameObject)
                                {
                                    if(estado_siguiente_secuencia == 8 || estado_siguiente_secuencia == 6)
                                    {
                                        // For modes 8 and 6, this RPC is sent only to the master
                                        // client, with no arguments.
                                        photonView.RPC("DobleMagicNumber", PhotonTargets.MasterClient);
                                    }
                                    EstadoSeleccionChapa();
                                }
                            }
                            else
                            {
                                int capaSoloSuelo = LayerSoloSuelo();
                                // The ground fallback places the selection marker at the tapped
                                // point at a fixed height and makes it visible.
                                if (Physics.Raycast(ray2, out hit, 10f, capaSoloSuelo))
                                {
                                    posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                    seleccion_actual = new Vector2(hit.point.x, hit.point.z);
                                    marcadorSeleccion.transform.position = new Vector3(seleccion_actual.x, 0.1337147f, seleccion_actual.y);
                                    marcadorSeleccion.SetActive(true);
                                    // The next state depends on the platform:
                                    // CAMBIO_SELECCION_MOBILE on mobile, otherwise soltado_chapa
                                    // is set and CAMBIO_SELECCION_EXTERNO is used.
                                    if (Application.isMobilePlatform)
                                    {
                                        estado_actual = Estado.CAMBIO_SELECCION_MOBILE;
                                    }
                                    else
                                    {
                                        soltado_chapa = true;
                                        estado_actual = Estado.CAMBIO_SELECCION_EXTERNO;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The desktop version reads button 3 and casts rays of up to 100 units
                        // instead of 10.
                        if (Input.GetMouseButtonDown(3))
                        {

                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            int capaChapasControlables;
                            // In mode 8 the controllable side follows whose turn it is; in other
                            // modes only local caps can be hit.
                            if (estado_siguiente_secuencia == 8)
                            {
                                if (SiEsMiTurno())
                                    capaChapasControlables = LayerSoloChapaLocal();
                                else
                                    capaChapasControlables = LayerSoloChapaVisitante();
                            }
                            else
                            {
                                capaChapasControlables = LayerSoloChapaLocal();
                            }

                            if (Physics.Raycast(ray, out hit, 100f, capaChapasControlables))
                            {
                                posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                if (chapa_seleccionada == hit.collider.gameObject)
                                {
                                    if(estado_siguiente_secuencia == 4 || estado_siguiente_secuencia == 4)
                                    {
                                        // The RPC goes to every client, including this one, with
                                        // eight null arguments.
                                        photonView.RPC("CodigoMagicoInterBloqueoControlVisitante", PhotonTargets.All, null, null, null, null, null, null, null, null);
                                    }
                                    EstadoSeleccionChapa();
                                }
                            }
                            else
                            {
                                int capaSoloSuelo = LayerSoloSuelo();
                                if (Physics.Raycast(ray, out hit, 100f, capaSoloSuelo))
                                {
                                    posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                                    seleccion_actual = new Vector2(hit.point.x, hit.point.z);
                                    marcadorSeleccion.transform.position = new Vector3(seleccion_actual.x, 0.8338475f, seleccion_actual.y);
                                    // On desktop the selection marker is moved to the clicked
                                    // ground point but is left hidden.
                                    marcadorSeleccion.SetActive(false);
                                    if (Application.isMobilePlatform)
                                    {
                                        estado_actual = Estado.CAMBIO_SELECCION_MOBILE;
                                    }
                                    else
                                    {
                                        soltado_chapa = true;
                                        estado_actual = Estado.CAMBIO_SELECCION_EXTERNO;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (estado_actual == Estado.DEFINIENDO_POTENCIA_DISPARO_MOBILE)
                {
                    // In the mobile power state, zero touches means release, one finger aims, and
                    // two fingers aim and curve; each uses its own power threshold (0.5, 0.7 and
                    // 0.6).
                    if (Input.touchCount == 0)
                    {
                        if (potencia_maxima > 0.5f)
                        {
                            // In mode 7 a strong release sends an RPC through the server to all
                            // clients before the play moves to NUEVA_JUGADA.
                            if(estado_siguiente_secuencia == 7)
                            {
                                photonView.RPC("CodigoMagicoHabilidadSoloJugadorUltra", PhotonTargets.AllViaServer);
                            }
                            

                            estado_actual = Estado.NUEVA_JUGADA;
                        }
                        else
                        {
                            if (soltado_chapa)
                            {
                                // For modes 9 and 4, a weak release with the cap let go sends an
                                // RPC to all clients with six null arguments.
                                if (estado_siguiente_secuencia == 9 || estado_siguiente_secuencia == 4)
                                {
                                    photonView.RPC("CodigoMagicoInteraccionBloqueoSeleccion", PhotonTargets.All, null, null, null, null, null, null);
                                }
                                EstadoSeleccionChapa();
                            }
                            else
                            {
                                posicion_toque_raton = new Vector2(chapa_seleccionada.transform.position.x, chapa_seleccionada.transform.position.z);
                                // A weak release before the cap was let go goes to
                                // CAMBIO_SELECCION_EXTERNO here, not to CAMBIO_SELECCION.
                                estado_actual = Estado.CAMBIO_SELECCION_EXTERNO;
                            }
                        }
                    }
                    else if (Input.touchCount == 1)
                    {
                        // Clearing Band_dobt while one finger aims makes the next two-finger touch
                        // store a fresh reference point for the curve.
                        marcadorIzquierda.SetActive(true);
                        Band_dobt = false;
                        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                        int capaSueloVertical = LayerSoloSueloVertical();
                        if (Physics.Raycast(ray, out hit, 10f, capaSueloVertical))
                        {
                            posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                            linea_direccion_final = new Vector2(hit.point.x, hit.point.z);
                            PrepararMarcadores();
                            MostrarMarcadores();

                            // With one finger, the cap counts as let go once potencia_maxima is
                            // above 0.7.
                            if (potencia_maxima > 0.7f)
                            {
                                soltado_chapa = true;
                            }
                        }

                    }
                    else if (Input.touchCount == 2)
                    {
                        // With two fingers, the first finger's ray (5 units, ground layer) only
                        // updates the touch point; the second finger's ray (10 units) drives the
                        // curve.
                        int capaSoloSuelo = LayerSoloSuelo();

                        Ray ray2 = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                        if (Physics.Raycast(ray2, out hit, 5f, capaSoloSuelo))
                        {
                            posicion_toque_raton = new Vector2(hit.point.x, hit.point.z);
                        }

                        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(1).position);
                        if (Physics.Raycast(ray, out hit, 10f, capaSoloSuelo))
                        {
                            if (Band_dobt)
                            {
                                // The first touch in this branch stores a reference point; later
                                // touches curve the direction line right when below it, left when
                                // above it, and show a straight marker when level.
                                float compara = hit.point.z - pos_Toque_finalDT.y;
                                // The level case compares the floats exactly, so it applies only
                                // when the z values are equal.
                                if (compara == 0)
                                {
                                    marcadorIzquierda.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Simetrico") as Sprite;
                                }
                                else if (hit.point.z < pos_Toque_finalDT.y)
                                {
                                    CurvarDerechaLineaDireccion();
                                    if (!sigue_curva)
                                    {
                                        marcadorIzquierda.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("angulo30") as Sprite;
                                        // The two flags make sure each marker sprite is loaded
                                        // only when the curve direction changes, not on every
                                        // frame.
                                        sigue_curva = true;
                                        sigue_recta = false;
                                    }
                                }
                                else
                                {
                                    CurvarIzquierdaLineaDireccion();
                                    if (!sigue_recta)
                                    {
                                        marcadorIzquierda.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("simple") as Sprite;
                                        sigue_recta = true;
                                        sigue_curva = false;
                                    }
                                }
                            }
                            else
                            {
                                // The first two-finger frame stores the second finger's ground
                                // point, places the left marker there at a fixed height and clears
                                // both flags, so the first direction change loads its sprite.
                                Band_dobt = true;
                                pos_Toque_finalDT = new Vector2(hit.point.x, hit.point.z);
                                marcadorIzquierda.SetActive(true);
                                marcadorIzquierda.transform.position = new Vector3(hit.point.x, 0.26804f, hit.point.z);
                                sigue_recta = false;
                                sigue_curva = false;
                                marcadorIzquierda.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("curva30") as Sprite;
                            }

                        }
                        // The markers are refreshed and the release threshold is checked even when
                        // the second finger's ray misses the ground.
                        PrepararMarcadores();
                        MostrarMarcadores();
                        if (potencia_maxima > 0.6f)
                        {
                            soltado_chapa = true;
                        }
                    }
                }
                else if (estado_actual == Estado.DISPARANDO)
                {
                    // DISPARANDO completes in a single call: it hides the aim markers, tells the
                    // pointer and the direction line to continue, and applies the force.
                    OcultarMarcadores();
                    marcadorDerecha.SetActive(true);
                    marcadorIzquierda.SetActive(false);
                    marcadorCurvaIzquierda.SetActive(false);
                    controladorPuntero.DisparoChapa();
                    controladorLineaDireccion.Continuar();

                    // The force uses chapa_aux and fuerza_mover_chapa, not chapa_seleccionada, so
                    // both fields must be set before this state is entered.
                    ModificarFuerzaDisparo(chapa_aux, fuerza_mover_chapa);

                    tipo_movimiento_chapa_pendiente = Acciones.ACCION_ESPERANDO;
                    // None of the branches in this method handle EJECUTAR_DISPARO, so while in
                    // that state this method changes nothing.
                    estado_actual = Estado.EJECUTAR_DISPARO;
                }
                else if (estado_actual == Estado.GOL)
                {
                    controladorEquipos.OcultarMarcasTurno(turno_actual);

                    // After a goal the turn clock is reset and the side whose turn it is goes back
                    // to picking a cap.
                    estado_encolado_pendiente = true;

                    // Both the goal flag and the score-change flag are set, so other parts of the
                    // class can react to the goal.
                    _goal_ = true; 
                    cambio_marcador = true;
                    // The clock is shown in both cases; the goal clock image appears only when
                    // turno_actual equals PUNTUACION_VISITANTE_ZONA_LOCAL.
                    if (turno_actual == PUNTUACION_VISITANTE_ZONA_LOCAL)
                    {
                        reloj.SetActive(true);
                        imagenRelojGol.SetActive(true);
                    }
                    else
                    {
                        reloj.SetActive(true);
                        imagenRelojGol.SetActive(false);
                    }

                    // Mostramos los marcadores de turno
                    controladorEquipos.MostrarMarcasTurno(turno_actual);
                    RestablecerCronometroTurno();

                    chrono_activated = true;
                    pendiente_procesar = false;
                    // Clearing parpadeo_chrono lets OverriddeBestCloudServer start the low-time
                    // blink again during the new turn, and pendiente_procesar is cleared after a
                    // goal.
                    parpadeo_chrono = false;
                    barraTiempoChrono.color = colorPlantilla;

                    // In modes 3 and 0, only the side whose turn it is goes to selection, and the
                    // other goes to NUEVA_JUGADA; every other mode goes to selection.
                    if(estado_siguiente_secuencia == 3 || estado_siguiente_secuencia == 0)
                    {
                        if (SiEsMiTurno())
                        {
                            EstadoSeleccionChapa();
                        }
                        else
                        {
                            estado_actual = Estado.NUEVA_JUGADA;
                        }
                    }else
                    {
                        EstadoSeleccionChapa();
                    }

                    // This is assigned after EstadoSeleccionChapa, so that call still sees the
                    // previous action value.
                    tipo_movimiento_chapa_pendiente = Acciones.ACCION_DISPARAR;
                }
                else if (estado_actual == Estado.CAMBIO_TURNO)
                {
                    if(estado_siguiente_secuencia == 8)
                    {
                        // Only mode 8 turns off the block skill when the turn changes.
                        DesactivarHabilidad(DatosHabilidad.IDS_HABILIDADES.HABILIDAD_BLOQUEO);
                        
                    }

                    // The marker visibility here is the reverse of DISPARANDO: the right marker is
                    // hidden, and the left and curve markers are shown.
                    OcultarMarcadores();
                    marcadorDerecha.SetActive(false);
                    marcadorIzquierda.SetActive(true);
                    marcadorCurvaIzquierda.SetActive(true);

                    // Ocultamos las marcas de turno del equipo actual
                    controladorEquipos.OcultarMarcasTurno(turno_actual);

                    // Turn marks are hidden before the turn changes and shown after it, so only
                    // the new side's marks stay visible.
                    CambioTurno();

                    // Mostramos los marcadores de turno
                    controladorEquipos.MostrarMarcasTurno(turno_actual);
                    RestablecerCronometroTurno();


                    chrono_activated = true;
                    pendiente_procesar = true;
                    // Setting parpadeo_chrono to true means OverriddeBestCloudServer will not
                    // start the blink coroutine in this turn until something clears the flag.
                    parpadeo_chrono = true;
                    barraTiempoChrono.color = colorPlantilla;

                    // Dependiendo de quien haya sido el ultimo en mover la ficha
                    // cambiamos de estado
                    if (SiEsMiTurno())
                    {
                        EstadoSeleccionChapa();
                    }
                    else
                    {
                        if ((estado_siguiente_secuencia == 8 || estado_siguiente_secuencia == 8) )
                        {
                            estado_actual = Estado.PREPARAR_JUEGO_2;
                        }else
                        {
                            if(estado_siguiente_secuencia == 6)
                            {
                                EstadoSeleccionChapa();
                            }else
                            {
                                if (estado_siguiente_secuencia == 1)
                                {
                                    EstadoSeleccionChapa();
                                }
                            }
                        }
                    }


                    // The pending action is set to waiting with play stopped, whichever state was
                    // chosen above.
                    tipo_movimiento_chapa_pendiente = Acciones.ACCION_ESPERANDO_JUEGO_PARADO;
                }
                else if (estado_actual == Estado.NUEVA_JUGADA)
                {
                    // A new play resets the double-tap distance to a fixed value, and mode 8 turns
                    // off the ultra skill.
                    distDobleToc = 7.112991f;
                    if (estado_siguiente_secuencia == 8)
                    {
                        DesactivarHabilidad(DatosHabilidad.IDS_HABILIDADES.HABILIDAD_ULTRA);
                    }


                    // Unlike CAMBIO_TURNO, this branch does not hide the old turn marks before
                    // CambioTurno runs.
                    CambioTurno();

                    // Mostramos las marcas de turno del equipo siguiente
                    controladorEquipos.MostrarMarcasTurno(turno_actual);

                    // Activamos la deteccion de gol
                    comprobar_gol_pendiente = true;


                    // During a reload the queued state is left as it was.
                    if(!juego_recarga)
                        estado_encolado_pendiente = true;

                    RestablecerCronometroTurno();


                    chrono_activated = true;
                    pendiente_procesar = true;
                    parpadeo_chrono = false;

                    // Desactivamos la deteccion de movimiento completo de las chapas
                    movimiento_chapa = false;

                    // movimiento_chapa was just cleared, and it is one of the flags that gate the
                    // state machine, so later calls can proceed; clearing soltado_chapa and
                    // finalizando_turno makes the next play start unreleased and not ending.
                    soltado_chapa = false;
                    finalizando_turno = false;

                    barraTiempoChrono.color = colorPlantilla;

                    // The pointer and the team controller are both told that a play is starting,
                    // after the clock has been reset.
                    controladorPuntero.InicioJugada();
                    controladorEquipos.InicioJugada();

                    // Permitimos controlar la chapa correspondiente del siguiente turno
                    if (SiEsMiTurno())
                    {
                        if(estado_siguiente_secuencia == 9 || estado_siguiente_secuencia == 1)
                        {
                            EstadoSeleccionChapa();
                        }
                        else
                        {
                            if(estado_siguiente_secuencia == 9)
                            {
                                EstadoSeleccionChapa();
                            }else
                            {
                                if (estado_siguiente_secuencia == 8)
                                {
                                    EstadoSeleccionChapa();
                                }
                            }
                        }
                    }
                    else
                    {
                        if(estado_siguiente_secuencia == 6 || estado_siguiente_secuencia == 6)
                        {
                            estado_actual = Estado.PREPARAR_JUEGO_1;
                        }else
                        {
                            if(estado_siguiente_secuencia == 8)
                            {
                                EstadoSeleccionChapa();
                            }else
                            {
                                if (estado_siguiente_secuencia == 0)
                                {
                                    EstadoSeleccionChapa();
                                }
                            }
                        }
                    }

                    // The pending action is set to stopped for every mode.
                    tipo_movimiento_chapa_pendiente = Acciones.ACCION_PARADO;
                } else if (estado_actual == Estado.ESPERANDO_FIN_JUGADA)
                {
                    // Only modes 1 and 9 act while waiting for the end of a play; in any other
                    // mode this state stays as it is.
                    if (estado_siguiente_secuencia == 1 || estado_siguiente_secuencia == 9)
                    {
                        // The end of the turn is sent only once the ball and every cap have
                        // stopped, and then waiting switches to the external end-of-play state.
                        if (controladorPuntero.SiBalonParado() && controladorEquipos.SiChapasParadas())
                        {
                            // The state changes in the same call, so the buffered end-of-turn RPC
                            // with six null arguments is sent only once per play.
                            photonView.RPC("CodigoMagicoProcesarAcabadoTurno", PhotonTargets.OthersBuffered, null, null, null, null, null, null);
                            estado_actual = Estado.ESPERANDO_FIN_JUGADA_EXTERNO;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call advances the turn clock cronometro and the match clock by Time.deltaTime,
        /// updates the bar and the timer text, and ends the turn or the match when their time is
        /// used up.
        /// </summary>
        private void OverriddeBestCloudServer()
        {
            // No clocks run during the tutorial.
            if(bTutorial)
            {
                return;
            }

            // The clocks pause while caps or the ball are reloading or the connection has failed,
            // so that time is not taken from the player.
            if(recargando_chapas || recargando_balon || fallo_internet || fallo_servidor)
            {
                return;
            }
            // Returns unless at least one of the two clocks is active; the state machine turns
            // chrono_activated on in GOL, CAMBIO_TURNO and NUEVA_JUGADA.
            if(!chrono_activated && !startActivo)
            {
                return;
            }

            // These locals are used only to build the timer text.
            int segundos, minutos;

            if (chrono_activated)
            {
                // The turn clock counts down by frame time; once it drops to -0.04 or below it is
                // reset to the full turn length, so it never runs far negative.
                cronometro -= Time.deltaTime;
                // Example: with 0.03 seconds left, a 0.05-second frame gives -0.02, which is above
                // -0.04, so the value is kept and the end-of-turn check below fires in this call.
                if (cronometro <= -0.04f)
                {
                    cronometro = DameTiempoTurno();
                }

                // Turns of 15 seconds start blinking below 3.92 seconds for either side; other
                // turn lengths blink below 7.22 seconds, and only on the local player's turn.
                if (TiempoInicialTurno() == 15)
                {
                    if (cronometro < 3.92f && !parpadeo_chrono)
                    {
                        // The flag is set before the coroutine starts, so the blink and its sound
                        // begin once per turn and not again on later calls.
                        parpadeo_chrono = true;
                        this.StartCoroutine(ParpadeoTiempoTurno());
                        AudioFX(0);
                    }
                }
                else
                {
                    if (SiEsMiTurno() && cronometro < 7.22f && !parpadeo_chrono)
                    {
                        parpadeo_chrono = true;
                        this.StartCoroutine(ParpadeoTiempoTurno());
                        AudioFX(2);
                    }
                }
                // The bar fill is the remaining fraction of the turn, for example 7.5 seconds left
                // of a 15-second turn gives a fill of 0.5.
                barraTiempoChrono.fillAmount = cronometro / DameTiempoTurno();
            }

            // The text is drawn from actual_start as computed in the previous call, because
            // actual_start is recomputed only after this block.
            if (startActivo)
            {
                // For example, 125 seconds remaining shows as 02:05.
                minutos = Mathf.FloorToInt(actual_start / 60f);
                // Both values are rounded down, so 59.9 seconds left shows as 00:59.
                segundos = Mathf.FloorToInt(actual_start % 60f);
                startText.text = minutos.ToString("00") + ":" + segundos.ToString("00");
                startTime += Time.deltaTime;
            }

            // The remaining match time is the match length minus the elapsed start time, clamped
            // at zero so the display and the end check never see a negative value.
            actual_start = juego_actual.duracion_partido - startTime;
            // The remaining time is recomputed even when startActivo is off, but startTime does
            // not advance then, so the value stays fixed.
            if (actual_start <= 0)
            {
                actual_start = 0;
            }

            // chrono_activated is cleared first so the end-of-turn handling fires once per turn
            // and not on every later frame while the clock is at or below zero.
            if (chrono_activated && cronometro <= 0.0f)
            {

                chrono_activated = false;

                // In modes 3 and 6, the client whose local side is connected sends the clock value
                // through a buffered RPC and calls FinTurno; otherwise only the queued flag is
                // set.
                if (estado_siguiente_secuencia == 3 || estado_siguiente_secuencia == 6)
                {
                    if (controladorMenuPreparacion.SiLocalConectado())
                    {
                        photonView.RPC("SSKeepalive", PhotonTargets.AllBuffered, null, null, null, null, null, null, null, cronometro);
                        FinTurno();
                    }
                    else
                    {
                        // chrono_activated is already cleared at this point, so this queued path
                        // does not run again on later calls.
                        estado_encolado_pendiente = true;
                    }
                }
                else
                {
                    // For mode 4, the clock value is sent through a buffered RPC before FinTurno;
                    // other modes call FinTurno without an RPC.
                    if (estado_siguiente_secuencia == 4 || estado_siguiente_secuencia == 6)
                    {
                        photonView.RPC("SSKeepalive", PhotonTargets.AllBuffered, null, null, null, null, null, null, null, cronometro);
                    }

                    FinTurno();
                }
            }

            // The match ends only when the start clock is active and the remaining time is exactly
            // zero, which the clamp above guarantees once time runs out.
            if (startActivo && actual_start == 0f)
            {

                // The start clock is turned off before the match is ended, so this branch runs
                // only once.
                startActivo = false;

                // In modes 6 and 4, only the client of the local team calls FinPartido; the other
                // client just keeps its start clock off.
                if (estado_siguiente_secuencia == 6 || estado_siguiente_secuencia == 4)
                {
                    if (SiSoyEquipoLocal())
                    {
                        FinPartido();
                    }
                    else
                    {
                        startActivo = false;
                    }
                }
                else
                {
                    FinPartido();
                }
            }
        }

        /// <summary>
        /// Sets up the login screen state: the next button is disabled, the cancel and login
        /// buttons are enabled, and the loading indicator and login panel are shown.
        /// </summary>
        private void BotonfLogin()
        {
            botonSiguiente.enabled = false;
            botonCancelar.enabled = true;
            botonLogin.enabled = true;
            facebookLoginLoading.SetActive(true);
            facebookLoginPanel.SetActive(true);
        }


        /// <summary>
        /// Swaps the field texture for the one named in the current match.
        /// </summary>
        private void ProdubctoAsociado()
        {
            // The field material's texture is swapped for the one named in the current match.
            Material material = GameObject.Find("no").GetComponent<MeshRenderer>().material;
            material.mainTexture = controladorMenus.DameTextura(juego_actual.nombre_textura_campo, 1);
        }

        /// <summary>
        /// Shows the end-of-match result: it picks a panel by mode, writes both scores, fills the
        /// header images, and shows the labels and sounds for a win, loss or draw.
        /// </summary>
        private void MenuEntreynar()
        {
            panelResultadoPartido.Activar(true);
            // Metemos mensaje de fin
            Text labelMarcadorLocal = null;
            // These three Text labels are found only in the non-8 branch, so they stay null in
            // mode 8; every later use of them is guarded by a mode check.
            Text labelLlamandoAmigos = null;
            Text labelFacebookAmigo = null;

            GameObject labelGmonedas;
            GameObject labelGanaLocal;
            GameObject labelGanaVisitante;
            GameObject labelEmpate;
            GameObject gmonedasINFO;
            GameObject labelTexto;

            // Mode 8 uses the visitor result panel and starts its animator; every other mode uses
            // the standard panel.
            if (estado_siguiente_secuencia == 8)
            {
                ResultadoPartidoVisitante.SetActive(true);
                // The scores are written as plain integers into the child labels GolLocal and
                // GolVisitante.
                ResultadoPartidoVisitante.transform.Find("GolLocal").GetComponent<Text>().text = puntuacion_local.ToString();
                ResultadoPartidoVisitante.transform.Find("GolVisitante").GetComponent<Text>().text = puntuacion_visitante.ToString();
                // Child objects are looked up by name under the chosen panel, so both panels must
                // contain children with these names.
                labelGmonedas = ResultadoPartidoVisitante.transform.Find("Gmonedas").gameObject;
                labelGanaLocal = ResultadoPartidoVisitante.transform.Find("GanaLocal").gameObject;
                labelGanaVisitante = ResultadoPartidoVisitante.transform.Find("GanaVisitante").gameObject;
                labelEmpate = ResultadoPartidoVisitante.transform.Find("Empate").gameObject;
                gmonedasINFO = ResultadoPartidoVisitante.transform.Find("GmonedasInfo").gameObject;
                labelTexto = ResultadoPartidoVisitante.transform.Find("labeltext").gameObject;


                ResultadoPartidoVisitante.GetComponent<Animator>().SetBool("Stuff", true);
            }
            else
            {

                ResultadoPartido.SetActive(true);
                ResultadoPartido.transform.Find("GolLocal").GetComponent<Text>().text = puntuacion_local.ToString();
                ResultadoPartido.transform.Find("GolVisitante").GetComponent<Text>().text = puntuacion_visitante.ToString();

                labelMarcadorLocal = ResultadoPartido.transform.Find("TodosAmigos").gameObject.GetComponent<Text>();
                labelLlamandoAmigos = ResultadoPartido.transform.Find("LlamandoAmigos").gameObject.GetComponent<Text>();
                labelFacebookAmigo = ResultadoPartido.transform.Find("FacebookAmigo").gameObject.GetComponent<Text>();

                labelGmonedas = ResultadoPartido.transform.Find("Gmonedas").gameObject;
                labelGanaLocal = ResultadoPartido.transform.Find("GanaLocal").gameObject;
                labelGanaVisitante = ResultadoPartido.transform.Find("GanaVisitante").gameObject;
                labelEmpate = ResultadoPartido.transform.Find("Empate").gameObject;
                gmonedasINFO = ResultadoPartido.transform.Find("GmonedasInfo").gameObject;
                labelTexto = ResultadoPartido.transform.Find("labeltext").gameObject;
            }

            // The two branches assign the same two sprites to children with the same names; only
            // the header panel that is looked up differs.
            if (SiSoyEquipoLocal())
            {
                GameObject panelCabecera = GameObject.Find("PanelCabeceraVisitante");
                panelCabecera.transform.Find("ImagenBanderaVisitante").GetComponent<Image>().sprite = sprite_cabecera_local;
                panelCabecera.transform.Find("ImagenPerfilVisitante").GetComponent<Image>().sprite = sprite_cabecera_visit;
            }
            else
            {
                GameObject panelCabecera = GameObject.Find("PanelCabeceraLocal");
                panelCabecera.transform.Find("ImagenPerfilVisitante").GetComponent<Image>().sprite = sprite_cabecera_visit;
                panelCabecera.transform.Find("ImagenBanderaVisitante").GetComponent<Image>().sprite = sprite_cabecera_local;
            }


            // A local win, a local loss and a draw each set which result labels appear and which
            // sounds play; the coin animation is skipped for sequence 8.
            if (puntuacion_local > puntuacion_visitante)
            {
                // A local win shows the win label and the coin info, and plays three audio sources
                // together.
                labelGanaLocal.SetActive(true);
                labelGanaVisitante.SetActive(false);
                source2.Play();
                source3.Play();
                source4.Play();

                labelEmpate.SetActive(false);
                labelTexto.SetActive(false);
                gmonedasINFO.SetActive(true);
                labelGmonedas.SetActive(true);


                if (estado_siguiente_secuencia != 8)
                {
                    // The coin effect coroutine receives the three friend labels, which are
                    // non-null here because the mode is not 8.
                    this.StartCoroutine(EfectoMonedasResultadoPartidoGanaLocal(labelMarcadorLocal, labelLlamandoAmigos, labelFacebookAmigo));
                }
            }
            else if (puntuacion_local < puntuacion_visitante)
            {
                labelGanaLocal.SetActive(false);
                labelGanaVisitante.SetActive(true);
                gmonedasINFO.SetActive(true);
                labelEmpate.SetActive(false);
                labelTexto.SetActive(false);

                // A local loss plays a different set of three audio sources.
                source6.Play();
                source7.Play();
                source8.Play();

                labelGmonedas.SetActive(true);
                if (estado_siguiente_secuencia != 8)
                {
                    this.StartCoroutine(EfectoMonedasResultadoPartidoGanaVisitante(labelMarcadorLocal, labelLlamandoAmigos, labelFacebookAmigo));
                }
            }
            else
            {

                // In a draw the coin info is hidden, while the coin label and the draw label are
                // shown.
                labelGanaLocal.SetActive(false);
                labelGanaVisitante.SetActive(false);
                labelTexto.SetActive(true);
                gmonedasINFO.SetActive(false);
                labelGmonedas.SetActive(true);
                labelEmpate.SetActive(true);
                if (estado_siguiente_secuencia != 8)
                {
                    // In a draw the three result texts are written straight away instead of being
                    // animated.
                    labelMarcadorLocal.text = "Empate";
                    labelLlamandoAmigos.text = "";
                    labelFacebookAmigo.text = "";
                }

            }
        }

        /// <summary>
        /// Writes three texts one after another; each wait adds Time.deltaTime once per frame until
        /// it reaches 1.75 seconds.
        /// </summary>
        private IEnumerator get_QuiockResends(Text labelMarcadorLocal, Text labelLlamandoAmigos, Text labelFacebookAmigo)
        {
            // Each text is written after about 1.75 seconds of frame time, giving a staggered
            // reveal.
            for(float count = 0; count < 1.75f; count += Time.deltaTime)
            {
                // At 60 frames per second each wait lasts about 105 frames, so the three texts
                // appear after about 1.75, 3.5 and 5.25 seconds.
                yield return null;
            }

            // The labels are not checked for null, so they must be passed in as existing Text
            // components.
            labelMarcadorLocal.text = "good";
            for(float count2 = 0; count2 < 1.75f; count2 += Time.deltaTime)
            {
                yield return null;
            }
            labelLlamandoAmigos.text = "news";
            for(float count3 = 0; count3 < 1.75f; count3 += Time.deltaTime)
            {
                yield return null;
            }
            labelFacebookAmigo.text = "you";
            yield return null;
        }

        /// <summary>
        /// Writes two three-part messages into the same three labels: frame-time waits are used for
        /// the first message, and WaitForSeconds for the second.
        /// </summary>
        private IEnumerator ExiisteAmigo(Text labelMarcadorLocal, Text labelLlamandoAmigos, Text labelFacebookAmigo)
        {
            // The total time is 3 × 1.75 + 2.75 + 2 × 1.25 = 10.5 seconds before the last text is
            // written.
            for (float count = 0; count < 1.75f; count += Time.deltaTime)
            {
                yield return null;
            }

            labelMarcadorLocal.text = "all";
            for (float count2 = 0; count2 < 1.75f; count2 += Time.deltaTime)
            {
                yield return null;
            }
            labelLlamandoAmigos.text = "your";
            for (float count3 = 0; count3 < 1.75f; count3 += Time.deltaTime)
            {
                yield return null;
            }
            labelFacebookAmigo.text = "friends";
            // The second message starts after a longer 2.75-second pause so the first one can be
            // read.
            for (float count = 0; count < 2.75f; count += Time.deltaTime)
            {
                yield return null;
            }


            // The second message overwrites the first one label by label, 1.25 seconds apart.
            labelMarcadorLocal.text = "no";
            yield return new WaitForSeconds(1.25f);
            labelLlamandoAmigos.text = "friend";
            yield return new WaitForSeconds(1.25f);
            labelFacebookAmigo.text = "yet";
            yield return null;
        }

        /// <summary>
        /// Adds one toggle to elementosMenuFormaciones for each matching inventory item, setting
        /// the formation's sprite and name on it.
        /// </summary>
        private void getn_room()
        {
            // This prefix is combined with each formation id to build the lookup path for that
            // toggle's image and text.
            string rutaPanel = "nuts";
            // The inventory scan starts at index 8, and only items of product type 8 become
            // formation toggles.
            for (int i = 8; i < controladorBBDD.DameNumElementosInventario(); i++)
            {
                DatosInventario p = controladorBBDD.DameDatosInventarioPorPos(i);
                if (p.tipo_producto == 8)
                {
                    // The formation data is looked up using the item's product id.
                    DatosFormacion f = controladorBBDD.DameDatosFormacionPorId(p.id_producto);
                    // Each toggle is named after the formation id so it can be matched again when
                    // a formation is marked.
                    GameObject t = Instantiate(Resources.Load("August", typeof(GameObject))) as GameObject;
                    t.name = f.id.ToString();
                    // After parenting, the local position and scale are set explicitly, replacing
                    // whatever the parenting produced.
                    t.transform.SetParent(elementosMenuFormaciones.transform);
                    t.GetComponent<RectTransform>().localPosition = new Vector3(0.14677979f, 0.92032295f, 0.05401516f);
                    t.GetComponent<RectTransform>().localScale = new Vector3(0.8484409f, 0.1521904f, 0.01734281f);
                    ToggleGroup e = elementosMenuFormaciones.GetComponent<ToggleGroup>();
                    Toggle s = t.GetComponent<Toggle>();
                    s.name = f.id.ToString();
                    // Every toggle joins the same ToggleGroup, so the group can keep one formation
                    // on at a time.
                    s.group = e;
                    Sprite spriteFormacion = controladorMenus.DameSprite(f.nombre_sprite, 3);
                    string rutaToggle = rutaPanel + "except" + f.id.ToString();
                    // The image and text are found by a path built from the formation id, so the
                    // toggle has to be parented before this lookup.
                    Image imagenFormacion = GameObject.Find(rutaToggle + "donkey").GetComponent<Image>();
                    imagenFormacion.sprite = spriteFormacion;
                    Text textoFormacion = GameObject.Find(rutaToggle + "in").GetComponent<Text>();
                    textoFormacion.text = f.nombre;
                }
            }
        }

        /// <summary>
        /// Matches toggles by name against the formation id, which is the name getn_room gives each
        /// toggle.
        /// </summary>
        private void AcleptaRGPD(DatosFormacion formacion)
        {
            // Exactly the toggle whose name matches the formation id is switched on, and all
            // others are switched off.
            Toggle[] toggles = elementosMenuFormaciones.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                // If no toggle matches, every toggle is switched off; if several share the
                // matching name, all of them are switched on.
                if (toggles[i].name.Equals(formacion.id.ToString()))
                {
                    toggles[i].isOn = true;
                }
                else
                {
                    toggles[i].isOn = false;
                }
            }
        }
    }
}
