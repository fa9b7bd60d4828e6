/*
 * Rewrites the visible text of the main-menu scene in one of two languages by pushing string
 * literals into UnityEngine.UI.Text components and four competition sprites into Image components,
 * each found through an absolute hierarchy path. It reads the idioma, datos_equipo and azp members
 * held elsewhere in the partial ControladorMenuPrincipal and writes nothing back to them. Its only
 * effects are on scene objects and on whatever azp.Idiomatiza changes. Both branches overwrite the
 * same labels, so calling it again after idioma changes switches the whole menu, as long as the
 * targeted objects are active then. It must run after the MenuPrincipal hierarchy exists, because
 * every lookup starts from that root.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;
using PlayerIOClient;
using UnityEngine.Purchasing;

namespace Drasarel
{
public partial class ControladorMenuPrincipal : MonoBehaviour
{

    #region Idiomatizar 

    /// <summary>
    /// Writes every menu, shop, profile and pop-up label for the current language idioma. An idioma of 1
    /// gives Spanish, and any other value, including 0 or an unknown code, falls to the English
    /// branch. Each label is found by its absolute scene path with GameObject.Find, which returns
    /// only active objects. If a path is renamed, moved or inactive, Find returns null and the next
    /// GetComponent call throws, so the labels after it in the same branch are never set.
    /// </summary>
    private void Idiomatizar()
    {
        // azp.Idiomatiza gets the same code before the branch is chosen. It therefore runs for
        // every idioma value, including values that end up in the English branch. It also runs
        // even when a later lookup in this method throws and cuts the label pass short. Keep it
        // ahead of the branch if its work must not depend on every scene path below being present.
        azp.Idiomatiza(idioma);

        // Only an exact 1 selects Spanish. Both branches write the same labels but list them in a
        // different order, so a single missing path leaves a different set of labels unwritten in
        // each language. Add a new label to both branches. If it is set in only one, switching
        // language leaves that label showing the previous language's words.
        if (idioma == 1) //Español
        {
            //Panel Campeones
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulo").GetComponent<Text>().text = "¡LOS CAMPEONES!";
            // The leading slash makes GameObject.Find start at a root object named MenuPrincipal,
            // not at any object of that name deeper in the scene. Each segment after it must match
            // a child name exactly, including case. GetComponent<Text> returns null when the found
            // object has no Text component, and setting .text on that null throws the same way a
            // missing path does.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Jornada").GetComponent<Text>().text = "jornada";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Categoria").GetComponent<Text>().text = "categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Puesto").GetComponent<Text>().text = "#";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Equipo").GetComponent<Text>().text = "equipo";
            // The champions caption is written twice per language: once as the Campeones pop-up
            // title and once on BotonCampeones inside the leaderboard category panel. A wording
            // change has to touch both lines in each branch to stay consistent.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/BotonCampeones/Texto").GetComponent<Text>().text = "¡LOS CAMPEONES!";

            //PanelSuperior
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion/NotificacionRegalos/Texto").GetComponent<Text>().text = "¡YA PUEDES RECOGER TUS REGALOS!";
            // The two notification captions live under BarraNotificacion in the top panel. Like
            // the pop-up panels, they are found by path only while that bar and its parents are
            // active when this method runs.
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion/NotificacionTunear/Texto").GetComponent<Text>().text = "¡PUEDES TUNEAR TU EQUIPACIÓN!";

            //MenuXP
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo1").GetComponent<Text>().text = "¡ENHORABUENA!";
            // A \n inside a literal becomes a line break in the rendered Text. For example, this
            // label shows '¡ASÍ SE JUEGA!' on one line and 'AUMENTAS DE EXPERIENCIA' on the next.
            // The English counterpart uses the same two-line layout.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo2").GetComponent<Text>().text = "¡ASÍ SE JUEGA!\nAUMENTAS DE EXPERIENCIA";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo3").GetComponent<Text>().text = "TU NUEVA POSICIÓN EN LA CLASIFICACIÓN:";
            // NombreEquipo gets a fixed caption here, not a value from datos_equipo. If other code
            // fills this Text with a team name, running this method afterwards replaces that name
            // with the caption again.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/NombreEquipo").GetComponent<Text>().text = "NOMBRE EQUIPO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Titulos/Equipo").GetComponent<Text>().text = "EQUIPO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Titulos/Puntos").GetComponent<Text>().text = "PUNTOS";

            //MenúPerfil
            if (datos_equipo.tipo_cuenta == 3 || datos_equipo.tipo_cuenta == 2)
            {
                // This block runs only for tipo_cuenta 2 or 3. Any other value, including 0, skips
                // it and leaves the PanelID texts as they were. GameObject.Find returns PanelID
                // only while PanelID and all of its parents are active in the hierarchy.
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(true);
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/Titulo").GetComponent<Text>().text = "ID EQUIPO";
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/TextoExplicativo").GetComponent<Text>().text = "Comparte el ID de tu equipo con tus amigos para que puedan retarte:";
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/BotonCopiar/Texto").GetComponent<Text>().text = "COPIAR";
                // PanelID ends up inactive whatever state it had on entry, so the panel stays
                // hidden until other code activates it. From this line on, GameObject.Find can no
                // longer reach its children.
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(false);
            }

            //MenuPrincipal
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonCompetir/Titulo").GetComponent<Text>().text = "COMPETIR";
            // These three buttons hold their caption in a child named Titulo, while most other
            // buttons here use a child named Texto. Renaming either child in the scene means
            // updating the path in both branches.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonRetar/Titulo").GetComponent<Text>().text = "RETAR";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonEntrenar/Titulo").GetComponent<Text>().text = "ENTRENAR";

            //MenuRetar
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/PanelListaAmigos/Titulos/Equipo").GetComponent<Text>().text = "EQUIPO AMIGO";
            // The friends-list header and the three action buttons of the challenge menu are set
            // together. The header sits under PanelListaAmigos/Titulos, while the buttons hang
            // directly off MenuRetar.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonRetarAmigo/Texto").GetComponent<Text>().text = "RETAR";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonNuevoAmigo/Texto").GetComponent<Text>().text = "NUEVO AMIGO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonEliminarAmigo/Texto").GetComponent<Text>().text = "ELIMINAR AMIGO";

            //MenuEntrenar
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoLocal/TextoLocal").GetComponent<Text>().text = "LOCAL";
            // LOCAL is written in both branches even where a language uses the same word. This
            // keeps every label in the branch pair overwritten on each call.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoVisitante/TextoVisitante").GetComponent<Text>().text = "VISITANTE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/BotonJugar/Texto").GetComponent<Text>().text = "JUGAR";

            //MenuPerfil
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Titulo").GetComponent<Text>().text = "PERFIL";
            // The three profile buttons share the Contenedor parent under PanelPerfil. Each
            // caption is its own Text child, so the buttons can be reordered in the scene without
            // touching these lines, as long as the names stay.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonInventario/Texto").GetComponent<Text>().text = "INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonLogros/Texto").GetComponent<Text>().text = "LOGROS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonEstadisticas/Texto").GetComponent<Text>().text = "ESTADÍSTICAS";

            // The inventory panel title and its four category names are written here. The category
            // order in the grid comes from the scene, not from the order of these lines.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/Titulo").GetComponent<Text>().text = "INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Equipaciones/Nombre").GetComponent<Text>().text = "EQUIPACIONES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Formaciones/Nombre").GetComponent<Text>().text = "FORMACIONES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Habilidades/Nombre").GetComponent<Text>().text = "HABILIDADES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Bebidas/Nombre").GetComponent<Text>().text = "BEBIDAS";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Titulo").GetComponent<Text>().text = "LOGROS";
            // SinLogros holds the empty-state message for the achievements grid. This method only
            // sets its words; whether it shows depends on the object's active state, which this
            // code does not change.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Grid/Contenedor/SinLogros/Texto").GetComponent<Text>().text = "SIN LOGROS ¡JUEGA PARA CONSEGUIRLOS!";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/Titulo").GetComponent<Text>().text = "ESTADÍSTICAS";
            // Worked example of the \n rule: 'TOTAL MIN.\nJUGADOS' renders as 'TOTAL MIN.' above
            // 'JUGADOS', and the next line does the same for the seasons caption. Whether both
            // lines fit depends on the Text's size in the scene, not on this code.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TotalMinJugados/TextoTotalMinJugados").GetComponent<Text>().text = "TOTAL MIN.\nJUGADOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TemporadasActivas/TextoTemporadasActivas").GetComponent<Text>().text = "TEMPORADAS\nACTIVAS";
            // The plus sign is part of the object names Formacion+Usada and TextoFormacion+Usada.
            // GameObject.Find treats only '/' as a separator, so the path still reaches the child
            // through its literal name.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/Formacion+Usada/TextoFormacion+Usada").GetComponent<Text>().text = "FORMACIÓN + USADA";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoPartidos").GetComponent<Text>().text = "PARTIDOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoGoles").GetComponent<Text>().text = "GOLES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoPuntos").GetComponent<Text>().text = "PUNTOS";
            // PJ, PG, PE, PP, GF and GC each hold a caption child whose name is Texto followed by
            // the parent's name. Each path is built from that pair, so renaming a parent means
            // renaming its child segment in the path too.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PJ/TextoPJ").GetComponent<Text>().text = "JUGADOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PG/TextoPG").GetComponent<Text>().text = "GANADOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PE/TextoPE").GetComponent<Text>().text = "EMPATADOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PP/TextoPP").GetComponent<Text>().text = "PERDIDOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GF/TextoGF").GetComponent<Text>().text = "A FAVOR";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GC/TextoGC").GetComponent<Text>().text = "EN CONTRA";

            // This caption is written only when the BotonID check passes. The check itself needs
            // GameObject.Find to return BotonID, which again requires that object and its parents
            // to be active.
            if (GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID").activeSelf)
            {
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID/Texto").GetComponent<Text>().text = "ID EQUIPO";
            }

            // In this branch the total-points caption is set after the BotonID check. The English
            // branch sets it right after the other statistics, so the two branches differ only in
            // which labels a failure between them would leave unset.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PuntosTotales/TextoPuntosTotales").GetComponent<Text>().text = "TOTAL";

            //MenuOpciones
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Titulo").GetComponent<Text>().text = "OPCIONES";
            // The six option buttons all use a Texto child under PanelOpciones/Contenedor. Each
            // line is independent, so a missing button stops only the captions that come after it
            // in this branch.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonIdioma/Texto").GetComponent<Text>().text = "IDIOMA";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonAudio/Texto").GetComponent<Text>().text = "AUDIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonCuenta/Texto").GetComponent<Text>().text = "CUENTA";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonTutorial/Texto").GetComponent<Text>().text = "TUTORIAL";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonCreditos/Texto").GetComponent<Text>().text = "CRÉDITOS";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Titulo").GetComponent<Text>().text = "AJUSTES AUDIO";
            // The three audio rows each hold a Texto child that names the slider or toggle next to
            // it. Only the caption is set; no audio value is read or changed here.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Musica/Texto").GetComponent<Text>().text = "Música";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/EfectosDeSonido/Texto").GetComponent<Text>().text = "Efectos Menú";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/AmbientePartido/Texto").GetComponent<Text>().text = "Ambiente Partido";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/Titulo").GetComponent<Text>().text = "AJUSTES CUENTA";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/Titulo").GetComponent<Text>().text = "Cerrar Sesión";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/Boton/Texto").GetComponent<Text>().text = "ACEPTAR";
            // The account panel's explanatory sentence is one literal. Its line breaking is left
            // entirely to the Text component's wrapping, since the string carries no \n.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/TextoExplicativo").GetComponent<Text>().text = "Se eliminará tu registro en este dispositivo. Necesitarás identificarte de nuevo.";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/Titulo").GetComponent<Text>().text = "TUTORIAL";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/Titulo").GetComponent<Text>().text = "Iniciar Tutorial";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/Boton/Texto").GetComponent<Text>().text = "ACEPTAR";
            // The tutorial panel has two rows, IniciarTutorial and InformacionLigas. Each has a
            // Titulo, a Boton/Texto and a TextoExplicativo, which gives three Texts per row and
            // seven including the panel title.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/TextoExplicativo").GetComponent<Text>().text = "Aprende con este tutorial a tomar el control de tus chapas durante el transcurso de un partido.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/Titulo").GetComponent<Text>().text = "Información Ligas";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/Boton/Texto").GetComponent<Text>().text = "ACEPTAR";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/TextoExplicativo").GetComponent<Text>().text = "Infórmate sobre los tipos de categorías y sus reglas correspondientes.";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelIdioma/Titulo").GetComponent<Text>().text = "IDIOMA";
            // The language panel gets only its title and prompt. Any per-language buttons or flags
            // inside PanelIdioma are not touched by this method.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelIdioma/Idioma/TextoExplicativo").GetComponent<Text>().text = "Selecciona el idioma preferido:";



            //MenuTienda
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Titulo").GetComponent<Text>().text = "TIENDA";
            // The five shop buttons under PanelTienda/Contenedor lead to the five category panels
            // whose titles follow. The category words here match those panel titles line for line.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonEquipaciones/Texto").GetComponent<Text>().text = "EQUIPACIONES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonFormaciones/Texto").GetComponent<Text>().text = "FORMACIONES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonHabilidades/Texto").GetComponent<Text>().text = "HABILIDADES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonBebidas/Texto").GetComponent<Text>().text = "BEBIDAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonDivisas/Texto").GetComponent<Text>().text = "DIVISAS";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/Titulo").GetComponent<Text>().text = "EQUIPACIONES";
            // The category names inside each shop panel's grid are repeated further down as grid
            // titles under PanelArticulosTienda. Each category word therefore appears in several
            // places per language and must be changed in all of them.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesBasicas/Nombre").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesEspeciales/Nombre").GetComponent<Text>().text = "ESPECIALES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesPaises/Nombre").GetComponent<Text>().text = "PAISES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesClubs/Nombre").GetComponent<Text>().text = "CLUBS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesInventario/Nombre").GetComponent<Text>().text = "INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/Titulo").GetComponent<Text>().text = "FORMACIONES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesBasicas/Nombre").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesEspeciales/Nombre").GetComponent<Text>().text = "ESPECIALES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesInventario/Nombre").GetComponent<Text>().text = "INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/Titulo").GetComponent<Text>().text = "HABILIDADES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/GridHabilidades/Contenedor/HabilidadesBasicas/Nombre").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/GridHabilidades/Contenedor/HabilidadesInventario/Nombre").GetComponent<Text>().text = "INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/Titulo").GetComponent<Text>().text = "BEBIDAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasEnergeticas/Nombre").GetComponent<Text>().text = "ENERGÉTICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasInventario/Nombre").GetComponent<Text>().text = "INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/Titulo").GetComponent<Text>().text = "DIVISAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasMonedas/Nombre").GetComponent<Text>().text = "MONEDAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasBilletes/Nombre").GetComponent<Text>().text = "BILLETES";

            // PanelArticulosTienda sits beside MenuTienda under PanelCentral, not inside it. The
            // grids there reuse the category words, and their inventory grids add the word
            // INVENTARIO after the item type.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesBasicas/Titulo").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesEspeciales/Titulo").GetComponent<Text>().text = "ESPECIALES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesPaises/Titulo").GetComponent<Text>().text = "PAISES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesClubs/Titulo").GetComponent<Text>().text = "CLUBS";
            // The inventory grid title spells out the item type because this grid can appear
            // alongside the plain category grids in the same container.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario/Titulo").GetComponent<Text>().text = "EQUIPACIONES INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesBasicas/Titulo").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesEspeciales/Titulo").GetComponent<Text>().text = "ESPECIALES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesInventario/Titulo").GetComponent<Text>().text = "FORMACIONES INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesBasicas/Titulo").GetComponent<Text>().text = "BÁSICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesInventario/Titulo").GetComponent<Text>().text = "HABILIDADES INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasEnergeticas/Titulo").GetComponent<Text>().text = "ENERGÉTICAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasInventario/Titulo").GetComponent<Text>().text = "BEBIDAS INVENTARIO";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasMonedas/Titulo").GetComponent<Text>().text = "MONEDAS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasBilletes/Titulo").GetComponent<Text>().text = "BILLETES";

            // PanelInventarioPerfil has one grid per item type. These four titles repeat the ones
            // used for the shop's inventory grids, so a wording change has to follow both.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridEquipaciones/Titulo").GetComponent<Text>().text = "EQUIPACIONES INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridFormaciones/Titulo").GetComponent<Text>().text = "FORMACIONES INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridHabilidades/Titulo").GetComponent<Text>().text = "HABILIDADES INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridBebidas/Titulo").GetComponent<Text>().text = "BEBIDAS INVENTARIO";

            //BarraSuperior
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas/TextoEnergia").GetComponent<Text>().text = "ENERGÍA";

            //BarraInferior
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Tienda/Texto").GetComponent<Text>().text = "TIENDA";
            // The bottom bar captions each sit under a Texto child of their button. In this branch
            // they come after the top-bar energy caption; the English branch writes them after the
            // competition captions instead.
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Clasificacion/Texto").GetComponent<Text>().text = "CLASIFICACIÓN";
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Ofertas/Texto").GetComponent<Text>().text = "¡OFERTAS!";
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Regalos/Texto").GetComponent<Text>().text = "REGALOS";

            //PanelAyuda
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeTienda").GetComponent<Text>().text = "Hay novedades en la tienda";
            // PanelAyuda keeps seven separate message Texts under one Ventana. All seven are
            // rewritten here whether or not they are shown, so which one is active when the method
            // runs does not matter, as long as each can be found.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeRegalos").GetComponent<Text>().text = "¡Monedas gratis!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeMonedas").GetComponent<Text>().text = "¡Hay ofertas muy buenas!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajePerfil").GetComponent<Text>().text = "Revisa tu inventario";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeOfertas").GetComponent<Text>().text = "¡No pierdas la oportunidad!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeClasificacion").GetComponent<Text>().text = "Revisa tu puesto en la liga";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeEnergia").GetComponent<Text>().text = "¡No te quedes sin energía!";

            //PanelRegistro
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/Titulo").GetComponent<Text>().text = "REGÍSTRATE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/TextoExplicativo").GetComponent<Text>().text = "Regístrate para acceder a todo el contenido";
            // Three \n breaks split TextoInformacion into four lines: billetes, any device,
            // challenging friends and more gifts. The English literal keeps the same four-line
            // structure.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/TextoInformacion").GetComponent<Text>().text = "¡Consigue Billetes!\n¡Juega en cualquier dispositivo!\n¡Podrás retar a tus amigos!\n¡Accede a más regalos!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/BotonRegistrar/Texto").GetComponent<Text>().text = "REGISTRAR";

            //PanelRegalos
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/Titulo").GetComponent<Text>().text = "¡TUS REGALOS!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/VerVideo/BotonVerVideo/Titulo").GetComponent<Text>().text = "VER VIDEO";
            // Both gift buttons use a Titulo child, not the Texto child found on most other
            // buttons. The paths also pass through the VerVideo and MonedasGratis containers.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/MonedasGratis/BotonMonedasGratis/Titulo").GetComponent<Text>().text = "GRATIS";

            //PanelReto
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/Titulo").GetComponent<Text>().text = "UN AMIGO TE ESTÁ RETANDO";
            // The challenge pop-up gets a title, a question and the captions of its NO and SI
            // buttons. The buttons' click behaviour is wired outside this method.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/TextoExplicativo").GetComponent<Text>().text = "Te reto a un partido ¿Jugamos?";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/BotonNO/Texto").GetComponent<Text>().text = "NO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/BotonSI/Texto").GetComponent<Text>().text = "SI";

            //PanelComprarMejoraEquipacion
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Titulo").GetComponent<Text>().text = "¡Tunea tu equipación!";
            // The six skill strings here (three names, three descriptions) appear again under
            // PanelInformacion/InformacionEquipaciones. The same wording must be kept in both
            // places in each branch.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Fuerza";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaTextoExplicativo").GetComponent<Text>().text = "Chutarás con más potencia";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Tiempo";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoTextoExplicativo").GetComponent<Text>().text = "Dispondrás de más tiempo para chutar";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Puntería";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaTextoExplicativo").GetComponent<Text>().text = "Visualiza la trayectoria de tu chute";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Texto").GetComponent<Text>().text = "TUNEAR";
            // MejorarON/TextoExplicativo and MejorarOFF/TextoBoton receive the same notice
            // sentence, as does InformacionEquipaciones/TextoExplicativo3 later. There are three
            // copies per language.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/TextoExplicativo").GetComponent<Text>().text = "Aviso: sólo cuentan los goles marcados en la competición";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/TextoExplicativo").GetComponent<Text>().text = "Marca goles con esta equipación para tunearla";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/TextoBoton").GetComponent<Text>().text = "Aviso: sólo cuentan los goles marcados en la competición";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta/TextoExplicativo").GetComponent<Text>().text = "¡Tunea tu equipo inmediatamente sin esperas!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta/Texto").GetComponent<Text>().text = "TUNEAR";

            //PanelLevelUP
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/TextoLevelUp").GetComponent<Text>().text = "¡SUBES DE NIVEL!";
            // The level-up panel has one message and one button caption. The level number itself
            // is not written here.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger/Texto").GetComponent<Text>().text = "RECOGER";

            //PanelResultadoJornada
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Titulo").GetComponent<Text>().text = "RESULTADO JORNADA ANTERIOR";
            // The previous round's result panel takes two captions for the player's own row and
            // three column headers for the table under ClasificacionJornadaAnterior.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuestoClasificacion/Texto").GetComponent<Text>().text = "POSICIÓN";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuntosTotales/Texto").GetComponent<Text>().text = "PUNTOS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Premio").GetComponent<Text>().text = "PREMIO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Equipo").GetComponent<Text>().text = "EQUIPO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Puntos").GetComponent<Text>().text = "PUNTOS";

            //PanelBebidas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBebidas/Ventana/Titulo").GetComponent<Text>().text = "BEBIDAS ENERGÉTICAS";

            //PanelEnergiaGratis
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/Titulo").GetComponent<Text>().text = "REGALO DIARIO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/TextoExplicativo1").GetComponent<Text>().text = "¡BIENVENIDO DE NUEVO!";
            // This caption is a separate Text from TextoExplicativo1. The greeting and the gift
            // line can be styled or placed independently in the scene.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/TextoExplicativo2").GetComponent<Text>().text = " AQUI TIENES TU BEBIDA GRATIS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/BotonRecoger/Texto").GetComponent<Text>().text = "RECOGER";

            //PanelMonedas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelMonedas/Ventana/Titulo").GetComponent<Text>().text = "MONEDAS";

            //PanelBilletes
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBilletes/Ventana/Titulo").GetComponent<Text>().text = "BILLETES";

            //PanelCompraRealizada
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Titulo").GetComponent<Text>().text = "COMPRA REALIZADA";
            // The purchase pop-up holds three button groups. Botonera1 has Continuar and
            // Inventario, Botonera2 only Continuar, and Botonera3 Continuar and Usar. Each
            // Continuar is a distinct object, so all three captions are set separately.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera1/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera1/BotonInventario/Texto").GetComponent<Text>().text = "INVENTARIO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonUsar/Texto").GetComponent<Text>().text = "USAR";

            //PanelSinEnergia
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/Titulo").GetComponent<Text>().text = "SIN ENERGÍA";
            // The three out-of-resource panels (energy, coins, billetes) share the same layout:
            // Titulo, two TextoExplicativo lines and a BotonTienda/Texto caption. Each of the
            // three blocks here follows that pattern.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/TextoExplicativo1").GetComponent<Text>().text = "OOH TU EQUIPO ESTÁ SIN ENERGÍA";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/TextoExplicativo2").GetComponent<Text>().text = "RECARGALA AHORA MISMO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "TIENDA";

            //PanelSinMonedas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/Titulo").GetComponent<Text>().text = "SIN MONEDAS";
            // The coins panel mirrors the energy panel above; only the wording changes, not the
            // child names.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/TextoExplicativo1").GetComponent<Text>().text = "NO DISPONES DE MONEDAS SUFICIENTES";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/TextoExplicativo2").GetComponent<Text>().text = "VE A LA TIENDA Y RECARGA TU MONEDERO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "TIENDA";

            //PanelSinBilletes
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/Titulo").GetComponent<Text>().text = "SIN BILLETES";
            // The billetes panel mirrors the energy panel as well, with the same four child paths
            // under its own Ventana.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/TextoExplicativo1").GetComponent<Text>().text = "NO DISPONES DE BILLETES SUFICIENTES";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/TextoExplicativo2").GetComponent<Text>().text = "VE A LA TIENDA Y RECARGA TU BILLETERO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "TIENDA";

            //PanelInformacion
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Titulo").GetComponent<Text>().text = "INFORMACIÓN LIGAS";
            // The level ranges are fixed text, not computed from any level data. Worked widths:
            // 01-10 and 11-20 cover 10 levels each, 21-40 and 41-60 cover 20, 61-100 covers 40,
            // 101-120, 121-140 and 141-160 cover 20 each, and 161-200 covers 40.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/5Categoria/Nombre").GetComponent<Text>().text = "5ª Categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/5Categoria/Nivel").GetComponent<Text>().text = "Nivel 01-10";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/4Categoria/Nombre").GetComponent<Text>().text = "4ª Categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/4Categoria/Nivel").GetComponent<Text>().text = "Nivel 11-20";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/3Categoria/Nombre").GetComponent<Text>().text = "3ª Categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/3Categoria/Nivel").GetComponent<Text>().text = "Nivel 21-40";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/2Categoria/Nombre").GetComponent<Text>().text = "2ª Categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/2Categoria/Nivel").GetComponent<Text>().text = "Nivel 41-60";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/1Categoria/Nombre").GetComponent<Text>().text = "1ª Categoría";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/1Categoria/Nivel").GetComponent<Text>().text = "Nivel 61-100";
            // The \n splits the Super Copa league name over two lines. The English branch splits
            // its name the same way.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaSuperCopa/Nombre").GetComponent<Text>().text = "Liga de la\nSuper Copa";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaSuperCopa/Nivel").GetComponent<Text>().text = "Nivel 101-120";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaCampeones/Nombre").GetComponent<Text>().text = "Liga de Campeones";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaCampeones/Nivel").GetComponent<Text>().text = "Nivel 121-140";
            // The object name LigaDeLasEstrellas need not match the displayed words. Only the path
            // has to match the scene; the label can say anything.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaDeLasEstrellas/Nombre").GetComponent<Text>().text = "Liga Estelar";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaDeLasEstrellas/Nivel").GetComponent<Text>().text = "Nivel 141-160";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaMundial/Nombre").GetComponent<Text>().text = "Liga Mundial";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaMundial/Nivel").GetComponent<Text>().text = "Nivel 161-200";
            // Each bullet is separated by \n\n, which puts an empty line between items. The
            // trailing \n adds one more line break after the last bullet.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/InformacionGeneral/Contenedor/TextoExplicativo").GetComponent<Text>().text = "- Hay 7 ligas por las que ascender.\n\n- Tu nivel determina la liga en la que participas.\n\n- ¡Sube de nivel para competir en categorías superiores y ganar mejores premios!\n\n- Podrás jugar con equipos de tu mismo nivel.\n\n- Clasifícate entre los 3 mejores para ganar los premios de la jornada.\n\n- La clasificación se basa en los puntos semanales totales obtenidos.\n\n- Para subir de categoría deberás  tener el nivel correspondiente a la categoría superior.\n\n- Las jornadas tienen una semana de duración.\n\n- Si has ganado la jornada anterior, recuerda que debes conectarte para recoger el premio, durante la jornada siguiente.\n";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Grid/BotonTiposDeLigas/Texto").GetComponent<Text>().text = "TIPOS DE LIGAS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Grid/BotonInformacionGeneral/Texto").GetComponent<Text>().text = "INFORMACIÓN GENERAL";
            // The equipment information section has its own Titulo and three TextoExplicativo
            // lines. Its Skills block repeats the six skill strings from
            // PanelComprarMejoraEquipacion.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Titulo").GetComponent<Text>().text = "INFORMACIÓN EQUIPACIONES";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo1").GetComponent<Text>().text = "¡Mejora tu equipación para ser una gran estrella!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo2").GetComponent<Text>().text = "Marca goles con tu equipación y empieza a tunearla";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo3").GetComponent<Text>().text = "Aviso: sólo cuentan los goles marcados en la competición";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Fuerza";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/FuerzaTextoExplicativo").GetComponent<Text>().text = "Chutarás con más potencia";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Tiempo";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/TiempoTextoExplicativo").GetComponent<Text>().text = "Dispondrás de más tiempo para chutar";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Puntería";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/PunteriaTextoExplicativo").GetComponent<Text>().text = "Visualiza la trayectoria de tu chute";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/Titulo").GetComponent<Text>().text = "INFORMACIÓN BEBIDAS";
            // The \n keeps the exclamation on its own second line. The next caption uses one \n to
            // break before 'y sigue jugando sin parar'.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/TextoExplicativo1").GetComponent<Text>().text = "Uff los partidos son agotadores...\n¡No te quedes sin energía!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/TextoExplicativo2").GetComponent<Text>().text = "Recarga la energía de tu equipo con las bebidas\ny sigue jugando sin parar";

            //PanelAvisoSesionAbierta
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoSesionAbierta/Ventana/Titulo").GetComponent<Text>().text = "SESIÓN ABIERTA";
            // The open-session warning gets only a title and one explanatory line. Both are plain
            // literals with no account data inserted.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoSesionAbierta/Ventana/TextoExplicativo").GetComponent<Text>().text = "YA ESTÁS CONECTADO CON OTRO DISPOSITIVO";

            //PanelAvisoGenerico
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoGenerico/Ventana/Titulo").GetComponent<Text>().text = "¡ATENCIÓN!";
            // The generic warning panel's title and button caption are set here. Any message body
            // it shows is filled elsewhere.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoGenerico/Ventana/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUAR";

            //PanelEsperandoAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/Titulo").GetComponent<Text>().text = "RETO ENVIADO";
            // The waiting panel shown after a challenge is sent gets a title, a status line and a
            // cancel caption.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/Texto").GetComponent<Text>().text = "Esperando la respuesta de tu amigo";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCELAR";

            //PanelFTUE
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/BotonComenzar/Texto").GetComponent<Text>().text = "COMENZAR";


            //VentanaNuevoAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/Texto").GetComponent<Text>().text = "NUEVO AMIGO";
            // The \n splits the instructions into 'Escribe el ID...' and 'Puedes encontrar...'.
            // EmailAmigo/Placeholder and the separate Email caption are two different Texts under
            // the same Ventana.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/TextoExplicativo").GetComponent<Text>().text = "Escribe el ID del equipo de tu amigo.\nPuedes encontrar el tuyo en el menú perfil.";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/EmailAmigo/Placeholder").GetComponent<Text>().text = "Introduce el ID de tu amigo";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/Email").GetComponent<Text>().text = "ID EQUIPO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "ACEPTAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCELAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/MensajeAvisoError").GetComponent<Text>().text = "El id no pertenece a ningún equipo";

            //VentanaEliminarAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/Texto").GetComponent<Text>().text = "ELIMINAR AMIGO";
            // The delete-friend window reuses the ACEPTAR and CANCELAR captions of the new-friend
            // window but on its own button objects.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/EliminarAmigo").GetComponent<Text>().text = "ELIMINAR A:";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "ACEPTAR";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCELAR";

            //Inicio imagenes en español
            //Competiciones
            Sprite[] competiciones = Resources.LoadAll<Sprite>("competiciones");
            // Resources.LoadAll returns every Sprite under a competiciones folder inside any
            // Resources folder, and an empty array when none exist. The sprites are reloaded and
            // the map rebuilt on every call, because nothing is cached between calls.
            Dictionary<string, Sprite> leagues = new Dictionary<string, Sprite>();

            // The loop maps each sprite by its asset name so the lookups below can pick sprites by
            // name, not by their position in the array.
            foreach (Sprite league in competiciones)
            {

                // This uses indexer assignment, not Add, so when two sprites share a name the one
                // later in the array replaces the earlier one without throwing.
                leagues[league.name] = league;
            }

            // Each lookup throws KeyNotFoundException when the name is absent, which stops the
            // fee, prize and leaderboard captions that follow in this branch. Spanish keys are the
            // bare names, such as CompeticionCardenal, while the English branch asks for the same
            // name with _English appended.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionCardenal"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionOso"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionToro"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionAvispa"];

            //Fin imagenes en español

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/Tiempo").GetComponent<Text>().text = "2 MIN.";
            // The durations and fees are string literals, not formatted from any variable. For
            // example, 'APUESTA 25' always shows 25 for Cardenal, and the Oso, Toro and Avispa
            // fees show 100, 300 and 600 in the same way.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/Precio").GetComponent<Text>().text = "APUESTA 25";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/TextoPremio").GetComponent<Text>().text = "PREMIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/Tiempo").GetComponent<Text>().text = "3 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/Precio").GetComponent<Text>().text = "APUESTA 100";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/TextoPremio").GetComponent<Text>().text = "PREMIO";
            // The Toro and Avispa captions put two limits in one literal: 2 goals or 4 minutes,
            // and 3 goals or 6 minutes, against plain 2 and 3 minutes for Cardenal and Oso.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/Tiempo").GetComponent<Text>().text = "2 GOLES O 4 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/Precio").GetComponent<Text>().text = "APUESTA 300";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/TextoPremio").GetComponent<Text>().text = "PREMIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/Tiempo").GetComponent<Text>().text = "3 GOLES O 6 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/Precio").GetComponent<Text>().text = "APUESTA 600";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/TextoPremio").GetComponent<Text>().text = "PREMIO";

            // The leaderboard headers and the category title close this branch. Any failure
            // earlier in the branch, including a missing sprite name, leaves these three captions
            // in their previous language.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Titulos/Puntos").GetComponent<Text>().text = "PUNTOS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Titulos/Equipo").GetComponent<Text>().text = "EQUIPO";
            // COMPETICIÓN is the category panel title; BotonCampeones in the same PanelCategoria
            // was set at the top of this branch.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Titulo").GetComponent<Text>().text = "COMPETICIÓN";

        }
        else //Inglés - English
        {//Panel Campeones
            // The English branch begins with the same champions captions as the Spanish one. Here
            // Categoria becomes TOURNAMENT, the word also used for the leaderboard category title
            // later in this branch.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulo").GetComponent<Text>().text = "THE CHAMPIONS!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Jornada").GetComponent<Text>().text = "WEEK";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Categoria").GetComponent<Text>().text = "TOURNAMENT";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Puesto").GetComponent<Text>().text = "#";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCampeones/Ventana/Titulos/Equipo").GetComponent<Text>().text = "TEAM";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/BotonCampeones/Texto").GetComponent<Text>().text = "THE CHAMPIONS!";

            //PanelSuperior
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion/NotificacionRegalos/Texto").GetComponent<Text>().text = "YOU CAN NOW PICK UP YOUR GIFTS!";
            // Both notification captions are rewritten here just as in the Spanish branch, so the
            // notification bar always changes language together with the menus.
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/BarraNotificacion/NotificacionTunear/Texto").GetComponent<Text>().text = "YOU CAN NOW CUSTOMIZE YOUR BOTTLE CAP!";

            // In this branch the top-bar energy caption is written right after the notifications,
            // while the Spanish branch writes it after the shop section. This changes only which
            // labels a failure in between would skip.
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Bebidas/TextoEnergia").GetComponent<Text>().text = "ENERGY";

            //MenúPerfil
            if (datos_equipo.tipo_cuenta == 3 || datos_equipo.tipo_cuenta == 2)
            {
                // The same tipo_cuenta 2 or 3 rule applies as in the Spanish branch: other account
                // types leave the PanelID captions unchanged, and PanelID must be findable, and so
                // active, for this line to work.
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(true);
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/Titulo").GetComponent<Text>().text = "TEAM ID";
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/TextoExplicativo").GetComponent<Text>().text = "Share your team ID with your friends so they can challenge you:";
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID/BotonCopiar/Texto").GetComponent<Text>().text = "COPY";
                // PanelID is left inactive here as well, so after either branch the ID panel is
                // hidden until other code shows it.
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelID").SetActive(false);
            }

            //MenuPerfil
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Titulo").GetComponent<Text>().text = "PROFILE";
            // Only the displayed words differ from the Spanish branch. The object names stay
            // Spanish, so the paths are identical in both languages.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonInventario/Texto").GetComponent<Text>().text = "INVENTORY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonLogros/Texto").GetComponent<Text>().text = "ACHIEVEMENTS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonEstadisticas/Texto").GetComponent<Text>().text = "STATS";

            // In this branch the BotonID caption is written between the profile buttons and the
            // inventory captions, earlier than in the Spanish branch.
            if (GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID").activeSelf)
            {
                GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelPerfil/Contenedor/BotonID/Texto").GetComponent<Text>().text = "TEAM ID";
            }

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/Titulo").GetComponent<Text>().text = "INVENTORY";
            // Equipaciones is displayed as BOTTLE CAPS in English. Shop and inventory labels for
            // the same item type use matching words further down.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Equipaciones/Nombre").GetComponent<Text>().text = "BOTTLE CAPS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Formaciones/Nombre").GetComponent<Text>().text = "FORMATIONS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Habilidades/Nombre").GetComponent<Text>().text = "SKILLS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelInventario/GridInventario/Contenedor/Bebidas/Nombre").GetComponent<Text>().text = "DRINKS";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Titulo").GetComponent<Text>().text = "ACHIEVEMENTS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Grid/Contenedor/SinLogros/Texto").GetComponent<Text>().text = "WITHOUT ACHIEVEMENTS, PLAY TO GET THEM!";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/Titulo").GetComponent<Text>().text = "STATS";
            // The two-line statistics captions keep the \n layout of their Spanish counterparts:
            // 'TOTAL MIN.' over 'PLAYED', and 'ACTIVE' over 'SEASONS'.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TotalMinJugados/TextoTotalMinJugados").GetComponent<Text>().text = "TOTAL MIN.\nPLAYED";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TemporadasActivas/TextoTemporadasActivas").GetComponent<Text>().text = "ACTIVE\nSEASONS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/Formacion+Usada/TextoFormacion+Usada").GetComponent<Text>().text = "MOST USED FORMATION";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoPartidos").GetComponent<Text>().text = "MATCHS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoGoles").GetComponent<Text>().text = "GOALS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/TextoPuntos").GetComponent<Text>().text = "SCORE";
            // The PJ to GC captions follow the same parent/Texto-parent naming as in the Spanish
            // branch; only the literals change.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PJ/TextoPJ").GetComponent<Text>().text = "PLAYED";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PG/TextoPG").GetComponent<Text>().text = "WINNED";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PE/TextoPE").GetComponent<Text>().text = "DRAW";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PP/TextoPP").GetComponent<Text>().text = "LOST";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GF/TextoGF").GetComponent<Text>().text = "IN FAVOR";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/GC/TextoGC").GetComponent<Text>().text = "ADVERSE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelEstadisticas/PuntosTotales/TextoPuntosTotales").GetComponent<Text>().text = "TOTAL";

            //MenuPrincipal
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonCompetir/Titulo").GetComponent<Text>().text = "LEAGUE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonRetar/Titulo").GetComponent<Text>().text = "CHALLENGE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPrincipal/BotonEntrenar/Titulo").GetComponent<Text>().text = "TRAINING";

            //MenuRetar
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/PanelListaAmigos/Titulos/Equipo").GetComponent<Text>().text = "FRIEND TEAM";
            // The challenge button and the main-menu challenge button both read CHALLENGE, but
            // they are separate objects and are set separately.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonRetarAmigo/Texto").GetComponent<Text>().text = "CHALLENGE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonNuevoAmigo/Texto").GetComponent<Text>().text = "NEW FRIEND";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/BotonEliminarAmigo/Texto").GetComponent<Text>().text = "DELETE FRIEND";

            //MenuEntrenar
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoLocal/TextoLocal").GetComponent<Text>().text = "LOCAL";
            // Only the away-team caption differs from Spanish. LOCAL is written again so the label
            // is overwritten in both directions when switching.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/PanelEntrenar/EquipoVisitante/TextoVisitante").GetComponent<Text>().text = "AWAY TEAM";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuEntrenar/BotonJugar/Texto").GetComponent<Text>().text = "PLAY";

            //MenuOpciones
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Titulo").GetComponent<Text>().text = "OPTIONS";
            // In this branch the option buttons are listed in a different order than in the
            // Spanish branch (Audio before Idioma). Each path names its button explicitly, so the
            // scene order is unaffected.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonAudio/Texto").GetComponent<Text>().text = "AUDIO";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonCuenta/Texto").GetComponent<Text>().text = "SESSION";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonTutorial/Texto").GetComponent<Text>().text = "TUTORIAL";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonIdioma/Texto").GetComponent<Text>().text = "LANGUAGE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelOpciones/Contenedor/BotonCreditos/Texto").GetComponent<Text>().text = "MADE BY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Titulo").GetComponent<Text>().text = "AUDIO SETTINGS";
            // The audio row captions are set as in the Spanish branch. The slider or toggle values
            // on those rows are not read or changed here.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/Musica/Texto").GetComponent<Text>().text = "Sound";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/EfectosDeSonido/Texto").GetComponent<Text>().text = "Menu Sound Effects";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelAudio/AmbientePartido/Texto").GetComponent<Text>().text = "Ambient Sound";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/Titulo").GetComponent<Text>().text = "SESSION SETTING";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/Titulo").GetComponent<Text>().text = "Logout";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/Boton/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelCuenta/CerrarSesion/TextoExplicativo").GetComponent<Text>().text = "Your registration on this device will be deleted. You will need to log in again.";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/Titulo").GetComponent<Text>().text = "TUTORIAL";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/Titulo").GetComponent<Text>().text = "Start Tutorial";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/Boton/Texto").GetComponent<Text>().text = "CONTINUE";
            // The tutorial explanation is one literal with no \n, so wrapping depends on the Text
            // component's width in the scene.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/IniciarTutorial/TextoExplicativo").GetComponent<Text>().text = "Learn with this tutorial how to take control of your bottle-caps during the course of a match.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/Titulo").GetComponent<Text>().text = "League Information";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/Boton/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelTutorial/InformacionLigas/TextoExplicativo").GetComponent<Text>().text = "Find out about the types of tournaments and their corresponding rules.";

            // The language panel gets its title and prompt in English. Nothing else under
            // PanelIdioma is touched.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelIdioma/Titulo").GetComponent<Text>().text = "LANGUAGE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuOpciones/PanelIdioma/Idioma/TextoExplicativo").GetComponent<Text>().text = "Select your preferred language:";


            // The leaderboard category title and column headers are written here, before the shop
            // captions. The Spanish branch writes them last, after the competition captions.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelCategoria/Titulo").GetComponent<Text>().text = "TOURNAMENT";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Titulos/Puntos").GetComponent<Text>().text = "SCORE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuClasificacion/PanelClasificacion/Titulos/Equipo").GetComponent<Text>().text = "TEAM";

            //MenuTienda
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Titulo").GetComponent<Text>().text = "SHOP";
            // The five shop buttons mirror the Spanish ones. DIVISAS becomes CURRENCIES, and the
            // currency panel title below uses the same word.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonEquipaciones/Texto").GetComponent<Text>().text = "BOTTLE CAPS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonFormaciones/Texto").GetComponent<Text>().text = "FORMATIONS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonHabilidades/Texto").GetComponent<Text>().text = "SKILLS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonBebidas/Texto").GetComponent<Text>().text = "DRINKS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelTienda/Contenedor/BotonDivisas/Texto").GetComponent<Text>().text = "CURRENCIES";

            // The equipment panel title differs from its shop button caption above (BOTTLE-CAP
            // DESIGN against BOTTLE CAPS). These are independent literals on separate objects.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/Titulo").GetComponent<Text>().text = "BOTTLE-CAP DESIGN";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesBasicas/Nombre").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesEspeciales/Nombre").GetComponent<Text>().text = "SPECIALS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesPaises/Nombre").GetComponent<Text>().text = "COUNTRIES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesClubs/Nombre").GetComponent<Text>().text = "CLUBS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelEquipaciones/GridEquipaciones/Contenedor/EquipacionesInventario/Nombre").GetComponent<Text>().text = "INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/Titulo").GetComponent<Text>().text = "FORMATIONS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesBasicas/Nombre").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesEspeciales/Nombre").GetComponent<Text>().text = "SPECIALS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelFormaciones/GridFormaciones/Contenedor/FormacionesInventario/Nombre").GetComponent<Text>().text = "INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/Titulo").GetComponent<Text>().text = "SKILLS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/GridHabilidades/Contenedor/HabilidadesBasicas/Nombre").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelHabilidades/GridHabilidades/Contenedor/HabilidadesInventario/Nombre").GetComponent<Text>().text = "INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/Titulo").GetComponent<Text>().text = "DRINKS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasEnergeticas/Nombre").GetComponent<Text>().text = "ENERGY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelBebidas/GridBebidas/Contenedor/BebidasInventario/Nombre").GetComponent<Text>().text = "INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/Titulo").GetComponent<Text>().text = "CURRENCIES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasMonedas/Nombre").GetComponent<Text>().text = "COINS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuTienda/PanelDivisas/GridDivisas/Contenedor/DivisasBilletes/Nombre").GetComponent<Text>().text = "BILLS";

            // The PanelArticulosTienda grid titles repeat the category words used in the
            // MenuTienda panels just above, as in the Spanish branch.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesBasicas/Titulo").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesEspeciales/Titulo").GetComponent<Text>().text = "SPECIALS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesPaises/Titulo").GetComponent<Text>().text = "COUNTRIES";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesClubs/Titulo").GetComponent<Text>().text = "CLUBS";
            // The inventory grid title names the item type so it can be told apart from the other
            // grids in the same container.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorEquipaciones/GridEquipacionesInventario/Titulo").GetComponent<Text>().text = "BOTTELE-CAPS INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesBasicas/Titulo").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesEspeciales/Titulo").GetComponent<Text>().text = "SPECIALS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorFormaciones/GridFormacionesInventario/Titulo").GetComponent<Text>().text = "FORMATION INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesBasicas/Titulo").GetComponent<Text>().text = "BASICS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorHabilidades/GridHabilidadesInventario/Titulo").GetComponent<Text>().text = "SKILLS INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasEnergeticas/Titulo").GetComponent<Text>().text = "ENERGY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorBebidas/GridBebidasInventario/Titulo").GetComponent<Text>().text = "DRINKS INVENTORY";

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasMonedas/Titulo").GetComponent<Text>().text = "COINS";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/ContenedorDivisas/GridDivisasBilletes/Titulo").GetComponent<Text>().text = "BILLS";

            // The profile inventory grid titles are written separately from the shop inventory
            // grid titles, even though each pair describes the same item type.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridEquipaciones/Titulo").GetComponent<Text>().text = "BOTTLE-CAPS INVENTORY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridFormaciones/Titulo").GetComponent<Text>().text = "FORMATIONS INVENTORY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridHabilidades/Titulo").GetComponent<Text>().text = "SKILLS INVENTORY";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/GridBebidas/Titulo").GetComponent<Text>().text = "DRINKS INVENTORY";

            //Inicio imagenes en inglés
            //Competiciones
            Sprite[] competiciones = Resources.LoadAll<Sprite>("competiciones");
            // The sprites are loaded and mapped exactly as in the Spanish branch; only the lookup
            // keys below differ, by their _English suffix.
            Dictionary<string, Sprite> leagues = new Dictionary<string, Sprite>();

            foreach (Sprite league in competiciones)
            {

                // Indexer assignment again means a duplicate sprite name keeps the last sprite
                // loaded rather than throwing.
                leagues[league.name] = league;
            }

            // Each key is the Spanish sprite name plus _English, for example
            // CompeticionCardenal_English. A missing key throws here and stops every label after
            // it in this branch, from the fees to the final panels.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionCardenal_English"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionOso_English"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionToro_English"];
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Imagen").GetComponent<UnityEngine.UI.Image>().sprite = leagues["CompeticionAvispa_English"];

            //Fin imagenes en inglés

            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/Tiempo").GetComponent<Text>().text = "2 MIN.";
            // The fees repeat the Spanish numbers as literals: 25 for Cardenal, 100 for Oso, then
            // 300 and 600 on the next two cards. Only the word before each number changes.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/Precio").GetComponent<Text>().text = "MATCH FEE 25";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Cardenal/Contenedor/TextoPremio").GetComponent<Text>().text = "PRIZE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/Tiempo").GetComponent<Text>().text = "3 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/Precio").GetComponent<Text>().text = "MATCH FEE 100";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Oso/Contenedor/TextoPremio").GetComponent<Text>().text = "PRIZE";
            // The duration captions for Toro and Avispa carry the same goal-or-time limits as
            // their Spanish versions: 2 goals or 4 minutes, and 3 goals or 6 minutes.
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/Tiempo").GetComponent<Text>().text = "2 GOALS O 4 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/Precio").GetComponent<Text>().text = "MATCH FEE 300";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Toro/Contenedor/TextoPremio").GetComponent<Text>().text = "PRIZE";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/Tiempo").GetComponent<Text>().text = "3 GOALS O 6 MIN.";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/Precio").GetComponent<Text>().text = "MATCH FEE 600";
            GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuCompetir/Grid/Contenedor/Avispa/Contenedor/TextoPremio").GetComponent<Text>().text = "PRIZE";

            //BarraInferior
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Tienda/Texto").GetComponent<Text>().text = "SHOP";
            // The bottom bar captions come after the competition captions in this branch. A
            // missing competition sprite therefore leaves them in their previous language.
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Clasificacion/Texto").GetComponent<Text>().text = "LEADERBOARD";
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Ofertas/Texto").GetComponent<Text>().text = "OFFERS!";
            GameObject.Find("/MenuPrincipal/GUI/PanelInferior/Regalos/Texto").GetComponent<Text>().text = "FREE COINS";

            //MenuXP
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo1").GetComponent<Text>().text = "¡CONGRATULATIONS!";
            // The \n splits the experience message into 'NICE GAME!' and 'YOU HAVE INCREASED YOUR
            // EXPERIENCE', following the Spanish two-line layout.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo2").GetComponent<Text>().text = "NICE GAME!\nYOU HAVE INCREASED YOUR EXPERIENCE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/TextoExplicativo3").GetComponent<Text>().text = "YOUR NEW POSITION IN THE LEADERBOARD:";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Equipo/NombreEquipo").GetComponent<Text>().text = "TEAM NAME";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Titulos/Equipo").GetComponent<Text>().text = "TEAM";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelXP/Ventana/Clasificacion/Titulos/Puntos").GetComponent<Text>().text = "SCORE";

            //PanelAyuda
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeTienda").GetComponent<Text>().text = "You have new products in the shop";
            // The seven help messages are rewritten one by one, as in the Spanish branch, whether
            // or not each one is currently shown.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeRegalos").GetComponent<Text>().text = "Free Coins!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeMonedas").GetComponent<Text>().text = "There are special offers!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajePerfil").GetComponent<Text>().text = "Check your inventory";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeOfertas").GetComponent<Text>().text = "Don't miss the opportunity!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeClasificacion").GetComponent<Text>().text = "Check your position in the league";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAyuda/Ventana/MensajeEnergia").GetComponent<Text>().text = "Check your energy!";

            //PanelRegistro
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/Titulo").GetComponent<Text>().text = "SIGN UP";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/TextoExplicativo").GetComponent<Text>().text = "Sign up to access all content";
            // Three \n breaks give four lines: bills, any device, challenging friends and more
            // gifts, the same structure as the Spanish literal.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/TextoInformacion").GetComponent<Text>().text = "Get free bills!\nPlay on any device!\nYou can challenge your friends!\nAccess more gifts!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegistro/Ventana/BotonRegistrar/Texto").GetComponent<Text>().text = "SIGN UP";

            //PanelRegalos
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/Titulo").GetComponent<Text>().text = "¡YOURS GIFTS!";
            // The gift buttons again use a Titulo child under VerVideo/BotonVerVideo and
            // MonedasGratis/BotonMonedasGratis.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/VerVideo/BotonVerVideo/Titulo").GetComponent<Text>().text = "WATCH VIDEO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelRegalos/Ventana/MonedasGratis/BotonMonedasGratis/Titulo").GetComponent<Text>().text = "FOR FREE";

            //VentanaNuevoAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/Texto").GetComponent<Text>().text = "NEW FRIEND";
            // The \n splits the instruction into two sentences. The placeholder, the ID caption
            // and both button captions follow, ending with the error message for an unknown ID.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/TextoExplicativo").GetComponent<Text>().text = "Enter your friend's team ID.\nYou can find yours in the profile menu.";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/EmailAmigo/Placeholder").GetComponent<Text>().text = "Enter the ID of your friend's team\"";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/Email").GetComponent<Text>().text = "TEAM ID";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCEL";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaNuevoAmigo/Ventana/MensajeAvisoError").GetComponent<Text>().text = "The id doesn't belong to any team";

            //VentanaEliminarAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/Texto").GetComponent<Text>().text = "DELETE FRIEND";
            // The delete-friend window's captions are set on its own objects, separate from the
            // new-friend window, even where the words match.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/EliminarAmigo").GetComponent<Text>().text = "DELETE TO:";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/BotonAceptar/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/VentanaEliminarAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCEL";

            //PanelReto
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/Titulo").GetComponent<Text>().text = "A FRIEND IS DARE YOU";
            // The challenge pop-up's title, question and NO/YES captions are written here, after
            // the friend windows, while the Spanish branch writes them before the upgrade panel in
            // a different overall sequence.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/TextoExplicativo").GetComponent<Text>().text = "I dare you to a match. Shall we play?";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/BotonNO/Texto").GetComponent<Text>().text = "NO";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelReto/Ventana/BotonSI/Texto").GetComponent<Text>().text = "YES";

            //PanelComprarMejoraEquipacion
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Titulo").GetComponent<Text>().text = "CUSTOMIZE YOUR BOTTLE CAP!";
            // The skill names and descriptions here are repeated under InformacionEquipaciones
            // near the end of this branch and must be changed together with them.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Power";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/FuerzaTextoExplicativo").GetComponent<Text>().text = "You'll shoot with more power";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Time";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/TiempoTextoExplicativo").GetComponent<Text>().text = "You'll have more time to shoot";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Aim";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/Articulo/Skills/PunteriaTextoExplicativo").GetComponent<Text>().text = "Visualize the trajectory of your shot";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/Texto").GetComponent<Text>().text = "CUSTOMIZE";
            // The notice sentence here appears twice more: on MejorarOFF/TextoBoton two lines
            // below and on InformacionEquipaciones/TextoExplicativo3.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarON/TextoExplicativo").GetComponent<Text>().text = "Note: only goals scored in a champioship are counted";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/TextoExplicativo").GetComponent<Text>().text = "Score goals with this bottle-cap team, so you can to customize it";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOFF/TextoBoton").GetComponent<Text>().text = "Note: only goals scored in a champioship are counted";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta/TextoExplicativo").GetComponent<Text>().text = "Customize your bottle-cap team right now!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelComprarMejoraEquipacion/Ventana/MejorarOferta/Texto").GetComponent<Text>().text = "CUSTOMIZE";

            //PanelLevelUP
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/TextoLevelUp").GetComponent<Text>().text = "YOU GO UP A LEVEL!";
            // The level-up message and its pick-up button caption follow; the level value itself
            // is not part of these strings.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelLevelUP/Ventana/BotonRecoger/Texto").GetComponent<Text>().text = "PICK UP";

            //PanelResultadoJornada
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Titulo").GetComponent<Text>().text = "PREVIOUS WEEK'S RESULT";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuestoClasificacion/Texto").GetComponent<Text>().text = "ORDER";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/Jugador/PuntosTotales/Texto").GetComponent<Text>().text = "SCORES";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Premio").GetComponent<Text>().text = "PRIZE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Equipo").GetComponent<Text>().text = "TEAM";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelResultadoJornada/Ventana/ClasificacionJornadaAnterior/Titulos/Puntos").GetComponent<Text>().text = "SCORES";

            //PanelBebidas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBebidas/Ventana/Titulo").GetComponent<Text>().text = "ENERGY DRINKS";

            //PanelEnergiaGratis
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/Titulo").GetComponent<Text>().text = "DAILY GIFT";
            // The daily gift panel's greeting, gift line and pick-up caption are separate Text
            // objects, set one after another.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/TextoExplicativo1").GetComponent<Text>().text = "WELCOME BACK!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/TextoExplicativo2").GetComponent<Text>().text = "HERE'S YOUR FREE DRINK";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEnergiaGratis/Ventana/BotonRecoger/Texto").GetComponent<Text>().text = "PICK UP";

            //PanelMonedas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelMonedas/Ventana/Titulo").GetComponent<Text>().text = "COINS";

            //PanelBilletes
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelBilletes/Ventana/Titulo").GetComponent<Text>().text = "BILLS";

            //PanelCompraRealizada
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Titulo").GetComponent<Text>().text = "THIS IS YOUR PURCHASE";
            // All three Botonera groups get their Continuar caption set separately. Botonera1 also
            // gets INVENTORY and Botonera3 USE ITEM.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera1/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera1/BotonInventario/Texto").GetComponent<Text>().text = "INVENTORY";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera2/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUE";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelCompraRealizada/Ventana/Botonera3/BotonUsar/Texto").GetComponent<Text>().text = "USE ITEM";

            //PanelSinEnergia
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/Titulo").GetComponent<Text>().text = "NO ENERGY";
            // The no-energy panel follows the shared layout of the three out-of-resource panels:
            // Titulo, two TextoExplicativo lines and BotonTienda/Texto.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/TextoExplicativo1").GetComponent<Text>().text = "OOH, YOUR TEAM'S OUT OF POWER";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/TextoExplicativo2").GetComponent<Text>().text = "RECHARGE IT RIGHT NOW";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinEnergia/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "SHOP";

            //PanelSinMonedas
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/Titulo").GetComponent<Text>().text = "NO COINS";
            // The no-coins panel uses the same four child paths as the energy panel above under
            // its own Ventana.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/TextoExplicativo1").GetComponent<Text>().text = "YOU DON'T HAVE ENOUGH COINS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/TextoExplicativo2").GetComponent<Text>().text = "GO TO THE SHOP AND BUY COINS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinMonedas/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "SHOP";

            //PanelSinBilletes
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/Titulo").GetComponent<Text>().text = "NO BILLS";
            // The no-bills panel completes the three out-of-resource panels with the same layout.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/TextoExplicativo1").GetComponent<Text>().text = "YOU DON'T HAVE ENOUGH BILLS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/TextoExplicativo2").GetComponent<Text>().text = "GO TO THE SHOP AND BUY BILLS";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelSinBilletes/Ventana/BotonTienda/Texto").GetComponent<Text>().text = "SHOP";

            //PanelInformacion
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Titulo").GetComponent<Text>().text = "LEAGUE INFORMATION";
            // The English level captions put the range before the word Level but keep the same
            // numbers as the Spanish ones, from 01-10 through 161-200.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/5Categoria/Nombre").GetComponent<Text>().text = "5th Tournament";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/5Categoria/Nivel").GetComponent<Text>().text = "01-10 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/4Categoria/Nombre").GetComponent<Text>().text = "4th Tournament";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/4Categoria/Nivel").GetComponent<Text>().text = "11-20 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/3Categoria/Nombre").GetComponent<Text>().text = "3rd Tournament";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/3Categoria/Nivel").GetComponent<Text>().text = "21-40 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/2Categoria/Nombre").GetComponent<Text>().text = "2nd Tournament";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/2Categoria/Nivel").GetComponent<Text>().text = "41-60 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/1Categoria/Nombre").GetComponent<Text>().text = "1st Tournament";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/1Categoria/Nivel").GetComponent<Text>().text = "61-100 Level";
            // The \n splits the Super Cup league name over two lines, as in the Spanish branch.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaSuperCopa/Nombre").GetComponent<Text>().text = "Super Cup\nLeague";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaSuperCopa/Nivel").GetComponent<Text>().text = "101-120 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaCampeones/Nombre").GetComponent<Text>().text = "Championship League";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaCampeones/Nivel").GetComponent<Text>().text = "121-140 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaDeLasEstrellas/Nombre").GetComponent<Text>().text = "Star League";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaDeLasEstrellas/Nivel").GetComponent<Text>().text = "141-160 Level";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaMundial/Nombre").GetComponent<Text>().text = "World League";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/TiposDeLigas/Contenedor/LigaMundial/Nivel").GetComponent<Text>().text = "161-200 Level";
            // The bullets are separated by \n\n, which leaves an empty line between items, and the
            // literal ends with one more \n, like its Spanish counterpart.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/InformacionGeneral/Contenedor/TextoExplicativo").GetComponent<Text>().text = "- There are 7 leagues to move up.\n\n- Your level determines which league you participate in.\n\n- Upgrade to compete in higher categories and win better prizes!\n\n- You can play with teams of your own level.\n\n- Rank in the top 3 to win the day's prizes.\n\n- The ranking is based on the weekly total points earned.\n\n- To upgrade you must have the level corresponding to the higher category.\n\n- The championship have a duration of one week (week's championship).\n\n- If you have won the previous week's championship, remember that you must log in to collect the prize during the next day.\n";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Grid/BotonTiposDeLigas/Texto").GetComponent<Text>().text = "LEAGUES";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionLigas/Grid/BotonInformacionGeneral/Texto").GetComponent<Text>().text = "GENERAL INFORMATION";
            // The equipment information section gets its title, three explanatory lines and the
            // six skill strings repeated from the upgrade panel.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Titulo").GetComponent<Text>().text = "BOTTLE-CAP TEAM INFORMATION";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo1").GetComponent<Text>().text = "Improve your bottle-cap team to be a big star!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo2").GetComponent<Text>().text = "Score goals with your bottle-cap team and start customize it";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/TextoExplicativo3").GetComponent<Text>().text = "Note: only goals scored in a champioship are counted";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/FuerzaNombreSkills").GetComponent<Text>().text = "Power";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/FuerzaTextoExplicativo").GetComponent<Text>().text = "You'll shoot with more power";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/TiempoNombreSkills").GetComponent<Text>().text = "Time";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/TiempoTextoExplicativo").GetComponent<Text>().text = "You'll have more time to shoot";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/PunteriaNombreSkills").GetComponent<Text>().text = "Aim";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionEquipaciones/Skills/PunteriaTextoExplicativo").GetComponent<Text>().text = "Visualize the trajectory of your shot";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/Titulo").GetComponent<Text>().text = "DRINK INFORMATION";
            // This caption has no \n, unlike its Spanish counterpart, so the Text's wrapping
            // decides where it breaks. The next line uses \n\n and adds an empty line before 'and
            // keep playing non-stop'.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/TextoExplicativo1").GetComponent<Text>().text = "Uff, the matchs are exhausting...don't run out of energy!";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelInformacion/Ventana/InformacionBebidas/TextoExplicativo2").GetComponent<Text>().text = "Recharge your team's energy with drinks\n\nand keep playing non-stop";

            //PanelAvisoSesionAbierta
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoSesionAbierta/Ventana/Titulo").GetComponent<Text>().text = "OPEN SESSION";
            // The open-session warning keeps the same two Text objects as in Spanish: a title and
            // one explanatory line.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoSesionAbierta/Ventana/TextoExplicativo").GetComponent<Text>().text = "YOU ARE ALREADY CONNECTED TO ANOTHER DEVICE";

            //PanelAvisoGenerico
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoGenerico/Ventana/Titulo").GetComponent<Text>().text = "WARNING!";
            // Only the generic warning's title and continue caption are written. The panel's
            // message text is set elsewhere.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelAvisoGenerico/Ventana/BotonContinuar/Texto").GetComponent<Text>().text = "CONTINUE";

            //PanelEsperandoAmigo
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/Titulo").GetComponent<Text>().text = "THE CHALLENGE HAS BEEN SENT";
            // The waiting panel's status line and cancel caption close this branch together with
            // the FTUE start button below. These are the last labels written before the method
            // returns.
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/Texto").GetComponent<Text>().text = "Waiting for your friend's reply";
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelEsperandoAmigo/Ventana/BotonCancelar/Texto").GetComponent<Text>().text = "CANCEL";

            //PanelFTUE
            GameObject.Find("/MenuPrincipal/GUI/Paneles/PanelFTUE/VentanaInicio/BotonComenzar/Texto").GetComponent<Text>().text = "START";

        }
        
    }
    #endregion
}
}
