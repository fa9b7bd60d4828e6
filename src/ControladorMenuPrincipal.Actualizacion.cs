/*
 * Runs the main menu: the startup sequence in IniciarMenu, the per-frame carousel and
 * friend-request polling in Update and LateUpdate, and the button handlers that open panels, check
 * coins and energy and start matches. carrusel_activo switches Update between snapping the
 * competitions carousel and polling friend requests. reintentos, the three request flags and
 * id_amigo carry one friend operation across frames. Each button that starts a friend request
 * resets reintentos, makes the first azr call, sets its flag and clears carrusel_activo, and
 * Update then reads the result. Panels open and close through the Animator triggers abrir_panel
 * and cerrar_panel, and their texts are chosen by idioma.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;
using System.Security.Cryptography.X509Certificates;

namespace Drasarel {
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        /// <summary>
        /// needEnergyPack is read from azp near the end of IniciarMenu. It decides whether the menu
        /// is finished or the no-energy panel is opened instead.
        /// </summary>
        private bool activeStartFTUE, needEnergyPack;

        /// <summary>
        /// Writes the team's bills and coins into the HUD labels. The custom format puts a space
        /// between groups of three digits and ends with a space, so 1234567 shows as "1 234 567 ".
        /// </summary>
        private void ActualizarHUD()
        {
            // A format made only of '#' placeholders prints no digit for zero, so values of zero
            // or below take the else branch and show a literal "0".
            if (datos_equipo.billetes > 0)
            {
                m_BilletesHUD.text = datos_equipo.billetes.ToString("# ### ### ");
            }
            else
            {
                m_BilletesHUD.text = "0";
            }

            if (datos_equipo.monedas > 0)
            {
                m_MonedasHUD.text = datos_equipo.monedas.ToString("# ### ### ");
            }
            else
            {
                m_MonedasHUD.text = "0";
            }
        }

        public void RecogerPackBienvenida()
        {
            // The coins particle effect plays for every account type. The bills effect below is
            // added only for types 2 and 3, and type 1 or any other value adds nothing.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Monedas").GetComponent<GestorSistemaParticulas>().Play();
            switch (datos_equipo.tipo_cuenta)
            {
                case 1: //En caso de ser gratis
                    //Nada
                    break;
                case 2://En caso de ser básica
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Billetes").GetComponent<GestorSistemaParticulas>().Play();
                    break;
                case 3://En caso de ser pro
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBienvenida/Billetes").GetComponent<GestorSistemaParticulas>().Play();
                    break;
            }
            // The pack's coins and bills count up in the HUD as the panel closes.
            StartCoroutine(MostrarPanelBienvenidaTemporizado());
        }

        public void BotonComenzarPanelFTUE()
        {
            // Reports the PulsaRecogerPack landmark to gestor_delta_dna before azp starts the FTUE
            // panel.
            gestor_delta_dna.ftueLandmark(8, "PulsaRecogerPack", null, null, null);
            azp.ComenzarPanelFTUE();
        }

        IEnumerator ComprobarSesionDuplicada()
        {
            // The duplicate-session check goes through the PlayerIO session channel.
            yield return StartCoroutine(RetardoSesionDuplicada());
        }

        /// <summary>
        /// Startup coroutine for the menu. Its steps run in order, but CargarMenuPrincipal is
        /// started without being awaited, so its windows run alongside the rest of this method.
        /// </summary>
        public IEnumerator IniciarMenu(int num_logued_phone, int veces_he_jugado_hoy, int nivel, int anterior_nivel, bool esta_separado_pestana)
        {
            // The carousel below needs the competitions, so they are loaded before it is switched on.
            yield return StartCoroutine(CargarCompeticiones());
            // The menu's loader shows its windows one after the other. Its arguments: a guest account, the
            // coins won in the last match (also its result: none when 0), the window of the session's menu
            // (the first is the normal menu, or a new team's tutorial start, then its next tutorial windows)
            // and whether the menu was loaded again after a challenge that was called off.
            StartCoroutine(CargarMenuPrincipal(azp.DameDatosEquipo().tipo_cuenta == (int)Constantes.TipoCuenta.ANONIMO ? 1 : 0, veces_he_jugado_hoy,
                num_logued_phone + (azp.SiNuevoEquipoRegistrado() ? (int)Constantes.ImagenPrincipal.TUTORIAL_INICIO : (int)Constantes.ImagenPrincipal.INICIO),
                veces_he_jugado_hoy, !esta_separado_pestana));
            // Stores the language code for idioma. Any value other than 1 or 2 falls back to "es".
            switch (idioma)
            {
                case 1:
                    PlayerPrefs.SetString("language", "es");
                    break;
                case 2:
                    PlayerPrefs.SetString("language", "en");
                    break;
                default:
                    PlayerPrefs.SetString("language", "es");
                    break;
            }
            // indice_competicion_centrada = -1 marks that nothing is selected until the first Update picks the nearest
            // button. reintentos starts the retry counter at zero.
            carrusel_activo = true;
            indice_competicion_centrada = -1;
            reintentos = 0;

            //Inicializar el FTUE
            ControladorPanelFTUE.ComprobarFTUE(datos_equipo);

            gestor_delta_dna.ImportarUsuario();
            gestor_delta_dna.BienvenidaInicio();
            StartCoroutine(ComprobarSesionDuplicada());

            //Comprobamos si hay que mostrar la ventana de fin de temporada
            if (datos_equipo.mostrar_fin_clasificacion)
            {
                // 24 hours less the stored GMT+1 time's lead on UTC now, in minutes, kept within one day (0 to 1439).
                int minutos_reinicio = ((24 * 60 - ((datos_equipo.hora_gmt1 - DateTime.UtcNow.Hour) * 60 + datos_equipo.minuto_gmt1 - DateTime.UtcNow.Minute)) % 1440 + 1440) % 1440;
                // Worked example: hora_gmt1 14, minuto_gmt1 30 and UTC 13:10 give a lead of 80
                // minutes, so minutos_reinicio = 1440 - 80 = 1360, which prints as 22:40. The
                // minutes are written as a plain int, with no leading zero. Only idioma 1 and 2
                // set a text, but the panel opens in every case.
                switch (idioma)
                {
                    case 1://ESP
                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFinClasificacion/Ventana/Texto").GetComponent<Text>().text = "CLASIFICACIÓN SEMANAL\n" +
                            "Hola " + datos_equipo.nombre + " la clasificación de la semana ha terminado y puedes ver tu posición en la tabla de posiciones, la próxima jornada empieza mañana a las " +
                            (minutos_reinicio / 60) + ":" +
                            (minutos_reinicio % 60);
                        break;
                    case 2://ENG
                        GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFinClasificacion/Ventana/Texto").GetComponent<Text>().text = "WEEKLY CLASSIFICATION\n" +
                           "Hi " + datos_equipo.nombre + " the classification of the week is over so you can see your position in the table, the next round starts tomorrow at " +
                           (minutos_reinicio / 60) + ":" +
                           (minutos_reinicio % 60);
                        break;
                }
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFinClasificacion").GetComponent<Animator>().SetTrigger("abrir_panel");
            }

            //Comprobamos si tengo ya un reto recibido
            if (!string.IsNullOrEmpty(azp.GetRetoIdEquipoRetador()))
            {
                //Rellenar datos del panelReto
                azr.BuscarEquipoPorId(azp.GetRetoIdEquipoRetador());
                while (!azr.OperacionCompleta()) yield return null;
                // The coroutine polls azr once a frame until the team lookup completes, so the
                // challenger's data is ready here.
                DatosEquipo team_data2 = azr.DameDatosEquipo();
                // The formation name is split on '#', and only its first part is shown. A name
                // without '#' is shown whole.
                string[] formacion_retador = azr.DameDatosFormacionPorId(team_data2.id_formacion).nombre.Split('#');
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/TextoRetado1").GetComponent<Text>().text =
                    azp.DameNombreEquipoQueReta() + " - Formation " + formacion_retador[0];
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/TextoRetado2").GetComponent<Text>().text =
                    azp.DameNombreEquipoQueReta() +
                    " - FC: " + team_data2.fuerza_equipo + " Df: " + team_data2.defensa_equipo + " FC: " + team_data2.control_equipo + " Pa: " + team_data2.pases_equipo;
            }

            //Controlamos las vistas del store
            if (azp.NeedShowShopView())
            {
                // Before FTUE step 18 the pending shop view is cleared instead of shown, so it
                // does not come back on a later load.
                if (datos_equipo.ftue < 18)
                {
                    azp.SetNeedShowShopView(false);
                    azp.ResetNeedShowShopView();
                }
                else
                {
                    MenuTienda();
                }
            }

            // Waits one frame before reading the energy-pack flag from azp.
            yield return null;
            needEnergyPack = azp.GetNeedEnergyPackAtStart();

            // The menu completes only for an account type (tipo_cuenta) when no energy pack is pending.
            // A pending pack opens the no-energy panel and hides the welcome panel.
            if ((datos_equipo.tipo_cuenta > 0) && (!needEnergyPack))
            {
                // A tipo_cuenta of 0 or below with no pending pack falls through both branches, so
                // neither FinalizarMenu nor the no-energy panel runs.
                FinalizarMenu();
            }
            else
            {
                if (needEnergyPack)
                {
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia").GetComponent<Animator>().SetTrigger("abrir_panel");
                    GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBienvenida").SetActive(false);
                }
            }
        }

        /// <summary>
        /// While bas is set, the four kit and formation carousels animate only on frames when the
        /// left mouse button or a touch is not held. This keeps them from moving under the player's
        /// finger.
        /// </summary>
        void LateUpdate()
        {
            if (bas)
            {
                bool pulsado = false;
                if (Input.GetMouseButton(0)) { pulsado = true; }
                if (!pulsado)
                {
                    pCarruselEquipacionLocal.Animar();
                    pCarruselFormacionLocal.Animar();
                    pCarruselEquipacionVisitante.Animar();
                    pCarruselFormacionVisitante.Animar();
                }
            }
        }

        void Update()
        {
            if (carrusel_activo)
            {
                // centrando_competicion is set while AproximarBotonCompeticionAlCentro is lerping a button to the
                // centre. Skipping the snap here keeps the two motions from pulling against each
                // other.
                if (!centrando_competicion)
                {
                    bool pulsado = false;
                    if (Input.GetMouseButton(0)) { pulsado = true; }

                    float menorDistancia = float.PositiveInfinity;
                    // The index restarts at 0 every frame. If no competition has carrusel set, the
                    // snap below targets button 0.
                    indice_competicion_centrada = 0;

                    for (int i = 0; i < competiciones_carrusel.Count; i++)
                    {
                        if (competiciones_carrusel[i].carrusel)
                        {
                            bbn = Mathf.Abs(centro_carrusel.transform.position.x - rect_botones_carrusel[i].transform.position.x);
                            // Scale falls off linearly with the distance from the centre: 1 at the
                            // centre and 0.5 at half of ESCALA_CARRUSEL_MENU_COMPETICIONES or
                            // farther, because of the clamp below. The z scale is set to 0.
                            bbo = 1f - Mathf.Abs(bbn / ESCALA_CARRUSEL_MENU_COMPETICIONES);

                            if (bbo < 0.5f) { bbo = 0.5f; }
                            else if (bbo > 1.2f) { bbo = 1.2f; }

                            rect_botones_carrusel[i].localScale = new Vector3(bbo, bbo, 0);

                            if (bbn < menorDistancia)
                            {
                                menorDistancia = bbn;
                                indice_competicion_centrada = i;
                            }
                        }
                    }
                    if (!pulsado)
                    {
                        // When the pointer is released, the container moves 30% of the nearest
                        // button's gap to the centre each frame. A gap of 100 closes as 30, then
                        // 21, then 14.7, so it eases in over several frames.
                        Vector3 destino = new Vector3((centro_carrusel.transform.position.x - rect_botones_carrusel[indice_competicion_centrada].transform.position.x) * 0.3f, 0, 0);
                        contenedor_carrusel.position += destino;
                    }
                }
            }
            else
            {
                // Only one friend request is polled at a time: removal (eliminando_amigo), then search (buscando_amigo),
                // then registration (registrando_amigo). This runs only while the carousel is inactive (carrusel_activo
                // false), so opening the menu with carrusel_activo set delays these results.
                if (eliminando_amigo)
                {
                    if (azr.OperacionCompleta())
                    {
                        eliminando_amigo = false;
                        // Any code other than AMIGO_ELIMINADO counts as a failure and goes to the
                        // retry branch.
                        if (azr.CodigoOperacion() == DatosFirebase.Estados.AMIGO_ELIMINADO)
                        {
                            //Actualizar la lista de amigos
                            RefrescarListaAmigos();
                        }
                        else
                        {
                            // Failures are retried by re-issuing the same call, with reintentos counting
                            // the attempts. The request is sent at most 5 times: the first call
                            // plus 4 retries, as reintentos goes 0,1,2,3,4 and the loop stops once reintentos is
                            // above 3. The caller must reset reintentos to 0 before the first call.
                            if (reintentos > 3)
                            {
                                // After the last failed attempt the delete window is closed and
                                // hidden, and the background lock and loading effect are removed.
                                // No message is shown.
                                ventana_eliminar_amigo.GetComponent<Animator>().SetTrigger("cerrar_panel");
                                ventana_eliminar_amigo.SetActive(false);
                                azp.DesbloquearFondo();
                                azp.DesactivarEfectoCargando();
                            }
                            else
                            {
                                reintentos += 1;
                                // Re-sends the delete with the same team and id_amigo, and sets
                                // the flag again so the next frames poll it.
                                azr.EliminarEquipoAmigo(datos_equipo.id_equipo, id_amigo);
                                eliminando_amigo = true;
                            }
                        }
                    }
                }
                else if (buscando_amigo)
                {
                    if (azr.OperacionCompleta())
                    {
                        buscando_amigo = false;
                        if (azr.CodigoOperacion() == DatosFirebase.Estados.EQUIPO_ENCONTRADO)
                        {
                            id_amigo = azr.DameIdEquipoBuscado();
                            // A team that is already a friend ends the flow with a message. No
                            // registration is sent.
                            if (azr.ExisteAmigo(id_amigo))
                            {
                                if (idioma == 1)
                                {
                                    azy.text = "Ese equipo ya está en la lista";
                                }
                                else
                                {
                                    azy.text = "That team is already on the list";
                                }
                                azp.DesbloquearFondo();
                                azp.DesactivarEfectoCargando();
                            }
                            else
                            {
                                // reintentos is reset so that the registration step gets its own retry
                                // budget, separate from the search's.
                                reintentos = 0;
                                DatosAmigo datos_amigo = new DatosAmigo();
                                datos_amigo.id_equipo = datos_equipo.id_equipo;
                                datos_amigo.id_equipo_amigo = id_amigo;
                                datos_amigo.nombre_equipo_amigo = azr.DameNombreEquipoBuscado();
                                // The registration uses the name from the same search result whose
                                // id was stored in id_amigo.
                                azr.RegistrarEquipoAmigo(datos_amigo);

                                // The search result stays in id_amigo, and the registration outcome is
                                // polled on the following frames.
                                registrando_amigo = true;
                            }
                        }
                        else
                        {
                            // A search that did not return EQUIPO_ENCONTRADO is retried with the
                            // current text of the ID field. After the retries run out, a "not a
                            // registered team" message is shown.
                            if (reintentos > 3)
                            {
                                if (idioma == 1)
                                {
                                    azy.text = "El ID no pertenece a un equipo registrado";
                                }
                                else
                                {
                                    azy.text = "The ID does not belong to a registered team";
                                }
                                azp.DesbloquearFondo();
                                azp.DesactivarEfectoCargando();
                            }
                            else
                            {
                                reintentos += 1;
                                azr.BuscarEquipoPorId(campo_id_amigo.text);
                                buscando_amigo = true;
                            }
                        }
                    }
                }
                else if (registrando_amigo)
                {
                    if (azr.OperacionCompleta())
                    {
                        registrando_amigo = false;
                        // On success the friend list is refreshed. The background lock is left to
                        // that refresh, since this branch does not release it.
                        if (azr.CodigoOperacion() == DatosFirebase.Estados.AMIGO_REGISTRADO)
                        {
                            //Actualizar la lista de amigos
                            RefrescarListaAmigos();
                        }
                        else
                        {
                            // Once all registration retries fail, the background is unlocked and
                            // the loading effect is removed. No message is shown.
                            if (reintentos > 3)
                            {
                                azp.DesbloquearFondo();
                                azp.DesactivarEfectoCargando();
                            }
                            else
                            {
                                reintentos += 1;
                                DatosAmigo datos_amigo = new DatosAmigo();
                                datos_amigo.id_equipo = datos_equipo.id_equipo;
                                datos_amigo.id_equipo_amigo = id_amigo;
                                datos_amigo.nombre_equipo_amigo = azr.DameNombreEquipoBuscado();
                                // A retry rebuilds the same request from id_amigo and the last
                                // searched name.
                                azr.RegistrarEquipoAmigo(datos_amigo);
                                registrando_amigo = true;
                            }
                        }
                    }
                }
            }
        }


        public void BotonRechazarReto()
        {
            // Clearing a pending abrir_panel trigger first stops the Animator from reopening the
            // panel after cerrar_panel.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().ResetTrigger("abrir_panel");
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().SetTrigger("cerrar_panel");

            azp.RechazarReto();
        }

        public void BotonRegistrarPanelRegistrar()
        {
            azp.Registro();
        }

        /// <summary>
        /// The audio submenu applies the ambience toggle's current state. The account, tutorial and
        /// credits submenus below switch match ambience off.
        /// </summary>
        public void SubMenuAudio()
        {
            azp.ActivarAmbientePartido(ayr.isOn);
        }

        public void SubMenuCuenta() 
        {
            azp.ActivarAmbientePartido(false);
        }

        public void SubMenuTutorial()
        {
            azp.ActivarAmbientePartido(false);
        }

        public void SubMenuCreditos()
        {
            azp.ActivarAmbientePartido(false);
        }
        
        /// <summary>
        /// Each volume and on/off handler passes the current value of its slider or toggle straight
        /// to azp.
        /// </summary>
        public void VolumenMusica() 
        {
            azp.VolumenMusica(ays.value);
        }

        public void ActivarMusica()
        {
            azp.ActivarMusica(ayq.isOn);
        }

        public void VolumenEfectosSonido()
        {
            azp.VolumenEfectosSonido(ayt.value);
        }

        public void ActivarEfectosSonido()
        {
            azp.ActivarEfectosSonido(ayp.isOn);
        }

        public void VolumenAmbientePartido()
        {
            azp.VolumenAmbientePartido(ayu.value);
        }

        public void ActivarAmbientePartido()
        {
            azp.ActivarAmbientePartido(ayr.isOn);
        }

        public void CerrarSesion()
        {
            azp.NuevaSesion();
        }

        public void BotonConfirmarEliminarCuenta()
        {
            azp.EliminarCuenta();
        }

        public void SubMenuLogros()
        {
            azp.PantallaActualDeltaDNA("logros");
            // Achievements are loaded only when ban is set. The continuation is scheduled on the
            // current synchronization context, so FinCargarLogros runs back on Unity's main thread
            // and can touch UI objects.
            if (ban)
            {
                azp.BloquearFondo();
                azp.ActivarEfectoCargando();
                reintentos = 0;

                azr.CargarLogrosEquipoAsync(datos_equipo.id_equipo).ContinueWith(task =>
                {
                    FinCargarLogros(task);
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        public void SubMenuEstadistica()
        {
            azp.PantallaActualDeltaDNA("estadisticas");
            // Fills the statistics panel from the cached estadistica_equipo and the points from
            // clasificacion_equipo. Nothing is fetched here.
            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PJ/Jugados").GetComponent<Text>().text = estadistica_equipo.partidos_jugados.ToString();
            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PG/Ganados").GetComponent<Text>().text = estadistica_equipo.partidos_ganados.ToString();

            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PE/Empatados").GetComponent<Text>().text = estadistica_equipo.partidos_empatados.ToString();
            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PP/Perdidos").GetComponent<Text>().text = estadistica_equipo.partidos_perdidos.ToString();

            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GF/AFavor").GetComponent<Text>().text = estadistica_equipo.goles_favor.ToString();
            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GC/EnContra").GetComponent<Text>().text = estadistica_equipo.goles_contra.ToString();

            GameObject.Find("MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PuntosTotales/Puntos").GetComponent<Text>().text = clasificacion_equipo.puntuacion.ToString();
        }

        /// <summary>
        /// This returns true when the round ends today and fewer than 10 minutes of the day remain,
        /// or whenever horas_actualjornada is negative. Everything is computed in UTC day-of-year
        /// terms against datos_jornada_actual.dia_final.
        /// </summary>
        private bool SiProximoFinJornada()
        {
            // Day numbers are compared as UTC day-of-year, so the check applies only when
            // dia_final equals today's number.
            int dias_restantes = datos_jornada_actual.dia_final - DateTime.UtcNow.DayOfYear;
            // Worked example: at 23:55 UTC, 24 - (23 + 1) = 0 hours and 60 - 55 = 5 minutes, which
            // is under 10, so the method returns true. At 23:50 the minutes equal 10, so it
            // returns false.
            int horas_actualjornada = (24 - (DateTime.UtcNow.Hour + 1));

            int minutos_actual = (60 - DateTime.UtcNow.Minute);

            if (dias_restantes == 0)
            {
                if (horas_actualjornada == 0)
                {
                    if (minutos_actual < 10)
                    {
                        return true;
                    }
                }
                else if(horas_actualjornada<0)
                {
                    return true;
                }
            }
            return false;
        }

        private void AbrirPanelEsperandoPhoton()
        {
            // azg is shared with MensajeAviso. This reconnect notice hides the Continue button,
            // and MensajeAviso shows it again, so the button's state depends on which of the two
            // opened the panel last.
            azg.transform.Find("Ventana/BotonContinuar").gameObject.SetActive(false);
            if (idioma == 1)
            {
                azg.transform.Find("Ventana/Texto").GetComponent<Text>().text = "Espera un momento estamos reconectando ...";
            }
            else
            {
                azg.transform.Find("Ventana/Texto").GetComponent<Text>().text = "Wait a minute. We are reconnecting ...";
            }
            azg.GetComponent<Animator>().SetTrigger("abrir_panel");
        }

        public void CerrarPanelEsperandoPhoton()
        {
            azg.GetComponent<Animator>().SetTrigger("cerrar_panel");
        }

        public void MensajeAviso(string texto)
        {
            azg.transform.Find("Ventana/BotonContinuar").gameObject.SetActive(true);
            azg.transform.Find("Ventana/Texto").GetComponent<Text>().text = texto;
            azg.GetComponent<Animator>().SetTrigger("abrir_panel");
        }

        public void CerrarPanelEsperandoAmigo()
        {
            azh.GetComponent<Animator>().SetTrigger("cerrar_panel");
        }

        public void AbrirPanelEsperandoAmigo()
        {
            azh.GetComponent<Animator>().SetTrigger("abrir_panel");
        }

        public void BotonCompetir()
        {
            // Play is blocked with a notice during the closing minutes that SiProximoFinJornada
            // reports, before the carousel is switched on.
            AnularTooltips();

            if (SiProximoFinJornada())
            {
                if (idioma == 1)
                {
                    MensajeAviso("Estamos cerrando la clasificación actual. Vuelve en unos minutos.");
                }
                else
                {
                    MensajeAviso("We are closing the current classification. Come back in a few minutes.");
                }
                return;
            }

            carrusel_activo = true;

            indice_competicion_centrada = 0;
            // Picks the last carousel competition whose entry cost is strictly below the team's
            // coins. For 100 coins and entries of 50, 100 and 200, the 50 entry is chosen, since
            // 100 is not above 100. If none qualifies, index 0 is used.
            for (int i = 0; i < competiciones_carrusel.Count; i++)
            {
                if (competiciones_carrusel[i].carrusel)
                {
                    if (datos_equipo.monedas > competiciones_carrusel[i].monedas_entrada)
                    {
                        indice_competicion_centrada = i;
                    }
                }
            }
            float destino = centro_carrusel.transform.position.x - rect_botones_carrusel[indice_competicion_centrada].transform.position.x;
            // The container jumps in one step by the full gap, which puts the chosen button at the
            // carousel's centre.
            contenedor_carrusel.position += new Vector3(destino, 0, 0);
        }

        public void BotonMensajes()
        {
        }

        public void AMenuPrincipal()
        {
            // The return runs only when iCimaArbolMenu is -1.
            if (iCimaArbolMenu == -1)
            {
                m_ventana_anterior_cerrada = true;
                azp.PantallaActualDeltaDNA("menu_principal");
            }
        }

        public void BotonVolverAtrasAndroid()
        {
            // Fires every listener on azo's onClick, as if that button had been pressed.
            azo.onClick.Invoke();
        }

        public void BotonCerrarPanelMonetizacion()
        {
            baw = false;
        }

        public void BotonCerrarPanelAvisoSesionAbierta()
        {
            ayx.SetActive(false);
        }

        public void BotonAceptarReto()
        {
            competicion_elegida = azr.DameDatosCompeticionPorNombre("Reto");
            // The checks run in order: the challenge is still received, then the coins cover the
            // Reto entry, then energy is above zero. Each failure opens its own panel.
            if (azp.SiRetoRecibido())
            {
                if (azp.SiDisponeMonedasSuficientes(competicion_elegida.monedas_entrada))
                {
                    if (datos_equipo.energia > 0)
                    {
                        azp.AceptarReto();
                        CargarJuego(2, competicion_elegida);
                    }
                    else
                    {
                        PanelSinEnergiaSuficiente();
                    }
                }
                else
                {
                    PanelSinMonedasSuficientes();
                }
            }
            else
            {
                // The challenge is no longer pending, so its panel is closed and a notice is
                // shown.
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().ResetTrigger("abrir_panel");
                GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto").GetComponent<Animator>().SetTrigger("cerrar_panel");
                MensajeAviso("Reto cancelado");
            }
        }

        public void MenuRegistrar()
        {
            AnularTooltips();
        }

        //deltaDNA
        public void MenuInventario()
        {
            azp.PantallaActualDeltaDNA("inventario");
        }

        private void CargarTienda()
        {
            // When bah is set, nothing loads and no loading effect is started.
            if (!bah)
            {
                azp.BloquearFondo();
                azp.ActivarEfectoCargando();
                // The store catalogue is fetched only once. Later visits go straight to
                // MostrarProductosTienda, and the continuation runs FinCargarTienda on the main
                // thread.
                if (!azr.SiTiendaCargada())
                {
                    azr.CargarTiendaAsync().ContinueWith(task =>
                    {
                        FinCargarTienda(task);
                    }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    StartCoroutine(MostrarProductosTienda());
                }
            }
        }

        public void MenuTienda()
        {
            AnularTooltips();
            // When bax is set, bce is disabled before the store loads.
            if (bax)
            {
                bce.enabled = false;
            }
            CargarTienda();

            azp.PantallaActualDeltaDNA("tienda_general");
        }

        //deltaDNA
        public void MenuClasificacion()
        {
            StartCoroutine(CargarTablaClasificacion());
            azp.PantallaActualDeltaDNA("clasificacion");
        }

        IEnumerator CargarTablaClasificacion()
        {
            // The standings are read from the database (clasificacion/{jornada}/{categoria}).
            yield return StartCoroutine(ActualizarClasificacionCompeticion());
        }

        public void RegistroAmigoMarcado(string id, string nombre)
        {
            // Both friend buttons are disabled first and re-enabled only if an interactable toggle
            // in the list is on. The stored id and name come from the arguments, not from the row
            // that is on.
            boton_retar_amigo.interactable = false;
            boton_eliminar_amigo.interactable = false;
            if (registros_amigos != null)
            {
                for (int i = 0; i < registros_amigos.Length; i++)
                {
                    Toggle toggle_amigo = registros_amigos[i].GetComponent<Toggle>();
                    if (toggle_amigo.interactable)
                    {
                        if (toggle_amigo.isOn)
                        {
                            id_amigo = id;
                            nombre_amigo = nombre;
                            boton_retar_amigo.interactable = true;
                            boton_eliminar_amigo.interactable = true;
                        }
                    }
                }
            }
        }
        private void PanelSinMonedasSuficientes()
        {
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas").GetComponent<Animator>().SetTrigger("abrir_panel");
        }
        private void PanelSinBilletesSuficientes()
        {
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes").GetComponent<Animator>().SetTrigger("abrir_panel");
        }

        /// <summary>
        /// The button is lerped 20% of the way to the centre each frame. The loop ends once the
        /// x positions are less than 0.3 apart, as a lerp may never land exactly on the target.
        /// The button then becomes the selected one and centrando_competicion is released a
        /// frame later.
        /// </summary>
        IEnumerator AproximarBotonCompeticionAlCentro(int n)
        {
            // Worked example: a gap of 10 shrinks by 20% a frame, to 8, then 6.4, and drops under
            // 0.3 after 16 frames. The lerp moves the button itself toward the centre on all three
            // axes, not the container.
            while (Mathf.Abs(rect_botones_carrusel[n].position.x - centro_carrusel.transform.position.x) >= 0.3f)
            {
                rect_botones_carrusel[n].position = Vector3.Lerp(rect_botones_carrusel[n].position, centro_carrusel.transform.position, 0.2f);
                yield return null;
            }
            indice_competicion_centrada = n;
            yield return null;
            centrando_competicion = false;
        }

        public void BotonJugarCompeticion(string nombre_competicion)
        {
            // A tap on the button that is already centred starts a match. A tap on any other
            // carousel button only moves it to the centre, so the player needs a second tap to
            // play.
            if (competiciones_carrusel[indice_competicion_centrada].nombre.Equals(nombre_competicion))
            {
                competicion_elegida = azr.DameDatosCompeticionPorNombre(nombre_competicion);

                if (azp.SiDisponeMonedasSuficientes(competicion_elegida.monedas_entrada))
                {
                    if (datos_equipo.energia > 0)
                    {
                        // Switching the carousel off stops Update from scaling and snapping the
                        // buttons while the game loads.
                        carrusel_activo = false;

                        CargarJuego(4, competicion_elegida);
                    }
                    else
                    {
                        PanelSinEnergiaSuficiente();
                    }
                }
                else
                {
                    PanelSinMonedasSuficientes();
                }
            }
            else
            {
                for (int i = 0; i < competiciones_carrusel.Count; i++)
                {
                    if (competiciones_carrusel[i].carrusel && competiciones_carrusel[i].nombre.Equals(nombre_competicion))
                    {
                        // Update skips the snap while this flag is set, so the move is not fought
                        // by the per-frame pull.
                        centrando_competicion = true;
                        // The carousel eases the competition's button to the centre.
                        StartCoroutine(MoverCarrusel(i));
                        return;
                    }
                }
            }
        }

        public void BotonRetarAmigo()
        {
            competicion_elegida = azr.DameDatosCompeticionPorNombre("Reto");
            // Uses the same coin-then-energy order as accepting a challenge. The Reto
            // competition's entry cost applies to the sender too.
            if (azp.SiDisponeMonedasSuficientes(competicion_elegida.monedas_entrada))
            {
                if (datos_equipo.energia > 0)
                {
                    // The challenge is sent only when the friend list exists. It goes to the last
                    // selected friend id_amigo.
                    if (registros_amigos != null)
                    {
                        // azp is marked first, because EsperandoContestacionRetoEnviado polls that
                        // flag, and the waiting panel opens before the coroutine starts.
                        azp.RetoEnviado();
                        gestor_mensajes.LanzarReto(id_amigo);
                        AbrirPanelEsperandoAmigo();
                        StartCoroutine(EsperandoContestacionRetoEnviado());
                    }
                }
                else
                {
                    PanelSinEnergiaSuficiente();
                }
            }
            else
            {
                PanelSinMonedasSuficientes();
            }
        }

        public void CancelarRetoEnviado()
        {
            // Clears azp's sent flag, which ends EsperandoContestacionRetoEnviado, before the
            // message manager withdraws the challenge and the waiting panel closes.
            azp.AnularRetoEnviado();
            gestor_mensajes.AnularReto();
            CerrarPanelEsperandoAmigo();
        }

        IEnumerator EsperandoContestacionRetoEnviado()
        {
            // Yields once per frame until azp no longer reports a sent challenge. Nothing runs
            // after the loop.
            while (azp.SiRetoEnviado())
            {
                yield return null;
            }
        }

        public void BotonNuevoAmigo()
        {
            // Clears the old message and ID so the window opens empty.
            ventana_nuevo_amigo.SetActive(true);
            ventana_nuevo_amigo.GetComponent<Animator>().SetTrigger("abrir_panel");

            azy.text = string.Empty;
            campo_id_amigo.text = string.Empty;
        }

        public void BotonAceptarNuevoAmigo()
        {
            // The entry is checked in order: an empty field, then the player's own team ID, and
            // only then is the search sent.
            if (string.IsNullOrEmpty(campo_id_amigo.text))
            {
                if (idioma == 1)
                {
                    azy.text = "Introduce el ID de tu amigo";
                }
                else
                {
                    azy.text = "Enter your friend's ID";
                }
            }
            else
            {
                // The comparison is exact and case-sensitive, so extra spaces in the field get
                // past this check and go to the search.
                if (campo_id_amigo.text.Equals(datos_equipo.id_equipo))
                {
                    if (idioma == 1)
                    {
                        azy.text = "Ese es tu ID";
                    }
                    else
                    {
                        azy.text = "That's your ID";
                    }
                }
                else
                {
                    //BUSCAR POR ID DE EQUIPO
                    azp.BloquearFondo();
                    azp.ActivarEfectoCargando();

                    reintentos = 0;
                    azr.BuscarEquipoPorId(campo_id_amigo.text);

                    buscando_amigo = true;
                    // Update polls the friend requests only while the competitions carousel is off.
                    carrusel_activo = false;
                }
            }
        }

        public void BotonCancelarNuevoAmigo()
        {
            ventana_nuevo_amigo.GetComponent<Animator>().SetTrigger("cerrar_panel");
            ventana_nuevo_amigo.SetActive(false);
        }
        public void BotonEliminarAmigo()
        {
            // The window opens only when the friend list exists. It names the friend from the last
            // RegistroAmigoMarcado call.
            if (registros_amigos != null)
            {
                ventana_eliminar_amigo.SetActive(true);
                ventana_eliminar_amigo.GetComponent<Animator>().SetTrigger("abrir_panel");
                if (idioma == 1)
                {
                    azz.text = "Eliminar a:\n\n" + nombre_amigo;
                }
                else
                {
                    azz.text = "Delete to:\n\n" + nombre_amigo;
                }
            }
        }

        public void BotonConfirmarEliminarAmigo()
        {
            // The background is locked and the loading effect started, and they are released by
            // Update's delete flow.
            azp.BloquearFondo();
            azp.ActivarEfectoCargando();
            // The same reset applies before the delete request that Update polls through eliminando_amigo.
            reintentos = 0;
            azr.EliminarEquipoAmigo(datos_equipo.id_equipo, id_amigo);
            eliminando_amigo = true;
            carrusel_activo = false;
        }

        public void BotonCancelarEliminarAmigo()
        {
            ventana_eliminar_amigo.GetComponent<Animator>().SetTrigger("cerrar_panel");
            ventana_eliminar_amigo.SetActive(false);
        }

        public void BotonJugarEntrenar()
        {
            // Entry cost and energy are checked against competicion_elegida as it stands, before
            // the duration is changed.
            if (azp.SiDisponeMonedasSuficientes(competicion_elegida.monedas_entrada))
            {
                if (datos_equipo.energia > 0)
                {
                    // bbk is in minutes, and the match duration is stored in seconds: 5 becomes
                    // 300. This method uses whatever competition competicion_elegida currently holds.
                    competicion_elegida.duracion_partido = bbk * 60;

                    CargarJuego(1, competicion_elegida);
                }
                else
                {
                    PanelSinEnergiaSuficiente();
                }
            }
            else
            {
                PanelSinMonedasSuficientes();
            }
        }

        IEnumerator CerrandoPanelLevelUp()
        {
            // The energy particles play for 1.5 seconds before the panel is closed and
            // deactivated.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger/PSEnergia").GetComponent<GestorSistemaParticulas>().Play();
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP").GetComponent<Animator>().SetTrigger("cerrar_panel");
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP").SetActive(false);
        }

        public void CerrarPanelLevelUp()
        {
            // The collect button is disabled first, so a second tap cannot start the closing
            // coroutines again.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger").GetComponent<Button>().interactable = false;
            StartCoroutine(CerrandoPanelLevelUp());
            // The level's bills prize is credited as the panel closes.
            StartCoroutine(EsperarLevelupTiempo());
        }

        IEnumerator CorrutinaCerrarPanelCompraMonedas()
        {
            GameObject g = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Monedas");
            g.GetComponent<GestorSistemaParticulas>().Play();
            // Waits frame by frame until the panel no longer has a child named PSMonedas, then
            // closes the panel.
            while (g.transform.Find("PSMonedas") != null)
            {
                yield return null;
            }
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<Animator>().SetTrigger("cerrar_panel");
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").SetActive(false);
        }

        IEnumerator CorrutinaCerrarPanelCompraBilletes()
        {
            GameObject g = GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Billetes");
            g.GetComponent<GestorSistemaParticulas>().Play();
            // Same wait as the coins version, but on the PSBilletes child of the bills node.
            while (g.transform.Find("PSBilletes") != null)
            {
                yield return null;
            }
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<Animator>().SetTrigger("cerrar_panel");
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").SetActive(false);
        }

        public void CerrarPanelCompraMonedas()
        {
            // The Continue button is disabled so the close and credit coroutines start only once.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/BotonContinuar").GetComponent<Button>().interactable = false;
            StartCoroutine(CorrutinaCerrarPanelCompraMonedas());
            // The bought amount shown on the panel is credited as it closes.
            StartCoroutine(EsperarCerrarPanelInformacionCompraTiempo());
        }

        public void CerrarPanelCompraBilletes()
        {
            // Same shared Continue button as the coins panel, disabled for the same reason.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/BotonContinuar").GetComponent<Button>().interactable = false;
            StartCoroutine(CorrutinaCerrarPanelCompraBilletes());
            // The bought amount shown on the panel is credited as it closes.
            StartCoroutine(EsperarCerrarPanelInformacionComprarBilletesTiempo());
        }

    }
}
