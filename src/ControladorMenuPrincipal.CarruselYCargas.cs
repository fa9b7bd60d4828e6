/*
 * Coroutines for the main menu that each spread their work over frames or timed waits: waiting for
 * a friend's reply to a challenge, rebuilding the competition standings, sliding and scaling the
 * competition carousel, closing purchase and level-up panels before crediting the reward, and
 * filling the inventory and competition lists. CargarCompeticiones fills the three parallel
 * carousel lists that MoverCarrusel later reads, so it must have run before any carousel movement
 * starts. CargarInventario starts MarcarEquipacion once every item has been added. Data loading
 * goes through azr and visual helpers such as the loading effect and sprites go through azp. UI
 * elements are looked up by absolute hierarchy paths, so renaming or moving any object in those
 * paths breaks the lookups.
 */
using PlayerIOClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

namespace Drasarel
{
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        // Acciones al tocar pantalla

        IEnumerator EsperarPorAmigo()
        {
            // Polls every 0.1 s for at most 100 rounds, about 10 seconds. The wait ends early when
            // the challenge state reaches 3 or when azp no longer reports a sent challenge.
            int cnt = 0;
            while (gestor_mensajes.EstadoReto() != 3 && cnt < 100 && azp.SiRetoEnviado())
            {
                yield return new WaitForSeconds(0.1f);
                cnt++;
            }
            // If the challenge was withdrawn during the wait, nothing else happens. A state of 5
            // does not end the loop early. It is only looked at here, after the loop has finished.
            if (azp.SiRetoEnviado())
            {
                if (gestor_mensajes.EstadoReto() == 3)
                {
                    CerrarPanelEsperandoAmigo();
                    azp.RetoAceptado();
                }
                else if (gestor_mensajes.EstadoReto() == 5)
                {
                    CerrarPanelEsperandoAmigo();
                    azp.RetoRechazado(false);
                }
                else
                {
                    // Any other state after the timeout counts as no answer, so the pending
                    // challenge is cancelled before the notice is shown.
                    CancelarRetoEnviado();
                    // idioma == 1 selects the Spanish texts and any other value selects English. The
                    // same switch is used for the standings labels.
                    if (idioma == 1)
                        MensajeAviso("Tu amigo no está conectado");
                    else
                        MensajeAviso("Your friend is not online");
                }
            }
        }

        // Operativa de actualización de datos de la pantalla


        IEnumerator ActualizarClasificacionCompeticion()
        {
            // The loading effect stays on until the last line of this coroutine, which covers the
            // wait for the server data.
            azp.ActivarEfectoCargando();
            AnularTooltips();
            DatosCategoria datoscategoria = azr.DameDatosCategoriaPorId(datos_equipo.id_categoria);
            GameObject panelcategoria = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Categoria");
            GameObject caja_duracion = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/CajaDuracion");
            // The round's end text comes from CalcularFinHito, which is called with the round's
            // final day.
            caja_duracion.transform.Find("Duracion").GetComponent<Text>().text = CalcularFinHito(datos_jornada_actual.dia_final, true);
            if (idioma == 1)
            {
                caja_duracion.transform.Find("TextoFinaliza").GetComponent<Text>().text = "finaliza en:";
                caja_duracion.transform.Find("TextoJornada").GetComponent<Text>().text = "Jornada " + datos_jornada_actual.nombre;
                panelcategoria.transform.Find("TextoCategoria").GetComponent<Text>().text = datoscategoria.nombre;
                panelcategoria.transform.Find("TextoNivel").GetComponent<Text>().text = "Niveles del " + datoscategoria.nivel_inferior.ToString() + " al " + datoscategoria.nivel_superior.ToString();
            }
            else
            {
                caja_duracion.transform.Find("TextoFinaliza").GetComponent<Text>().text = "ends in:";
                caja_duracion.transform.Find("TextoJornada").GetComponent<Text>().text = "Tournament " + datos_jornada_actual.nombre;
                panelcategoria.transform.Find("TextoCategoria").GetComponent<Text>().text = datoscategoria.nombre_ingles;
                panelcategoria.transform.Find("TextoNivel").GetComponent<Text>().text = "Levels " + datoscategoria.nivel_inferior.ToString() + " to " + datoscategoria.nivel_superior.ToString();
            }
            panelcategoria.transform.Find("Trofeo").GetComponent<Image>().sprite = azp.DameSprite(datoscategoria.sprite_trofeo, 8);
            // Rows from the previous run carry the "RC" tag and are destroyed before new rows are
            // built, so repeated refreshes do not pile up entries. Unity destroys objects at the
            // end of the frame, not at once.
            GameObject[] cajasclasificaciones = GameObject.FindGameObjectsWithTag("RC");
            for (int i = 0; i < cajasclasificaciones.Length; i++) Destroy(cajasclasificaciones[i].gameObject);
            clasificacion_equipo = azp.DameClasificacionEquipo();
            // Loading runs asynchronously inside azr. The loop below yields one frame at a time
            // until OperacionCompleta reports true, and the element count must not be read before
            // that.
            azr.CargarClasificaciones(clasificacion_equipo.id_equipo, datos_jornada_actual.id, clasificacion_equipo.id_categoria, clasificacion_equipo.puntuacion);
            while (!azr.OperacionCompleta())
            {
                yield return null;
            }
            GameObject registromiequipo = null;
            int n = azr.DameNumElementosClasificaciones();
            for (int i = 0; i < n; i++)
            {
                GameObject newRegistroClasificacion = Instantiate(Resources.Load("Prefabs/RegistroClasificacion", typeof(GameObject))) as GameObject;
                // Each row is named after its index and shows i + 1 as its position, so the server
                // order gives the ranking.
                newRegistroClasificacion.name = i.ToString();
                newRegistroClasificacion.transform.SetParent(GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Grid/Contenedor").transform);
                // Position and scale are reset after SetParent, so each row sits at the container
                // origin with unit scale and the grid lays it out.
                newRegistroClasificacion.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                newRegistroClasificacion.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                Toggle registroclasificacion = newRegistroClasificacion.GetComponent<Toggle>();
                DatosClasificacion datosclasificacion = azr.DameElementoClasificaciones(i);
                registroclasificacion.transform.Find("TextoPosicion").GetComponent<Text>().text = (i + 1).ToString();
                registroclasificacion.transform.Find("TextoEquipo").GetComponent<Text>().text = datosclasificacion.nombre_equipo;
                registroclasificacion.transform.Find("TextoPuntos").GetComponent<Text>().text = datosclasificacion.puntuacion.ToString();
                registroclasificacion.transform.Find("Nivel/Cantidad").GetComponent<Text>().text = datosclasificacion.nivel_equipo.ToString();
                registroclasificacion.transform.Find("MascaraChapa/Chapa").GetComponent<Image>().overrideSprite = azp.DameSprite(azr.DameDatosEquipacionPorId(datosclasificacion.id_equipacion).nombre_sprite, 1);
                // This is reassigned on every pass, so after the loop it points at the last row
                // created.
                registromiequipo = newRegistroClasificacion;
                // Team ids are compared as strings. If the player's team is among the returned
                // rows, its row is switched on.
                if (string.Equals(clasificacion_equipo.id_equipo, datosclasificacion.id_equipo))
                    registroclasificacion.isOn = true;
            }
            int posicion = azr.DamePosicionEquipoEnClasificacion();
            // For a position of 10 or more, the last row is rewritten with the team's own entry
            // and real position. For example, with 10 rows and position 37, row "9" shows 37 and
            // the player's name, points, level and kit, replacing the tenth entry.
            if (posicion >= 10)
            {
                Toggle registroclasificacion = registromiequipo.GetComponent<Toggle>();
                registroclasificacion.transform.Find("TextoPosicion").GetComponent<Text>().text = posicion.ToString();
                registroclasificacion.transform.Find("TextoEquipo").GetComponent<Text>().text = clasificacion_equipo.nombre_equipo;
                registroclasificacion.transform.Find("TextoPuntos").GetComponent<Text>().text = clasificacion_equipo.puntuacion.ToString();
                registroclasificacion.transform.Find("Nivel/Cantidad").GetComponent<Text>().text = clasificacion_equipo.nivel_equipo.ToString();
                registroclasificacion.transform.Find("MascaraChapa/Chapa").GetComponent<Image>().overrideSprite = azp.DameSprite(azr.DameDatosEquipacionPorId(clasificacion_equipo.id_equipacion).nombre_sprite, 1);
                registroclasificacion.isOn = true;
            }
            // The three prize amounts come from the category of the team's standings entry. They
            // can differ from the category shown in the header, which comes from datos_equipo.
            DatosPremio datospremio = azr.DameDatosPremio(clasificacion_equipo.id_categoria);
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Premio/Primero/Cantidad").GetComponent<Text>().text = datospremio.cantidad_divisa_premio_1.ToString();
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Premio/Segundo/Cantidad").GetComponent<Text>().text = datospremio.cantidad_divisa_premio_2.ToString();
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Premio/Tercero/Cantidad").GetComponent<Text>().text = datospremio.cantidad_divisa_premio_3.ToString();
            azp.DesactivarEfectoCargando();
        }

        /// <summary>
        /// Each frame the content moves 10% of the remaining distance between the centre marker centro_carrusel
        /// and target card n. A gap of 10 units moves 1 unit, then 0.9, and so on. This eases in
        /// and never quite arrives.
        /// </summary>
        IEnumerator MoverCarrusel(int n)
        {
            // The background stays blocked for the whole slide and is unblocked only when the card
            // is close enough. The same exit also clears centrando_competicion.
            azp.BloquearFondo();
            while (true)
            {
                // rect_botones_carrusel holds one entry per element of competiciones_carrusel in the same order, which is why n and i
                // index both lists.
                float diferencia = (centro_carrusel.transform.position.x - rect_botones_carrusel[n].transform.position.x) * 0.1f;
                // Only the container moves, so every card moves by the same offset and the gaps
                // between them stay the same.
                contenedor_carrusel.transform.position += new Vector3(diferencia, 0f, 0f);
                // Escalado
                for (int i = 0; i < competiciones_carrusel.Count; i++)
                {
                    // Only carousel competitions are scaled. The check keeps cards left out of the
                    // lists from being touched.
                    if (competiciones_carrusel[i].carrusel)
                    {
                        bbn = Mathf.Abs(centro_carrusel.transform.position.x - rect_botones_carrusel[i].transform.position.x);
                        // The scale falls linearly with distance from the centre. A centred card
                        // gets 1, and a card at half of ESCALA_CARRUSEL_MENU_COMPETICIONES or
                        // farther is held at 0.5. That 0.5 matches the starting scale set in
                        // CargarCompeticiones.
                        bbo = 1 - Mathf.Abs(bbn / ESCALA_CARRUSEL_MENU_COMPETICIONES);
                        if (bbo < 0.5f) bbo = 0.5f;
                        else if (bbo > 1.2f) bbo = 1.2f;
                        // Z scale is set to 0, which makes no difference to flat UI cards. As an
                        // example, if ESCALA_CARRUSEL_MENU_COMPETICIONES were 200, a card 50 units
                        // from the centre would get 1 - 0.25 = 0.75.
                        rect_botones_carrusel[i].transform.localScale = new Vector3(bbo, bbo, 0f);
                    }
                }
                // Final
                if (Mathf.Abs(diferencia) < 0.3f)
                {
                    azp.DesbloquearFondo();
                    centrando_competicion = false;
                    yield break;
                }
                yield return null;
            }
        }

        // Acciones al recibir un mensaje

        IEnumerator EsperarLevelupTiempo()
        {
            // The level-up panel stays on screen for 1.5 s, and the ticket prize is credited after
            // its close trigger has fired.
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP").GetComponent<Animator>().SetTrigger("cerrar_panel");
            AumentarBilletesEquipo(datos_nivel_equipo.cantidad_billetes_premio);
            yield return new WaitForSeconds(0.5f);
            // baw is reset only after a further 0.5 s, which lets the close animation run first.
            baw = false;
        }

        /// <summary>
        /// The panel stays up for 1.5 s, then it closes, the extra particles are stopped and
        /// cleared, and the coins are credited.
        /// </summary>
        IEnumerator EsperarCerrarPanelInformacionCompraTiempo()
        {
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<Animator>().SetTrigger("cerrar_panel");
            ParticleSystem particles1 = GameObject.Find("/MenuPrincipal/ParticulasExtras/master").GetComponent<ParticleSystem>();
            particles1.Stop();
            particles1.Clear();
            // The credited amount is read back from the coin label on the panel, so that label
            // must hold a plain integer. int.Parse throws on any other text.
            int cantidad = int.Parse(GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/CantidadMonedas").GetComponent<Text>().text);
            AumentarMonedasEquipo(cantidad);
        }

        IEnumerator EsperarCerrarPanelInformacionComprarBilletesTiempo()
        {
            // Works like the coin version but reads the ticket label under Botonera4 and credits
            // tickets.
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada").GetComponent<Animator>().SetTrigger("cerrar_panel");
            ParticleSystem particles1 = GameObject.Find("/MenuPrincipal/ParticulasExtras/master").GetComponent<ParticleSystem>();
            particles1.Stop();
            particles1.Clear();
            // As with the coins, the ticket amount is parsed from the label text shown on the
            // panel.
            int cantidad = int.Parse(GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera4/CantidadBilletes").GetComponent<Text>().text);
            AumentarBilletesEquipo(cantidad);
        }

        IEnumerator MarcarEquipacion()
        {
            // The selected kit is marked in two grids, first the profile inventory and then the
            // shop inventory.
            GameObject contenedor_equipaciones = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridEquipaciones/Contenedor");
            Toggle[] equipaciones_perfil = contenedor_equipaciones.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < equipaciones_perfil.Length; i++)
            {
                // Each toggle's parent is named after an equipment id, so only the toggle whose
                // parent name equals datos_equipo.id_equipacion is switched on and all others are
                // switched off.
                if (equipaciones_perfil[i].gameObject.transform.parent.name.Equals(datos_equipo.id_equipacion.ToString())) equipaciones_perfil[i].isOn = true;
                else equipaciones_perfil[i].isOn = false;
                // Yields after each toggle, so marking takes one frame per entry.
                yield return null;
            }
            GameObject contenedor_equipaciones_tienda = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario/Contenedor");
            Toggle[] equipaciones_tienda = contenedor_equipaciones_tienda.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < equipaciones_tienda.Length; i++)
            {
                if (equipaciones_tienda[i].gameObject.transform.parent.name.Equals(datos_equipo.id_equipacion.ToString())) equipaciones_tienda[i].isOn = true;
                else equipaciones_tienda[i].isOn = false;
                yield return null;
            }
        }

        IEnumerator MarcarFormacion()
        {
            // Uses the same matching as MarcarEquipacion, but compares the parent names against
            // datos_equipo.id_formacion and works on the formation grids.
            GameObject contenedor_formaciones = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridFormaciones/Contenedor");
            Toggle[] formaciones_perfil = contenedor_formaciones.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < formaciones_perfil.Length; i++)
            {
                if (formaciones_perfil[i].gameObject.transform.parent.name.Equals(datos_equipo.id_formacion.ToString())) formaciones_perfil[i].isOn = true;
                else formaciones_perfil[i].isOn = false;
                yield return null;
            }
            GameObject contenedor_formaciones_tienda = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesInventario/Contenedor");
            Toggle[] formaciones_tienda = contenedor_formaciones_tienda.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < formaciones_tienda.Length; i++)
            {
                if (formaciones_tienda[i].gameObject.transform.parent.name.Equals(datos_equipo.id_formacion.ToString())) formaciones_tienda[i].isOn = true;
                else formaciones_tienda[i].isOn = false;
                yield return null;
            }
        }

        IEnumerator CargarInventario()
        {
            // The count is read again on every pass, and one item is added per frame.
            for (int i = 0; i < azr.DameNumElementosInventario(); i++)
            {
                DatosInventario datosinventario = azr.DameDatosInventarioPorPos(i);
                // Null entries are skipped, but the coroutine still yields a frame for them.
                if (datosinventario != null)
                {
                    // Product type 6 with product id 2 is the only combination left out of the
                    // panels. Every other non-null item is added.
                    if (datosinventario.tipo_producto == 6)
                    {
                        if (datosinventario.id_producto != 2)
                            AgregarInventarioEnPaneles(datosinventario);
                    }
                    else AgregarInventarioEnPaneles(datosinventario);
                }
                yield return null;
            }
            // Kit marking starts only after the loop ends, so the toggles it searches for already
            // exist.
            StartCoroutine(MarcarEquipacion());
        }

        // Acciones de interfaz

        IEnumerator CargarCompeticiones()
        {
            // Competition objects are found by their nombre under this container, so each
            // competition's nombre must match a child object's name.
            string dir = "/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/";
            int n;
            n = 0;
            DatosCompeticion datoscompeticion;
            while (n < azr.DameNumCompeticiones())
            {
                datoscompeticion = azr.DameDatosCompeticion(n);
                // Competitions of type 0 are left untouched. They are neither added to the
                // carousel nor hidden.
                if (datoscompeticion.tipo != 0)
                {
                    if (datoscompeticion.carrusel)
                    {
                        GameObject competicion_objeto = GameObject.Find(dir + datoscompeticion.nombre);
                        // competiciones_carrusel, rect_botones_carrusel and botones_carrusel are appended together so the same index refers to the
                        // same competition in all three lists.
                        competiciones_carrusel.Add(datoscompeticion);
                        RectTransform competicion_recttransform = competicion_objeto.GetComponent<RectTransform>();
                        // Cards start at half scale, which matches the lower limit MoverCarrusel
                        // applies to cards far from the centre.
                        competicion_recttransform.localScale = new Vector3(0.5f, 0.5f, 0f);
                        rect_botones_carrusel.Add(competicion_recttransform);
                        Button competicion_boton = competicion_objeto.GetComponent<Button>();
                        botones_carrusel.Add(competicion_boton);
                    }
                    else
                    {
                        GameObject competicion_objeto = GameObject.Find(dir + datoscompeticion.nombre);
                        // Non-carousel competitions are hidden, not destroyed, so their objects
                        // stay in the hierarchy.
                        competicion_objeto.SetActive(false);
                    }
                }                    
                n += 1;
                // One competition is handled per frame, so the carousel lists are complete only
                // after the loop ends.
                yield return null;
            }
        }
    }
}
