/*
 * Prepares the in-match scene in three steps. One method fills the match UI with Spanish or
 * English text and sprites, chosen by whether ash equals 1. Start sets the controller's fields and
 * panels back to their starting values, then calls gestor_app.JuegoCargado. ConsumirActivos
 * charges the local team's entry coins and one energy, then passes the changed team data to
 * gestor_app and BD. UI objects are reached by absolute hierarchy paths through GameObject.Find,
 * so these methods depend on the scene keeping those names and on the objects being active when
 * the call runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Database;
using UnityEngine.Networking;

using ExitGames.Client.Photon;
using PlayerIOClient;

namespace Drasarel
{
    public partial class ControladorJuego : Photon.MonoBehaviour
    {
        /// <summary>
        /// Writes every localized label and sprite of the match GUI in one pass. Both branches set
        /// the same objects in the same order, so an object added to one must also be added to the
        /// other. GameObject.Find returns null for a missing or inactive object, and the
        /// GetComponent call after it then throws, which stops the rest of the method. Every path
        /// below must therefore exist and be active when this runs.
        /// </summary>
        private void Idiomatizar()
        {
            // ash equal to 1 selects the Spanish strings and the sprite sheets without a suffix;
            // any other value falls through to the English branch.
            if (ash == 1)
            {  
                // Both turn badges get the same word, but each panel has its own Text, so each is
                // set separately.
                GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/TurnoChapaLocal/TurnoTextoLocal").GetComponent<Text>().text = "TURNO";
                GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/TurnoChapaVisitante/TurnoTextoVisitante").GetComponent<Text>().text = "TURNO";
                GameObject.Find("/Juego/GUI/PanelFTUE/BotonFinalizarFTUE/Texto").GetComponent<Text>().text = "CONTINUAR";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/Musica/Texto").GetComponent<Text>().text = "Música";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/EfectosDeSonido/Texto").GetComponent<Text>().text = "Efectos Menú";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/AmbientePartido/Texto").GetComponent<Text>().text = "Ambiente Partido";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuSalir/BotonSI/Texto").GetComponent<Text>().text = "SI";
                // A line break is appended after the question in both languages, which leaves the
                // label with an empty last line.
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuSalir/LabelSalir").GetComponent<Text>().text = "¿DESEA SALIR DEL PARTIDO?" + "\n";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Titulo").GetComponent<Text>().text = "CONFIGURACIÓN";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonFormacion/Texto").GetComponent<Text>().text = "FORMACIÓN";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonAudio/Texto").GetComponent<Text>().text = "AUDIO";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonSalir/Texto").GetComponent<Text>().text ="SALIR";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeOpciones").GetComponent<Text>().text = "¡Cambia de formación y sorprende a tu oponente!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeHabilidades").GetComponent<Text>().text = "¡Usa las habilidades para marcar golazos!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeEmoticonos").GetComponent<Text>().text = "Usa los emoticonos ¡Exprésate!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeCamara").GetComponent<Text>().text = "¡Cambia de cámara!";
                // The embedded line break splits the message over two lines inside its container.
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/EsperandoConexion").GetComponent<Text>().text = "Esperando\nConexión";
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/OponenteReconectando").GetComponent<Text>().text = "Oponente\nReconectando";
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/GolNuloSaque").GetComponent<Text>().text = "No es válido\nun gol en el saque";
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUAR";
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUAR";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/TextoExplicativo1").GetComponent<Text>().text = "ENHORABUENA!!";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/TextoExplicativo2").GetComponent<Text>().text = "GANAS EL PARTIDO POR\nABANDONO DEL CONTRARIO";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUAR";
                
                // Resources.LoadAll on a sliced texture returns every sprite cut from it, and the
                // sprites are put in a dictionary by name so that one slice can be picked by its
                // name. The indexer assignment means a repeated name keeps the last sprite instead
                // of throwing. A name missing from the lookup below throws KeyNotFoundException.
                Sprite[] textures = Resources.LoadAll<Sprite>("mensajespartido/comienza_el_partido");
                Dictionary<string, Sprite> dict = new Dictionary<string, Sprite>();
                foreach (var texture in textures)
                {
                    dict[texture.name] = texture;
                }
                // Only slice comienza_el_partido_0 is taken from this sheet, even though the
                // dictionary holds every slice.
                GameObject.Find("/Juego/GUI/MensajesPartido/ComienzaElPartido/Fondo").GetComponent<Image>().sprite = dict["comienza_el_partido_0"];

                Sprite[] textures1 = Resources.LoadAll<Sprite>("mensajespartido/fin_del_partido");
                Dictionary<string, Sprite> dict1 = new Dictionary<string, Sprite>();
                foreach (var texture in textures1)
                {
                    dict1[texture.name] = texture;
                }
                GameObject.Find("/Juego/GUI/MensajesPartido/FinDelPartido/Fondo").GetComponent<Image>().sprite = dict1["fin_del_partido_0"];

                // Resources.Load returns null when no asset is at the path, so a missing asset
                // leaves the Image with no sprite rather than throwing.
                GameObject.Find("/Juego/GUI/EfectoGolMarcado/Forma").GetComponent<Image>().sprite = Resources.Load<Sprite>("mensajespartido/Gol_Marcado_Forma");
                GameObject.Find("/Juego/GUI/EfectoGolNulo/Forma").GetComponent<Image>().sprite = Resources.Load<Sprite>("mensajespartido/Gol_Nulo_Forma");

                // This sheet holds both language sets. The Spanish branch takes the plain names,
                // and the English branch loads the same path and takes the names ending in
                // _English.
                Sprite[] textures2 = Resources.LoadAll<Sprite>("ftue/FTUE_Tutoriales");
                Dictionary<string, Sprite> dict2 = new Dictionary<string, Sprite>();
                foreach (var texture in textures2)
                {
                    dict2[texture.name] = texture;
                }

                // Sprite names and object names differ here, for example Tutorial_Fallo goes on
                // Tutorial_Error, so renaming either side does not carry over to the other.
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_Error/Texto").GetComponent<Image>().sprite = dict2["Tutorial_Fallo"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_BienHecho/Texto").GetComponent<Image>().sprite = dict2["Tutorial_BienHecho"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_FinTutorial_01/Texto").GetComponent<Image>().sprite = dict2["FTUE_FinTutorial_1"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_FinTutorial_02/Texto").GetComponent<Image>().sprite = dict2["FTUE_FinTutorial_2"];

                Sprite[] textures3 = Resources.LoadAll<Sprite>("ftue/FTUE_Tutoriales_Juego");
                Dictionary<string, Sprite> dict3 = new Dictionary<string, Sprite>();
                foreach (var texture in textures3)
                {
                    dict3[texture.name] = texture;
                }

                // Each tutorial panel and its step child get matching slices from the same sheet,
                // for example Tutorial_1 and Paso_1.
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_1").GetComponent<Image>().sprite = dict3["Tutorial_1"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_1/Paso_1").GetComponent<Image>().sprite = dict3["Paso_1"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_2").GetComponent<Image>().sprite = dict3["Tutorial_2"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_2/Paso_2").GetComponent<Image>().sprite = dict3["Paso_2"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_3").GetComponent<Image>().sprite = dict3["Tutorial_3"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_3/Paso_3").GetComponent<Image>().sprite = dict3["Paso_3"];
                // The skip button takes its image from the same in-game tutorial sheet as the
                // steps.
                GameObject.Find("/Juego/GUI/PanelFTUE/BotonSaltarPaso").GetComponent<Image>().sprite = dict3["SaltarPaso"];
            }
            else
            {
                // The English branch sets the same objects in the same order as the Spanish
                // branch, with English strings.
                GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelLocal/TurnoChapaLocal/TurnoTextoLocal").GetComponent<Text>().text = "TURN";
                GameObject.Find("/Juego/GUI/HUD/PanelJugadores/PanelVisitante/TurnoChapaVisitante/TurnoTextoVisitante").GetComponent<Text>().text = "TURN";
                GameObject.Find("/Juego/GUI/PanelFTUE/BotonFinalizarFTUE/Texto").GetComponent<Text>().text = "CONTINUE";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/Musica/Texto").GetComponent<Text>().text = "Sound";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/EfectosDeSonido/Texto").GetComponent<Text>().text = "Menu Sound Effects";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuAudio/AmbientePartido/Texto").GetComponent<Text>().text = "Ambient Sound";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuSalir/BotonSI/Texto").GetComponent<Text>().text = "YES";
                GameObject.Find("/Juego/GUI/Pausa/SubMenu/MenuSalir/LabelSalir").GetComponent<Text>().text = "DO YOU WANT TO GET OUT OF THE MATCH?" + "\n";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Titulo").GetComponent<Text>().text = "CONFIGURATION";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonFormacion/Texto").GetComponent<Text>().text = "FORMATION";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonAudio/Texto").GetComponent<Text>().text = "AUDIO";
                GameObject.Find("/Juego/GUI/Pausa/Menu/Grid/BotonSalir/Texto").GetComponent<Text>().text = "EXIT";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeOpciones").GetComponent<Text>().text = "Change formation and surprise your opponent team!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeHabilidades").GetComponent<Text>().text = "Use your goal-scoring skills!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeEmoticonos").GetComponent<Text>().text = "Use the emoticons. Express yourself!";
                GameObject.Find("/Juego/GUI/PanelAyuda/Ventana/MensajeCamara").GetComponent<Text>().text = "Change your camera!";
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/EsperandoConexion").GetComponent<Text>().text = "Waiting\nconnection";
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/OponenteReconectando").GetComponent<Text>().text = "Opponent team\nreconnecting";
                GameObject.Find("/Juego/GUI/MensajesPartido/MensajesDurantePartido/Contenedor/GolNuloSaque").GetComponent<Text>().text = "A goal on the serve is not valid";
                GameObject.Find("/Juego/GUI/PantallaResultadoPartido/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUE";
                GameObject.Find("/Juego/GUI/PantallaResultadoPartidoEntrenamiento/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUE";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/TextoExplicativo1").GetComponent<Text>().text = "CONGRATULATIONS!!";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/TextoExplicativo2").GetComponent<Text>().text = "YOU WIN THE MATCH BECAUSE THE OPPONENT TEAM ABANDONS";
                GameObject.Find("/Juego/GUI/PantallaContrarioAbandona/Ventana/BotonCargarMenuPrincipal/Texto").GetComponent<Text>().text = "CONTINUE";

                // The English start and end banners come from separate sheets with the _English
                // suffix, but their slices keep the Spanish slice names. The lookups below
                // therefore use comienza_el_partido_0 and fin_del_partido_0 unchanged.
                Sprite[] textures = Resources.LoadAll<Sprite>("mensajespartido/comienza_el_partido_English");
                Dictionary<string, Sprite> dict = new Dictionary<string, Sprite>();
                foreach (var texture in textures)
                {
                    dict[texture.name] = texture;
                }
                GameObject.Find("/Juego/GUI/MensajesPartido/ComienzaElPartido/Fondo").GetComponent<Image>().sprite = dict["comienza_el_partido_0"];

                Sprite[] textures1 = Resources.LoadAll<Sprite>("mensajespartido/fin_del_partido_English");
                Dictionary<string, Sprite> dict1 = new Dictionary<string, Sprite>();
                foreach (var texture in textures1)
                {
                    dict1[texture.name] = texture;
                }
                GameObject.Find("/Juego/GUI/MensajesPartido/FinDelPartido/Fondo").GetComponent<Image>().sprite = dict1["fin_del_partido_0"];

                // Both goal effects load single sprites whose names end in _English, in place of
                // the _Forma sprites used by the Spanish branch.
                GameObject.Find("/Juego/GUI/EfectoGolMarcado/Forma").GetComponent<Image>().sprite = Resources.Load<Sprite>("mensajespartido/Gol_Marcado_English");
                GameObject.Find("/Juego/GUI/EfectoGolNulo/Forma").GetComponent<Image>().sprite = Resources.Load<Sprite>("mensajespartido/Gol_Nulo_English");

                // This reloads the shared sheet the Spanish branch uses. If an _English slice is
                // renamed or removed, the lookup throws, and the FTUE panels after it keep
                // whatever sprites they held before.
                Sprite[] textures2 = Resources.LoadAll<Sprite>("ftue/FTUE_Tutoriales");
                Dictionary<string, Sprite> dict2 = new Dictionary<string, Sprite>();
                foreach (var texture in textures2)
                {
                    dict2[texture.name] = texture;
                }

                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_Error/Texto").GetComponent<Image>().sprite = dict2["Tutorial_Fallo_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_BienHecho/Texto").GetComponent<Image>().sprite = dict2["Tutorial_BienHecho_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_FinTutorial_01/Texto").GetComponent<Image>().sprite = dict2["FTUE_FinTutorial_1_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Tutorial_FinTutorial_02/Texto").GetComponent<Image>().sprite = dict2["FTUE_FinTutorial_2_English"];

                // Unlike the shared sheet above, the in-game tutorial sheet has a separate English
                // file. Its slice names also carry the _English suffix, so both the path and the
                // keys differ from the Spanish branch.
                Sprite[] textures3 = Resources.LoadAll<Sprite>("ftue/FTUE_Tutoriales_Juego_English");
                Dictionary<string, Sprite> dict3 = new Dictionary<string, Sprite>();
                foreach (var texture in textures3)
                {
                    dict3[texture.name] = texture;
                }

                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_1").GetComponent<Image>().sprite = dict3["Tutorial_1_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_1/Paso_1").GetComponent<Image>().sprite = dict3["Paso_1_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_2").GetComponent<Image>().sprite = dict3["Tutorial_2_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_2/Paso_2").GetComponent<Image>().sprite = dict3["Paso_2_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_3").GetComponent<Image>().sprite = dict3["Tutorial_3_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/Contenedor/Tutorial_3/Paso_3").GetComponent<Image>().sprite = dict3["Paso_3_English"];
                GameObject.Find("/Juego/GUI/PanelFTUE/BotonSaltarPaso").GetComponent<Image>().sprite = dict3["SaltarPaso_English"];
            }
        }

        /// <summary>
        /// Puts the match state back to its starting values when the scene starts, so nothing is
        /// carried over from an earlier match. The last step tells gestor_app that loading is done, so
        /// every reset has to come before that call.
        /// </summary>
        private void Start()
        {
            // anf's colour is read before the resets below run. Color is a struct, so aty holds a
            // copy that later changes to anf.color do not alter.
            aty = anf.color;
            // Both values are assigned here rather than taken from the fields as they were, so the
            // match begins with 0.3 and 0.8 whatever the fields held before Start.
            DISTANCIA_MARCADOR_PUNTERO = 0.3f;
            PASO_FUERZA_DISPARO = 0.8f;
            ark = 0.15f;
            arn = 0.5f;
            // All four components are zero, which is not Quaternion.identity; the identity is (0,
            // 0, 0, 1).
            matrixBase = new Quaternion(0, 0, 0, 0);
            // Inactive objects are not returned by GameObject.Find, so a path lookup under any
            // panel hidden here fails until that panel is shown again.
            panel_jugadores.SetActive(false);
            amh.SetActive(false);
            amf.SetActive(false);
            pantalla_contrario_abandona.SetActive(false);
            marcador_flotante.SetActive(false);
            amj.SetActive(false);
            cuentaatrasfinal.SetActive(false);
            mensaje_esperando_contrario.SetActive(false);
            mensaje_reconectando_contrario.SetActive(false);
            mensaje_gol_nulo_saque.SetActive(false);
            efecto_banda_gol.SetActive(false);
            marcadorFlotanteGol.SetActive(false);
            marcadorFlotanteGolEnPropiaPuerta.SetActive(false);
            turno_chapa_local.SetActive(false);
            turno_chapa_visitante.SetActive(false);
            ata = false;
            atb = false;
            asw = true;
            atg = false;
            // equipo_turno and IDJugador both start at 10.
            equipo_turno = 10;
            IDJugador = 10;
            // fillAmount runs from 0 to 1, so 1.0 shows anf's image fully filled at the start.
            anf.fillAmount = 1.0f;
            ard = 0.0f;
            are = 0.0f;
            distancia_puntero = 0.0f;
            asl = 1;
            asn = false;
            aso = false;
            ath = false;
            ati = false;
            asm = false;
            atc = false;
            finTraining = true;
            asq = false;
            asr = false;
            pausado = false;
            asc = 0;
            ast = false;
            esperandoPulsarBalon = false;
            asx = true;
            paso_tutorial_finalizado = false;
            // No player and no aph are selected at the start, so code that reads
            // jugador_seleccionado must handle null until one is chosen.
            jugador_seleccionado = null;
            aph = null;
            asz = false;
            als.SetActive(false);
            alt.SetActive(false);
            alw.SetActive(false);
            OcultarMarcadores();
            // Only the component is disabled, not its GameObject, so it stops drawing while its
            // object stays active.
            lineaPunteria_tercera.enabled = false;
            accion_jugada = Acciones.ACCION_ESPERANDO;
            estado_partido = Estado.ESPERANDO;
            asv = true;
            art = 0.01f;
            // Called last, after every reset above, so gestor_app is only told once the state is ready.
            gestor_app.JuegoCargado();
        }

        /// <summary>
        /// Charges the local team the match entry: coins drop by juego.monedas_entrada and energy
        /// drops by 1. For example, 150 coins with an entry of 50 and 3 energy become 100 coins and
        /// 2 energy. Nothing is charged when ati or atc is true. Neither flag is changed here, so
        /// each call charges again.
        /// </summary>
        private void ConsumirActivos()
        {
            if (!ati && !atc)
            {
                // Both values are decremented in place on datos_equipo_local, so the object passed
                // to both saves below already carries the new totals.
                datos_equipo_local.monedas -= juego.monedas_entrada;
                datos_equipo_local.energia -= 1;
                // The same changed team data is sent to two places, gestor_app first and then BD. The
                // async call is not awaited, so this method returns before that save has finished,
                // and any failure of the save is not seen here.
                gestor_app.ActualizarDatosEquipo(datos_equipo_local);
                BD.ActualizarDatosEquipoAsync(datos_equipo_local);
            }
        }
    }
}
