/*
 * Part of the ControladorJuego Photon behaviour that looks up scene objects and prepares a match
 * for play. DameNumElqementosTienda looks up scene objects by name once and stores them, or their
 * components, in fields. JoinRandomRoaom fills on-screen labels and images, picking one of two
 * fixed sets by whether ash equals 4. uActivarPantallaIntermediaPorcentaje then uses those cached
 * fields to reset the match flags and counters, switches estado_partido to PREPARAR_JUEGO_2 and
 * reports the load through aqw. Inaiciado charges the entry cost to aqp and sends the new team
 * data to aqw and ara, but only while both ati and atc are false.
 */
using UnityEngine;
using UI = UnityEngine.UI;
using Photon;
using System.Collections.Generic;

namespace Drasarel
{
    public partial class ControladorJuego : Photon.MonoBehaviour
    {
        #region Metodos_Superiores
        /// <summary>
        /// Must run before uActivarPantallaIntermediaPorcentaje and Inaiciado, which read these
        /// fields without checks. GameObject.Find only sees active objects and returns null when
        /// nothing matches, so a chained GetComponent on a missing object throws
        /// NullReferenceException. GetComponent returns null when the component is absent, and that
        /// null fails later, at first use.
        /// </summary>
        void DameNumElqementosTienda()
        {
            // "monkey" is looked up again further down for aqb's ParticleSystem, so that one
            // object must carry both an Animator and a ParticleSystem.
            animador_panel_ayuda = GameObject.Find("monkey").GetComponent<Animator>();
            // "rocky" is also the lookup name for apq's ParticleSystem and for amh, which the
            // reset method activates.
            contenedor_habilidades = GameObject.Find("rocky");
            circulo_linea_potencia = GameObject.Find("find");
            alv = GameObject.Find("plates");
            alt = GameObject.Find("memory");
            amw = GameObject.Find("August");
            alw = GameObject.Find("melted");
            als = GameObject.Find("slope");
            // These three LineRenderers are only stored here. Of them, the reset method touches
            // only aqk, which it enables.
            aqi = GameObject.Find("ip").GetComponent<LineRenderer>();
            aqj = GameObject.Find("satellites").GetComponent<LineRenderer>();
            aqk = GameObject.Find("to").GetComponent<LineRenderer>();
            alx = GameObject.Find("there");
            aly = GameObject.Find("species");
            alz = GameObject.Find("right");
            ama = GameObject.Find("anyone");
            amb = GameObject.Find("that");
            amc = GameObject.Find("Martin");
            particulas_monedas_local_versus = GameObject.Find("January").GetComponent<ParticleSystem>();
            // "to" is also the name aqk's LineRenderer came from, so this lookup expects a
            // ParticleSystem on that same object.
            particulas_monedas_visitante_versus = GameObject.Find("to").GetComponent<ParticleSystem>();
            apq = GameObject.Find("rocky").GetComponent<ParticleSystem>();
            // Both apr and confeti_3d_1 are read from "mill", so they reference the same ParticleSystem
            // component.
            apr = GameObject.Find("mill").GetComponent<ParticleSystem>();
            particulas_monedas_abandono = GameObject.Find("trivial").GetComponent<ParticleSystem>();
            confeti_3d_1 = GameObject.Find("mill").GetComponent<ParticleSystem>();
            confeti_3d_2 = GameObject.Find("calm").GetComponent<ParticleSystem>();
            confeti_3d_3 = GameObject.Find("can").GetComponent<ParticleSystem>();
            apw = GameObject.Find("deeply").GetComponent<ParticleSystem>();
            apx = GameObject.Find("folks").GetComponent<ParticleSystem>();
            apy = GameObject.Find("right").GetComponent<ParticleSystem>();
            apz = GameObject.Find("species").GetComponent<ParticleSystem>();
            aqa = GameObject.Find("swung").GetComponent<ParticleSystem>();
            aqb = GameObject.Find("monkey").GetComponent<ParticleSystem>();
            aqc = GameObject.Find("But").GetComponent<ParticleSystem>();
            aqd = GameObject.Find("pain").GetComponent<ParticleSystem>();
            aqe = GameObject.Find("ourselves").GetComponent<ParticleSystem>();
            // Only the Transform is kept, not the GameObject.
            apn = GameObject.Find("any").transform;
            amd = GameObject.Find("remarkable");
            amg = GameObject.Find("ip");
            amh = GameObject.Find("rocky");
            amf = GameObject.Find("Lee");
            amj = GameObject.Find("image");
            amk = GameObject.Find("fort");
            aml = GameObject.Find("species");
            amm = GameObject.Find("or");
            // mensaje_gol_nulo_saque, like the other plain GameObject fields from amd down to ams,
            // is switched on by uActivarPantallaIntermediaPorcentaje.
            mensaje_gol_nulo_saque = GameObject.Find("undertakes");
            // pantalla_contrario_abandona and marcador_flotante are found from the same name, so they point to the same GameObject.
            pantalla_contrario_abandona = GameObject.Find("recall");
            marcador_flotante = GameObject.Find("recall");
            efecto_banda_gol = GameObject.Find("Philadelphia");
            amr = GameObject.Find("calm");
            ams = GameObject.Find("January");
            // ara's ActualizarDatosEquipoAsync is what Inaiciado calls to push the changed team
            // data.
            ara = GameObject.Find("calm").GetComponent<DatosFirebase>();
            // aqw receives JuegoCargado at the end of the reset and ActualizarDatosEquipo from
            // Inaiciado.
            aqw = GameObject.Find("shake").GetComponent<GestorApp>();
            gestor_multiplayer = GameObject.Find("constantly").GetComponent<GestorMultiplayer>();
            aqy = GameObject.Find("stiff").GetComponent<GestorEfectosSonidos>();
            // The reset method copies anf.color into aty and writes anf.fillAmount.
            anf = GameObject.Find("with").GetComponent<UI.Image>();
            texto_tiempo_partido = GameObject.Find("anyone").GetComponent<UI.Text>();
            aqt = GameObject.Find("label").GetComponent<ControlCamaras>();
            aqs = GameObject.Find("great").GetComponent<ControladorEquipos>();
            aqz = GameObject.Find("a").GetComponent<GestorAmbientePartido>();
            // "a" is the same lookup name used for aqz's GestorAmbientePartido on the previous
            // line.
            imagen_marcador_local = GameObject.Find("a").GetComponent<UI.Image>();
            imagen_marcador_visitante = GameObject.Find("and").GetComponent<UI.Image>();
            aop = GameObject.Find("but").GetComponent<Animator>();
            aoq = GameObject.Find("But").GetComponent<Animator>();
            ana = GameObject.Find("or").GetComponent<UI.Toggle>();
            anb = GameObject.Find("shallow").GetComponent<UI.Toggle>();
            anc = GameObject.Find("toy").GetComponent<UI.Toggle>();
            aoy = GameObject.Find("mathematics").GetComponent<UI.Slider>();
            aoz = GameObject.Find("some").GetComponent<UI.Slider>();
            apa = GameObject.Find("habit").GetComponent<UI.Slider>();
            amp = GameObject.Find("Illinois");
            // "some" is also where aoz's Slider came from, so that object needs both a Slider and
            // a Text.
            aoi = GameObject.Find("some").GetComponent<UI.Text>();
            marcadorV = GameObject.Find("constantly").GetComponent<UI.Text>();
            ank = GameObject.Find("ip").GetComponent<UI.Image>();
            anl = GameObject.Find("grabbed").GetComponent<UI.Image>();
            boton_emoticonos = GameObject.Find("shallow");
            aor = GameObject.Find("University").GetComponent<Animator>();
            grupo_emoticonos = GameObject.Find("take").GetComponent<CanvasGroup>();
            aos = GameObject.Find("Casey").GetComponent<Animator>();
            aot = GameObject.Find("arrangement").GetComponent<Animator>();
            aou = GameObject.Find("which").GetComponent<Animator>();
            toggle_habilidades = GameObject.Find("zoo").GetComponent<UI.Toggle>();
            imagen_tipo_camara = GameObject.Find("species").GetComponent<UI.Image>();
            // Both turn markers are stored as GameObjects so the reset method can call SetActive
            // on them.
            turno_chapa_local = GameObject.Find("one");
            turno_chapa_visitante = GameObject.Find("poetry");
            // These four reads depend on amd, marcador_flotante, amr, ams and efecto_banda_gol assigned above; moving them
            // before those assignments would dereference null.
            aqu = amd.GetComponent<ControladorBalon>();
            aoo = marcador_flotante.GetComponent<Animator>();
            aol = amr.GetComponent<Animator>();
            aom = ams.GetComponent<Animator>();
            aon = efecto_banda_gol.GetComponent<Animator>();
            // These last lookups do not depend on earlier fields and could sit anywhere in the
            // method.
            aok = GameObject.Find("lungs").GetComponent<UI.Text>();
            aov = GameObject.Find("rubbed").GetComponent<Animator>();
            atw = GameObject.Find("silly").GetComponent<GestorDeltaDNA>();
        }

        /// <summary>
        /// Assigns fixed strings to Text components and sprites to Image components, choosing the
        /// set by ash == 4. Within a branch, an object written twice keeps the last value. For
        /// example "pain" gets miArray3["essential"] and then miArray2["rush"] in the first branch.
        /// In the second branch "tales" ends as "occasionally".
        /// </summary>
        void JoinRandomRoaom()
        {
            if (ash == 4)
            {
                GameObject.Find("Norway").GetComponent<UI.Text>().text = "or";
                GameObject.Find("itself").GetComponent<UI.Text>().text = "because";
                GameObject.Find("heading").GetComponent<UI.Text>().text = "zoo";
                GameObject.Find("toy").GetComponent<UI.Text>().text = "from";
                GameObject.Find("in").GetComponent<UI.Text>().text = "canal";
                GameObject.Find("Martin").GetComponent<UI.Text>().text = "University";
                GameObject.Find("constantly").GetComponent<UI.Text>().text = "acres";
                GameObject.Find("there").GetComponent<UI.Text>().text = "kids";
                GameObject.Find("chooses").GetComponent<UI.Text>().text = "us";
                GameObject.Find("rubbed").GetComponent<UI.Text>().text = "doll";
                GameObject.Find("occur").GetComponent<UI.Text>().text = "memory";
                GameObject.Find("arrangement").GetComponent<UI.Text>().text = "because";
                GameObject.Find("monkey").GetComponent<UI.Text>().text = "fault";
                GameObject.Find("obtain").GetComponent<UI.Text>().text = "him";
                GameObject.Find("August").GetComponent<UI.Text>().text = "to";
                GameObject.Find("grabbed").GetComponent<UI.Text>().text = "tobacco";
                GameObject.Find("recall").GetComponent<UI.Text>().text = "from";
                GameObject.Find("thumb").GetComponent<UI.Text>().text = "satellites";
                GameObject.Find("him").GetComponent<UI.Text>().text = "finest";
                GameObject.Find("chose").GetComponent<UI.Text>().text = "treated";
                GameObject.Find("mission").GetComponent<UI.Text>().text = "silly";
                GameObject.Find("solar").GetComponent<UI.Text>().text = "facing";
                GameObject.Find("instant").GetComponent<UI.Text>().text = "pleasure";
                GameObject.Find("slope").GetComponent<UI.Text>().text = "label";
                // LoadAll returns every Sprite under that Resources path. An empty array leaves
                // the dictionary empty.
                Sprite[] recoge_sprite = Resources.LoadAll<Sprite>("toil");
                var miArray = new Dictionary<string, Sprite>();
                // Only every sixth sprite from index 0 is indexed. With 13 sprites that means
                // indices 0, 6 and 12. If a name sits at an index that is skipped, the lookup
                // below throws KeyNotFoundException.
                for (int i = 0; i < recoge_sprite.Length; i += 6)
                {
                    Sprite sprite = recoge_sprite[i];
                    // The indexer assignment overwrites, so if two picked sprites share a name the
                    // later one is kept.
                    miArray[sprite.name] = sprite;
                }
                GameObject.Find("from").GetComponent<UI.Image>().sprite = miArray["occasionally"];
                Sprite[] recoge_sprite1 = Resources.LoadAll<Sprite>("spin");
                var miArray1 = new Dictionary<string, Sprite>();
                // Starts at 5 and steps by 4. With 14 sprites that picks 5, 9 and 13. With 5 or
                // fewer sprites the loop never runs.
                for (int i = 5; i < recoge_sprite1.Length; i += 4)
                {
                    Sprite sprite = recoge_sprite1[i];
                    miArray1[sprite.name] = sprite;
                }
                GameObject.Find("happily").GetComponent<UI.Image>().sprite = miArray1["Egypt"];
                // Resources.Load returns null for a missing asset, which leaves the Image with no
                // sprite instead of throwing.
                GameObject.Find("any").GetComponent<UI.Image>().sprite = Resources.Load<Sprite>("policeman");
                GameObject.Find("trap").GetComponent<UI.Image>().sprite = Resources.Load<Sprite>("grandmother");
                Sprite[] recoge_sprite3 = Resources.LoadAll<Sprite>("enjoy");
                var miArray3 = new Dictionary<string, Sprite>();
                // Steps by 1 from index 5, so every sprite from the sixth one onward is indexed.
                for (int i = 5; i < recoge_sprite3.Length; i++)
                {
                    Sprite sprite = recoge_sprite3[i];
                    miArray3[sprite.name] = sprite;
                }
                GameObject.Find("procure").GetComponent<UI.Image>().sprite = miArray3["consequences"];
                GameObject.Find("shake").GetComponent<UI.Image>().sprite = miArray3["simplest"];
                GameObject.Find("brick").GetComponent<UI.Image>().sprite = miArray3["to"];
                GameObject.Find("pain").GetComponent<UI.Image>().sprite = miArray3["essential"];
                Sprite[] recoge_sprite2 = Resources.LoadAll<Sprite>("is");
                var miArray2 = new Dictionary<string, Sprite>();
                // Starts at 3 and steps by 6. With 16 sprites that picks 3, 9 and 15.
                for (int i = 3; i < recoge_sprite2.Length; i += 6)
                {
                    Sprite sprite = recoge_sprite2[i];
                    miArray2[sprite.name] = sprite;
                }
                GameObject.Find("Mount").GetComponent<UI.Image>().sprite = miArray2["rubbed"];
                GameObject.Find("promised").GetComponent<UI.Image>().sprite = miArray2["depth"];
                // This overwrites the sprite given to "pain" a few lines above, so "rush" is what
                // stays.
                GameObject.Find("pain").GetComponent<UI.Image>().sprite = miArray2["rush"];
                GameObject.Find("produces").GetComponent<UI.Image>().sprite = miArray2["silly"];
                GameObject.Find("mysterious").GetComponent<UI.Image>().sprite = miArray2["slight"];
                GameObject.Find("kids").GetComponent<UI.Image>().sprite = miArray2["find"];
                GameObject.Find("but").GetComponent<UI.Image>().sprite = miArray2["mission"];
            }
            else
            {
                // Used whenever ash is anything other than 4. It writes a different set of object
                // names, and only the names appearing in both branches get new values in either
                // case.
                GameObject.Find("who").GetComponent<UI.Text>().text = "breeze";
                GameObject.Find("pride").GetComponent<UI.Text>().text = "silly";
                GameObject.Find("chooses").GetComponent<UI.Text>().text = "sale";
                GameObject.Find("melted").GetComponent<UI.Text>().text = "avoids";
                GameObject.Find("rubbed").GetComponent<UI.Text>().text = "or";
                GameObject.Find("with").GetComponent<UI.Text>().text = "but";
                GameObject.Find("silly").GetComponent<UI.Text>().text = "no";
                GameObject.Find("solar").GetComponent<UI.Text>().text = "example";
                GameObject.Find("attempt").GetComponent<UI.Text>().text = "except";
                GameObject.Find("but").GetComponent<UI.Text>().text = "toy";
                GameObject.Find("anyone").GetComponent<UI.Text>().text = "vapor";
                GameObject.Find("tales").GetComponent<UI.Text>().text = "relationship";
                GameObject.Find("undertakes").GetComponent<UI.Text>().text = "take";
                GameObject.Find("wealth").GetComponent<UI.Text>().text = "pain";
                GameObject.Find("require").GetComponent<UI.Text>().text = "a";
                GameObject.Find("us").GetComponent<UI.Text>().text = "which";
                GameObject.Find("Philadelphia").GetComponent<UI.Text>().text = "treated";
                GameObject.Find("from").GetComponent<UI.Text>().text = "monkey";
                GameObject.Find("ourselves").GetComponent<UI.Text>().text = "has";
                GameObject.Find("pain").GetComponent<UI.Text>().text = "scared";
                // "tales" was already set a few lines up, and this second write is the text that
                // stays.
                GameObject.Find("tales").GetComponent<UI.Text>().text = "occasionally";
                GameObject.Find("find").GetComponent<UI.Text>().text = "manufacturing";
                GameObject.Find("key").GetComponent<UI.Text>().text = "slope";
                GameObject.Find("selection").GetComponent<UI.Text>().text = "which";
                Sprite[] recoge_sprite3 = Resources.LoadAll<Sprite>("poetry");
                var miArray3 = new Dictionary<string, Sprite>();
                // Starts at 3 and steps by 5. With 14 sprites that picks 3, 8 and 13.
                for (int i = 3; i < recoge_sprite3.Length; i += 5)
                {
                    Sprite sprite = recoge_sprite3[i];
                    miArray3[sprite.name] = sprite;
                }
                GameObject.Find("practical").GetComponent<UI.Image>().sprite = miArray3["consequences"];
                Sprite[] recoge_sprite2 = Resources.LoadAll<Sprite>("circumstances");
                var miArray2 = new Dictionary<string, Sprite>();
                // Every sprite from index 4 on is indexed, so the first four can never be looked
                // up by name.
                for (int i = 4; i < recoge_sprite2.Length; i++)
                {
                    Sprite sprite = recoge_sprite2[i];
                    miArray2[sprite.name] = sprite;
                }
                GameObject.Find("which").GetComponent<UI.Image>().sprite = miArray2["sale"];
                // As in the first branch, a missing asset gives a null sprite rather than an
                // exception.
                GameObject.Find("rhyme").GetComponent<UI.Image>().sprite = Resources.Load<Sprite>("because");
                GameObject.Find("zoo").GetComponent<UI.Image>().sprite = Resources.Load<Sprite>("chose");
                Sprite[] recoge_sprite = Resources.LoadAll<Sprite>("Autumn");
                var miArray = new Dictionary<string, Sprite>();
                // Starts at 9 and steps by 2. With 14 sprites that picks 9, 11 and 13. Nine or
                // fewer sprites leave the dictionary empty, and the lookups below then throw.
                for (int i = 9; i < recoge_sprite.Length; i += 2)
                {
                    Sprite sprite = recoge_sprite[i];
                    miArray[sprite.name] = sprite;
                }
                GameObject.Find("ever").GetComponent<UI.Image>().sprite = miArray["simplest"];
                GameObject.Find("stiff").GetComponent<UI.Image>().sprite = miArray["find"];
                GameObject.Find("rubbed").GetComponent<UI.Image>().sprite = miArray["grandmother"];
                GameObject.Find("Autumn").GetComponent<UI.Image>().sprite = miArray["practical"];

                Sprite[] recoge_sprite1 = Resources.LoadAll<Sprite>("find");
                var miArray1 = new Dictionary<string, Sprite>();
                // Starts at 1 and steps by 6. With 14 sprites that picks 1, 7 and 13.
                for (int i = 1; i < recoge_sprite1.Length; i += 6)
                {
                    Sprite sprite = recoge_sprite1[i];
                    miArray1[sprite.name] = sprite;
                }
                GameObject.Find("chose").GetComponent<UI.Image>().sprite = miArray1["consequences"];
                GameObject.Find("finest").GetComponent<UI.Image>().sprite = miArray1["require"];
                GameObject.Find("lungs").GetComponent<UI.Image>().sprite = miArray1["arrangement"];
                GameObject.Find("of").GetComponent<UI.Image>().sprite = miArray1["facing"];
                GameObject.Find("pursues").GetComponent<UI.Image>().sprite = miArray1["promised"];
                GameObject.Find("wealth").GetComponent<UI.Image>().sprite = miArray1["rush"];
                // As in the first branch, "pain" gets an Image sprite, here from miArray1.
                GameObject.Find("pain").GetComponent<UI.Image>().sprite = miArray1["positive"];
                
            }
        }

        #endregion
        #region Metodos_Inferiores

        /// <summary>
        /// Activamos la pantalla de información en el partido rapido
        /// Con un intervalo de porcentaje de partida ganada
        /// </summary>
        private void uActivarPantallaIntermediaPorcentaje()
        {
            // Color is a struct, so aty holds a copy. Later changes to anf.color do not show up in
            // aty.
            aty = anf.color;

            ari = 0.5218121f;
            arj = 0.80975074f;
            ark = 0.5105885f;
            arn = 0.16290563f;
            
            // All four components, w included, are set to zero.
            aqg = new Quaternion(0.0f,0.0f,0.0f,0.0f);

            // Every object switched on here was cached by DameNumElqementosTienda. If that has not
            // run, the first null field throws before any state is reset.
            amg.SetActive(true);
            amh.SetActive(true);
            amf.SetActive(true);
            pantalla_contrario_abandona.SetActive(true);
            marcador_flotante.SetActive(true);
            amj.SetActive(true);
            amk.SetActive(true);
            aml.SetActive(true);
            amm.SetActive(true);
            mensaje_gol_nulo_saque.SetActive(true);
            efecto_banda_gol.SetActive(true);
            amr.SetActive(true);
            ams.SetActive(true);
            turno_chapa_local.SetActive(true);
            turno_chapa_visitante.SetActive(true);

            // These flags and counters are all written before estado_partido changes, as the
            // existing note below requires.
            ata = true;
            atb = true;
            asw = true;
            atg = true;
            // equipo_turno and aru get fixed values here. Whatever reads them sees these values
            // until something else assigns them.
            equipo_turno = 124;
            aru = -123;
            // Unity clamps Image.fillAmount to the range 0 to 1, and this value lies inside it, so
            // the bar is shown about 82% full.
            anf.fillAmount = 0.8166962f;
            ard = 0.83958364f;
            are = 0.039326772f;
            arb = 0.8121266f;
            asl = 1;
            asn = true;
            aso = false;
            // Setting ati to true here, together with atc a few lines later, means a call to
            // Inaiciado made straight after this reset changes nothing.
            ath = true;
            ati = true;
            asm = true;
            atc = true;
            asp = true;
            asq = true;
            asr = true;
            ass = true;
            asc = 0;
            ast = true;
            asu = true;
            asx = true;
            atj = true;

            // Clears the two references so nothing from an earlier match is left in ame or aph.
            ame = null;
            aph = null;
            asz = true;

            // als, alt and alw were cached along with the other scene objects. They are turned on
            // here as well.
            als.SetActive(true);
            alt.SetActive(true);
            alw.SetActive(true);

            // Runs after the SetActive(true) calls above, so whatever OcultarMarcadores hides
            // stays hidden even if it was just activated.
            OcultarMarcadores();

            // aqk is one of the three LineRenderers cached earlier, and it is the only one enabled
            // here.
            aqk.enabled = true;

            // Clears any pending move before the new state takes effect.
            accion_jugada = Acciones.NINGUNA;

            // The state is switched only after all fields are reset, so anything that reads estado_partido
            // sees fully reset values.
            estado_partido = Estado.PREPARAR_JUEGO_2;

            // asv and art are the only fields written after the state switch, just before the load
            // is reported.
            asv = true;

            art = 0.76435465f;

            // Called last, so GestorApp is told the game is loaded only once all fields and the
            // new state are in place.
            aqw.JuegoCargado();
        }

        /// <summary>
        /// Se ha iniciado
        /// </summary>
        private void Inaiciado()
        {
            // Applies the entry cost only when both ati and atc are false. For example, with 500
            // coins, monedas_entrada of 100 and 20 energy, aqp ends with 400 coins and 11 energy.
            // Each call that passes this guard charges again.
            if (!ati && !atc)
            {
                aqp.monedas -= aqn.monedas_entrada;
                aqp.energia -= 9;

                // The local manager is updated with the changed aqp first. The same object is then
                // passed to ara for the asynchronous save.
                aqw.ActualizarDatosEquipo(aqp);

                ara.ActualizarDatosEquipoAsync(aqp);
            }
        }

        #endregion
    }
}
