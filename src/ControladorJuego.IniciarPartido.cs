/*
 * Runs the computer-controlled side of a match and sets up each match mode. SimularJugadaContrario
 * is a coroutine that tries up to six ordered shot strategies for the five players returned by
 * DameJugador(20, i). For each candidate it casts a ray toward the ball and starts
 * DispararSimulacion for the first candidate that passes. The chosen player and aim are left in
 * the shared fields jugador_seleccionado, posicion_jugador, ant and vectorDireccionPunteria.
 * IniciarPartido reads language and team data, resets the match statistics and then branches on
 * jornada_actual: a random online room, a RETO room guarded by the ten-second EsperarContrarioReto
 * timeout, a direct PREPARAR_JUEGO_1 start, or a three-level tutorial loop that waits on flags set
 * elsewhere. The inactividad flag, which EsperarContrarioReto can set, stops
 * SimularJugadaContrario from simulating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Random = System.Random;
using System.Collections.Generic;
using System;

namespace Drasarel
{
    public partial class ControladorJuego : Photon.MonoBehaviour {
        /// <summary>
        /// Each pass of the while loop runs the one strategy chosen by intento. A strategy that
        /// finds a shot starts DispararSimulacion and ends this coroutine with yield break; one
        /// that finds none falls through to choose the next intento. Case 5 fires unconditionally,
        /// so once the inactividad check passes the coroutine always ends in a shot. At most seven
        /// passes run, one frame apart: intento 0, one random restart that can be 0 again, then 1
        /// to 5.
        /// </summary>
        IEnumerator SimularJugadaContrario() {
            // While inactividad is true nothing is simulated and the coroutine ends at once; it is
            // only checked here and in the last fallback of case 4.
            if (this.inactividad == false) {
                int intento = 0;
                // With simular_contrario false, SimularContrarioHumano is called first and the
                // strategies run in strict order 0 to 5. With it true, that call is skipped and,
                // after the first failed pass, the order jumps to a random strategy.
                if (this.simular_contrario == false) {
                    SimularContrarioHumano ();
                }
                while (intento <= 5) {
                    // impactos and bloqueado are declared outside the switch so every case can
                    // reuse them; each case resets bloqueado before using it.
                    RaycastHit[] impactos;
                    bool bloqueado;

                    switch (intento)
                    {
                    case 0:
                        // mi_id of -1 means no qualifying player yet; dist_jugador only matters
                        // once mi_id is 0 or more.
                        int mi_id = -1;
                        float dist_jugador = -1.0f;
                        float dist_aux;
                        // Busco el jugador mas cercano al balon que haya frente a la portería contraria
                        for (int i = 0; i < 5; i++) {
                            // The first argument 20 is the same in every DameJugador call of this
                            // method; only the index 0 to 4 changes.
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador (20, i);
                            this.posicion_jugador = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.vectorDireccionPunteria = new Vector2 (this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                            // The ray starts 0.01 above the ground at the player and points toward
                            // the ball with a small fixed upward component. It has no length
                            // limit, so it also reports colliders beyond the ball. RaycastAll
                            // returns hits in no guaranteed order, which is why the checks below
                            // count or flag hits instead of trusting the first one.
                            impactos = Physics.RaycastAll (new Vector3 (this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                new Vector3 (this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));
                            // colisiones reaches exactly 2 when the ray crosses both the
                            // Local_centro and Balon colliders. Any other collider tagged J sets
                            // it to -100, and the two +1 hits can lift that only to -98, so such a
                            // player is ruled out whatever the hit order.
                            int colisiones = 0;
                            for (int j = 0; j < impactos.Length; j++) {
                                if (impactos [j].collider.name.Equals ("Local_centro")) {
                                    colisiones += 1;
                                } else if (impactos [j].collider.name.Equals ("Balon")) {
                                    colisiones += 1;
                                } else if (impactos [j].collider.tag.Equals ("J")) {
                                    colisiones = -100;
                                }
                            }
                            // Among qualifying players the one nearest the ball wins. For example,
                            // if players 1 and 3 qualify at distances 4.0 and 2.5, mi_id first
                            // becomes 1 and is then replaced by 3.
                            if (colisiones == 2) {
                                if (mi_id == -1) {
                                    mi_id = i;
                                    dist_jugador = Vector3.Distance (this.jugador_seleccionado.transform.position, this.balon.transform.position);
                                } else {
                                    dist_aux = Vector3.Distance (this.jugador_seleccionado.transform.position, this.balon.transform.position);
                                    if (dist_aux < dist_jugador) {
                                        dist_jugador = dist_aux;
                                        mi_id = i;
                                    }
                                }
                            }
                        }

                        // The chosen player's data are written again because the scan left the
                        // fields holding the last player checked, index 4; ant is only set here
                        // for this case.
                        if (mi_id >= 0) {
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador (20, mi_id);
                            this.posicion_jugador = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.ant = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.vectorDireccionPunteria = new Vector2 (this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                            // Only this strategy passes true to DispararSimulacion; every other
                            // strategy passes false.
                            StartCoroutine (   DispararSimulacion (true)   );
                            yield break;
                        }
                        break;
                    case 1:
                        // Busco el jugador mas cercano al balon sin mirar colisiones
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, 0);
                        // Plain nearest-to-ball search over all five players, seeded with player
                        // 0. Ties keep the lower index because only a strictly smaller distance
                        // replaces the current choice.
                        dist_jugador = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon.transform.position);
                        mi_id = 0;
                        for (int i = 1; i < 5; i++)
                        {
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            dist_aux = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon.transform.position);
                            if (dist_aux < dist_jugador)
                            {
                                dist_jugador = dist_aux;
                                mi_id = i;
                            }
                        }

                        // Compruebo las colisiones con el jugador mas cercano
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador (20, mi_id);
                        this.posicion_jugador = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.ant = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        // Same ray setup as case 0, but only for the single nearest player, and
                        // without the Balon or J-tag rule.
                        this.vectorDireccionPunteria = new Vector2 (this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                        impactos = Physics.RaycastAll (new Vector3 (this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                            new Vector3 (this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                        // Local_centro is looked for across the whole hit list before the side
                        // colliders are considered, so a line through Local_centro wins even when
                        // a side collider comes first in the array.
                        for (int j = 0; j < impactos.Length; j++) {
                            if (impactos [j].collider.name.Equals ("Local_centro")) {
                                StartCoroutine (   DispararSimulacion (false)   );
                                yield break;
                            }
                        }

                        // If the nearest player's ray meets none of Local_centro, Local_derecho or
                        // Local_izquierdo, this case fails and the loop moves on to the next
                        // intento.
                        for (int j = 0; j < impactos.Length; j++) {
                            if (impactos [j].collider.name.Equals ("Local_derecho")) {
                                StartCoroutine (   DispararSimulacion (false)   );
                                yield break;
                            } else if (impactos [j].collider.name.Equals ("Local_izquierdo")) {
                                StartCoroutine (   DispararSimulacion (false)   );
                                yield break;
                            }
                        }

                        break;
                    case 2:
                        // Busco una linea de pase para el jugador local de detrás a delante
                        for (int i = 4; i >= 0; i--)
                        {
                            // Players are scanned from index 4 down to 0, so the highest index
                            // whose ray passes through Local_centro is used.
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            this.posicion_jugador = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.ant = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.vectorDireccionPunteria = new Vector2(this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                            impactos = Physics.RaycastAll(new Vector3(this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                new Vector3(this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                            for (int j = 0; j < impactos.Length; j++)
                            {
                                if (impactos[j].collider.name.Equals("Local_centro"))
                                {
                                    StartCoroutine (   DispararSimulacion (false)   );
                                    yield break;
                                }
                            }
                        }
                        // Busco una linea de pase para las laterales, de izquierda a derecha
                        for (int i = 0; i < 4; i++)
                        {
                            // This second scan covers indices 0 to 3 only, in ascending order, and
                            // accepts the first player whose ray hits either side collider.
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            this.posicion_jugador = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.ant = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.vectorDireccionPunteria = new Vector2(this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                            impactos = Physics.RaycastAll(new Vector3(this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                new Vector3(this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                            for (int j = 0; j < impactos.Length; j++)
                            {
                                if (impactos[j].collider.name.Equals("Local_izquierdo"))
                                {
                                    StartCoroutine (   DispararSimulacion (false)   );
                                    yield break;
                                }else if (impactos [j].collider.name.Equals ("Local_derecho"))
                                {
                                    StartCoroutine (   DispararSimulacion (false)   );
                                    yield break;
                                }
                            }
                        }
                        break;
                    case 3:
                        // Busco el jugador mas cercano al balon
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, 0);
                        // Player 0 seeds the minimum and the loop then re-checks indices 0 to 3,
                        // so index 4 is never chosen in this case.
                        dist_jugador = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon.transform.position);
                        mi_id = 0;
                        for (int i = 0; i < 4; i++)
                        {
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            dist_aux = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon.transform.position);
                            if (dist_aux < dist_jugador)
                            {
                                dist_jugador = dist_aux;
                                mi_id = i;
                            }
                        }

                        // Busco una trayectoria de gol al rival
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, mi_id);
                        this.posicion_jugador = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.ant = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.vectorDireccionPunteria = new Vector2(this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                        impactos = Physics.RaycastAll(new Vector3(this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                            new Vector3(this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                        // bloqueado marks a ray that meets Visitante_centro or
                        // InteriorPorteriaVisitante; the scan stops at the first such hit.
                        bloqueado = false;
                        // A shot is only tried when the player's world z, held in
                        // posicion_jugador.y, is negative. A player at z 0 or above goes straight
                        // to the fallback scan without a ray test.
                        if (this.posicion_jugador.y < 0) {
                            for (int j = 0; j < impactos.Length; j++) {
                                if (impactos[j].collider.name.Equals("Visitante_centro")) {
                                    bloqueado = true;
                                    break;
                                }else if (impactos [j].collider.name.Equals ("InteriorPorteriaVisitante")) {
                                    bloqueado = true;
                                    break;
                                }
                            }
                            if (bloqueado == false) {
                                StartCoroutine (   DispararSimulacion (false)   );
                                yield break;
                            }
                        }
                        // Busco otro jugador si la trayectoria no ha sido valida
                        for (int i = 0; i < 4; i++)
                        {
                            // Fallback: the first of players 0 to 3 with a negative z and an
                            // unblocked ray fires. Players with z 0 or above still overwrite
                            // posicion_jugador and ant, but are not ray-cast.
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            this.posicion_jugador = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.ant = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            if (this.posicion_jugador.y < 0) {
                                this.vectorDireccionPunteria = new Vector2 (this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                                impactos = Physics.RaycastAll (new Vector3 (this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                    new Vector3 (this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));
                                bloqueado = false;
                                for (int j = 0; j < impactos.Length; j++) {
                                    if (impactos [j].collider.name.Equals ("Visitante_centro")) {
                                        bloqueado = true;
                                        break;
                                    } else if (impactos [j].collider.name.Equals ("InteriorPorteriaVisitante")) {
                                        bloqueado = true;
                                        break;
                                    }
                                }
                                if (bloqueado == false)
                                {
                                    StartCoroutine(DispararSimulacion(false));
                                    yield break;
                                }
                            }
                        }
                        break;
                    case 4:
                        // Busco el jugador mas cercano a centro campo y que no este estorbando al local centro
                        mi_id = 0;
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, mi_id);
                        // Distance here is measured to balon_parado_referencia instead of the
                        // ball, but the aim below still points from the player to the ball.
                        dist_jugador = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon_parado_referencia.transform.position);
                        for (int i = 1; i < 5; i++)
                        {
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, i);
                            dist_aux = Vector3.Distance(this.jugador_seleccionado.transform.position, this.balon_parado_referencia.transform.position);
                            if (dist_aux < dist_jugador)
                            {
                                dist_jugador = dist_aux;
                                mi_id = i;
                            }
                        }

                        // Compruebo las colisiones con el jugador mas cercano
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador(20, mi_id);
                        this.posicion_jugador = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.ant = new Vector2(this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.vectorDireccionPunteria = new Vector2(this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                        impactos = Physics.RaycastAll(new Vector3(this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                new Vector3(this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                        // Same blocking rule as case 3, without the negative-z condition.
                        bloqueado = false;
                        for (int j = 0; j < impactos.Length; j++)
                        {
                            if (impactos[j].collider.name.Equals("Visitante_centro"))
                            {
                                bloqueado = true;
                                break;
                            }
                            else if (impactos[j].collider.name.Equals("InteriorPorteriaVisitante"))
                            {
                                bloqueado = true;
                                break;
                            }
                        }
                        if (bloqueado == false)
                        {
                            StartCoroutine(DispararSimulacion(false));
                            yield break;
                        }
                        // Si ninguna de las opciones es posible, disparo con el primer jugador sin obstaculos
                        for (int i = 0; i < 5; i++) {
                            // Last fallback of this case: the first of all five players with an
                            // unblocked ray fires. The extra inactividad check stops it if the
                            // flag turned true while this coroutine waited a frame between passes.
                            this.jugador_seleccionado = this.controlador_equipos.DameJugador (20, i);
                            this.posicion_jugador = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.ant = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                            this.vectorDireccionPunteria = new Vector2 (this.balon.transform.position.x, this.balon.transform.position.z) - this.posicion_jugador;
                            impactos = Physics.RaycastAll (new Vector3 (this.posicion_jugador.x, 0.01f, this.posicion_jugador.y),
                                new Vector3 (this.vectorDireccionPunteria.x, 0.01f, this.vectorDireccionPunteria.y));

                            bloqueado = false;
                            for (int j = 0; j < impactos.Length; j++)
                            {
                                if (impactos[j].collider.name.Equals("Visitante_centro"))
                                {
                                    bloqueado = true;
                                    break;
                                }
                                else if (impactos[j].collider.name.Equals("InteriorPorteriaVisitante"))
                                {
                                    bloqueado = true;
                                    break;
                                }
                            }
                            if (bloqueado == false && this.inactividad == false)
                            {
                                StartCoroutine(DispararSimulacion(false));
                                yield break;
                            }
                        }

                        break;
                    case 5:
                        // The final strategy needs no test: player 0 aims at portero_local instead
                        // of the ball and always fires, which is what bounds the loop.
                        mi_id = 0;
                        // Devolver el balón hacia el portero
                        this.jugador_seleccionado = this.controlador_equipos.DameJugador (20, mi_id);
                        this.posicion_jugador = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.ant = new Vector2 (this.jugador_seleccionado.transform.position.x, this.jugador_seleccionado.transform.position.z);
                        this.vectorDireccionPunteria = new Vector2 (this.portero_local.transform.position.x, this.portero_local.transform.position.z) - this.posicion_jugador;
                        StartCoroutine (   DispararSimulacion (false)   );
                        yield break;
                    }

                    // Elijo el siguiente intento
                    if (this.simular_contrario == true) {
                        this.simular_contrario = false;
                        // System.Random is seeded with the current millisecond (0 to 999), and
                        // Next(0, 5) returns 0 to 4. Case 5 is never drawn directly but is still
                        // reached by counting up; for example, a draw of 3 runs cases 3, 4 and
                        // then 5.
                        Random aleatorio_simular_contrario = new Random (System.DateTime.Now.Millisecond);
                        intento = aleatorio_simular_contrario.Next(0, 5);
                    }else {
                        intento++;
                    }
                    // Each failed attempt waits one frame; the while condition stops once intento
                    // passes 5, although case 5 always exits first.
                    yield return null;
                }
            }
        }
        // Cancela el reto si tras la espera el contrario no se ha conectado
        IEnumerator EsperarContrarioReto() {

            // WaitForSeconds counts scaled time, so a changed Time.timeScale stretches or shortens
            // this ten-second grace period.
            yield return new WaitForSeconds (10f);
            // Both branches cancel in the same way: either the state is still ESPERAR_CONTRARIO,
            // or it moved on but SiContrarioConectado reports no opponent. Setting inactividad
            // first makes later runs of SimularJugadaContrario do nothing.
            if (estado_partido == Estado.ESPERAR_CONTRARIO) {
                inactividad = true;
                gestor_app.RetoCanceladoPorAmigo ();
            } else if (this.gestor_multiplayer.SiContrarioConectado () == false) {
                inactividad = true;
                gestor_app.RetoCanceladoPorAmigo ();
            }
        }
        IEnumerator MostrarToolTipHabilidades () {
            // tiempo is the number of phases. Comparing it with fase2Tooltip runs phases 0 to 4,
            // each followed by a 20-second wait after an initial one-second delay, so phases start
            // at about 1, 21, 41, 61 and 81 seconds.
            float tiempo = 5;
            int fase2Tooltip = 0;
            yield return new WaitForSeconds (1);
            while (fase2Tooltip<tiempo) {
                switch (fase2Tooltip) {
                case 0:
                    StartCoroutine (MensajeGolNuloSaque ());
                    break;
                case 1:
                    // GameObject.Find only returns active objects, so each PosicionToolTip anchor
                    // must be active when its phase runs. The single tooltip animator is moved to
                    // that anchor before its trigger is set.
                    this.toolTip_Animator.transform.position = GameObject.Find ("/Juego/GUI/HUDBotones/BotonHabilidades/PosicionToolTip").transform.position;
                    this.toolTip_Animator.SetTrigger ("habilidades");
                    break;
                case 2:
                    this.toolTip_Animator.transform.position = GameObject.Find ("/Juego/GUI/HUDBotones/BotonTipoCamara/PosicionToolTip").transform.position;
                    this.toolTip_Animator.SetTrigger ("camara");
                    break;
                case 3:
                    this.toolTip_Animator.transform.position = GameObject.Find ("/Juego/GUI/HUDBotones/BotonMenuPausa/PosicionToolTip").transform.position;
                    this.toolTip_Animator.SetTrigger ("opciones");
                    break;
                case 4:
                    this.toolTip_Animator.transform.position = GameObject.Find ("/Juego/GUI/HUDBotones/BotonEmoticonos/PosicionToolTip").transform.position;
                    // With jornada_actual equal to 1, the animator is still moved but no
                    // emoticonos tooltip is triggered.
                    if(this.jornada_actual!=1)
                        this.toolTip_Animator.SetTrigger ("emoticonos");
                    break;
                }
                fase2Tooltip++;
                yield return new WaitForSeconds (20);
            }
        }
        public IEnumerator IniciarPartido(DatosPartidoEntrenamiento datos_partido_entrenamiento, int jornada, DatosCompeticion competicion, DatosEquipo equipo) {
            // PlayerPrefs.GetInt returns 0 for a missing key, so 0 is treated as unset and
            // replaced with 2. An ash of 1 selects the Spanish text in the RETO branch below; any
            // other value selects the English text.
            if (PlayerPrefs.GetInt ("idioma") != 0) {
                this.ash = PlayerPrefs.GetInt ("idioma");
            } else {
                this.ash = 2;
            }
            Idiomatizar ();
            this.gestor_app.PantallaActualDeltaDNA ("partido");
            // Both minimum forces are reset to 2 at the start of every match.
            this.fuerza_minima = 2f;
            this.fuerza_minima_contrario = 2f;
            this.datos_partido_entrenamiento = datos_partido_entrenamiento;
            this.jornada_actual = jornada;
            this.juego = competicion;
            this.datosEquipo = equipo;
            this.estadistica_equipo = this.gestor_app.DameEstadisticaEquipo ();
            this.datosClasificacion = this.gestor_app.DameClasificacionEquipo ();
            this.inventario_bombeo = this.BD.DameDatosInventarioPorIdProducto (1, 6);
            // Statistics start fresh each match, except habilidad_bombeo_usadas, which starts from
            // the inventory quantity returned for the arguments (1, 6) rather than from zero.
            this.estadistica_partido = new EstadisticaPartido ();
            this.estadistica_partido.goles_contra = 0;
            this.estadistica_partido.goles_favor = 0;
            this.estadistica_partido.habilidad_bombeo_usadas = this.inventario_bombeo.cantidad_producto;
            this.estadistica_partido.habilidad_bombeo_usadas_contrario = 0;
            this.estadistica_partido.movimientos = 0;
            this.datos_formacion_local = this.BD.DameDatosFormacionPorId (this.datosEquipo.id_formacion);
            // The own profile texture is turned into a sprite, kept in apg and shown.
            this.apg = this.gestor_app.DameSpriteFotoPerfilFacebook (this.gestor_app.DameTexturaFotoPerfilFacebookPropia ());
            this.gestor_app.MostrarFotoFacebookPropia (this.apg);

            // The tutorial objects are in the scene for every mode. Outside jornada 5 they are
            // destroyed, and Unity applies Destroy at the end of the current frame.
            if (this.jornada_actual != 5) {
                Destroy (GameObject.Find ("/Juego/GUI/PanelFTUE"));
                Destroy (GameObject.Find ("/Juego/GUI/HUDBotonesFTUE"));
                Destroy (GameObject.Find ("/Juego/EfectosFTUE"));
                Destroy (GameObject.Find ("/Juego/GUI/SalirFTUE"));
            } else {
                GameObject.Find ("/Juego/GUI/PanelFTUE").SetActive (true);
                GameObject.Find ("/Juego/GUI/SalirFTUE").SetActive (true);
            }

            // Only jornada values 1, 2, 4 and 5 have a branch. Any other value leaves
            // estado_partido unchanged, skips ChapasPorEquipo and applies only the shared setup
            // above.
            switch (this.jornada_actual) {
            case 4:
                this.controlador_equipos.ChapasPorEquipo (5);
                // partido_tras_ftue is only set when a new team was registered and atc is true; in
                // this file atc becomes true only in the jornada 5 branch.
                if (this.gestor_app.SiNuevoEquipoRegistrado () && this.atc) {
                    this.partido_tras_ftue = true;
                }
                this.gestor_app.DesactivarPantallaIntermedia ();
                this.gestor_app.ActivarPantallaBuscandoAdversario ();
                // This joins a random room keyed by competition and category. EsperarContrarioOBot runs
                // alongside it while the state waits for an opponent.
                this.gestor_multiplayer.UnirRandomRoomJuego (this.juego.nombre, this.datosEquipo.nombre, this.datosEquipo.id_equipo, this.datosEquipo.id_categoria);
                StartCoroutine (EsperarContrarioOBot ());
                this.estado_partido = Estado.ESPERAR_CONTRARIO;
                break;
            case 2:
                this.controlador_equipos.ChapasPorEquipo (5);
                if (this.ash == 1) {
                    this.gestor_app.ActivarPantallaIntermedia ("PREPARANDO EL PARTIDO");
                } else {
                    this.gestor_app.ActivarPantallaIntermedia ("PREPARING FOR THE MATCH");
                }
                // The side whose challenge was sent creates a room named RETO. The other side
                // reads the challenger's data, records their kit id in the statistics and joins
                // the room keyed by the challenger's team id. Both pass 2 as the last argument.
                if (this.gestor_app.SiRetoEnviado ()) {
                    this.gestor_multiplayer.CrearRoomJuego ("RETO", this.datosEquipo.nombre, this.datosEquipo.id_equipo, 2);
                } else {
                    this.datos_equipo_retante = this.gestor_app.DameDatosEquipoRetante ();
                    this.estadistica_partido.id_equipacion_usada_contrario = this.datos_equipo_retante.id_equipacion;
                    this.gestor_multiplayer.UnirRoomJuego (this.datos_equipo_retante.id_equipo, "RETO", this.datosEquipo.nombre, this.datosEquipo.id_equipo, 2);
                }
                this.estado_partido = Estado.ESPERAR_CONTRARIO;
                // The challenge stays in the waiting state until EsperarContrarioReto or the network
                // moves it on.
                StartCoroutine (EsperarContrarioReto ());
                break;
            case 1:
                this.controlador_equipos.ChapasPorEquipo (5);
                GameObject.Find ("/Juego/GUI/Pausa/Menu/Grid/BotonFormacion").GetComponent<Toggle> ().interactable = false;
                // jornada 1 disables the formation toggle in the pause menu and moves straight to
                // PREPARAR_JUEGO_1, with no network setup.
                this.estado_partido = Estado.PREPARAR_JUEGO_1;
                break;
            case 5:
                // For a newly registered team the tutorial exit button is hidden from the start.
                if (this.gestor_app.SiNuevoEquipoRegistrado ()) {
                    GameObject.Find ("/Juego/GUI/SalirFTUE").SetActive (false);
                }
                this.ftue_animador = GameObject.Find ("/Juego/GUI/PanelFTUE").GetComponent<Animator> ();
                this.flecha_ftue = GameObject.Find ("/Juego/EfectosFTUE/EfectoPorteria");
                this.tutorial_1 = GameObject.Find ("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_1");
                this.tutorial_2 = GameObject.Find ("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_2");
                this.tutorial_3 = GameObject.Find ("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_3");
                // Flechas de ayuda de cada nivel y mensajes del tutorial
                this.flecha_ftue_jugador = GameObject.Find ("/Juego/EfectosFTUE/FlechaJugador");
                this.flecha_ftue_turno = GameObject.Find ("/Juego/EfectosFTUE/FlechaTurno");
                this.flecha_ftue_barrera = GameObject.Find ("/Juego/EfectosFTUE/FlechaBarrera");
                this.mensaje_ftue_PRUEBA = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajePrueba").GetComponent<Image> ();
                this.mensaje_ftue_fase1 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase1").GetComponent<Image> ();
                this.mensaje_ftue_fase2 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase2").GetComponent<Image> ();
                this.mensaje_ftue_fase3 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase3").GetComponent<Image> ();
                this.letrero_ftue_fase1 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase1/Texto").GetComponent<Text> ();
                this.letrero_ftue_fase2 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase2/Texto").GetComponent<Text> ();
                this.letrero_ftue_fase3 = GameObject.Find ("/Juego/GUI/PanelFTUE/MensajeFase3/Texto").GetComponent<Text> ();
                // atc is set here and read by the jornada 4 branch.
                this.atc = true;
                PersonalizarControlesSegunAjustes ();
                CargarCampo ();
                ToggleGroup grupo_habilidades = this.contenedor_habilidades.GetComponent<ToggleGroup> ();
                // The Bombear skill is built from a prefab inside the skills container, given code
                // 1 and made infinite for the tutorial.
                this.habilidad_bombear = CargarPrefab ("RegistroHabilidad", "Bombear", this.contenedor_habilidades, grupo_habilidades, "habilidad_bombear", 10).GetComponent<ControladorHabilidad> ();
                this.habilidad_bombear.CodigoHabilidad (1);
                this.habilidad_bombear.HabilidadInfinita ();
                this.gestor_app.MostrarEscudoEquipo (this.datosEquipo.id_equipacion);
                this.panel_rival.SetActive (false);
                MarcarComoEquipoLocal ();
                this.datos_equipacion = this.BD.DameDatosEquipacionPorId (this.datosEquipo.id_equipacion);
                // Both kits come from the player's own kit: the visiting sprite and texture use
                // the same names with the "_invertido" suffix.
                this.tipo_equipacion = 1;
                this.sprite_equipacion = this.gestor_app.DameSprite (this.datos_equipacion.nombre_sprite, 1);
                this.textura_equipacion_local = this.gestor_app.DameTextura (this.datos_equipacion.nombre_textura, 3);
                this.sprite_equipacion_invertido = this.gestor_app.DameSprite (this.datos_equipacion.nombre_sprite + "_invertido", 1);
                this.textura_equipacion_visitante = this.gestor_app.DameTextura (this.datos_equipacion.nombre_textura + "_invertido", 3);
                this.control_camaras.IniciarCamara (true, true, this.ash);
                this.controlador_equipos.InicioPartido (this.jornada_actual);
                this.gestor_app.DesactivarPantallaIntermedia ();
                // The normal HUD stays hidden for the whole tutorial.
                GameObject.Find ("/Juego/GUI/HUD").SetActive (false);

                // Tutorial state: ftue_nivel_actual runs from 1 to 3, ftue_espera is the handshake
                // flag that other code sets to true, and finTraining says whether the level was
                // finished.
                this.ftue_nivel_actual = 1;
                this.ftue_espera = false;
                this.finTraining = false;
                this.ftue_en_curso = true;
                this.asv = false;
                this.ftue_superado_nivel = 0;
                bool ftue_control = true;

                // Each pass restarts PrepararPartido and PruebaFTUE for the current level, then
                // polls once per frame; the loop only continues after other code sets ftue_espera
                // to true.
                while (ftue_control) {
                    // Coloca chapas y balón del nivel actual
                    StartCoroutine (PrepararPartido ());
                    StartCoroutine (PruebaFTUE ());

                    while (this.ftue_espera == false) {
                        yield return null;
                    }
                    // The flag is cleared at once so that the next pass waits for a fresh signal.
                    this.ftue_espera = false;

                    // A finished level clears the per-level counters and advances the level; a
                    // failed attempt plays the error animation and repeats the same level.
                    // Example: passing level 1 makes it 2, failing on level 2 keeps it at 2, and
                    // passing level 3 makes it 4, which ends the loop.
                    if (this.finTraining == true) {
                        this.ftue_superado_nivel = 0;
                        this.finTraining = false;
                        this.ftue_nivel_actual++;

                        // Past level 3 the loop ends without the success animation; ftue_correcto
                        // only decides whether the well-done animation plays after passing levels
                        // 1 and 2.
                        if (this.ftue_nivel_actual > 3) {
                            ftue_control = false;
                        } else if (this.ftue_correcto == true) {
                            // Perfecto!
                            this.ftue_animador.SetTrigger ("tutorial_bien_hecho");
                            yield return new WaitForSeconds (2);
                        }
                    } else {
                        // Error
                        this.ftue_animador.SetTrigger ("tutorial_error");
                        yield return new WaitForSeconds (2);
                    }

                    // This second check also hides the skip and exit buttons before the loop ends.
                    if (this.ftue_nivel_actual > 3) {
                        GameObject.Find ("/Juego/GUI/PanelFTUE/BotonSaltarPaso").SetActive (false);
                        GameObject.Find ("/Juego/GUI/SalirFTUE").SetActive (false);
                        ftue_control = false;
                    }
                }

                // The tutorial UI is taken down, and one of two closing animations is chosen by
                // whether a new team was registered.
                GameObject.Find ("/Juego/GUI/HUDBotonesFTUE").SetActive (false);
                this.han_MenuHabilidades.SetBool ("activar_menu_habilidades", false);
                this.tutorial_3.SetActive (false);
                GameObject.Find ("/Juego/GUI/PanelFTUE/Contenedor").SetActive (false);
                if (this.gestor_app.SiNuevoEquipoRegistrado ()) {
                    this.ftue_animador.SetTrigger ("tutorial_fin_01");
                } else {
                    this.ftue_animador.SetTrigger ("tutorial_fin_02");
                }

                // The method waits once more for ftue_espera before leaving the tutorial branch.
                while (this.ftue_espera == false) {
                    yield return null;
                }
                break;
            }

            // asv is cleared for every jornada. Outside jornada 5 the method reaches this point in
            // the same frame it started, because it only yields inside the tutorial branch.
            this.asv = false;
        }
    }
}
