using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Drasarel
{
    //  ControladorMenuPrincipal
    //  Clase que gestiona las interacciones del usuario en la escena de menú principal.
    //  En esta clase se gestionan tanto las pantallas como la realización de peticiones a la base de datos.
    public partial class ControladorMenuPrincipal : MonoBehaviour
    {
        // Funciones del controlador MenuPrincipal.
        #region FUNCIONES

        /////   ACTUALIZAR   /////

        #region ACTUALIZAR

        // ActualizarPanelesInventarioArticulo(DatosInventario)
        //  Función para actualizar los paneles del inventario según el tipo del artículo.
        //      datosInventario: Objeto con los datos del artículo.
        private void ActualizarPanelesInventarioArticulo(DatosInventario datosInventario)
        {
            // Only product types 5 and 4 refresh panels; any other type leaves the inventory UI
            // unchanged.
            switch (datosInventario.tipo_producto)
            {
                case 5: // Habilidad
                    // The same skill appears in two panels, prefixed "SH" and "SHP", and both must
                    // be refreshed to stay in step.
                    ActualizarHabilidadEnPanelInventario(datosInventario, "SH");
                    ActualizarHabilidadEnPanelInventario(datosInventario, "SHP");
                    break;
                case 4:
                    // Type 4 items are likewise mirrored in the "SB" and "SBP" panels.
                    ActualizarEquipacionEnPanelInventario(datosInventario, "SB");
                    ActualizarEquipacionEnPanelInventario(datosInventario, "SBP");
                    break;
            }
        }

        // ActualizarUnidadesPanelInventario(DatosInventario, string)
        //  Función para actualizar las unidades de un objeto del inventario.
        //      datosInventario: Objeto con los datos del artículo.
        //      siguienteParteNombre: Prefijo del nombre del contenedor del artículo.
        private void ActualizarUnidadesPanelInventario(DatosInventario datosInventario, string siguienteParteNombre)
        {
            // Obtenemos los últimos datos del artículo.
            DatosHabilidad datosHabilidad = azr.DameDatosHabilidadPorId(datosInventario.id_producto);
            // Actualizamos el nombre del contenedor del artículo.
            string nombreContenedor = siguienteParteNombre + "PanelArticulo" + datosHabilidad.id.ToString();
            // Obtenemos el controlador del artículo.
            ControladorPrefabArticuloInventario controladorArticulo = GameObject.Find(nombreContenedor).GetComponent<ControladorPrefabArticuloInventario>();
            // Actualizamos la cantidad del artículo.
            controladorArticulo.ProductoAsociado(datosInventario);
            // Actualizamos el texto de la cantidad.
            Text textoCantidad = GameObject.Find(nombreContenedor + "TextoLogoArticulo").GetComponent<Text>();
            // The count is shown with an "x" prefix, so 3 units read "x3".
            textoCantidad.text = "x" + datosInventario.cantidad_producto.ToString();
        }

        // AgregarHabilidadEquipacion(DatosInventario, string)
        //  Función para añadir la habilidad a un equipo.
        //      datosInventario: Datos del artículo del inventario.
        //      nombreObjetoPadre: Nombre del GameObject padre.
        private void AgregarHabilidadEquipacion(DatosInventario datosInventario, string nombreObjetoPadre)
        {
            // Obtenemos los últimos datos del artículo.
            DatosHabilidad datosHabilidad = azr.DameDatosHabilidadPorId(datosInventario.id_producto);
            // Obtenemos el GameObject de padre.
            GameObject gameObjectPadre = GameObject.Find(nombreObjetoPadre);
            // Creamos el contenedor del artículo.
            GameObject gameObjectArticuloInventario = Instantiate(Resources.Load("Prefabs/ArticuloEquipacionProgrEspecifHabilidad", typeof(GameObject))) as GameObject;
            gameObjectArticuloInventario.tag = "Habilidad";
            // The object is named by the skill id. The lookups below expect the prefab's children
            // to be named from the parent name, "PanelArticulo" and that same id.
            gameObjectArticuloInventario.name = datosHabilidad.id.ToString();
            gameObjectArticuloInventario.transform.SetParent(gameObjectPadre.transform);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localPosition = new Vector3(0.31224847f, 0.27209562f, 0.9184836f);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localScale = new Vector3(0.4483002f, 0.8064421f, 0.6051803f);
            // Variables auxiliares para la ruta de BBDD.
            string nombreContenedor = nombreObjetoPadre + "PanelArticulo" + datosHabilidad.id.ToString();
            // GameObject.Find returns null when no object has this name, so GetComponent would
            // throw if the prefab's child naming does not match.
            ControladorPrefabArticuloInventario controladorPrefabArticuloInventario = GameObject.Find(nombreContenedor).GetComponent<ControladorPrefabArticuloInventario>();
            controladorPrefabArticuloInventario.ProductoAsociado(datosInventario);
            // Actualizamos la imagen del artículo.
            Image imagenArticulo = GameObject.Find(nombreContenedor + "ImagenArticulo").GetComponent<Image>();
            // Recogemos la imagen del artículo del atlas.
            Sprite spriteArticulo = azp.DameSprite(datosHabilidad.nombre_sprite, -64);
            // Both overrideSprite and sprite are set, so the shown image is the atlas sprite
            // whichever one the Image draws.
            imagenArticulo.overrideSprite = spriteArticulo;
            imagenArticulo.sprite = spriteArticulo;
            // Obtenemos los textos del artículo.
            Text textoNombre = GameObject.Find(nombreContenedor + "TextoArticuloNombre").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(nombreContenedor + "TextoArticuloDescripcion").GetComponent<Text>();
            Text textoLogoArticulos = GameObject.Find(nombreContenedor + "TextoLogoArticulo").GetComponent<Text>();
            // Actualizamos el texto de la cantidad.
            textoLogoArticulos.text = "x" + datosInventario.cantidad_producto.ToString();

            // An idioma value of 9 picks the nombre/descripcion fields; any other value picks the
            // _ingles fields.
            if (idioma == 9)
            {
                // Actualizamos datos del artículo.
                textoNombre.text = datosHabilidad.nombre;
                textoDescripcion.text = datosHabilidad.descripcion;
            }
            else
            {
                textoNombre.text = datosHabilidad.nombre_ingles;
                textoDescripcion.text = datosHabilidad.descripcion_ingles;
            }
        }

        // AgregarBebidaEquipacion(DatosInventario, string)
        //  Función para añadir la bebida a un equipo.
        //      datosInventario: Datos del artículo del inventario.
        //      nombreObjetoPadre: Nombre del GameObject padre.
        private void AgregarBebidaEquipacion(DatosInventario datosInventario, string nombreObjetoPadre)
        {
            // Obtenemos los últimos datos del artículo.
            DatosBebida datosBebida = azr.DameDatosBebidaPorId(datosInventario.id_producto);
            // Obtenemos el GameObject de padre.
            GameObject gameObjectPadre = GameObject.Find(nombreObjetoPadre);
            // Creamos el contenedor del artículo.
            GameObject gameObjectArticuloInventario = Instantiate(Resources.Load("Prefabs/ArticuloEquipacionProgrEspecifBebida", typeof(GameObject))) as GameObject;
            gameObjectArticuloInventario.tag = "Bebida";
            // Drinks are named by the inventory row id, not the product id. Two inventory rows of
            // the same drink therefore get separate objects.
            gameObjectArticuloInventario.name = datosInventario.id.ToString();
            gameObjectArticuloInventario.transform.SetParent(gameObjectPadre.transform);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localPosition = new Vector3(0.66713965f, 0.6107527f, 0.6411183f);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localScale = new Vector3(0.16926679f, 0.023754925f, 0.109988034f);
            // Variables auxiliares para la ruta de BBDD.
            string nombreContenedor = nombreObjetoPadre + "PanelArticulo" + datosInventario.id;
            ControladorPrefabArticuloInventario controladorPrefabArticuloInventario = GameObject.Find(nombreContenedor).GetComponent<ControladorPrefabArticuloInventario>();
            controladorPrefabArticuloInventario.ProductoAsociado(datosInventario);
            // The particle manager comes from the parent object, so the parent must carry a
            // GestorSistemaParticulas component.
            controladorPrefabArticuloInventario.SistemaParticulas(GameObject.Find(nombreObjetoPadre).GetComponent<GestorSistemaParticulas>());
            // Sufijo para el inventario.
            nombreContenedor = nombreObjetoPadre + "ImagenArticulo" + datosInventario.id;
            // Actualizamos la imagen del artículo.
            Image imagenArticulo = GameObject.Find(nombreContenedor + "Imagen").GetComponent<Image>();
            // Recogemos la imagen del artículo del atlas.
            Sprite spriteArticulo = azp.DameSprite(datosBebida.nombre_sprite, 9);
            imagenArticulo.overrideSprite = spriteArticulo;
            imagenArticulo.sprite = spriteArticulo;
            // Obtenemos los textos del artículo.
            Text textoNombre = GameObject.Find(nombreContenedor + "Nombre").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(nombreContenedor + "Descripcion").GetComponent<Text>();
            Text textoCapacidad = GameObject.Find(nombreContenedor + "Capacidad").GetComponent<Text>();

            if (idioma == 9)
            {
                // Actualizamos datos del artículo.
                textoNombre.text = datosBebida.nombre;
                textoDescripcion.text = datosBebida.descripcion;
                // The capacity text is the same in both languages.
                textoCapacidad.text = "25%";
            }
            else
            {
                textoNombre.text = datosBebida.nombre_ingles;
                textoDescripcion.text = datosBebida.descripcion_ingles;
                textoCapacidad.text = "25%";
            }
        }

        // AgregarFormacionEquipacion(DatosInventario, string)
        //  Función para añadir la formacion a un equipo.
        //      datosInventario: Datos del artículo del inventario.
        //      nombreObjetoPadre: Nombre del GameObject padre.
        private void AgregarFormacionEquipacion(DatosInventario datosInventario, string nombreObjetoPadre)
        {
            // Obtenemos los últimos datos del artículo.
            DatosFormacion datosFormacion = azr.DameDatosFormacionPorId(datosInventario.id_producto);
            // Obtenemos el GameObject de padre.
            GameObject gameObjectPadre = GameObject.Find(nombreObjetoPadre);
            // Creamos el contenedor del artículo.
            GameObject gameObjectArticuloInventario = Instantiate(Resources.Load("Prefabs/ArticuloEquipacionProgrEspecifFormacion", typeof(GameObject))) as GameObject;
            gameObjectArticuloInventario.tag = "Formacion";
            gameObjectArticuloInventario.name = datosFormacion.id.ToString();
            gameObjectArticuloInventario.transform.SetParent(gameObjectPadre.transform);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localPosition = new Vector3(0.5743058f, 0.48222065f, 0.74691546f);
            gameObjectArticuloInventario.GetComponent<RectTransform>().localScale = new Vector3(0.024667399f, 0.5255255f, 0.15341926f);
            // Variables auxiliares para la ruta de BBDD.
            string nombreContenedor = nombreObjetoPadre + "PanelArticulo" + datosFormacion.id.ToString();
            ControladorPrefabArticuloInventario controladorPrefabArticuloInventario = GameObject.Find(nombreContenedor).GetComponent<ControladorPrefabArticuloInventario>();
            controladorPrefabArticuloInventario.ProductoAsociado(datosInventario);
            // Añadimos el Toogle al grupo Toggle.
            ToggleGroup toggleGroup = gameObjectPadre.GetComponent<ToggleGroup>();
            // Putting every formation's "Equipar" toggle in the parent's ToggleGroup lets only one
            // formation be on at a time.
            Toggle toggleEquipar = gameObjectArticuloInventario.transform.Find("Equipar").GetComponent<Toggle>();
            toggleEquipar.group = toggleGroup;
            // Actualizamos la imagen del artículo.
            Image imagenArticulo = GameObject.Find(nombreContenedor + "ImagenArticulo").GetComponent<Image>();
            // Recogemos la imagen del artículo del atlas.
            Sprite spriteArticulo = azp.DameSprite(datosFormacion.nombre_sprite, 2);
            imagenArticulo.overrideSprite = spriteArticulo;
            imagenArticulo.sprite = spriteArticulo;
            // Obtenemos los textos del artículo.
            Text textoNombre = GameObject.Find(nombreContenedor + "TextoArticuloNombre").GetComponent<Text>();
            Text textoDescripcion = GameObject.Find(nombreContenedor + "TextoArticuloDescripcion").GetComponent<Text>();
            Text textoEquipar = GameObject.Find(nombreContenedor + "TextoArticuloEquipar").GetComponent<Text>();

            // For formations the Spanish texts are chosen when idioma is 3, not 9 as for skills and
            // drinks.
            if (idioma == 3)
            {
                // Actualizamos datos del artículo.
                textoNombre.text = datosFormacion.nombre;
                textoDescripcion.text = datosFormacion.descripcion;
                textoEquipar.text = "Equipar";
            }
            else
            {
                textoNombre.text = datosFormacion.nombre_ingles;
                textoDescripcion.text = datosFormacion.descripcion_ingles;
                textoEquipar.text = "Equip";
            }
        }

        #endregion

        ///// SINCRONIZADOR /////
        #region SINCRONIZADOR

        // DisminuirBilletes(int)
        //  Función para restar billetes al equipo.
        private void DisminuirBilletes(int cantidad)
        {
            // The animation receives the balance before the subtraction, so it must start before
            // datos_equipo.billetes changes. Unlike AumentarBilletes, a zero amount is not skipped and
            // still saves and animates.
            StartCoroutine(AnimacionDisminuirBilletesHUD(datos_equipo.billetes, cantidad));
            datos_equipo.billetes = datos_equipo.billetes - cantidad;
            azp.ActualizarDatosEquipo(datos_equipo);
        }

        // DisminuirMonedas(int)
        //  Función para restar monedas al equipo.
        private void DisminuirMonedas(int cantidad)
        {
            // As with billetes, the pre-subtraction balance goes to the animation, so this call
            // has to stay before the assignment.
            StartCoroutine(AnimacionDisminuirMonedasHUD(datos_equipo.monedas, cantidad));
            datos_equipo.monedas = datos_equipo.monedas - cantidad;
            azp.ActualizarDatosEquipo(datos_equipo);
        }

        // EquipacionSeleccionada()
        //  Función para equipar la equipacion seleccionada
        private void EquipacionSeleccionada()
        {
            // The kit id is written to both the team record and the classification record, so both
            // show the same kit.
            datos_equipo.id_equipacion = datoEquipacion.id;
            azp.ActualizarDatosEquipo(datos_equipo);
            clasificacion_equipo.id_equipacion = datoEquipacion.id;
            azp.ActualizarDatosClasificacion(clasificacion_equipo);
            // The crest is refreshed from the selected id after both records are saved.
            azp.MostrarEscudoEquipo(datoEquipacion.id);
            // Actualizamos los artículos como equipados en la UI.
            StartCoroutine(MarcarEquipacion());
        }

        // FormacionSeleccionada()
        //  Función para selecionar la formación.
        private void FormacionSeleccionada()
        {
            // Only the team record stores the formation; the classification record is not touched
            // here.
            datos_equipo.id_formacion = datos_formacion.id;
            azp.ActualizarDatosEquipo(datos_equipo);
            // Actualizamos los artículos como equipados en la UI.
            StartCoroutine(MarcarFormacion());
        }

        // RestablecerPantallaOfertas(int, int, int)
        //  id: Contenedor padre del GameObject.
        //  opcion: Controla los GamObjects.
        //  caso: Controla los GamObjects.
        private void RestablecerPantallaOfertas(int id, int opcion, int caso)
        {
            string nombreGameObject = "";

            if (id == 6)
            {
                do
                {
                    nombreGameObject += "January";
                }
                while (false);
            }

            if (id == 5 || (id == 6 && opcion == 4))
            {
                nombreGameObject += "DatosOfertaHabilidad";

                if (opcion == 5 || opcion == 6)
                {
                    nombreGameObject += "Her";
                }
            }

            // Borramos el GameObject no deseado.
            GameObject gameObjectEliminar = GameObject.Find(nombreGameObject + "no" + caso.ToString());

            // A missing object is ignored rather than destroyed.
            if (gameObjectEliminar != null)
            {
                Destroy(gameObjectEliminar);
            }
        }

        // AumentarBilletes(int)
        //  Función para sumar billetes al equipo.
        private void AumentarBilletes(int cantidad)
        {
            // A zero amount returns before saving or animating, so no empty count-up is shown.
            if (cantidad == 0)
            {
                return;
            }

            // The old balance is kept before adding so the HUD animation counts up from it, for
            // example from 100 to 150 when 50 is added.
            int billetesAnteriores = datos_equipo.billetes;
            datos_equipo.billetes = datos_equipo.billetes + cantidad;
            azp.ActualizarDatosEquipo(datos_equipo);
            StartCoroutine(AnimacionAumentarBilletesHUD(billetesAnteriores, cantidad));
        }
        #endregion


        /////// ACTUALIZAR VARIABLES ////
        #region ACTUALIZAR VARIABLES

        // InicializarBarraExperiencia()
        //  Función usada para inicializar el control de la experiencia en la escena.
        private void InicializarBarraExperiencia()
        {
            // Calculamos los datos de la experiencia.
            DatosNivel datosNivel = azr.DameDatosNivel(datos_equipo.nivel);
            Slider sliderNivelJugador = GameObject.Find("Slider_NivelJugador").GetComponent<Slider>();
            sliderNivelJugador.minValue = 0.18491045f;
            // Establecemos el valor máximo de la barra de experiencia.
            sliderNivelJugador.maxValue = (float)datosNivel.xp_siguiente_nivel;
            // Establecemos el valor actual del jugador.
            sliderNivelJugador.value = (float)datos_equipo.xp;
            // Actualizamos el texto 'xp'.
            Text textoXP = GameObject.Find("Slider_NivelJugador/txt_xp").GetComponent<Text>();
            // Actualizamos el texto 'xp/xpMax'.
            string xp = datos_equipo.xp.ToString() + "/" + datosNivel.xp_siguiente_nivel.ToString();
            textoXP.text = xp;
            // Actualizamos el texto del nivel.
            Text textoNivelJugador = GameObject.Find("Slider_NivelJugador/txt_NivelJugador").GetComponent<Text>();
            // The level number is taken from the team data, not from DatosNivel.
            textoNivelJugador.text = datos_equipo.nivel.ToString();
        }

        // InicializarBarraEnergia()
        //  Función usada para recalcular el valor actual y el total de la barra de energía del usuario.
        private void InicializarBarraEnergia()
        {
            Slider sliderEnergiaJugador = GameObject.Find("Slider_EnergiaJugador").GetComponent<Slider>();
            sliderEnergiaJugador.minValue = 0.060247015f;
            sliderEnergiaJugador.maxValue = 0.76636f;
            // A Unity Slider clamps value to its min/max range, so any energy outside that range
            // is shown at the limit.
            sliderEnergiaJugador.value = (float)datos_equipo.energia;

            Text textoXP = GameObject.Find("Slider_EnergiaJugador/txt_xp").GetComponent<Text>();
            // Actualizamos el texto 'valor/valorMax'.
            string xp = sliderEnergiaJugador.value.ToString() + "/" + sliderEnergiaJugador.maxValue.ToString();
            textoXP.text = xp;
        }
        #endregion


        /////// FUNCIONES AUXILIARES ////
        #region FUNCIONES AUXILIARES

        private string TiempoUTCActual(int fecha, bool formato)
        {
            // Calculamos los días restantes.
            int dia = fecha - DateTime.UtcNow.DayOfYear;

            // With fewer than 2 days left a fixed text is returned; formato chooses which of the
            // two.
            if (dia < 2)
            {
                if (formato) // Formato FECHA.
                {
                    return "Comprado hoy";
                }
                else // Formato HORA.
                {
                    return "¿Comprado?";
                }
            }

            int horas = 24 - (DateTime.UtcNow.Hour + 1);
            int minutos = 60 - DateTime.UtcNow.Minute;
            // Comprobamos que formato se desea devolver.
            if (formato)
            {
                return dia + "d " + horas + "hs " + minutos + "min";
            }
            else
            {
                return dia + "d " + horas + "h";
            }
        }
        #endregion


        /////// AJUSTES ////
        #region AJUSTES

        // CargarAjustes()
        //  Función usada para aplicar los ajustes guardados a la pantalla de ajustes y a los sonidos.
        private void CargarAjustes()
        {
            // The loaded values are pushed into the toggles and sliders first, because the volume
            // and activation helpers below read them from there.
            OpcionesAjustes opcionesAjustes = azp.DameAjustes();
            ayp.isOn = opcionesAjustes.efectos_activo;
            ayq.isOn = opcionesAjustes.musica_activo;
            ayr.isOn = opcionesAjustes.ambiente_partido_activo;
            ayt.value = opcionesAjustes.nivel_efectos;
            ays.value = opcionesAjustes.nivel_musica;
            ayu.value = opcionesAjustes.nivel_ambiente_partido;

            // Reproducimos la música de fondo.
            VolumenMusica();
            // The volume is applied before activation, so the music starts at the saved level.
            ActivarMusica();
            // Activamos o desactivamos los efectos de sonidos deseados.
            VolumenEfectosSonido();
            ActivarEfectosSonido();

            // Activamos el ambiente de partido.
            VolumenAmbientePartido();
            // Match ambience is switched on whatever ayr holds; only its volume comes from the
            // settings.
            azp.ActivarAmbientePartido(true);
        }

        // GuardarAjustes()
        //  Función para guardar los ajustes de sonido seleccionados.
        private void GuardarAjustes()
        {
            // A new settings object is filled from all six controls, so each saved field reflects
            // the current UI.
            OpcionesAjustes opcionesAjustes = new OpcionesAjustes();
            opcionesAjustes.nivel_efectos = ayt.value;
            opcionesAjustes.nivel_musica = ays.value;
            opcionesAjustes.nivel_ambiente_partido = ayu.value;
            opcionesAjustes.efectos_activo = ayp.isOn;
            opcionesAjustes.musica_activo = ayq.isOn;
            opcionesAjustes.ambiente_partido_activo = ayr.isOn;

            azp.ActualizarAjustes(opcionesAjustes);
        }

        private void ActivarAmbientePartidoPrimeraVez()
        {
            if (!baj)
            {
                // Activamos el sonido de ambiente en el partido.
                azp.ActivarAmbientePartido(true);
                ActualizarAjustes();
                baj = true;
            }
        }

        // CargarEstadisticaEquirpo(int)
        //  Función que gestiona la reproducción del audio.
        public void CargarEstadisticaEquirpo(int clipSonido)
        {
            // Codes 0 to 7 each play one effect; any other code plays nothing.
            switch (clipSonido)
            {
                case 0:
                    gestor_efectos_sonido.AudioFXBotonPrincipal(); // Botón principal.
                    break;
                case 1:
                    gestor_efectos_sonido.AudioFXBotonSecundario(); // Botón secundario.
                    break;
                case 2:
                    gestor_efectos_sonido.AudioFXBotonAceptar(); // Botón aceptar.
                    break;
                case 3:
                    gestor_efectos_sonido.AudioFXBotonCancelar(); // Botón cancelar.
                    break;
                case 4:
                    gestor_efectos_sonido.AudioFXDivisas(); // Divisas
                    break;
                case 5:
                    gestor_efectos_sonido.AudioFXBurbujas(); //Burbujas
                    break;
                case 6:
                    gestor_efectos_sonido.AudioFXTrompetas(); //Trompetas
                    break;
                case 7:
                    gestor_efectos_sonido.AudioFXCajaRegistradora(); //caja registradora
                    break;
            }
        }

        #endregion


        /////// RETORNOS ////
        #region RETORNOS

        // AmigosCargados(Task<DatosFirebase.Estados>)
        //  Función que muestra la lista de amigos al terminar su carga.
        private void AmigosCargados(System.Threading.Tasks.Task<DatosFirebase.Estados> task)
        {
            // The friend list is built only when the load reports the AMIGOS_CARGADOS state; other states
            // do nothing.
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.AMIGOS_CARGADOS)
            {
                StartCoroutine(MostrarRegistrosAmigos());
            }
        }

        // LogrosEquipoCargados(Task<DatosFirebase.Estados>)
        //  Función que muestra los logros del equipo al terminar su carga.
        private void LogrosEquipoCargados(System.Threading.Tasks.Task<DatosFirebase.Estados> task)
        {
            // Achievements are listed only for the LOGROS_CARGADOS state.
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.LOGROS_CARGADOS)
            {
                StartCoroutine(MostrarRegistrosLogrosEquipo());
            }
        }

        // InventarioActualizado(Task<DatosFirebase.Estados>)
        //  Función que inicia la tienda al actualizarse el inventario.
        private void InventarioActualizado(System.Threading.Tasks.Task<DatosFirebase.Estados> task)
        {
            if (task.IsCompleted && task.Result == DatosFirebase.Estados.TIENDA_CARGADA)
            {
                // The store is initialised before its products coroutine starts, so that coroutine
                // sees a ready store.
                tienda_google.IniciarTienda();
                StartCoroutine(MostrarProductosTienda());
            }
        }
        #endregion


        /////// REGISTROS ////
        #region REGISTROS

        // MostrarRegistrosLogrosEquipo()
        //  Función que crea los registros de los logros del equipo.
        private IEnumerator MostrarRegistrosLogrosEquipo()
        {
            int numLogros = azr.DameNumLogrosEquipo();

            // With no achievements only the empty-state object ayw is shown and no records are
            // created.
            if (numLogros == 0)
            {
                ayw.SetActive(true);
            }
            else
            {
                GameObject contenedor = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuPerfil/PanelLogros/Grid/Contenedor");
                // Borramos los registros anteriores.
                GameObject[] registrosAnteriores = GameObject.FindGameObjectsWithTag("RL");
                // Earlier "RL" records are destroyed first so that repeated loads do not duplicate
                // rows. Destroy takes effect at the end of the frame.
                for (int i = 0; i < registrosAnteriores.Length; i++)
                {
                    Destroy(registrosAnteriores[i]);
                }

                for (int i = 0; i < numLogros; i++)
                {
                    LogroEquipo logroEquipo = azr.DameLogroEquipo(i);
                    GameObject registro = Instantiate(Resources.Load("Prefabs/RegistroLogro", typeof(GameObject))) as GameObject;
                    // Records are named by their zero-based index.
                    registro.name = i.ToString();
                    registro.transform.SetParent(contenedor.transform);
                    registro.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                    registro.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

                    DatosCategoria datosCategoria = azr.DameDatosCategoriaPorId(logroEquipo.id_categoria);
                    string nombreJornada = logroEquipo.nombre_jornada;

                    // Si no tenemos el nombre de la jornada lo cargamos.
                    if (string.IsNullOrEmpty(nombreJornada))
                    {
                        // A missing matchday name is fetched on demand, and the coroutine then
                        // yields one frame at a time until the operation ends.
                        azr.CargarJornada(logroEquipo.id_jornada);

                        while (!azr.OperacionCompleta())
                        {
                            yield return null;
                        }

                        // Only result code 0 stores the name and writes it back to the
                        // achievement, so later loads skip the fetch. On any other code the name
                        // stays empty for this row.
                        if (azr.CodigoOperacion() == 0)
                        {
                            nombreJornada = azr.DameDatosJornada().nombre;
                            logroEquipo.nombre_jornada = nombreJornada;
                            azr.ActualizarLogroAsync(logroEquipo);
                        }
                    }

                    // The trophy sprite comes from the category, not from the achievement itself.
                    registro.transform.Find("FondoTrofeo/Trofeo").GetComponent<Image>().sprite = azp.DameSprite(datosCategoria.sprite_trofeo, 8);

                    // For achievements the Spanish texts are chosen when idioma is 1.
                    if (idioma == 1)
                    {
                        registro.transform.Find("Datos").GetComponent<Text>().text = nombreJornada + "ª Jornada - " + datosCategoria.nombre;
                    }
                    else
                    {
                        registro.transform.Find("Datos").GetComponent<Text>().text = nombreJornada + "ª Tournament - " + datosCategoria.nombre_ingles;
                    }

                    Text textoPosicion = registro.transform.Find("Posicion").GetComponent<Text>();

                    if (idioma == 1)
                    {
                        // Only places 1 to 3 set a text; any other puesto keeps the prefab's text.
                        switch (logroEquipo.puesto)
                        {
                            case 1:
                                textoPosicion.text = "1ª Posición";
                                break;
                            case 2:
                                textoPosicion.text = "2ª Posición";
                                break;
                            case 3:
                                textoPosicion.text = "3ª Posición";
                                break;
                        }
                        registro.transform.Find("Puntos").GetComponent<Text>().text = "Puntos: " + logroEquipo.puntuacion.ToString();
                        // The "# ### ###" format groups digits with spaces, so 1234567 reads "1
                        // 234 567".
                        registro.transform.Find("Premio").GetComponent<Text>().text = "Premio: " + logroEquipo.cantidad_divisa.ToString("# ### ###");
                    }
                    else
                    {
                        switch (logroEquipo.puesto)
                        {
                            case 1:
                                textoPosicion.text = "1st Position";
                                break;
                            case 2:
                                textoPosicion.text = "2nd Position";
                                break;
                            case 3:
                                textoPosicion.text = "3rd Position";
                                break;
                        }
                        registro.transform.Find("Puntos").GetComponent<Text>().text = "Points: " + logroEquipo.puntuacion.ToString();
                        registro.transform.Find("Premio").GetComponent<Text>().text = "Prize: " + logroEquipo.cantidad_divisa.ToString("# ### ###");
                    }

                    registro.transform.Find("Divisa").GetComponent<Image>().sprite = CargarSpriteImagenDivisa(logroEquipo.tipo_divisa);

                    // One record is built per frame so that long lists do not stall a single
                    // frame.
                    yield return null;
                }
            }

            // The loading flag, spinner and background lock are released even when there were no
            // achievements.
            ban = false;
            azp.DesactivarEfectoCargando();
            azp.DesbloquearFondo();
        }

        // MostrarRegistrosAmigos()
        //  Función que crea los registros de la lista de amigos.
        private IEnumerator MostrarRegistrosAmigos()
        {
            // Borramos los registros anteriores.
            registros_amigos = GameObject.FindGameObjectsWithTag("RA").OrderBy(registro => registro.name).ToArray();
            for (int i = 0; i < registros_amigos.Length; i++)
            {
                Destroy(registros_amigos[i]);
            }

            // The friend count is read again on every pass of the loop.
            for (int i = 0; i < azr.DameNumAmigos(); i++)
            {
                GameObject contenedor = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/MenuRetar/PanelListaAmigos/Grid/Contenedor");
                GameObject registro = Instantiate(Resources.Load("Prefabs/RegistroAmigo", typeof(GameObject))) as GameObject;
                // Friend records are named from 1, and the name sort is by string, so "10" comes
                // before "2".
                registro.name = (i + 1).ToString();
                registro.transform.SetParent(contenedor.transform);
                registro.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
                registro.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                // The friend's id and name are both handed to the record's manager before the row
                // is shown.
                registro.GetComponent<GestorRegistroAmigo>().KiiIdEquipoAmigo(azr.DameEquipoAmigo(i).id_equipo_amigo);
                registro.GetComponent<GestorRegistroAmigo>().NombreEquipoAmigo(azr.DameEquipoAmigo(i).nombre_equipo_amigo);

                // Añadimos el Toggle al grupo Toggle.
                Toggle toggleAmigo = registro.GetComponent<Toggle>();
                // Sharing the container's ToggleGroup lets only one friend be selected at a time.
                toggleAmigo.group = contenedor.GetComponent<ToggleGroup>();
                Text textoEquipo = toggleAmigo.transform.Find("TextoEquipo").GetComponent<Text>();
                textoEquipo.text = azr.DameEquipoAmigo(i).nombre_equipo_amigo;
                toggleAmigo.interactable = true;

                // As with achievements, one friend record is created per frame.
                yield return null;
            }

            baz = false;
            // registros_amigos is rebuilt after the loop so that it holds the new records in name order.
            registros_amigos = GameObject.FindGameObjectsWithTag("RA").OrderBy(registro => registro.name).ToArray();
            azp.DesactivarEfectoCargando();
            azp.DesbloquearFondo();
        }
        #endregion
        #endregion
    }
}
