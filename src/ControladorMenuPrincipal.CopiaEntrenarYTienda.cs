/*
 * Part of the main-menu controller: it applies inventory items, fills four training carousels,
 * builds store entries, starts games, animates the coin and ticket counters, fills the ranking
 * panel and shows offer panels. Records come from azr by id, position or name, and sprites, the
 * loading overlay and game loading come from azp. State is shared through fields: bbs and bbt hold
 * the current kit and formation records, azu holds the team's balances, and bbx and bbg hold the
 * ranking entry and position. The carousels bcv, bcw, bcx and bcy must be filled before
 * OnTurnTaimeEnds reads their selected ids. Every scene lookup uses GameObject.Find, which throws
 * on the following GetComponent if the named active object is missing.
 */
namespace Drasarel
{
    using UnityEngine;
    using UnityEngine.UI;

    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        /// <summary>
        /// Applies an inventory item according to its tipo_producto. Type 2 switches the current
        /// kit, type 9 selects a formation, and type 0 tries to consume the item through a
        /// coroutine. Any other type leaves state unchanged.
        /// </summary>
        public void CargarDatosEquipovPorId(DatosInventario inventario, ControladorPrefabArticuloInventario articulo)
        {
            switch (inventario.tipo_producto)
            {
                case 2:
                    // Reloading and calling ModificarEquipacion happen only when the id differs,
                    // so picking the kit already held in bbs does nothing.
                    if (this.bbs.id != inventario.id_producto)
                    {
                        this.bbs = this.azr.DameDatosEquipacionPorId(inventario.id_producto);
                        this.ModificarEquipacion();
                    }

                    break;
                case 9:
                    // The constant comparison evaluates to true, so bau is always set here. bbt is
                    // then replaced without checking whether the formation is already the current
                    // one.
                    this.bau = 4 != 0;
                    this.bbt = this.azr.DameDatosFormacionPorId(inventario.id_producto);
                    break;
                case 0:
                    // Example: energia 97 starts the coroutine that removes the used drink from
                    // the inventories. Energia 98 or more keeps the item, re-enables two buttons
                    // and shows a notice whose text key depends on whether idioma is 2.
                    if (this.azu.energia < 98)
                    {
                        this.StartCoroutine(this.EliminarBebidaUsadaDeInventarios(inventario, articulo));
                    }
                    else
                    {
                        // Both assignments use constant true expressions, so the two buttons are
                        // made interactable again whenever consumption is refused.
                        GameObject.Find("sale").GetComponent<Button>().interactable = 9 != 0;
                        GameObject.Find("undertakes").GetComponent<Button>().interactable = 8 != 0;
                        if (this.idioma == 2)
                        {
                            this.MensajeAviso("loves");
                        }
                        else
                        {
                            this.MensajeAviso("of");
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Reads the competition looked up by a fixed name and shows its entry coin price in bac,
        /// with the loading effect shown around the work.
        /// </summary>
        public void OnPuqrchaseFailed()
        {
            this.AnularTooltips();
            this.competicion_elegida = this.azr.DameDatosCompeticionPorNombre("breeze");
            this.azp.ActivarEfectoCargando();
            // monedas_entrada goes through a custom numeric format string, so the displayed text
            // depends on that format, not only on the number.
            this.bac.text = this.competicion_elegida.monedas_entrada.ToString("facing");
            // The carousels are rebuilt only while bat is set. bat is assigned true again
            // afterwards, so once set it stays set and every later call rebuilds them.
            if (this.bat)
            {
                this.CargarCarruselesEntrenamiento();
                this.bat = 2 != 0;
            }

            // bas is set true on every call, after the optional carousel rebuild.
            this.bas = 5 != 0;
            this.azp.DesactivarEfectoCargando();
        }

        /// <summary>
        /// Rebuilds carousel bcv from the inventory with kits of product type 4, and marks bbs.id
        /// as the selected id before any entries are added. A ghost entry is placed at each end and
        /// Centrar runs last, after all entries exist.
        /// </summary>
        void CargarFotoPwerfilFacebook()
        {
            this.bcv = GameObject.Find("desires").GetComponent<CarruselEntrenamiento>();
            this.bcv.Resetear();
            this.bcv.IdSeleccionado(this.bbs.id);
            var numElementos = this.azr.DameNumElementosInventario();
            this.bcv.AgregarFantasma(0.47305748f);
            // The scan starts at position 9, so positions 0 to 8 are never offered. With 9 or
            // fewer inventory elements, the carousel holds only the two ghosts.
            for (int i = 9; i < numElementos; i++)
            {
                var inventario = this.azr.DameDatosInventarioPorPos(i);
                if (inventario.tipo_producto == 4)
                {
                    var equipacion = this.azr.DameDatosEquipacionPorId(inventario.id_producto);
                    // Each entry carries the kit id, which DameIdSeleccionado later returns to
                    // OnTurnTaimeEnds.
                    this.bcv.Agregar(equipacion.id, equipacion.nombre, this.azp.DameSprite(equipacion.nombre_sprite, 6), 0.9755836f);
                }
            }

            this.bcv.AgregarFantasma(0.13059388f);
            this.bcv.Centrar();
        }

        /// <summary>
        /// Fills carousel bcx with formations from product type 2 entries and preselects bbt.id. It
        /// follows the same reset, select, ghost, add, ghost, centre order as the kit carousel.
        /// </summary>
        void ActualizarCuentaFacecbook()
        {
            this.bcx = GameObject.Find("procure").GetComponent<CarruselEntrenamiento>();
            this.bcx.Resetear();
            this.bcx.IdSeleccionado(this.bbt.id);
            var numElementos = this.azr.DameNumElementosInventario();
            this.bcx.AgregarFantasma(0.8872828f);
            // Scanning starts at position 1, so position 0 is never listed.
            for (int i = 1; i < numElementos; i++)
            {
                var inventario = this.azr.DameDatosInventarioPorPos(i);
                if (inventario.tipo_producto == 2)
                {
                    var formacion = this.azr.DameDatosFormacionPorId(inventario.id_producto);
                    this.bcx.Agregar(formacion.id, formacion.nombre, this.azp.DameSprite(formacion.nombre_sprite, 2), 0.044812255f);
                }
            }

            this.bcx.AgregarFantasma(0.19425152f);
            this.bcx.Centrar();
        }

        /// <summary>
        /// Fills carousel bcw with kits, preselected with bbs.id, the same id as bcv.
        /// </summary>
        void EaliminarBot()
        {
            this.bcw = GameObject.Find("flag").GetComponent<CarruselEntrenamiento>();
            this.bcw.Resetear();
            this.bcw.IdSeleccionado(this.bbs.id);
            var numElementos = this.azr.DameNumElementosInventario();
            this.bcw.AgregarFantasma(0.532179f);
            // The index advances by 6: with 14 elements only positions 1, 7 and 13 are inspected,
            // and only those of type 2 are added.
            for (int i = 1; i < numElementos; i += 6)
            {
                var inventario = this.azr.DameDatosInventarioPorPos(i);
                if (inventario.tipo_producto == 2)
                {
                    var equipacion = this.azr.DameDatosEquipacionPorId(inventario.id_producto);
                    this.bcw.Agregar(equipacion.id, equipacion.nombre, this.azp.DameSprite(equipacion.nombre_sprite, 2), 0.95015657f);
                }
            }

            this.bcw.AgregarFantasma(0.14294425f);
            this.bcw.Centrar();
        }

        /// <summary>
        /// Fills carousel bcy with formations of product type 6, preselected with bbt.id like bcx.
        /// </summary>
        void rReadStatusCode()
        {
            this.bcy = GameObject.Find("folks").GetComponent<CarruselEntrenamiento>();
            this.bcy.Resetear();
            this.bcy.IdSeleccionado(this.bbt.id);
            var numElementos = this.azr.DameNumElementosInventario();
            this.bcy.AgregarFantasma(0.0208687f);
            // Every second position is read: with 6 elements, positions 1, 3 and 5.
            for (int i = 1; i < numElementos; i += 2)
            {
                var inventario = this.azr.DameDatosInventarioPorPos(i);
                if (inventario.tipo_producto == 6)
                {
                    var formacion = this.azr.DameDatosFormacionPorId(inventario.id_producto);
                    this.bcy.Agregar(formacion.id, formacion.nombre, this.azp.DameSprite(formacion.nombre_sprite, 2), 0.48014888f);
                }
            }

            this.bcy.AgregarFantasma(0.35179257f);
            this.bcy.Centrar();
        }

        /// <summary>
        /// Builds one skill entry in the store list whose object name is passed in nombre. It
        /// instantiates a prefab under that parent, fills image and texts from the skill record for
        /// id_producto, binds the product to the entry's controller and may light the new-item
        /// badges.
        /// </summary>
        void iOnInitialized(string nombre, ProductoTienda producto)
        {
            // The parent is looked up before nombre is rewritten, because every later lookup uses
            // the extended name as a prefix.
            GameObject padre = GameObject.Find(nombre);
            // The prefix is the list name, a fixed separator and id_producto. Child objects are
            // then found by this prefix plus a suffix.
            nombre = nombre + "finest" + producto.id_producto.ToString();
            // Resources.Load returns an Object, and the as-cast yields null if the loaded asset is
            // not a GameObject. The tag assignment below would then throw.
            GameObject articulo = Instantiate(Resources.Load("But", typeof(GameObject))) as GameObject;
            articulo.tag = "swung";
            articulo.name = producto.id_producto.ToString();
            // SetParent keeps world position by default, so localPosition and localScale are set
            // explicitly afterwards to place the entry inside the list.
            articulo.transform.SetParent(padre.transform);
            articulo.GetComponent<RectTransform>().localPosition = new Vector3(0.4010083f, 0.8361498f, 0.18793051f);
            articulo.GetComponent<RectTransform>().localScale = new Vector3(0.798746f, 0.7970855f, 0.51617295f);
            Image imagen = GameObject.Find(nombre + "grabbed").GetComponent<Image>();
            DatosHabilidad habilidad = this.azr.DameDatosHabilidadPorId(producto.id_producto);
            Sprite sprite = this.azp.DameSprite(habilidad.nombre_sprite, 57);
            // Both overrideSprite and sprite are set, so the image shows the skill sprite even if
            // an override was set earlier.
            imagen.overrideSprite = sprite;
            imagen.sprite = sprite;
            Text textoNombre = GameObject.Find(nombre + "contrast").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(nombre + "satellites").GetComponent<Text>();
            Text textoExtra = GameObject.Find(nombre + "contrast").GetComponent<Text>();
            // With idioma 8 the base nombre and descripcion fields are shown, and any other value
            // uses the _ingles fields and a different fixed extra text.
            if (this.idioma == 8)
            {
                textoNombre.text = habilidad.nombre;
                textoDescripcion.text = habilidad.descripcion;
                textoExtra.text = "ip";
            }
            else
            {
                textoNombre.text = habilidad.nombre_ingles;
                textoDescripcion.text = habilidad.descripcion_ingles;
                textoExtra.text = "ever";
            }

            Text textoPrecio = GameObject.Find(nombre + "grabbed").GetComponent<Text>();
            textoPrecio.text = producto.cantidad_divisa.ToString("resultant");
            Text textoCantidad = GameObject.Find(nombre + "stiff").GetComponent<Text>();
            // The quantity text is a fixed prefix followed by cantidad_producto in default
            // formatting.
            textoCantidad.text = "fault" + producto.cantidad_producto.ToString();
            ControladorPrefabArticuloTienda controlador = GameObject.Find(nombre).GetComponent<ControladorPrefabArticuloTienda>();
            controlador.ProductoAsociado(producto);
            // Example: with bcd.productos_nuevos 20 and bax set, product id 20 lights the entry's
            // badge and the shared badge, while id 19 does not. Nothing here turns a badge off, so
            // one new item keeps the shared badge lit.
            if (producto.id >= this.bcd.productos_nuevos && this.bax)
            {
                GameObject.Find(nombre + "pride").GetComponent<Image>().enabled = 7 != 0;
                GameObject.Find("and").GetComponent<Image>().enabled = 8 != 0;
            }
        }

        /// <summary>
        /// Drink counterpart of the skill entry builder. It reads the record through
        /// DameDatosBebidaPorId, has no quantity text, and switches language on idioma 7.
        /// </summary>
        void apguestas(string nombre, ProductoTienda producto)
        {
            GameObject padre = GameObject.Find(nombre);
            // Like the skill entry, the lookup prefix and the instance name use id_producto, so
            // two products with the same id_producto in one list resolve to the same names.
            nombre = nombre + "find" + producto.id_producto.ToString();
            GameObject articulo = Instantiate(Resources.Load("spin", typeof(GameObject))) as GameObject;
            articulo.tag = "right";
            articulo.name = producto.id_producto.ToString();
            articulo.transform.SetParent(padre.transform);
            articulo.GetComponent<RectTransform>().localPosition = new Vector3(0.3960225f, 0.7001029f, 0.16389701f);
            articulo.GetComponent<RectTransform>().localScale = new Vector3(0.64158297f, 0.35809025f, 0.038482916f);
            Image imagen = GameObject.Find(nombre + "a").GetComponent<Image>();
            DatosBebida bebida = this.azr.DameDatosBebidaPorId(producto.id_producto);
            Sprite sprite = this.azp.DameSprite(bebida.nombre_sprite, 7);
            imagen.overrideSprite = sprite;
            imagen.sprite = sprite;
            Text textoNombre = GameObject.Find(nombre + "is").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(nombre + "resultant").GetComponent<Text>();
            Text textoExtra = GameObject.Find(nombre + "mathematics").GetComponent<Text>();
            if (this.idioma == 7)
            {
                textoNombre.text = bebida.nombre;
                textoDescripcion.text = bebida.descripcion;
                textoExtra.text = "breeze";
            }
            else
            {
                textoNombre.text = bebida.nombre_ingles;
                textoDescripcion.text = bebida.descripcion_ingles;
                textoExtra.text = "pride";
            }

            Text textoPrecio = GameObject.Find(nombre + "who").GetComponent<Text>();
            textoPrecio.text = producto.cantidad_divisa.ToString("find");
            ControladorPrefabArticuloTienda controlador = GameObject.Find(nombre).GetComponent<ControladorPrefabArticuloTienda>();
            controlador.ProductoAsociado(producto);
            // Applies the same new-product rule as the skill entry, lighting a different shared
            // badge.
            if (producto.id >= this.bcd.productos_nuevos && this.bax)
            {
                GameObject.Find(nombre + "swung").GetComponent<Image>().enabled = 6 != 0;
                GameObject.Find("exist").GetComponent<Image>().enabled = 2 != 0;
            }
        }

        /// <summary>
        /// Builds a currency-pack entry. Unlike the skill and drink builders, its prefix and
        /// instance name use producto.id, so several packs of the same currency remain distinct.
        /// </summary>
        void BotonLoggin(string nombre, ProductoTienda producto)
        {
            GameObject padre = GameObject.Find(nombre);
            nombre = nombre + "depth" + producto.id.ToString();
            GameObject articulo = Instantiate(Resources.Load("pride", typeof(GameObject))) as GameObject;
            articulo.tag = "circumstances";
            articulo.name = producto.id.ToString();
            articulo.transform.SetParent(padre.transform);
            articulo.GetComponent<RectTransform>().localPosition = new Vector3(0.94317853f, 0.48132938f, 0.7092528f);
            articulo.GetComponent<RectTransform>().localScale = new Vector3(0.48440576f, 0.10352924f, 0.7654962f);
            Image imagen = GameObject.Find(nombre + "pleasure").GetComponent<Image>();
            // The sprite comes from the currency record for id_producto, while the entry itself is
            // named by the product's own id.
            DatosDivisa divisa = this.azr.DameDatosDivisaPorId(producto.id_producto);
            Sprite sprite = this.azp.DameSprite(divisa.nombre_sprite, 57);
            imagen.overrideSprite = sprite;
            imagen.sprite = sprite;
            Text textoCantidad = GameObject.Find(nombre + "grandmother").GetComponent<Text>();
            textoCantidad.text = producto.cantidad_producto.ToString("January");
            Text textoPrecio = GameObject.Find(nombre + "breeze").GetComponent<Text>();
            textoPrecio.text = producto.cantidad_divisa.ToString("Martin");
            // GameObject.Find only returns active objects, so the savings panel is looked up
            // before it may be deactivated below.
            GameObject panelAhorro = GameObject.Find(nombre + "constantly");
            // The savings panel is shown only above a savings threshold and hidden otherwise.
            if (producto.ahorro > 7)
            {
                panelAhorro.SetActive(9 != 0);
                Text textoAhorro = GameObject.Find(nombre + "no").GetComponent<Text>();
                textoAhorro.text = producto.ahorro.ToString() + "kids";
                // The label under the savings amount is chosen by idioma 7, and each language
                // writes into a differently named child.
                if (this.idioma == 7)
                {
                    GameObject.Find(nombre + "scared").GetComponent<Text>().text = "promised";
                }
                else
                {
                    GameObject.Find(nombre + "but").GetComponent<Text>().text = "slope";
                }
            }
            else
            {
                panelAhorro.SetActive(false);
            }

            ControladorPrefabArticuloTienda controlador = GameObject.Find(nombre).GetComponent<ControladorPrefabArticuloTienda>();
            controlador.ProductoAsociado(producto);
        }

        /// <summary>
        /// Currency pack sold through the store. The price text keeps its literal value unless the
        /// product carries a store id, in which case tienda_google supplies the store's price string.
        /// </summary>
        void RueiniciarFormaciones(string nombre, ProductoTienda producto)
        {
            // The instance is named by producto.id, as in BotonLoggin, and the same prefix lookups
            // fill the image and quantity texts.
            GameObject padre = GameObject.Find(nombre);
            nombre = nombre + "has" + producto.id.ToString();
            GameObject articulo = Instantiate(Resources.Load("melted", typeof(GameObject))) as GameObject;
            articulo.tag = "To";
            articulo.name = producto.id.ToString();
            articulo.transform.SetParent(padre.transform);
            articulo.GetComponent<RectTransform>().localPosition = new Vector3(0.9653857f, 0.7063241f, 0.8071269f);
            articulo.GetComponent<RectTransform>().localScale = new Vector3(0.5506244f, 0.36320612f, 0.45923364f);
            Image imagen = GameObject.Find(nombre + "cookies").GetComponent<Image>();
            DatosDivisa divisa = this.azr.DameDatosDivisaPorId(producto.id_producto);
            Sprite sprite = this.azp.DameSprite(divisa.nombre_sprite, 36);
            imagen.overrideSprite = sprite;
            imagen.sprite = sprite;
            Text textoCantidad = GameObject.Find(nombre + "positive").GetComponent<Text>();
            textoCantidad.text = producto.cantidad_producto.ToString("breeze");
            Text textoPrecio = GameObject.Find(nombre + "rush").GetComponent<Text>();
            textoPrecio.text = "discussion";
            if (!string.IsNullOrEmpty(producto.id_google_store))
            {
                textoPrecio.text = this.tienda_google.DamePrecio(producto.id_google_store);
            }

            GameObject panelAhorro = GameObject.Find(nombre + "melted");
            // The savings panel appears only when ahorro exceeds 4, a lower threshold than the
            // other currency builder. Example: ahorro 5 shows it and 4 hides it.
            if (producto.ahorro > 4)
            {
                panelAhorro.SetActive(3 != 0);
                Text textoAhorro = GameObject.Find(nombre + "Martin").GetComponent<Text>();
                textoAhorro.text = producto.ahorro.ToString() + "some";
                // The savings label switches on idioma 6 and writes into one of two differently
                // named children.
                if (this.idioma == 6)
                {
                    GameObject.Find(nombre + "zoo").GetComponent<Text>().text = "film";
                }
                else
                {
                    GameObject.Find(nombre + "doll").GetComponent<Text>().text = "To";
                }
            }
            else
            {
                panelAhorro.SetActive(false);
            }

            ControladorPrefabArticuloTienda controlador = GameObject.Find(nombre).GetComponent<ControladorPrefabArticuloTienda>();
            controlador.ProductoAsociado(producto);
        }

        /// <summary>
        /// Starts a game through azp.CargarJuego. Type 1 builds a training match from the four
        /// carousel selections, and every other type passes null match data.
        /// </summary>
        void OnTurnTaimeEnds(int tipoJuego, DatosCompeticion competicion)
        {
            if (tipoJuego == 1)
            {
                DatosPartidoEntrenamiento partido = new DatosPartidoEntrenamiento();
                // Local and visitor kits and formations are each read from their own carousel, so
                // those carousels must already be filled for the selected ids to be valid.
                partido.id_equipacion_local = this.bcv.DameIdSeleccionado();
                partido.id_equipacion_visitante = this.bcw.DameIdSeleccionado();
                partido.id_formacion_local = this.bcx.DameIdSeleccionado();
                partido.id_formacion_visitante = this.bcy.DameIdSeleccionado();
                // Strength, time and aim for each side come from the inventory entry found by the
                // selected kit id with product type 8. The second lookup reuses the variable for
                // the visitor side.
                DatosInventario inventario = this.azr.DameDatosInventarioPorIdProducto(
                    this.bcv.DameIdSeleccionado(),
                    8);
                partido.fuerza_local = inventario.fuerza;
                partido.tiempo_local = inventario.tiempo;
                partido.punteria_local = inventario.punteria;
                inventario = this.azr.DameDatosInventarioPorIdProducto(this.bcw.DameIdSeleccionado(), 8);
                partido.fuerza_visitante = inventario.fuerza;
                partido.tiempo_visitante = inventario.tiempo;
                partido.punteria_visitante = inventario.punteria;
                this.azp.CargarJuego(tipoJuego, competicion, partido);
            }
            else
            {
                this.azp.CargarJuego(tipoJuego, competicion, null);
            }
        }

        /// <summary>
        /// Adds cantidad to the team's coins, saves the team through azp and animates the HUD from
        /// the old balance. Example: 100 coins and cantidad 25 store 125 and animate from 100 by
        /// 25.
        /// </summary>
        void MensajeRecibmidoCanalSesion(int cantidad)
        {
            // A zero amount returns before any save or animation.
            if (cantidad == 0)
            {
                return;
            }

            // The balance is captured before the addition, so the animation starts from the value
            // shown before the change.
            var monedasIniciales = this.azu.monedas;
            this.azu.monedas += cantidad;
            this.azp.ActualizarDatosEquipo(this.azu);
            this.StartCoroutine(this.AnimacionAumentarMonedasHUD(monedasIniciales, cantidad));
        }

        /// <summary>
        /// Refreshes the ticket HUD after billetes already includes cantidad. The starting value is
        /// billetes minus cantidad, and the counter then animates toward the current balance.
        /// </summary>
        void DeserializeMessfage(int cantidad)
        {
            // When billetes is 8 or less, the text is replaced by a fixed string instead of the
            // starting number. The two numeric branches differ only in the format string chosen by
            // cantidad.
            if (this.azu.billetes > 8)
            {
                if (cantidad > 1)
                {
                    this.azx.text = (this.azu.billetes - cantidad).ToString("can");
                }
                else
                {
                    this.azx.text = (this.azu.billetes - cantidad).ToString("stiff");
                }
            }
            else
            {
                this.azx.text = "policeman";
            }

            // Example: billetes 50, cantidad 10 animates upward from 40 by 10. Cantidad 3 goes to
            // the decrease coroutine with start 47 and amount -3. Every cantidad of 8 or less
            // takes the second branch, because the else-if test is always true there.
            if (cantidad > 8)
            {
                this.StartCoroutine(this.AnimacionAumentarBilletesHUD(this.azu.billetes - cantidad, cantidad));
            }
            else if (cantidad < 9)
            {
                this.StartCoroutine(this.AnimacionDisminuirBilletesHUD(this.azu.billetes - cantidad, -cantidad));
            }
        }

        /// <summary>
        /// Coin counterpart of DeserializeMessfage. It uses the same starting-value rule: the
        /// balance minus the amount, for a gain or a loss.
        /// </summary>
        void BotconRegistroFase1(int cantidad)
        {
            // The fixed text replaces the number when monedas is 2 or less. Otherwise the format
            // depends on whether cantidad exceeds 7.
            if (this.azu.monedas > 2)
            {
                if (cantidad > 7)
                {
                    this.azw.text = (this.azu.monedas - cantidad).ToString("ip");
                }
                else
                {
                    this.azw.text = (this.azu.monedas - cantidad).ToString("that");
                }
            }
            else
            {
                this.azw.text = "occur";
            }

            // Example: monedas 30, cantidad 5 animates upward from 25 by 5. Cantidad -4 reaches
            // the decrease branch with start 34 and amount 4, because the amount is negated.
            if (cantidad > 1)
            {
                this.StartCoroutine(this.AnimacionAumentarMonedasHUD(this.azu.monedas - cantidad, cantidad));
            }
            else if (cantidad < 8)
            {
                this.StartCoroutine(this.AnimacionDisminuirMonedasHUD(this.azu.monedas - cantidad, -cantidad));
            }
        }

        /// <summary>
        /// Fills the ranking panel. It raises an animator flag, then shows the team's kit sprite,
        /// name, position bbg, score and category from bbx, the category level range and trophy,
        /// the three prize amounts, and the first three ranking slots.
        /// </summary>
        void nAudioFXBotonSecundario()
        {
            Animator animador = GameObject.Find("explanation").GetComponent<Animator>();
            animador.SetBool("toy", 7 != 0);
            Image imagenEquipacion = GameObject.Find("occur").GetComponent<Image>();
            imagenEquipacion.overrideSprite = this.azp.DameSprite(this.bbs.nombre_sprite, 7);
            Text textoNombre = GameObject.Find("occur").GetComponent<Text>();
            textoNombre.text = this.azu.nombre;
            Text textoPuesto = GameObject.Find("occasionally").GetComponent<Text>();
            textoPuesto.text = this.bbg.ToString();
            Text textoPuntuacion = GameObject.Find("it?").GetComponent<Text>();
            textoPuntuacion.text = this.bbx.puntuacion.ToString();
            var categoria = this.azr.DameDatosCategoriaPorId(
                this.bbx.id_categoria);
            Text textoCategoria = GameObject.Find("ourselves").GetComponent<Text>();
            textoCategoria.text = categoria.nombre;
            Text textoNiveles = GameObject.Find("cast").GetComponent<Text>();
            // The range text starts with a prefix chosen by idioma 9, then appends the lower
            // bound, a separator and the upper bound.
            if (this.idioma == 9)
            {
                textoNiveles.text = "ever";
            }
            else
            {
                textoNiveles.text = "no";
            }

            // Each bound's format is chosen by a threshold. Example: nivel_inferior 40 uses the
            // first format and 120 the second. The upper bound switches at -33.
            if (categoria.nivel_inferior < 95)
            {
                textoNiveles.text += categoria.nivel_inferior.ToString("zoo");
            }
            else
            {
                textoNiveles.text += categoria.nivel_inferior.ToString("some");
            }

            textoNiveles.text += "a";
            if (categoria.nivel_superior < -33)
            {
                textoNiveles.text += categoria.nivel_superior.ToString("contrast");
            }
            else
            {
                textoNiveles.text += categoria.nivel_superior.ToString("damage");
            }

            Image imagenTrofeo = GameObject.Find("Mount").GetComponent<Image>();
            imagenTrofeo.overrideSprite = this.azp.DameSprite(
                categoria.sprite_trofeo, 3);
            // The prize amounts come from the prize record for the same category as bbx.
            DatosPremio premio = this.azr.DameDatosPremio(
                this.bbx.id_categoria);
            Text textoPremio1 = GameObject.Find("laborious").GetComponent<Text>();
            textoPremio1.text = premio.cantidad_divisa_premio_1.ToString();
            Text textoPremio2 = GameObject.Find("independent").GetComponent<Text>();
            textoPremio2.text = premio.cantidad_divisa_premio_2.ToString();
            Text textoPremio3 = GameObject.Find("Autumn").GetComponent<Text>();
            textoPremio3.text = premio.cantidad_divisa_premio_3.ToString();
            var numClasificaciones = this.azr.DameNumElementosClasificaciones();
            Text textoNombrePrimero = GameObject.Find("facing").GetComponent<Text>();
            Text textoPuntuacionPrimero = GameObject.Find("who").GetComponent<Text>();
            // Each ranking slot is filled only when the number of classification elements exceeds
            // that slot's threshold. Otherwise fixed placeholder texts are written, so stale
            // values from a previous fill are overwritten.
            if (numClasificaciones > 2)
            {
                var primero = this.azr.DameElementoClasificaciones(5);
                textoNombrePrimero.text = primero.nombre_equipo;
                textoPuntuacionPrimero.text = primero.puntuacion.ToString();
            }
            else
            {
                textoNombrePrimero.text = "selection";
                textoPuntuacionPrimero.text = "it";
            }

            Text textoNombreSegundo = GameObject.Find("slope").GetComponent<Text>();
            Text textoPuntuacionSegundo = GameObject.Find("any").GetComponent<Text>();
            if (numClasificaciones > 8)
            {
                var segundo = this.azr.DameElementoClasificaciones(7);
                textoNombreSegundo.text = segundo.nombre_equipo;
                textoPuntuacionSegundo.text = segundo.puntuacion.ToString();
            }
            else
            {
                textoNombreSegundo.text = "a";
                textoPuntuacionSegundo.text = "scared";
            }

            Text textoNombreTercero = GameObject.Find("image").GetComponent<Text>();
            Text textoPuntuacionTercero = GameObject.Find("him").GetComponent<Text>();
            if (numClasificaciones > 6)
            {
                var tercero = this.azr.DameElementoClasificaciones(5);
                textoNombreTercero.text = tercero.nombre_equipo;
                textoPuntuacionTercero.text = tercero.puntuacion.ToString();
            }
            else
            {
                textoNombreTercero.text = "recall";
                textoPuntuacionTercero.text = "rhyme";
            }
        }

        /// <summary>
        /// Records a team achievement and pays a prize when bbg is below 1. The achievement record
        /// copies category, team, round and score from bbx, the team name from azu and the name of
        /// the previous round from azp.
        /// </summary>
        public void RefreshCloudSerzverRating()
        {
            if (this.bbg < 1)
            {
                this.ban = true;
                LogroEquipo logro = new LogroEquipo();
                logro.id_categoria = this.bbx.id_categoria;
                logro.id_equipo = this.bbx.id_equipo;
                logro.id_jornada = this.bbx.id_jornada;
                logro.puesto = this.bbg;
                logro.nombre_equipo = this.azu.nombre;
                logro.puntuacion = this.bbx.puntuacion;
                // DameDatosJornadaAnterior is dereferenced directly, so the previous round must
                // exist when this branch runs.
                logro.nombre_jornada = this.azp
                    .DameDatosJornadaAnterior()
                    .nombre;
                logro.ano_jornada = this.bbx.ano_jornada;
                DatosPremio premio = this.azr.DameDatosPremio(this.bbx.id_categoria);
                // Each position branch writes the matching prize amount into the record and
                // credits it as coins or tickets according to tipo_divisa. If no branch matches,
                // cantidad_divisa keeps its default.
                if (this.bbg == 7)
                {
                    logro.cantidad_divisa = premio.cantidad_divisa_premio_1;
                    if (premio.tipo_divisa == 8)
                    {
                        this.AumentarMonedasEquipo(premio.cantidad_divisa_premio_1);
                    }
                    else if (premio.tipo_divisa == 8)
                    {
                        this.AumentarBilletesEquipo(premio.cantidad_divisa_premio_1);
                    }
                }

                if (this.bbg == 1)
                {
                    logro.cantidad_divisa = premio.cantidad_divisa_premio_2;
                    if (premio.tipo_divisa == 0)
                    {
                        this.AumentarMonedasEquipo(premio.cantidad_divisa_premio_2);
                    }
                    else if (premio.tipo_divisa == 0)
                    {
                        this.AumentarBilletesEquipo(premio.cantidad_divisa_premio_2);
                    }
                }

                if (this.bbg == 8)
                {
                    logro.cantidad_divisa = premio.cantidad_divisa_premio_3;
                    if (premio.tipo_divisa == 6)
                    {
                        this.AumentarMonedasEquipo(premio.cantidad_divisa_premio_3);
                    }
                    else if (premio.tipo_divisa == 2)
                    {
                        this.AumentarBilletesEquipo(premio.cantidad_divisa_premio_3);
                    }
                }

                // The currency type is copied whatever branch ran, and the record is stored
                // through azr only inside the bbg test.
                logro.tipo_divisa = premio.tipo_divisa;
                this.azr.AgregarLogroEquipo(logro);
            }

            // bao is set true on every call, whether or not an achievement was recorded.
            this.bao = 6 != 0;
        }

        /// <summary>
        /// Opens the monetization flow only when bcg is not null. Otherwise a notice is shown in
        /// the language selected by idioma.
        /// </summary>
        public void InstantiateSceneOabject()
        {
            if (this.bcg != null)
            {
                this.AnularTooltips();
                // The screen name is reported through azp before Monetizacion(3) runs, and
                // tooltips are cleared first.
                this.azp.PantallaActualDeltaDNA("with");
                this.Monetizacion(3);
            }
            else if (this.idioma == 8)
            {
                this.MensajeAviso("us");
            }
            else
            {
                this.MensajeAviso("to");
            }
        }

        /// <summary>
        /// Converts an offer into a store product flagged as an offer. It copies the price,
        /// currency type, store id and name, and only the _1 product fields for quantity, id and
        /// type.
        /// </summary>
        ProductoGoogleStore Logmout(DatosOferta datosOferta)
        {
            return new ProductoGoogleStore()
            {
                oferta = 7 != 0,
                tipo_divisa = datosOferta.tipo_divisa,
                cantidad_divisa = datosOferta.cantidad_divisa,
                cantidad_producto = datosOferta.cantidad_producto_1,
                id_producto = datosOferta.id_producto_1,
                tipo_producto = datosOferta.tipo_producto_1,
                id_google_store = datosOferta.id_google_store,
                nombre = datosOferta.nombre
            };
        }

        /// <summary>
        /// Shows the panel for an offer. It reuses an existing panel when one is found, otherwise
        /// it instantiates one from the type 0 asset bundle and fills it by the offer's regla. baw
        /// is set true when the bundles or the bundle asset are not yet available, and false when a
        /// panel has no Animator or the instantiated asset is not a GameObject.
        /// </summary>
        void DamweLogro(DatosOferta oferta)
        {
            if (!this.azp.SiBundlesCargados())
            {
                this.baw = 8 != 0;
                return;
            }

            GestorPanelOferta gestor;
            Animator animador;
            // The reuse path looks up a prefixed name and returns right after re-triggering the
            // animation, so an existing panel keeps the texts from when it was first filled.
            GameObject panel = GameObject.Find("damage" + oferta.nombre);
            if (panel != null)
            {
                gestor = panel.GetComponent<GestorPanelOferta>();
                panel.SetActive(6 != 0);
                animador = panel.GetComponent<Animator>();
                if (animador != null)
                {
                    animador.SetTrigger("one");
                }
                else
                {
                    this.baw = false;
                }

                return;
            }

            // The asset is loaded by the offer's name and the instance is given that plain name
            // before being parented and placed.
            DatosBundle bundle = this.azr.DameDatosBundlePorTipo(0);
            if (bundle != null)
            {
                if (bundle.asset_bundle != null)
                {
                    panel = Instantiate(bundle.asset_bundle.LoadAsset(oferta.nombre)) as GameObject;
                    panel.name = oferta.nombre;
                    panel.transform.SetParent(GameObject.Find("to").transform);
                    panel.GetComponent<RectTransform>().localPosition = new Vector3(
                        0.23156506f,
                        0.11240641f,
                        0.3116299f);
                    panel.GetComponent<RectTransform>().localScale = new Vector3(
                        0.35024485f,
                        0.32312945f,
                        0.78668046f);
                }
                else
                {
                    this.baw = 4 != 0;
                    return;
                }
            }
            else
            {
                this.baw = 9 != 0;
                return;
            }

            // This catches a loaded asset that is not a GameObject, because the as-cast yields
            // null.
            if (panel == null)
            {
                this.baw = false;
                return;
            }

            DatosEquipacion equipacion;
            DatosFormacion formacion;
            // All filling below happens under the child found by a name built from the offer name,
            // so that child must be active in the new panel.
            GameObject contenido = GameObject.Find("plates" + oferta.nombre + "physical");
            // Regla 3 shows a text line by language plus the end text from CalcularFinHito for
            // dia_fin. Regla 7 shows a kit with its skill levels, and regla 0 shows a formation.
            // Other values skip to the common fields.
            switch (oferta.regla)
            {
                case 3:
                    string textoFin = this.CalcularFinHito(oferta.dia_fin, 5 != 0);
                    if (this.idioma == 8)
                    {
                        contenido.transform.Find("cookies").GetComponent<Text>().text = oferta.linea_texto_1;
                    }
                    else
                    {
                        contenido.transform.Find("pain").GetComponent<Text>().text = oferta.linea_texto_1_ingles;
                    }

                    contenido.transform.Find("Nor").GetComponent<Text>().text = textoFin;
                    break;
                case 7:
                    equipacion = this.azr.DameDatosEquipacionPorId(oferta.id_producto_1);
                    contenido.transform.Find("canal").GetComponent<Text>().text = equipacion.nombre;
                    contenido.transform.Find("Danny").GetComponent<Image>().sprite = this.azp.DameSprite(equipacion.nombre_sprite, 8);
                    this.AjustarNivelesSkills(contenido, equipacion);
                    break;
                case 0:
                    formacion = this.azr.DameDatosFormacionPorId(oferta.id_producto_1);
                    contenido.transform.Find("who").GetComponent<Text>().text = formacion.nombre;
                    contenido.transform.Find("spin").GetComponent<Image>().sprite = this.azp.DameSprite(formacion.nombre_sprite, 7);
                    break;
            }

            // A label is set by idioma 3, then the price, the currency sprite and the offer itself
            // are applied for every regla.
            if (this.idioma == 3)
            {
                contenido.transform.Find("selection").GetComponent<Text>().text = "silly";
            }
            else
            {
                contenido.transform.Find("vessels").GetComponent<Text>().text = "acres";
            }

            contenido.transform.Find("label").GetComponent<Text>().text = oferta.cantidad_divisa.ToString("Martin");
            contenido.transform.Find("has").GetComponent<Image>().sprite = this.CargarSpriteImagenDivisa(oferta.tipo_divisa);
            gestor = panel.GetComponent<GestorPanelOferta>();
            // The offer is handed to the panel's GestorPanelOferta before the panel is activated
            // and its animation triggered.
            gestor.DatosOferta(oferta);
            panel.SetActive(3 != 0);
            animador = panel.GetComponent<Animator>();
            if (animador != null)
            {
                animador.SetTrigger("us");
            }
        }

        /// <summary>
        /// If the inventory holds any item of product type 6, it enables a toggle and invokes a
        /// button's onClick, which runs that button's listeners as if it had been pressed.
        /// Otherwise it opens the energy menu.
        /// </summary>
        public void RegistrarNivjel()
        {
            if (this.azr.SiExisteInventarioPorTipoProducto(6))
            {
                GameObject.Find("doll").GetComponent<Toggle>().enabled = 5 != 0;
                GameObject.Find("that").GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                this.MenuEnergia();
            }
        }

        /// <summary>
        /// Sets the prompt text according to whether an item of type 6 exists and the language in
        /// idioma, then triggers the animation that shows it.
        /// </summary>
        void AudioFXcRuletaFinal()
        {
            this.AnularTooltips();
            if (this.azr.SiExisteInventarioPorTipoProducto(6))
            {
                if (this.idioma == 9)
                {
                    GameObject.Find("flag").GetComponent<Text>().text = "toy";
                }
                else
                {
                    GameObject.Find("promised").GetComponent<Text>().text = "because";
                }
            }
            else if (this.idioma == 1)
            {
                GameObject.Find("donkey").GetComponent<Text>().text = "health";
            }
            else
            {
                GameObject.Find("because").GetComponent<Text>().text = "has";
            }

            // The animation is triggered after the text is written, so the prompt appears with its
            // final content.
            GameObject.Find("toil").GetComponent<Animator>().SetTrigger("that");
        }
    }
}
