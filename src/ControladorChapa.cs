/*
 * Drives one playing piece in a Unity physics scene. The piece stays kinematic and idle until
 * InicioPartido. Callers such as Disparar, Curvar and EnviarEstadoFinal only set flags and values,
 * and the next FixedUpdate applies them as a shot impulse, a decaying curve force or a one-off
 * spin. Collisions play sounds, spawn a visual effect and record wall bounces that set the spin
 * direction. In COMPETICION and RETO matches, the side whose turn it is sends positions through
 * ControladorJuego. The other side replays states queued by NuevoEstadoChapa and EstadoFinalChapa,
 * and InicioJugada clears all of this between plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Drasarel
{
    public class ControladorChapa : MonoBehaviour
    {
        /// <summary>
        /// Prefab spawned at the contact point of a piece-to-piece hit faster than 3 and destroyed
        /// three seconds later.
        /// </summary>
        [SerializeField]
        GameObject efecto_visual_colision;

        private Rigidbody rigidBody;
        /// <summary>
        /// Velocity change stored by Disparar and applied once on the next physics step;
        /// fuerza_curva is added every step while curvando and decays each time.
        /// </summary>
        private Vector3 fuerza;
        private Vector3 fuerza_curva;
        /// <summary>
        /// Written by CalcularNormalEfecto on a wall hit; SignoGiro reads it only while rebote_muro
        /// is true.
        /// </summary>
        private Vector3 normal;

        /// <summary>
        /// Means a shot impulse is pending, not that the piece is moving; FixedUpdate clears it as
        /// soon as the impulse is applied.
        /// </summary>
        private bool enMovimiento = false;
        private bool mover_marcador_turno = false;
        private bool chapa_inactiva = false;
        private bool girar = false;
        private bool curvando = false;
        /// <summary>
        /// When two pieces collide, both get OnCollisionEnter; the first to run turns off the
        /// other's flags, so the sound and effect play once per impact, and each piece sets its own
        /// flags back to true at the end of its handler.
        /// </summary>
        private bool efecto_visual = false;
        private bool efecto_audio = false;
        /// <summary>
        /// Set by a shot, any collision or ForzarEstadoModificado. On the turn owner it allows
        /// per-step sending; on the other side it allows draining the pending queue.
        /// </summary>
        private bool estado_modificado = false;
        /// <summary>
        /// Becomes true once a final queued state has been applied, after which EstadoFinalChapa
        /// ignores further final states.
        /// </summary>
        private bool estado_final = false;
        private bool enviar_estado_final = false;
        /// <summary>
        /// Stops the turn owner from sending per-step positions after the final state has gone out,
        /// until InicioJugada resets it.
        /// </summary>
        private bool estado_final_enviado = false;
        bool rebote_muro;

        private GameObject marcador_turno;
        private GameObject brillo;
        private GameObject sombra;
        private GameObject efecto_visual_colision_clon;

        private Transform suelo_jugadores;
        private Transform campo;
        private Animator animador;

        private ControladorJuego controlador_juego;
        private GestorAmbientePartido gestor_ambiente_partido;

        /// <summary>
        /// Received states for this piece in arrival order; FixedUpdate takes at most one per step.
        /// </summary>
        private Queue<EstadoPendiente> cola_estados_pendientes;

        private ControladorEquipos equipos;

        private int color_chapa;
        private int id;

        private int tipo_partido;
        /// <summary>
        /// Id of the last applied queued state; it starts at 0, so states numbered 0 or lower are
        /// never applied.
        /// </summary>
        private int numero_mensaje = 0;

        /// <summary>
        /// Below 0.001 the piece counts as stopped and no longer sends per-step updates; below
        /// velocidadGiroMinimo, SiChapaParando reports it as slowing down.
        /// </summary>
        private const float velocidadChapaParada = 0.001f;
        private const float velocidadGiroMinimo = 0.1f;

        /// <summary>
        /// A received state: the message number used for ordering, the target position and whether
        /// it ends the play.
        /// </summary>
        private class EstadoPendiente
        {
            public int id;
            public Vector3 posicion;
            public bool final;

            public EstadoPendiente()
            {
            }
        }
        /// <summary>
        /// Runs every physics step while curvando. It adds fuerza_curva as a velocity change, then
        /// shrinks the x and z parts by 5%, so after 20 steps they are about 0.36 of their start; y
        /// is not reduced. It also turns the piece about the vertical axis by speed × 100 degrees
        /// per second, so speed 2 with a 0.02 step gives 4 degrees.
        /// </summary>
        void CurvarTrayectoria()
        {
            rigidBody.AddForce(fuerza_curva, ForceMode.VelocityChange);
            fuerza_curva.x *= 0.95f;
            fuerza_curva.z *= 0.95f;
            transform.RotateAround(transform.position, Vector3.up, rigidBody.velocity.magnitude * 100 * Time.fixedDeltaTime);
        }

        public void IdChapa(int id_chapa)
        {
            id = id_chapa;
        }
        public void EquipoChapa(int equipo)
        {
            color_chapa = equipo;
        }
        /// <summary>
        /// Sets the piece in formation with both velocities zeroed, so it does not keep moving from
        /// its previous spot.
        /// </summary>
        public void PosicionFormacion(Vector3 posicion, Quaternion rotacion)
        {
            rigidBody.velocity *= 0.0f;
            rigidBody.angularVelocity *= 0.0f;
            transform.position = posicion;
            transform.rotation = rotacion;
        }
        /// <summary>
        /// Children are found by name and scene objects by absolute path, and a missing one makes
        /// the following .gameObject, .transform or GetComponent call throw. The queue is created
        /// before InicializarVariables clears it, and only then is ControladorEquipos told the
        /// piece is ready.
        /// </summary>
        private void Awake()
        {
            marcador_turno = transform.Find("MarcadorTurno").gameObject;
            animador = marcador_turno.GetComponent<Animator>();
            campo = GameObject.Find("/Juego/Escenario/CentroCampo").transform;
            equipos = GameObject.Find("/Juego/Equipos").GetComponent<ControladorEquipos>();
            suelo_jugadores = GameObject.Find("/Juego/Escenario/Limites/SueloJugadores").transform;
            brillo = transform.Find("Brillo").gameObject;
            sombra = transform.Find("Sombra").gameObject;
            rigidBody = GetComponent<Rigidbody>();
            controlador_juego = GameObject.Find("/Juego").GetComponent<ControladorJuego>();
            gestor_ambiente_partido = GameObject.Find("/App/GestorAudio/AmbientePartido").GetComponent<GestorAmbientePartido>();
            cola_estados_pendientes = new Queue<EstadoPendiente>();
            chapa_inactiva = true;
            rigidBody.isKinematic = true;
            InicializarVariables();
            equipos.ChapaPreparada();
        }

        public void DisparoRealizado()
        {
            estado_modificado = true;
        }

        /// <summary>
        /// Resets per-play state: it zeroes both velocities, drops any pending impulse, curve or
        /// spin, re-enables effects, clears send and final flags, resets the message counter and
        /// discards queued remote states.
        /// </summary>
        private void InicializarVariables()
        {
            rigidBody.velocity *= 0.0f;
            rigidBody.angularVelocity *= 0.0f;
            girar = false;
            curvando = false;
            rebote_muro = false;
            enMovimiento = false;
            mover_marcador_turno = false;
            efecto_audio = true;
            efecto_visual = true;
            enviar_estado_final = false;
            estado_final_enviado = false;
            estado_final = false;
            rigidBody.velocity = Vector3.zero;
            rigidBody.angularVelocity = Vector3.zero;
            estado_modificado = false;
            numero_mensaje = 0;
            cola_estados_pendientes.Clear();
        }

        public void InicioJugada()
        {
            InicializarVariables();
        }

        public void EnviarEstadoFinal()
        {
            enviar_estado_final = true;
        }

        /// <summary>
        /// Until this runs, FixedUpdate, Update and OnCollisionEnter return at once; tipo picks the
        /// FixedUpdate branch.
        /// </summary>
        public void InicioPartido(int tipo)
        {
            rigidBody.isKinematic = false;
            tipo_partido = tipo;
            chapa_inactiva = false;
        }

        public void AnularEfectoAudio()
        {
            efecto_audio = false;
        }

        public void AnularEfectoVisual()
        {
            efecto_visual = false;
        }

        /// <summary>
        /// Picks the wall's direction from the hit object's name, using its forward or right axis;
        /// any other name leaves normal as the last wall hit set it.
        /// </summary>
        private void CalcularNormalEfecto(Collision c)
        {
            if(c.gameObject.name.Equals("PE"))
            {
                normal = -c.gameObject.transform.forward;
            }
            else if(c.gameObject.name.Equals("PO"))
            {
                normal = c.gameObject.transform.forward;
            }
            else if(c.gameObject.name.Equals("PSD"))
            {
                normal = -c.gameObject.transform.right;
            }
            else if(c.gameObject.name.Equals("PSI"))
            {
                normal = -c.gameObject.transform.right;
            }
            else if(c.gameObject.name.Equals("PND"))
            {
                normal = c.gameObject.transform.right;
            }
            else if(c.gameObject.name.Equals("PNI"))
            {
                normal = c.gameObject.transform.right;
            }
        }

        /// <summary>
        /// Returns +1 without a wall bounce. After a bounce it returns -1 when the velocity points
        /// along normal (dot &gt; 0), otherwise +1: for example, velocity (1,0,0) and normal
        /// (1,0,0) give dot 1 and so -1.
        /// </summary>
        private int SignoGiro()
        {
            if(!rebote_muro)
            {
                return 1;
            }
            float comp = Vector3.Dot(rigidBody.velocity, normal);

            if(comp > 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Each step applies at most one of impulse, curve or spin, so a pending shot is applied
        /// before any curve or spin.
        /// </summary>
        private void FixedUpdate()
        {
            if(chapa_inactiva)
            {
                return; // No hago nada hasta que me activen
            }

            // In a duel only the turn owner simulates and sends, while the other side only replays
            // received positions.
            if(tipo_partido == TipoPartido.COMPETICION || tipo_partido == TipoPartido.RETO) // DUELO CONTRA OTRO JUGADOR
            {
                if(controlador_juego.SiEsMiTurno())
                {
                    if(enMovimiento)
                    {
                        rigidBody.AddForce(fuerza, ForceMode.VelocityChange);
                        enMovimiento = false;
                    }
                    else if(curvando)
                    {
                        CurvarTrayectoria();
                    }
                    else if(girar)
                    {
                        // Spin about y equal to the current speed, signed by SignoGiro, set once
                        // after a collision that did not end a curve.
                        rigidBody.angularVelocity = new Vector3(0.0f, rigidBody.velocity.magnitude * SignoGiro(), 0.0f);
                        girar = false;
                    }

                    // A requested final state is sent exactly once, and estado_final_enviado then
                    // blocks the per-step branch below.
                    if(enviar_estado_final)
                    {
                        controlador_juego.EnviarEstadoFinalChapa(color_chapa, id, transform.position);
                        enviar_estado_final = false;
                        estado_final_enviado = true;
                    }
                    else if(estado_modificado && !estado_final_enviado)
                    {
                        // While the piece moves faster than the stop threshold, its position is
                        // sent every physics step.
                        if (rigidBody.velocity.magnitude > velocidadChapaParada)
                        {
                            controlador_juego.EnviarEstadoChapa(color_chapa, id, transform.position);  
                        }
                    }
                }
                else
                {
                    if(estado_modificado)
                    {
                        if(cola_estados_pendientes.Count > 0)
                        {
                            // Procesamos la cola hasta que lleguemos al mensaje que estábamos esperando
                            EstadoPendiente ep = cola_estados_pendientes.Dequeue();

                            // Only newer messages are applied, so stale or repeated ones are
                            // dropped: with numero_mensaje 5 and queued ids 4 then 6, id 4 is
                            // discarded on one step and id 6 applied on the next.
                            if(numero_mensaje < ep.id)
                            {
                                transform.position = ep.posicion;
                                // Zeroing velocity keeps local physics from drifting away from the
                                // received position.
                                rigidBody.velocity *= 0.0f;
                                estado_final = ep.final;
                                numero_mensaje = ep.id;
                            }
                        }
                    }
                }
            }
            else
            {
                if(enMovimiento)
                {
                    rigidBody.AddForce(fuerza, ForceMode.VelocityChange);
                    enMovimiento = false;
                }
                else if(curvando)
                {
                    CurvarTrayectoria();
                }
                else if(girar)
                {
                    rigidBody.angularVelocity = new Vector3(0.0f, rigidBody.velocity.magnitude * SignoGiro(), 0.0f);
                    girar = false;
                }
            }
        }

        private void Update()
        {
            if(chapa_inactiva)
            {
                return;
            }

            if(mover_marcador_turno)
            {
                // Spins the turn marker about the floor's up axis at 100 degrees per second.
                marcador_turno.transform.Rotate(suelo_jugadores.up * Time.deltaTime * 100, Space.World);
            }

            // Glow and shadow keep facing along the field's forward axis whatever the piece's own
            // rotation.
            brillo.transform.rotation = Quaternion.LookRotation(campo.forward);
            sombra.transform.rotation = Quaternion.LookRotation(campo.forward);
        }

        public bool SiChapaParando()
        {
            return rigidBody.velocity.magnitude < velocidadGiroMinimo;
        }

        public bool SiChapaParada()
        {
            return rigidBody.velocity.magnitude < velocidadChapaParada;
        }

        /// <summary>
        /// The impulse is applied on the next FixedUpdate; marking the state modified starts
        /// per-step sending on the turn owner.
        /// </summary>
        public void Disparar(Vector3 fuerza_disparo)
        {
            fuerza = fuerza_disparo;
            enMovimiento = true;
            DisparoRealizado();
        }

        public void FinCurvatura()
        {
            curvando = false;
        }

        public void Curvar(Vector3 curva)
        {
            fuerza_curva = curva;
            curvando = true;
        }

        public void OcultarMarcaTurno()
        {
            mover_marcador_turno = false;

            // The Animator bool is set only while the Animator is active and enabled, before the
            // marker is hidden.
            if (animador.isActiveAndEnabled)
            {
                animador.SetBool("activar_marcador_turno", false);
            }

            marcador_turno.SetActive(false);
        }

        public void MostrarMarcaTurno()
        {
            mover_marcador_turno = true;
            marcador_turno.SetActive(true);
            animador.SetBool("activar_marcador_turno", true);
        }

        /// <summary>
        /// Any contact except a collider named "SJ" ends an active curve or, if not curving,
        /// schedules a spin. rebote_muro is cleared first, so only an "LJ" hit counts as a wall
        /// bounce for that spin.
        /// </summary>
        private void OnCollisionEnter(Collision c)
        {
            if (chapa_inactiva)
            {
                return;
            }

            rebote_muro = false;

            if (!c.collider.name.Equals("SJ")) // Los jugadores pueden colisionar en el suelo
            {
                if (curvando)
                {
                    curvando = false;
                }
                else
                {
                    girar = true;
                }
            }
            
            estado_modificado = true;

            if(c.gameObject.CompareTag("J")) // COLISIÓN ENTRE CHAPAS
            {
                if(efecto_visual)
                {
                    // Only impacts with relative speed above 3 spawn the effect; slower touches
                    // are silent and invisible.
                    if (c.relativeVelocity.magnitude > 3)
                    {
                        // Turning off the other piece's visual flag keeps the effect from being
                        // spawned twice for this hit.
                        c.gameObject.GetComponent<ControladorChapa>().AnularEfectoVisual();
                        efecto_visual_colision_clon = Instantiate(efecto_visual_colision, c.contacts[0].point, Quaternion.identity);
                        Destroy(efecto_visual_colision_clon, 3.0f);
                    }
                }

                if(efecto_audio)
                {
                    if (c.relativeVelocity.magnitude > 3)
                    {
                        gestor_ambiente_partido.GolpeEntreChapas();
                        c.gameObject.GetComponent<ControladorChapa>().AnularEfectoAudio();
                    }
                }
            }
            else if(c.gameObject.name.Equals("Balon")) // BALÓN
            {
                if (c.relativeVelocity.magnitude > 3)
                {
                    gestor_ambiente_partido.GolpeChapaContraBalon();
                }
            }
            else if(c.gameObject.CompareTag("LJ")) // LIMITES JUGADORES
            {
                if (c.relativeVelocity.magnitude > 3)
                {
                    gestor_ambiente_partido.GolpeChapaContraLimites();
                }

                // Records the bounce and the wall normal so the spin scheduled above gets its sign
                // from SignoGiro.
                rebote_muro = true;
                CalcularNormalEfecto(c);
            }
            else if (c.gameObject.CompareTag("LP")) // LIMITES PORTERIAS
            {
                if(c.relativeVelocity.magnitude > 3)
                {
                    gestor_ambiente_partido.GolpeChapaContraPorteria();
                }
            }

            // Own flags are re-enabled for the next collision, even if the other piece turned them
            // off earlier.
            efecto_visual = true;
            efecto_audio = true;
        }

        /// <summary>
        /// Queues a non-final state; FixedUpdate applies it only if its number is higher than the
        /// last applied one.
        /// </summary>
        public void NuevoEstadoChapa(Vector3 posicion, int numero)
        {
            EstadoPendiente ep = new EstadoPendiente();
            ep.posicion = posicion;
            ep.final = false; // Cuando ocurre una colisión o se detiene el balón es un estado final
            ep.id = numero;
            cola_estados_pendientes.Enqueue(ep);
        }

        /// <summary>
        /// Final states are ignored once a final state has already been applied in this play.
        /// </summary>
        public void EstadoFinalChapa(Vector3 posicion, int numero)
        {
            if(!estado_final)
            {
                EstadoPendiente ep = new EstadoPendiente();
                ep.posicion = posicion;
                ep.final = true; // Cuando ocurre una colisión o se detiene el balón es un estado final
                ep.id = numero;
                cola_estados_pendientes.Enqueue(ep);
            }
        }

        public void ForzarEstadoModificado()
        {
            estado_modificado = true;
        }

        /// <summary>
        /// Unlike PosicionFormacion, this scales the velocities by fixed factors instead of zeroing
        /// them, then moves the piece.
        /// </summary>
        public void PosicionFormacionAmortiguada(Vector3 c, Quaternion w) {
            rigidBody.velocity *= 0.8232328f;
            rigidBody.angularVelocity *= 0.25920337f;
            transform.position = c;
            transform.rotation = w;
        }
        /// <summary>
        /// Undoes InicioPartido: the piece becomes kinematic and inactive, so its update and
        /// collision handlers do nothing.
        /// </summary>
        public void DetenerPartido(int c)
        {
            rigidBody.isKinematic = 2 != 0;
            tipo_partido = c;
            chapa_inactiva = true;
        }
        public void MostrarMarcaTurnoAgitada()
        {
            mover_marcador_turno = true;
            if (animador.isActiveAndEnabled)
                animador.SetBool("shake", 8 != 0);
            marcador_turno.SetActive(6 != 0);
        }
        public void ActivarMarcaTurno()
        {
            mover_marcador_turno = 6 != 0;
            marcador_turno.SetActive(9 != 0);
            animador.SetBool("that", true);
        }
        /// <summary>
        /// Queues a final state like EstadoFinalChapa, but without checking estado_final.
        /// </summary>
        public void EncolarEstadoFinalChapa(Vector3 c, int w)
        {
            EstadoPendiente ep = new EstadoPendiente();
            ep.posicion = c;
            ep.final = 8 != 0;
            ep.id = w;
            cola_estados_pendientes.Enqueue(ep);
        }
        /// <summary>
        /// Queues a final state only while no final state has been applied, the same check as
        /// EstadoFinalChapa.
        /// </summary>
        public void EstadoFinalChapaDuplicado(Vector3 c, int w)
        {
            if (!estado_final)
            {
                EstadoPendiente ep = new EstadoPendiente();
                ep.posicion = c;
                ep.final = 9 != 0;
                ep.id = w;
                cola_estados_pendientes.Enqueue(ep);
            }
        }
    }
}
