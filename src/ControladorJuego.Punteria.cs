using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.UI;using System;
namespace Drasarel
{
    /// <summary>
    /// Controla el comportamiento del partido.
    /// </summary>
    public partial class ControladorJuego : Photon.MonoBehaviour
    {
        // -----------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Controles cada 10 milisegundos
        /// </summary>
        private void FixedUpdate()
        {
            // The three flags are checked before the state switch, so while any of them is set the
            // shot sequence freezes at its current step and resumes from the same step once all
            // are cleared.
            if (asv) // Fin del partido
                return;

            if (ast) // Pausa
                return;
            
            if(pausado) // Indica game over
                return;

            switch (accion_jugada)
            {
                // Esperando y estáticos
                case Acciones.ACCION_ESPERANDO:
                    break;
                // Disparo
                case Acciones.ACCION_DISPARAR:

                    // When tipo_partido is 5, the skip-step button is hidden as soon as a shot is fired, so
                    // the step cannot be skipped while the shot is in flight.
                    if(tipo_partido == 5){
                        GameObject.Find("/Juego/GUI/PanelFTUE/BotonSaltarPaso").SetActive(false);
                    }

                    ath = false;
                    anf.color = aty;
                    // The move counter is bumped once per shot because this case runs for one
                    // physics step only; line 72 moves accion_jugada on before the next FixedUpdate.
                    estadistica_partido.movimientos += 1;
                    AudioFX(6);    // Efecto de disparo 1  // AUDIO
                    asl = 1;
                    controlador_chapa.Disparar(aod);
                    // Only modes 4 and 2 tell the remote peer a shot was fired; the other modes
                    // never send RPCs from here.
                    if (tipo_partido == 4 || tipo_partido == 2)
                    {
                        photonView.RPC("PUNRPC_I", PhotonTargets.Others);
                    }
                    // Leaving ACCION_DISPARAR at once keeps Disparar from being applied again on
                    // the next fixed step.
                    accion_jugada = Acciones.ACCION_ESPERANDO_JUEGO_PARADO;
                    break;
                // Esperando que paren ambas chapas en caso de haber rebote de chapas
                case Acciones.ACCION_ESPERANDO_JUEGO_PARADO:
                    // Stopping is checked in two stages: first "slowing" (Parando), at which point
                    // the ball is halted and any curve force is ended, then in ACCION_FIN_JUGADA
                    // the stricter "stopped" (Parado) test. The turn only ends after both pass for
                    // the ball and every piece.
                    if (objBalon.SiBalonParando() && controlador_equipos.SiChapasParando())
                    {
                        objBalon.DetenerBalon();
                        // The curve is ended here, before the final settle, so the spin force no
                        // longer pushes the ball while the pieces finish rolling.
                        controlador_chapa.FinCurvatura();
                        accion_jugada = Acciones.ACCION_FIN_JUGADA;
                    }
                    break;
                // fin de jugada
                case Acciones.ACCION_FIN_JUGADA:
                    if (objBalon.SiBalonParado() && controlador_equipos.SiChapasParadas())
                    {
                        // In networked modes the final ball and piece states are sent before
                        // PUNRPC_D, and the local state goes to ESPERANDO instead of starting a
                        // new play, so the next turn waits on the peer.
                        if (tipo_partido == 4 || tipo_partido == 2)
                        {
                            objBalon.EnviarEstadoFinal();
                            controlador_equipos.EnviarEstadoFinal();
                            photonView.RPC("PUNRPC_D", PhotonTargets.Others, new object[] { ard });
                            estado_partido = Estado.ESPERANDO;
                        }
                        else if (atc)
                        {
                            ControlPruebaFTUE();
                        }
                        else
                        {
                            estado_partido = Estado.NUEVA_JUGADA;
                        }
                        // This reset runs on every branch, so the state machine always returns to
                        // idle once a play is closed out.
                        accion_jugada = Acciones.ACCION_ESPERANDO;
                    }
                    break;
            }
        }

        // partidas offline y versus pregame vs amigos
        void MostrarMarcadores()
        {
            // Si estamos jugando contra el contrario
            if (tipo_partido == 4 || tipo_partido == 2 || tipo_partido == 3)
            {
                // controlamos que es mi turno
                if(SiEsMiTurno())
                {

                    // Values of distancia_puntero at or below 0.5 count as no drag, so the markers are hidden
                    // rather than drawn for a tiny pull.
                    if (distancia_puntero > 0.5f)
                    {

                        MostrarLineaPunteria();
                        MostrarLineaDireccionDisparo();
                        // enviamos el movimientodrag
                        if (tipo_partido != 3){
                            photonView.RPC("PUNRPC_P", PhotonTargets.Others, new object[]
                                {
                                    vectorDireccionPunteria,
                                    distancia_puntero,
                                    art
                                });
                        }
                        MostrarLineaPotenciaDisparo();
                    }
                    else
                    {
                        OcultarMarcadores();
                    }
                } else {
                    
                    // When it is not the local player's turn, only the direction line is drawn,
                    // using whatever values were last received.
                    MostrarLineaDireccionDisparo();
                }
            }
            // Si estamo jugando la modalidad entreno
            else
            {
                if (distancia_puntero > 0.5f)
                {
                    MostrarLineaPunteria();
                    MostrarLineaDireccionDisparo();
                    MostrarLineaPotenciaDisparo();
                }
                else
                {
                    OcultarMarcadores();
                }
            }
        }

        void CurvarTrayectoria()
        {
            // Only x and z of aod are halved before re-firing, so the ball keeps its full vertical
            // component but half its ground speed. For example, (4, 1, 6) becomes (2, 1, 3).
            aod.x *= 0.5f;
            aod.z *= 0.5f;
            controlador_chapa.Disparar(aod);
            // The curve vector is reduced to length tiempoActualPulsacionMarcadorFlotante * 0.7 in the ground plane. With 10,
            // its x/z length is 7. y is set to 0.01 after scaling, so the final vector is slightly
            // longer than that.
            aoc.Normalize();
            aoc *= tiempoActualPulsacionMarcadorFlotante * 0.7f;
            aoc.y = 0.01f;
            controlador_chapa.Curvar(aoc);
            HabilidadTiroCurvoConsumida();
        }

        int LayerSoloChapaLocal()
        { // especifico si el rayo unicamente choca contra un Layer concreto
            int cc;
            // Each of these four masks inverts a fixed set of layers, so a raycast hits every
            // layer except those listed. The sets differ by one or two layers: this one leaves 11
            // hittable and blocks 12, the visitor version does the reverse, the ground version
            // blocks both 11 and 12 but leaves 15, and the ball-limits version blocks 15 but
            // leaves 14.
            cc = 1 << 4 | 1 << 8 | 1 << 9 | 1 << 10 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 15 | 1 << 20 | 1 << 21;  // activo las capas
            // After the inversion, every layer not in the list, including layers 0 to 3 and
            // anything above 21, stays hittable.
            cc = ~cc; // las invierto para ignorar esas capas
            return cc;
        }

        int LayerSoloChapaVisitante()
        { // especifico si el rayo unicamente choca contra un Layer concreto
            int cc;
            cc = 1 << 4 | 1 << 8 | 1 << 9 | 1 << 10 | 1 << 11 | 1 << 13 | 1 << 14 | 1 << 15 | 1 << 20 | 1 << 21;  // activo las capas
            cc = ~cc; // las invierto para ignorar esas capas
            return cc;
        }

        int LayerSoloSuelo()
        { // especifico si el rayo unicamente choca contra un Layer concreto
            int cc;
            cc = 1 << 4 | 1 << 8 | 1 << 9 | 1 << 10 | 1 << 11 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 20 | 1 << 21;  // activo las capas
            cc = ~cc; // las invierto para ignorar esas capas
            return cc;
        }

        int LayerSoloLimitesBalon()
        { // especifico si el rayo unicamente choca contra un Layer concreto
            int cc;
            cc = 1 << 4 | 1 << 8 | 1 << 9 | 1 << 10 | 1 << 11 | 1 << 12 | 1 << 13 | 1 << 15 | 1 << 20 | 1 << 21;  // activo las capas
            cc = ~cc; // las invierto para ignorar esas capas
            return cc;
        }

        void CurvarIzquierdaLineaDireccion()
        {
            // The curve angle moves in steps of 2 and is clamped to at least -80 degrees.
            art -= 2f;
            // An exact zero is replaced by 0.01, so art is never zero after a step, which keeps
            // the curve direction signed. Starting from 2, one left step gives 0.01, and the next
            // gives -1.99, so later values drift off the even grid.
            if (Mathf.Abs(art) == 0)
            {
                art = 0.01f;
            }
            else
            {
                if (art < -80)
                {
                    art = -80;
                }
            }
        }

        void CurvarDerechaLineaDireccion()
        {
            // This mirrors the left step, clamped to at most +80. From -2, one right step gives
            // 0.01.
            art += 2f;
            if (Mathf.Abs(art) == 0){
                art = 0.01f;
            } else {
                if (art > 80)
                {
                    art = 80;
                }
            }
        }

        /// <summary>
        /// Método para crear los diferentes prefabs de los toggles dinámicamente
        /// </summary>
        /// <returns>Devuelve el objeto dinamico creado</returns>
        /// <param name="p">Nombre de los toggle-prefab</param>
        /// <param name="n">Número asociado al nombre para que cada prefab sea único</param>
        /// <param name="c">La sección a la que corresonderá el toggle</param>
        /// <param name="t">Tipo de toggle a crear</param>
        /// <param name="img">Imagen asociada al sprite del prefab</param>
        /// <param name="index">Índice que indica el sprite que tiene que mostrar de los cargados</param>
        GameObject CargarPrefab(string p, string n, GameObject c, ToggleGroup t, string img, int index)
        {
            // Cargamos el prefab
            GameObject obj = Instantiate(Resources.Load("Prefabs/" + p, typeof(GameObject))) as GameObject;
            // Nombramos el prefab
            obj.name = n;
            // Fijamos el padre a la propiedad c
            obj.transform.SetParent(c.transform);
            // Fijamos la posición local.
            obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            // Cambiamos la escala para evitar que herede la de su padre
            obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // Si es un toggle, lo añadimos al grupo t
            if (t != null)
            {
                // The prefab must carry a Toggle when a group is passed; GetComponent returns null
                // otherwise.
                Toggle tg = obj.GetComponent<Toggle>();
                tg.group = t;
            }


            // comprobamos si el prefab requiere de imagen
            if (img != null)
            { 

                var tex = gestor_app.DameSprite(img, index);
                // añadimos la imagen
                Image img_comp = obj.GetComponent<Image>();
                // overrideSprite and sprite are both set to the same texture, so the image shows
                // it whether or not an override was set earlier.
                img_comp.overrideSprite = tex;
                img_comp.sprite = tex;
            }
            return obj;
        }

        public void HabilidadBombeoConsumida()
        {
            // Si estamos jugando contra el contrario
            if (tipo_partido == 4 || tipo_partido == 2 || tipo_partido == 3)
            {
                // controlamos que es mi turno
                if (SiEsMiTurno())
                {
                    // In versus modes, stock is spent and the remaining amount is written to the
                    // inventory only on the local player's turn. Training mode (tipo_partido 1) just hides
                    // the skill and spends nothing.
                    habilidad_bombear.HabilidadConsumida();
                    // The inventory entry is refreshed from the skill's own count after consuming,
                    // so the persisted quantity follows that count rather than a separate
                    // decrement.
                    inventario_bombeo.cantidad_producto = habilidad_bombear.DameDisponible(); 
                    BD.ActualizarDatosInventario(inventario_bombeo);
                    DesactivarHabilidad(1);
                }
            }
            else if (tipo_partido == 1)
            { // si estamos en partida de entreno
                // la desactivo ya
                DesactivarHabilidad(1);
            }
        }

        public void HabilidadTiroCurvoConsumida()
        {
        }
        #region METODOS PARA GESTIONAR HABILIDADES
        /// <summary>
        /// Metodo que controla la activación de las habilidades.
        /// </summary>
        /// <param name="h">1= habilidad bombear 2 habilidad de tiro curvo </param>
        public void ActivarHabilidad(int h)
        {

            // If a shot is being fired or is still rolling, choosing a skill only switches the
            // pump skill off and returns. A skill cannot be armed mid-play, and no label is shown.
            if(SiEsMiTurno()){
                if (accion_jugada == Acciones.ACCION_DISPARAR || accion_jugada == Acciones.ACCION_ESPERANDO_JUEGO_PARADO){
                    switch (h)
                    {
                        case 1: // HABILIDAD BOMBEAR
                            habilidad_bombear.DesactivarHabilidad();
                            break;
                        case 2: // HABILIDAD TIRO CURVO
                            break;
                    }
                    return;
                }
            }
            // Against the AI the same mid-play rule applies regardless of turn.
            if (tipo_partido == 1) // partido vs la IA
            {
                if (accion_jugada == Acciones.ACCION_DISPARAR || accion_jugada == Acciones.ACCION_ESPERANDO_JUEGO_PARADO)
                {
                    switch (h)
                    {
                        case 1: // HABILIDAD BOMBEAR
                            habilidad_bombear.DesactivarHabilidad();
                            break;
                        case 2: // HABILIDAD TIRO CURVO
                            break;
                    }
                    return;
                }
            }

            if (!atc)
            {
                // If the label animation is already in its active state, it is first sent the
                // deactivate trigger, so the activate trigger replays it.
                if(aov.GetCurrentAnimatorStateInfo(0).IsName("TextoTipoHabilidadActivado")){
                    aov.SetTrigger("desactivar_texto_tipo_habilidad");
                }
                aov.SetTrigger("activar_texto_tipo_habilidad");
            }
            switch (h)
            {
                case 1: // HABILIDAD BOMBEAR
                    // The analytics landmark is sent only for a newly registered team while atc is
                    // set.
                    if (gestor_app.SiNuevoEquipoRegistrado() && atc) // FTUE analytic
                    {
                        gestor_deltaDNA.ftueLandmark(17, "SeleccionaHabilidad");
                    }
                    // ash equal to 1 selects the Spanish label; any other value shows English.
                    if (ash == 1)
                    {
                        aok.text = "BOMBEAR BALÓN";
                    }
                    else
                    {
                        aok.text = "PUMP THE BALL";
                    }
                    break;
                case 2: // HABILIDAD TIRO CURVO
                    if (gestor_app.SiNuevoEquipoRegistrado() && atc) // FTUE analytic
                    {
                        gestor_deltaDNA.ftueLandmark(17, "SeleccionaHabilidad");
                    }
                    if (ash == 1)
                    {
                        aok.text = "TIRO CURVO";
                    }
                    else
                    {
                        aok.text = "CURVED SHOT";
                    }
                    break;
            }
        }

        /// <summary>
        /// Método que desactiva el sprite de la habilidad seleccionada.
        /// </summary>
        /// <param name="h">1= habilidad bombear 2 habilidad de tiro curvo</param>
        private void DesactivarHabilidad(int h)
        {
            switch (h)
            {
                case 1:
                    habilidad_bombear.DesactivarHabilidad();
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// Metodo que devuelve si la habilidad está activa o no.
        /// </summary>
        /// <param name="h">1= habilidad bombear</param>
        /// <returns>El estado de la habilidad.</returns>
        public bool SiEstaHabilidadActiva(int h)
        {
            // Only skill 1 has a state; any other value, including 2, always reports inactive.
            if (h == 1)
            {
                return habilidad_bombear.EstaActiva();
            }
            return false;
        }
        #endregion 
        #region CargaParametrosJuego

        /// <summary>
        /// Awake se lanza antes que el Start y nos permite cargar todos los componentes que necesita la escena.
        /// </summary>
        void Awake()
        {
            // Panel de ayuda
            animador_panel_ayuda = GameObject.Find("/Juego/GUI/PanelAyuda").GetComponent<Animator>();

            // menu habilidades
            contenedor_habilidades = GameObject.Find("/Juego/GUI/Habilidades/Menu/Grid/Contenedor");

            // Visual de puntería y disparo
            circulo_linea_potencia = GameObject.Find("/Juego/EfectosCampo/CirculoLineaPotenciaDisparo");
            flecha_puntero = GameObject.Find("/Juego/EfectosCampo/PuntaLineaDireccionDisparo");
            alt = GameObject.Find("/Juego/EfectosCampo/CirculoExternoPotenciaDisparo");
            balon_parado_referencia = GameObject.Find("/Juego/Escenario/CentroCampo");

            alw = GameObject.Find("/Juego/EfectosCampo/CirculoExternoTiroCurvo");
            als = GameObject.Find("/Juego/EfectosCampo/CirculoChapaSeleccionada");
            lineaPunteria = GameObject.Find("/Juego/EfectosCampo/LineaDireccionDisparo")
                .GetComponent<LineRenderer>();
            lineRenderer = GameObject.Find("/Juego/EfectosCampo/LineaPotenciaDisparo")
                .GetComponent<LineRenderer>();
            lineaPunteria_tercera = GameObject.Find("/Juego/EfectosCampo/LineaPunteria")
                .GetComponent<LineRenderer>();

            // Limites del campo
            triplicadorTriangulo_plano_1 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PE");
            triplicadorTriangulo_plano_2 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PO");
            triplicadorTriangulo_plano_3 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PLD");
            triplicadorTriangulo_plano_4 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PLI");
            triplicadorTriangulo_plano_5 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PVD");
            triplicadorTriangulo_plano_6 = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/PVI");

            // Particulas
           // Particulas Victoria o derrota en pantalla Versus
            particulas_monedas_local_versus = GameObject.Find("/Juego/AnimacionParticulasMonedas/ParticulasMonedasLocalVersus")
                .GetComponent<ParticleSystem>();
            particulas_monedas_visitante_versus = GameObject.Find("/Juego/AnimacionParticulasMonedas/ParticulasMonedasVisitanteVersus")
                .GetComponent<ParticleSystem>();
            // Particulas victoria o derrota en resultado final del partido
            coinsLeftVictory = GameObject.Find("/Juego/AnimacionParticulasMonedas/ParticulasMonedasLocalResultadoPartido")
                .GetComponent<ParticleSystem>();
            coinsRightVictory = GameObject.Find("/Juego/AnimacionParticulasMonedas/ParticulasMonedasVisitanteResultadoPartido")
                .GetComponent<ParticleSystem>();
            // Particulas ganas el abandono_contrario
            particulas_monedas_abandono = GameObject.Find("/Juego/AnimacionParticulasMonedas/ParticulasMonedasContrarioAbandona")
                .GetComponent<ParticleSystem>();

            // Particulas de confetti versus
            confeti_3d_1 = GameObject.Find("/Juego/AnimacionParticulasConfetti/Particulas3DConffeti_1")
                .GetComponent<ParticleSystem>();
            confeti_3d_2 = GameObject.Find("/Juego/AnimacionParticulasConfetti/Particulas3DConffeti_2")
                .GetComponent<ParticleSystem>();
            confeti_3d_3 = GameObject.Find("/Juego/AnimacionParticulasConfetti/Particulas3DConffeti_3")
                .GetComponent<ParticleSystem>();
            // Particulas de confetti resultado_final victoria local
            apw = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_1_ResultadoPartido_Local")
                .GetComponent<ParticleSystem>();
            apx = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_2_ResultadoPartido_Local")
                .GetComponent<ParticleSystem>();
            apy = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_3_ResultadoPartido_Local")
                .GetComponent<ParticleSystem>();
            // Particulas de confetti resultado_final victoria visitante
            apz = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_1_ResultadoPartido_Visitante")
                .GetComponent<ParticleSystem>();
            aqa = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_2_ResultadoPartido_Visitante")
                .GetComponent<ParticleSystem>();
            aqb = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_3_ResultadoPartido_Visitante")
                .GetComponent<ParticleSystem>();

            // Particulas de confetti abandono_contrario
            aqc = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_1_ContrarioAbandona")
                .GetComponent<ParticleSystem>();
            aqd = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_2_ContrarioAbandona")
                .GetComponent<ParticleSystem>();
            aqe = GameObject.Find("/Juego/AnimacionParticulasConfetti/ParticulasConffeti_3_ContrarioAbandona")
                .GetComponent<ParticleSystem>();
            
            // Balon
            portero_local = GameObject.Find("/Juego/Escenario/Limites/LimitesBalon/InteriorPorterias/InteriorPorteriaVisitante")
                .transform;
            balon = GameObject.Find("/Juego/Balon");
            panel_jugadores = GameObject.Find("/Juego/GUI/EfectoVersus");
            amh = GameObject.Find("/Juego/GUI/PantallaResultadoPartido");
            amf = GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento");
            amj = GameObject.Find("/Juego/GUI/MensajesPartido/ComienzaElPartido");
            cuentaatrasfinal = GameObject.Find("/Juego/GUI/MensajesPartido/FinDelPartido");
            mensaje_esperando_contrario = GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/EsperandoConexion");
            mensaje_reconectando_contrario = GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/OponenteReconectando");
            mensaje_gol_nulo_saque = GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/GolNuloSaque");
            pantalla_contrario_abandona = GameObject.Find("/Juego/GUI/PantallaContrarioAbandona");
            marcador_flotante = GameObject.Find("/Juego/GUI/MarcadorFlotante");
            efecto_banda_gol = GameObject.Find("/Juego/GUI/EfectoBandaGol");
            marcadorFlotanteGol = GameObject.Find("/Juego/GUI/EfectoGolMarcado");
            marcadorFlotanteGolEnPropiaPuerta = GameObject.Find("/Juego/GUI/EfectoGolNulo");
            // Panel del bono (fin de semana o de instancia) que se muestra al inicio del partido
            panel_bono_personalizado = GameObject.Find("/Juego/GUI/PanelBonoPersonalizado");
            mensaje_bono_personalizado = GameObject.Find("/Juego/GUI/PanelBonoPersonalizado/Mensaje").GetComponent<Text>();
            imagen_concepto = GameObject.Find("/Juego/GUI/PanelBonoPersonalizado/Concepto").GetComponent<Image>();

            // Cargando componentes de los objetos principales
            BD = GameObject.Find("/App/Firebase").GetComponent<DatosFirebase>();
            gestor_app = GameObject.Find("/App").GetComponent<GestorApp>();
            gestor_multiplayer = GameObject.Find("/App/Photon").GetComponent<GestorMultiplayer>();
            controladorAudioMenu = GameObject.Find("/App/GestorAudio/EfectosSonidos").GetComponent<GestorEfectosSonidos>();
            anf = GameObject.Find("/Juego/GUI/HUD/TiempoTurno").GetComponent<Image>();
            texto_tiempo_partido = GameObject.Find("/Juego/GUI/HUD/TiempoPartido").GetComponent<Text>();
            control_camaras = GameObject.Find("/Juego").GetComponent<ControlCamaras>();
            controlador_equipos = GameObject.Find("/Juego/Equipos").GetComponent<ControladorEquipos>();
            controladorAudio = GameObject.Find("/App/GestorAudio/AmbientePartido").GetComponent<GestorAmbientePartido>();

            // paneles especificos de informacion de chapas
            imagen_marcador_local = GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/MarcadorLocal").GetComponent<Image>();
            imagen_marcador_visitante = GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/MarcadorVisitante").GetComponent<Image>();

            // Animadores
            animacion_portero_contrario = GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido").GetComponent<Animator>();
            han_HUD = GameObject.Find("/Juego/GUI").GetComponent<Animator>();

            // Configuración de audio//AUDIO
            toggleActivarEfectosSonido = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/EfectosDeSonido/Fondo/ToggleEfectosSonido").GetComponent<Toggle>();
            toggleActivarMusica = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/Musica/Fondo/ToggleMusica").GetComponent<Toggle>();
            toggleActivarAmbientePartido = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/AmbientePartido/Fondo/ToggleAmbientePartido").GetComponent<Toggle>();
            sliderVolumenEfectos = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/EfectosDeSonido/Fondo/SliderEfectosSonido").GetComponent<Slider>();
            sliderVolumenMusica = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/Musica/Fondo/SliderMusica").GetComponent<Slider>();
            sliderVolumenAudienciaPartido = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/AmbientePartido/Fondo/SliderAmbientePartido").GetComponent<Slider>();

            // Configuración de formación 
            objListaFormaciones = GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuFormacion/GridFormacion/Contenedor");

            // Campos de texto del marcador
            marcadorL = GameObject.Find("/Juego/GUI/MarcadorFlotante/MarcadorLocal").GetComponent<Text>();
            marcadorV = GameObject.Find("/Juego/GUI/MarcadorFlotante/MarcadorVisitante").GetComponent<Text>();

            // Panel HUD de emoticonos
            spriteEmoticonoLocal = GameObject.Find("/Juego/GUI/ChatLocal/EmoticonoSeleccionadoLocal").GetComponent<Image>();
            spriteEmoticonoVisitante = GameObject.Find("/Juego/GUI/ChatVisitante/EmoticonoSeleccionadoVisitante").GetComponent<Image>();
            boton_emoticonos = GameObject.Find("/Juego/GUI/HUDBotones/BotonEmoticonos");
            han_MenuEmoticonos = GameObject.Find("/Juego/GUI/Emoticonos").GetComponent<Animator>();
            grupo_emoticonos = GameObject.Find("/Juego/GUI/Emoticonos").GetComponent<CanvasGroup>();
            han_EmoticonoLocal = GameObject.Find("/Juego/GUI/ChatLocal").GetComponent<Animator>();
            han_EmoticonoVisitante = GameObject.Find("/Juego/GUI/ChatVisitante").GetComponent<Animator>();
            // Botones de habilidades del HUD
            objMenuHabilidades = GameObject.Find("/Juego/GUI/Habilidades");
            han_MenuHabilidades = GameObject.Find("/Juego/GUI/Habilidades").GetComponent<Animator>();
            toggle_habilidades = GameObject.Find("/Juego/GUI/HUDBotones/BotonHabilidades").GetComponent<Toggle>();
            imagen_tipo_camara = GameObject.Find("/Juego/GUI/HUDBotones/BotonTipoCamara/ImagenTipoCamara").GetComponent<Image>();

            // Botones de chapas locales y visitantes en el HUD
            // Panel del rival en el HUD (el tutorial lo oculta)
            panel_rival = GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante");
            turno_chapa_local = GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/TurnoChapaLocal");
            turno_chapa_visitante = GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/TurnoChapaVisitante");

            // Balon
            objBalon = balon.GetComponent<ControladorBalon>();
            // Marcador flotante
            han_MarcadorGol = marcador_flotante.GetComponent<Animator>();
            // Efecto de GolMarcado
            han_AnimacionGol = marcadorFlotanteGol.GetComponent<Animator>();
            // Efecto de GolNulo
            han_AnimacionPitidoGolNulo = marcadorFlotanteGolEnPropiaPuerta.GetComponent<Animator>();
            // Efecto de BandaGol
            han_EfectoBandaGol = efecto_banda_gol.GetComponent<Animator>();
            // =>texto de la habilidad
            aok = GameObject.Find("/Juego/GUI/HUDBotones/TextoTipoHabilidad").GetComponent<Text>();
            // The label text and its animator come from the same object; ActivarHabilidad relies
            // on both.
            aov = GameObject.Find("/Juego/GUI/HUDBotones/TextoTipoHabilidad").GetComponent<Animator>();


            gestor_deltaDNA = GameObject.Find("/App/DeltaDNA").GetComponent<GestorDeltaDNA>();
        } 
        #endregion
    }
}
