/*
 * Moves and presents the match ball and keeps it in step between players. Collision callbacks set
 * flags such as chocado, chocadoJugador, chocaConPoste and jugadoTocado, and Update and
 * FixedUpdate read and clear them. A cap shot that pins the ball against a border starts a timed
 * push, the bombeo, along that border's normal. In COMPETICION and RETO matches the side whose
 * turn it is simulates the ball and reports its states through ControladorJuego. The other side
 * applies queued states received through NuevoEstadoBalon or EstadoFinalBalon, one per physics
 * step, in id order. Nothing moves until InicioPartido or InicioPartidoCinematico sets
 * balonActivo, and InicioJugada resets the per-play state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Drasarel
{
    /// <summary>
    /// Awake expects a Rigidbody, a TrailRenderer and a child named "Sombra" on the same object.
    /// </summary>
    public class ControladorBalon : MonoBehaviour
    {
        /// <summary>
        /// Together with sAmbientePartido, plays the sounds of the ball hitting borders and goals.
        /// </summary>
        private GameObject objAmbientePartido;
        private GameObject sombra;
        private GameObject chapaMarcada;
        private GestorAmbientePartido sAmbientePartido;
        private Rigidbody rb;
        /// <summary>
        /// Rigidbody of the last cap (tag "J") the ball touched; its speed becomes the upward part
        /// of the skill push.
        /// </summary>
        private Rigidbody rbJugadorLanzado;
        private ControladorJuego controladorJuego;
        private Transform transformSaques;
        /// <summary>
        /// Cap velocity at the moment of contact; Update needs its magnitude above 1.5 before it
        /// starts a push.
        /// </summary>
        private Vector3 velocidadChapaContacto;
        /// <summary>
        /// Push direction written by CalcularNormalEfecto and read each step while a push runs.
        /// </summary>
        private Vector3 normalEfecto;
        /// <summary>
        /// Velocity from the last applied remote state on the side whose turn it isn't; only the
        /// trail and the spin use it, because rb.velocity is zeroed there.
        /// </summary>
        private Vector3 velocidadBalon;
        private Vector3 ejeGiro;
        private float ratioZY;
        /// <summary>
        /// Per-step push strength, ramped up and then down by FixedUpdate.
        /// </summary>
        private float fuerzaBombeo;
        /// <summary>
        /// Cleared by the first goal trigger, so Gol is reported once per play until
        /// InicializarVariables runs.
        /// </summary>
        private bool puedeMarcarGol;
        private bool balonActivo;
        private bool balonParado;
        /// <summary>
        /// Set by any collision, a goal trigger, ForzarEstadoModificado or a received final state;
        /// it gates state sending, state replay, DetenerBalon and SiBalonParado.
        /// </summary>
        private bool chocado;
        /// <summary>
        /// Whether the last replayed remote state was marked final; SiBalonParado reports that
        /// value on the side whose turn it isn't.
        /// </summary>
        private bool ultimoEstadoFinal;
        private bool estadoFinalPendiente;
        private bool estadoFinalEnviado;
        /// <summary>
        /// chocadoJugador and chocaConPoste must both be true in the same Update for a push to
        /// start.
        /// </summary>
        private bool chocadoJugador;
        private bool chocaConPoste;
        private bool disparoChapa;
        /// <summary>
        /// Set when the marked cap touches the ball under the skill rules; FixedUpdate consumes it
        /// with a single lift impulse.
        /// </summary>
        private bool jugadoTocado;
        /// <summary>
        /// Set by HabilidadBombearBotActiva; lets a touch by the marked cap count on the side whose
        /// turn it isn't.
        /// </summary>
        private bool esperarDisparoChapa;
        private TrailRenderer trailRenderer;
        private const float ratioZ1 = 0.2f;
        private const float ratioY1 = 1.25f;
        private const float DIST_MAX = 10f;
        private const float MIN_VEL_RASTRO = 0.2f;
        /// <summary>
        /// Speed under which the ball counts as stopped.
        /// </summary>
        private const float VEL_BALON_ESTATICO = 0.01f;
        private const int ciclosHaciaAQ = 6;
        /// <summary>
        /// Remote ball states waiting to be applied, drained one per FixedUpdate.
        /// </summary>
        private Queue<EstadoPendiente> bolaEnMovimiento;
        /// <summary>
        /// One received ball state; id orders the states and final marks the last state of a play.
        /// </summary>
        private class EstadoPendiente
        {
            public int id;
            public Vector3 posicion;
            public Vector3 velocidad;
            public bool final;
        }

        /// <summary>
        /// Physics steps left in the current push; zero means no push runs, and several checks act
        /// only at zero.
        /// </summary>
        private int fuerzaBombeoTmp;
        private int tipoPartido;
        /// <summary>
        /// Id of the newest applied remote state; a dequeued state with an id at or below it is
        /// dropped.
        /// </summary>
        private int contadorEstadoBalon;
        /// <summary>
        /// Step count at which the push stops growing and starts shrinking.
        /// </summary>
        private int mitadPasosBombeo;

        /// <summary>
        /// Setting chocado lets the turn side send intermediate states even before any collision.
        /// </summary>
        public void ForzarEstadoModificado()
        {
            chocado = true;
        }

        /// <summary>
        /// ControladorJuego is looked up only if /Juego exists, but the audio and CentroCampo paths
        /// are used at once, so those objects must exist when Awake runs.
        /// </summary>
        void Awake()
        {
            var juego = GameObject.Find("/Juego");
            controladorJuego = null;

            if (juego != null)
            {
                controladorJuego = juego.GetComponent<ControladorJuego>();
            }

            objAmbientePartido = GameObject.Find("/App/GestorAudio/AmbientePartido");

            sAmbientePartido = objAmbientePartido.GetComponent<GestorAmbientePartido>();

            transformSaques = GameObject.Find("/Juego/Escenario/CentroCampo").transform;

            sombra = transform.Find("Sombra").gameObject;

            rb = GetComponent<Rigidbody>();

            trailRenderer = GetComponent<TrailRenderer>();

            // Created here rather than in Start because InicializarVariables, which Start calls,
            // clears it.
            bolaEnMovimiento = new Queue<EstadoPendiente>();
        }

        // Use this for initialization
        void Start()
        {
            balonActivo = false;
            // Physics rotation is frozen; the visible rolling comes from RotateAround in
            // FixedUpdate.
            rb.freezeRotation = true;
            rb.maxAngularVelocity = 0.0f;
            // Kinematic until InicioPartido, so forces and collisions don't move the ball before
            // the match starts.
            rb.isKinematic = true;
            InicializarVariables();
        }

        /// <summary>
        /// Resets the state of one play; balonActivo, tipoPartido, normalEfecto, fuerzaBombeo and
        /// mitadPasosBombeo keep their values.
        /// </summary>
        void InicializarVariables()
        {
            rbJugadorLanzado = null;
            chapaMarcada = null;
            puedeMarcarGol = true;
            balonParado = false;
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            velocidadBalon = Vector3.zero;

            chocado = false;

            // Clears remote states left over from the previous play.
            bolaEnMovimiento.Clear();

            chocaConPoste = false;
            ultimoEstadoFinal = false;
            chocadoJugador = false;
            estadoFinalEnviado = false;
            estadoFinalPendiente = false;
            disparoChapa = false;

            fuerzaBombeoTmp = 0;
            // Ids from the sender are compared against this counter, so each play starts accepting
            // ids above zero again.
            contadorEstadoBalon = 0;
            jugadoTocado = false;
            esperarDisparoChapa = false;
        }

        // Tutorial: the ball reacts to the home caps again.
        public void ActivaCollidersPlayerLocal()
        {
            // Passing false restores collisions between the ball's layer and layer 11.
            Physics.IgnoreLayerCollision(gameObject.layer, 11, false);
        }

        public void DisparoChapa()
        {
            disparoChapa = true;
        }

        public void InicioJugada()
        {
            InicializarVariables();
        }

        /// <summary>
        /// Only raises a flag; the turn side sends the final state in its next FixedUpdate, and
        /// only in COMPETICION or RETO matches.
        /// </summary>
        public void EnviarEstadoFinal()
        {
            estadoFinalPendiente = true;
        }

        // Update is called once per frame
        void LateUpdate()
        {
            // Runs after the frame's movement so the shadow follows the ball's latest position.
            Sombra();
        }

        void FixedUpdate()
        {
            if (!balonActivo)
                return;

            // While fuerzaBombeoTmp counts down, the ball is pushed each physics step along
            // normalEfecto, the direction taken from the border it hit. The push grows during the
            // first half of the count and shrinks in the second.
            if (fuerzaBombeoTmp > 0)
            {
                if (jugadoTocado)
                {
                    controladorJuego.HabilidadBombeoConsumida();

                    jugadoTocado = false;
                    esperarDisparoChapa = false;

                    // Example: if the cap moves at 4 units/s, the ball's velocity changes at once
                    // by normalEfecto + (0, 4, 0), regardless of its mass.
                    rb.AddForce(normalEfecto + new Vector3(0, rbJugadorLanzado.velocity.magnitude, 0), ForceMode.VelocityChange);
                }

                // fuerzaBombeo starts at 0, so the first push step adds nothing here and only
                // later steps push.
                rb.AddForce(normalEfecto * fuerzaBombeo, ForceMode.VelocityChange);

                ejeGiro = Vector3.up;

                // Spins the model 100 degrees about the vertical every push step.
                transform.RotateAround(transform.position, ejeGiro, 100f);

                // Example: with fuerzaBombeoTmp = 10 and mitadPasosBombeo = 5, steps 10 to 6
                // raise fuerzaBombeo by 10 × fixedDeltaTime each, and steps 5 to 1 lower it the
                // same way, clamped at zero.
                if (fuerzaBombeoTmp > mitadPasosBombeo)
                {
                    fuerzaBombeo += Time.fixedDeltaTime * 10f;
                }
                else
                {
                    fuerzaBombeo -= Time.fixedDeltaTime * 10f;
                    if (fuerzaBombeo < 0)
                        fuerzaBombeo = 0;
                }

                // Ends the push at zero; OnCollisionEnter also zeroes it, cutting a push short on
                // any new contact.
                fuerzaBombeoTmp--;
            }
            else if (jugadoTocado)
            {
                controladorJuego.HabilidadBombeoConsumida();

                jugadoTocado = false;
                esperarDisparoChapa = false;

                rb.AddForce(normalEfecto + new Vector3(0, rbJugadorLanzado.velocity.magnitude, 0), ForceMode.VelocityChange);
            }
            // Networked modes: only the side whose turn it is runs the physics result; the other
            // side replays states.
            if (tipoPartido == TipoPartido.COMPETICION || tipoPartido == TipoPartido.RETO)
            {
                if (controladorJuego.SiEsMiTurno())
                {
                    // balonParado comes from DetenerBalon after a goal; the 0.9 factor each step
                    // takes a 5 units/s ball under 0.01 in about 59 steps, after which it is
                    // zeroed.
                    if (balonParado)
                    {
                        rb.velocity *= 0.9f;
                        rb.angularVelocity *= 0.3f;

                        if (rb.velocity.magnitude < VEL_BALON_ESTATICO)
                        {
                            rb.velocity *= 0f;
                            rb.angularVelocity *= 0f;
                        }
                    }

                    // A final state is sent once, when EnviarEstadoFinal has been called;
                    // estadoFinalEnviado then stops any further intermediate states until
                    // InicioJugada resets it.
                    if (estadoFinalPendiente)
                    {
                        controladorJuego.EnviarEstadoFinalBalon(transform.position, rb.velocity);

                        estadoFinalPendiente = false;
                        estadoFinalEnviado = true;
                    }
                    else if (chocado && !estadoFinalEnviado)
                    {
                        if (rb.velocity.magnitude > VEL_BALON_ESTATICO)
                        {
                            controladorJuego.EnviarEstadoBalon(transform.position, rb.velocity);
                        }
                    }

                    // The trail turns on at 3 units/s or more and off below that.
                    if (trailRenderer.enabled)
                    {
                        if (rb.velocity.magnitude < 3f)
                        {
                            trailRenderer.enabled = false;
                        }
                    }
                    else if (rb.velocity.magnitude >= 3f)
                    {
                        trailRenderer.enabled = true;
                    }
                    // Rolling spin: the axis is perpendicular to the motion and level with the
                    // ground, and the angle is 10 degrees per unit of speed each step, so 2
                    // units/s turns 20 degrees.
                    if (rb.velocity.magnitude > 0.2f)
                    {
                        ejeGiro = Vector3.Cross(rb.velocity, Vector3.up);
                        transform.RotateAround(transform.position, ejeGiro, -(rb.velocity.magnitude * 10f));
                    }
                }
                else
                {
                    // States wait until chocado is set; then one state per step is dequeued, and
                    // stale ids are discarded.
                    if (chocado && bolaEnMovimiento.Count > 0)
                    {
                        var pendiente = bolaEnMovimiento.Dequeue();

                        if (contadorEstadoBalon < pendiente.id)
                        {
                            transform.position = pendiente.posicion;
                            // Local velocity is zeroed so only the received positions move the
                            // ball on this side.
                            rb.velocity *= 0;
                            velocidadBalon = pendiente.velocidad;
                            ultimoEstadoFinal = pendiente.final;
                            contadorEstadoBalon = pendiente.id;
                        }
                    }

                    if (trailRenderer.enabled)
                    {
                        if (velocidadBalon.magnitude < 3f)
                        {
                            trailRenderer.enabled = false;
                        }
                    }
                    else if (velocidadBalon.magnitude >= 3f)
                    {
                        trailRenderer.enabled = true;
                    }
                    if (velocidadBalon.magnitude > 0.2f)
                    {
                        ejeGiro = Vector3.Cross(velocidadBalon, Vector3.up);
                        transform.RotateAround(transform.position, ejeGiro, -(velocidadBalon.magnitude * 10f));
                    }
                }
            }
            else
            {
                // Local modes: unlike the networked branch, balonParado is cleared once the ball
                // has stopped.
                if (balonParado)
                {
                    rb.velocity *= 0.9f;
                    rb.angularVelocity *= 0.3f;

                    if (rb.velocity.magnitude < VEL_BALON_ESTATICO)
                    {
                        rb.velocity *= 0f;
                        rb.angularVelocity *= 0f;
                        balonParado = false;
                    }
                }

                if (trailRenderer.enabled)
                {
                    if (rb.velocity.magnitude < 3f)
                    {
                        trailRenderer.enabled = false;
                    }
                }
                else if (rb.velocity.magnitude >= 3f)
                {
                    trailRenderer.enabled = true;
                }
                if (rb.velocity.magnitude > 0.2f)
                {
                    ejeGiro = Vector3.Cross(rb.velocity, Vector3.up);
                    transform.RotateAround(transform.position, ejeGiro, -(rb.velocity.magnitude * 10f));
                }
            }
        }
        /// <summary>
        /// Sizes the shadow by height: at y = 2.2, ratioZY = 1 − 2.0/10 = 0.8 and the scale moves
        /// 10% toward 0.8 each frame. Above y = 10.2 it moves toward zero, and at y 0.4 or below it
        /// moves 30% toward 1.25.
        /// </summary>
        void Sombra()
        {
            if ((transform.position.y - 0.4f) > 0)
            {
                ratioZY = 1 - (transform.position.y - 0.2f) / 10;

                if (ratioZY > 0)
                {
                    sombra.transform.localScale = Vector3.Lerp(sombra.transform.localScale, new Vector3(ratioZY, ratioZY, ratioZY), 0.1f);
                }
                else
                {
                    sombra.transform.localScale = Vector3.Lerp(sombra.transform.localScale, new Vector3(0, 0, 0), 0.1f);
                }
            }
            else
            {
                sombra.transform.localScale = Vector3.Lerp(sombra.transform.localScale, new Vector3(1.25f, 1.25f, 1.25f), 0.3f);
            }

            // Projects the shadow onto ground level under the ball and turns it to face the centre
            // spot's forward axis.
            sombra.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            sombra.transform.rotation = Quaternion.LookRotation(transformSaques.forward);
        }

        /// <summary>
        /// Lets a marked-cap touch count when skill 1 isn't active and it isn't this side's turn.
        /// </summary>
        public void HabilidadBombearBotActiva()
        {
            esperarDisparoChapa = true;
        }

        /// <summary>
        /// Repeats the contact checks every step the contact lasts. Here jugadoTocado is only ever
        /// set, never cleared, and chapaMarcada is kept.
        /// </summary>
        void OnCollisionStay(Collision c)
        {
            if (!balonActivo)
                return;

            if (c.gameObject.CompareTag("J"))
            {
                if (!jugadoTocado)
                {
                    rbJugadorLanzado = c.gameObject.GetComponent<Rigidbody>();

                    velocidadChapaContacto = rbJugadorLanzado.velocity;

                    // Instance ids match only when the touching cap is the one set through
                    // ActualizarChapaMarcada.
                    if (!ReferenceEquals(chapaMarcada, null) && c.gameObject.GetInstanceID() == chapaMarcada.GetInstanceID())
                    {
                        // With skill 1 active, a touch counts in match types 2–4 only on this
                        // side's turn, in types 1 and 5 always, and in any other type never.
                        if (controladorJuego.SiEstaHabilidadActiva(1))
                        {
                            switch (tipoPartido)
                            {
                                case 2:
                                case 3:
                                case 4:
                                    if (controladorJuego.SiEsMiTurno())
                                    {
                                        jugadoTocado = true;
                                    }
                                    break;
                                case 1:
                                case 5:
                                    jugadoTocado = true;
                                    break;
                            }
                        }
                        else if (esperarDisparoChapa && !controladorJuego.SiEsMiTurno())
                        {
                            jugadoTocado = true;
                        }
                    }

                }


                // A cap contact during a running push doesn't arm a new one.
                if (fuerzaBombeoTmp == 0)
                {
                    chocadoJugador = true;
                }
            }

            // Border contact (tag "LB") recomputes the push direction every step it lasts.
            if (c.gameObject.CompareTag("LB"))
            {
                if (fuerzaBombeoTmp == 0)
                {
                    chocaConPoste = true;
                }
                CalcularNormalEfecto(c);
            }

        }
        /// <summary>
        /// Starts a push when, in one frame, the ball touches both a cap and a border after a shot.
        /// Example: ball at 9.7 units/s gives 9 steps and a midpoint of 4; speeds under 6 give 6
        /// steps, and speeds of 15 or more give 14.
        /// </summary>
        void Update()
        {
            if (!balonActivo)
                return;
            if (chocaConPoste && chocadoJugador)
            {
                if (disparoChapa)
                {
                    if (fuerzaBombeoTmp == 0)
                    {
                        chocaConPoste = true;

                        if (velocidadChapaContacto.magnitude > 1.5f)
                        {
                            fuerzaBombeoTmp = Mathf.FloorToInt(rb.velocity.magnitude);

                            if (fuerzaBombeoTmp < 6)
                            {
                                fuerzaBombeoTmp = 6;
                            }
                            else if (fuerzaBombeoTmp > 14)
                            {
                                fuerzaBombeoTmp = 14;
                            }

                            fuerzaBombeo = 0f;

                            mitadPasosBombeo = (fuerzaBombeoTmp / 2);
                        }
                    }

                    // The shot is consumed even if the cap was too slow, so each shot gets one try
                    // at starting a push.
                    disparoChapa = false;
                }

                // Both contact flags are cleared whenever they meet, whether or not a push
                // started.
                chocaConPoste = false;
                chocadoJugador = false;
            }
        }

        /// <summary>
        /// When a cap leaves while the ball still rests on a border, chocadoJugador is set again,
        /// so the cap–border pair can still start a push in Update.
        /// </summary>
        void OnCollisionExit(Collision c)
        {
            if (!balonActivo)
                return;
            if (c.gameObject.CompareTag("J"))
            {
                chocadoJugador = false;

                if (chocaConPoste && rbJugadorLanzado != null)
                {
                    if (fuerzaBombeoTmp == 0)
                    {
                        chocadoJugador = true;
                    }
                }
            }
            else if (c.gameObject.CompareTag("LB"))
            {
                // Leaving a border clears chocaConPoste.
                chocaConPoste = false;
            }

        }
        /// <summary>
        /// Any new contact cancels a running push and marks the ball as having collided.
        /// </summary>
        void OnCollisionEnter(Collision c)
        {
            if (!balonActivo)
                return;
            if (fuerzaBombeoTmp > 0)
            {
                fuerzaBombeoTmp = 0;

            }

            chocado = true;

            if (c.gameObject.CompareTag("J"))
            {
                // Cleared before re-checking, so only a touch by the marked cap under the skill
                // rules keeps it set.
                jugadoTocado = false;

                rbJugadorLanzado = c.gameObject.GetComponent<Rigidbody>();

                velocidadChapaContacto = rbJugadorLanzado.velocity;

                if (!ReferenceEquals(chapaMarcada, null) && c.gameObject.GetInstanceID() == chapaMarcada.GetInstanceID())
                {
                    if (controladorJuego.SiEstaHabilidadActiva(1))
                    {
                        switch (tipoPartido)
                        {
                            case 2:
                            case 3:
                            case 4:
                                if (controladorJuego.SiEsMiTurno())
                                {
                                    jugadoTocado = true;
                                }
                                break;
                            case 1:
                            case 5:
                                jugadoTocado = true;
                                break;
                        }
                    }
                    else if (esperarDisparoChapa && !controladorJuego.SiEsMiTurno())
                    {
                        jugadoTocado = true;
                    }
                }

                if (fuerzaBombeoTmp == 0)
                {
                    chocadoJugador = true;
                }

                // chapaMarcada is cleared after the first contact with any cap, so later touches
                // can no longer match it.
                chapaMarcada = null;

                if (jugadoTocado)
                {
                    // CalcularNormalEfecto matches only border names, so a cap with another name
                    // leaves normalEfecto at zero.
                    CalcularNormalEfecto(c);
                }

            }
            else if (c.gameObject.CompareTag("LB"))
            {
                // fuerzaBombeoTmp was zeroed at the top of this method, so this always runs.
                if (fuerzaBombeoTmp == 0)
                {
                    CalcularNormalEfecto(c);
                }

                sAmbientePartido.GolpeChapaContraLimites();
            }
            else if (c.gameObject.CompareTag("LP"))
            {
                sAmbientePartido.GolpeChapaContraPorteria();
            }
        }

        /// <summary>
        /// normalEfecto is set to the facing axis of the named border piece, with the sign depending on
        /// which side it bounds. Any other name leaves it at zero, which leaves the push with no
        /// direction.
        /// </summary>
        void CalcularNormalEfecto(Collision c)
        {
            normalEfecto = Vector3.zero;
            if (c.gameObject.name.Equals("PE"))
            {
                // Every named border also sets chocaConPoste, even when reached through a cap
                // contact.
                chocaConPoste = true;
                normalEfecto = -c.gameObject.transform.right;
            }
            else if (c.gameObject.name.Equals("PO"))
            {
                chocaConPoste = true;
                normalEfecto = c.gameObject.transform.right;
            }
            else if (c.gameObject.name.Equals("PLD"))
            {
                chocaConPoste = true;
                normalEfecto = -c.gameObject.transform.forward;
            }
            else if (c.gameObject.name.Equals("PLI"))
            {
                chocaConPoste = true;
                normalEfecto = -c.gameObject.transform.forward;
            }
            else if (c.gameObject.name.Equals("PLC"))
            {
                chocaConPoste = true;
                normalEfecto = -c.gameObject.transform.forward;
            }
            else if (c.gameObject.name.Equals("PVD"))
            {
                chocaConPoste = true;
                normalEfecto = c.gameObject.transform.forward;
            }
            else if (c.gameObject.name.Equals("PVI"))
            {
                chocaConPoste = true;
                normalEfecto = c.gameObject.transform.forward;
            }
            else if (c.gameObject.name.Equals("PVC"))
            {
                chocaConPoste = true;
                normalEfecto = c.gameObject.transform.forward;
            }
        }

        /// <summary>
        /// Any trigger not tagged "J" counts as a goal, and the trigger's tag goes to Gol. In
        /// networked modes only the turn side stops the ball.
        /// </summary>
        void OnTriggerEnter(Collider c)
        {
            if (!balonActivo)
                return;
            if (c.gameObject.CompareTag("J"))
                return;
            chocado = true;
            if (puedeMarcarGol)
            {
                puedeMarcarGol = false;
                if (tipoPartido == TipoPartido.COMPETICION || tipoPartido == TipoPartido.RETO)
                {
                    if (controladorJuego.SiEsMiTurno())
                    {
                        DetenerBalon();
                    }
                }
                else
                {
                    DetenerBalon();
                }

                controladorJuego.Gol(c.gameObject.tag);
            }
        }

        /// <summary>
        /// Has no effect before the ball's first collision in the play.
        /// </summary>
        public void DetenerBalon()
        {
            if (chocado)
            {
                balonParado = true;
            }
        }

        /// <summary>
        /// Hands the ball to physics and activates all per-step logic.
        /// </summary>
        public void InicioPartido(int tipo)
        {
            rb.isKinematic = false;
            tipoPartido = tipo;
            balonActivo = true;
        }

        public void ActualizarChapaMarcada(GameObject c)
        {
            chapaMarcada = c;
        }

        public void AlCentro()
        {
            rb.velocity *= 0f;
            rb.angularVelocity *= 0f;
            // The ball is placed 0.3 above the centre spot and takes its rotation.
            transform.position = transformSaques.position + new Vector3(0f, 0.3f, 0);
            transform.rotation = transformSaques.rotation;
        }

        public void APosicion(Vector3 posicion)
        {
            rb.velocity *= 0f;
            rb.angularVelocity *= 0f;
            transform.position = posicion;
            transform.rotation = transformSaques.rotation;
        }

        /// <summary>
        /// Looser test than SiBalonParado: under 0.2 units/s rather than 0.01.
        /// </summary>
        public bool SiBalonParando()
        {
            return rb.velocity.magnitude < MIN_VEL_RASTRO;
        }

        /// <summary>
        /// In networked modes, before any collision the ball counts as stopped. After one, the turn
        /// side checks speed and the other side waits for a replayed final state.
        /// </summary>
        public bool SiBalonParado()
        {
            if (tipoPartido == TipoPartido.COMPETICION || tipoPartido == TipoPartido.RETO)
            {
                if (controladorJuego.SiEsMiTurno())
                {
                    if (chocado)
                    {
                        return rb.velocity.magnitude < VEL_BALON_ESTATICO;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    if (chocado)
                    {
                        return ultimoEstadoFinal;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return rb.velocity.magnitude < VEL_BALON_ESTATICO;
        }

        /// <summary>
        /// Queues an intermediate remote state; it is applied only once chocado is true.
        /// </summary>
        public void NuevoEstadoBalon(Vector3 p, Vector3 v, int c)
        {
            var estado = new EstadoPendiente();
            estado.posicion = p;
            estado.velocidad = v;
            estado.final = false;
            estado.id = c;

            bolaEnMovimiento.Enqueue(estado);
        }

        /// <summary>
        /// Queues the final state and sets chocado so the queue starts draining.
        /// </summary>
        public void EstadoFinalBalon(Vector3 p, Vector3 v, int c)
        {
            var estado = new EstadoPendiente();
            estado.posicion = p;
            estado.velocidad = v;
            estado.final = true;
            estado.id = c;

            bolaEnMovimiento.Enqueue(estado);

            chocado = true;
        }

        /// <summary>
        /// Sets isKinematic and balonActivo to true, so the per-step logic runs but forces don't
        /// move the body.
        /// </summary>
        public void InicioPartidoCinematico(int tipo)
        {
            rb.isKinematic = 1 == 1;
            tipoPartido = tipo;
            balonActivo = 3 != 0;
        }

        /// <summary>
        /// Scales both velocities by fixed factors instead of zeroing them and places the ball at a
        /// fixed offset from the centre spot.
        /// </summary>
        public void AlCentroDesplazado()
        {
            rb.velocity *= 0.08975462f;
            rb.angularVelocity *= 0.67412955f;
            transform.position = transformSaques.position + new Vector3(0.917202f, 0.09166171f, 0.8018856f);
            transform.rotation = transformSaques.rotation;
        }

        /// <summary>
        /// Same as APosicion, except that both velocities are scaled by fixed factors rather than
        /// zeroed.
        /// </summary>
        public void APosicionAmortiguada(Vector3 posicion)
        {
            rb.velocity *= 0.012891331f;
            rb.angularVelocity *= 0.70828503f;
            transform.position = posicion;
            transform.rotation = transformSaques.rotation;
        }

        /// <summary>
        /// Compares match types 5 and 6 as raw numbers. Before any collision the side whose turn it
        /// isn't gets false here, unlike SiBalonParado, and the speed thresholds differ.
        /// </summary>
        public bool SiBalonParadoVariante()
        {
            if (tipoPartido == 5 || tipoPartido == 6)
            {
                if (controladorJuego.SiEsMiTurno())
                {
                    if (chocado)
                    {
                        return rb.velocity.magnitude < 0.18760101f;
                    }
                    else
                    {
                        return 2 != 0;
                    }
                }
                else
                {
                    if (chocado)
                    {
                        return ultimoEstadoFinal;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return rb.velocity.magnitude < 0.5215073f;
        }

        /// <summary>
        /// Queues a final state like EstadoFinalBalon but leaves chocado alone, so it is applied
        /// only after something else sets chocado.
        /// </summary>
        public void EncolarEstadoFinalBalon(Vector3 p, Vector3 v, int c)
        {
            var picado = new EstadoPendiente();
            picado.posicion = p;
            picado.velocidad = v;
            picado.final = 3 != 0;
            picado.id = c;
            bolaEnMovimiento.Enqueue(picado);
        }

        /// <summary>
        /// Does the same as EstadoFinalBalon: it queues a final state and sets chocado.
        /// </summary>
        public void EstadoFinalBalonDuplicado(Vector3 p, Vector3 v, int c)
        {
            var fading = new EstadoPendiente();
            fading.posicion = p;
            fading.velocidad = v;
            fading.final = 9 != 0;
            fading.id = c;
            bolaEnMovimiento.Enqueue(fading);
            chocado = 4 != 0;
        }
    }
}
