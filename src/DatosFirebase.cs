/*
 * Wraps the Firebase Realtime Database and Storage for the game. After Iniciar obtains the root
 * and named references, each Cargar method reads one node, parses every child with JsonUtility
 * into a cached list and its matching counter, and each Registrar, Actualizar or Eliminar method
 * serializes an object and writes or removes it at a path built from its ids. Two call styles
 * coexist. Methods returning Task<Estados> hand back the outcome directly. The void methods set
 * codigo_operacion to ERROR and operacion_completa to false, then set the flag from the Firebase
 * continuation, so callers poll OperacionCompleta and then read CodigoOperacion. All void
 * operations share that one pair of fields, so starting a second one before the first finishes
 * overwrites its status; the cached lists are read back through the Dame accessors once the
 * matching load has completed.
 */
using UnityEngine;
using System.Threading.Tasks;
using Firebase.Storage;
using Firebase.Database;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

namespace Drasarel 
{
    /// <summary>
    /// A MonoBehaviour so it can receive Start and OnDestroy and run the photo download coroutine.
    /// Start only resets cached values; every database and storage reference is assigned in
    /// Iniciar, which must run before any load, write or search, or the reference fields are still
    /// null.
    /// </summary>
    public class DatosFirebase : MonoBehaviour
    {
        /// <summary>
        /// Result codes. The Task-based methods return them, and the void methods store them in
        /// codigo_operacion for CodigoOperacion to report. Each void operation first sets ERROR, so
        /// a cancelled or faulted Firebase task, or a branch that sets no other code, leaves ERROR
        /// as the outcome once operacion_completa turns true.
        /// </summary>
        [HideInInspector]
        public enum Estados
        {
            JORNADA_CARGADA,
            BOT_ELIMINADO,
            CLASIFICACION_ELIMINADA,
            BOT_CARGADO,
            BOT_GENERADO,
            ID_GENERADO,
            EQUIPO_ELIMINADO,
            CATEGORIA_REGISTRADA,
            COMPETICION_REGISTRADA,
            DIVISA_REGISTRADA,
            EQUIPACION_REGISTRADA,
            FORMACION_REGISTRADA,
            HABILIDAD_REGISTRADA,
            JORNADA_REGISTRADA,
            MEJORA_REGISTRADA,
            NIVEL_REGISTRADO,
            OFERTA_REGISTRADA,
            PREMIO_REGISTRADO,
            PRODUCTO_TIENDA_REGISTRADO,
            BUNDLE_REGISTRADO,
            BEBIDA_REGISTRADA,
            DATOS_APP_REGISTRADOS,
            EXISTE_FOTO,
            FOTO_REGISTRADA,
            MEJORAS_CARGADAS,
            INVENTARIO_ELIMINADO,
            HABILIDADES_CARGADAS,
            DIVISAS_CARGADAS,
            LOGRO_REGISTRADO,
            CATEGORIAS_CARGADAS,
            COMPETICIONES_CARGADAS,
            CLASIFICACION_REGISTRADA,
            EQUIPO_REGISTRADO,
            NIVELES_CARGADO,
            MENSAJES_CARGADO,
            INVENTARIO_CARGADO,
            EQUIPO_ENCONTRADO,
            EQUIPO_NO_ENCONTRADO,
            INVENTARIO_REGISTRADO,
            ESTADISTICA_REGISTRADA,
            EQUIPO_CARGADO,
            CLASIFICACION_CARGADA,
            CLASIFICACION_NO_EXISTE,
            ESTADISTICA_CARGADA,
            DATOS_APP_CARGADOS,
            LOGROS_CARGADOS,
            AMIGO_REGISTRADO,
            AMIGOS_CARGADOS,
            AMIGO_ELIMINADO,
            OFERTAS_CARGADAS,
            BUNDLES_CARGADOS,
            EXISTE_AMIGO,
            EQUIPACIONES_CARGADAS,
            FORMACIONES_CARGADAS,
            TIENDA_CARGADA,
            ERROR,
            BEBIDAS_CARGADAS,
            PREMIOS_CARGADOS
        }
        /// <summary>
        /// Page size for the ranking: CargarClasificaciones passes it to LimitToLast, so at most 10
        /// classification entries are cached per call.
        /// </summary>
        [HideInInspector] public const int ELEMENTOS_PAGINA = 10;
        [HideInInspector] public const int MAX_BOTS = 100;
        /// <summary>
        /// Replaced by a fresh DatosOferta at the start of every CargarOfertas and then by each
        /// accepted offer whose id_categoria is 0, so it ends up holding the last such offer in
        /// snapshot order, or the empty one if none passed the filters.
        /// </summary>
        public DatosOferta oferta_general = new DatosOferta();
        /// <summary>
        /// Keyed by team id and rebuilt by CargarEquiposAmigosAsync: one entry for the requested
        /// team and one per friend, friends numbered through pos from 1 in the order the snapshot
        /// lists them; a repeated friend id overwrites its earlier entry.
        /// </summary>
        public Dictionary<string, EquipoAmigoInfo> dicAmigosEquipos = new Dictionary<string, EquipoAmigoInfo>();
        private int turno_guardado;
        /// <summary>
        /// Each num_ counter mirrors the size of its cached list and is the loop bound for that
        /// list's lookups. Every load resets it to 0 before the query and adds one per parsed
        /// child, so after a failed load it stays 0 and the lookups find nothing instead of
        /// touching the null list.
        /// </summary>
        private int num_amigos;
        private int num_elemento_inventario;
        private int num_elementos_bundles;
        private int num_logros_equipo;
        private int num_elementos_clasificaciones;
        private int num_competiciones;
        private int num_elementos_divisas;
        private int num_elementos_equipaciones;
        private int num_elementos_formaciones;
        private int num_elementos_habilidades;
        private int num_elementos_ofertas;
        private int num_todos_logros;
        private int num_elementos_tienda;
        private int num_elementos_niveles;
        private int num_elementos_premios;
        private int num_elementos_mejoras;
        private int num_elementos_bebidas;
        /// <summary>
        /// Lowest puesto among the team's achievements as computed by CargarLogrosEquipoAsync, 0
        /// when the team has none; CargarTodosLogros also resets it to 0.
        /// </summary>
        private int mayor_logro_conseguido;
        /// <summary>
        /// Counts of inventory items with tipo_producto 2 and 1, rebuilt by CargarInventario and
        /// reset to 0 there and in Start.
        /// </summary>
        private int total_equipaciones;
        private int total_formaciones;
        /// <summary>
        /// Highest id_producto among inventory items with tipo_producto 6, floored at 1:
        /// CargarInventario starts it at 1 and raises it only for larger ids.
        /// </summary>
        private int mayor_id_habilidad;
        /// <summary>
        /// One-based rank of the requested team set by CargarClasificaciones; 0 until that call
        /// succeeds.
        /// </summary>
        private int posicion_equipo_en_clasificacion;
        /// <summary>
        /// Completion flag for the void operations: false while a request is pending, true once its
        /// continuation ran, whatever the outcome; codigo_operacion tells success from failure.
        /// </summary>
        private bool operacion_completa;
        /// <summary>
        /// Start clears it and a successful CargarTiendaAsync sets it; a later failed reload
        /// returns ERROR without clearing it.
        /// </summary>
        private bool tienda_cargada;
        private string user_id;
        /// <summary>
        /// Id and name of the team found by the last successful Buscar call; BuscarEquipoPorEmail
        /// clears both first, the other searches leave old values in place when nothing is found.
        /// </summary>
        private string id_equipo_buscado;
        private string nombre_equipo_buscado;
        private DatosJornada datos_jornada;
        private DatosApp datos_app;
        private DatosEquipo datos_equipo;
        /// <summary>
        /// Lowest-xp bot of a category as chosen by CargarBotAsync, or null when none matched;
        /// dame_datos_equipo also looks it up by id.
        /// </summary>
        private DatosEquipo datos_equipo_bot;
        private EstadisticaEquipo estadistica_equipo;
        private DatosClasificacion datos_clasificacion;
        /// <summary>
        /// Root of Firebase Storage, under which profile pictures are kept at "fotos/" plus the
        /// team id.
        /// </summary>
        private StorageReference app_fotos;
        private DatabaseReference databaseReference;
        private Estados codigo_operacion;
        private FotoPerfil foto_perfil;
        private Texture2D foto_perfil_fb;
        private List<DatosClasificacion> clasificaciones;
        private List<DatosAmigo> amigos;
        private List<LogroEquipo> logros_equipo;
        private List<LogroEquipo> logros;
        private List<DatosEquipacion> equipaciones;
        private List<DatosFormacion> formaciones;
        private List<DatosBebida> bebidas;
        private List<ProductoTienda> tienda;
        private List<DatosBundle> bundles;
        private List<DatosOferta> ofertas;
        private List<DatosInventario> inventario;
        private List<DatosNivel> niveles;
        private List<DatosCompeticion> competiciones;
        private List<DatosCategoria> categorias;
        private List<DatosPremio> premios;
        private List<DatosDivisa> divisas;
        private List<DatosHabilidad> habilidades;
        private List<NivelMejora> mejoras;
        private List<DatosNivelMejoraFee> mejoras_fee;
        private List<DatosSubproductoFee> subproductos_fee;
        /// <summary>
        /// Named database references assigned in Iniciar; the two counter references also carry the
        /// ValueChanged handlers that OnDestroy removes.
        /// </summary>
        private DatabaseReference reference_equipos;
        private DatabaseReference reference_app;
        private DatabaseReference reference_clasificacion;
        private DatabaseReference reference_contador_invitados;
        private DatabaseReference reference_contador_bot;
        private DatabaseReference reference_equipos_bot;
        /// <summary>
        /// Child names under the database root; several methods write the same names as literals,
        /// so a rename has to touch both.
        /// </summary>
        private const string REFERENCIA_JORNADAS = "jornadas";
        private const string REFERENCIA_ESTADISTICAS = "estadisticas";
        private const string REFERENCIA_LOGROS = "logros";
        private const string REFERENCIA_AMIGOS = "amigos";
        private const string REFERENCIA_OFERTAS = "ofertas";
        private const string REFERENCIA_EQUIPACIONES = "equipaciones";
        private const string REFERENCIA_FORMACIONES = "formaciones";
        private const string REFERENCIA_TIENDA = "tienda";
        private const string REFERENCIA_BUNDLES = "bundles";
        private const string REFERENCIA_INVENTARIO = "inventario";
        private const string REFERENCIA_NIVELES = "niveles";
        private const string REFERENCIA_BEBIDAS = "bebidas";
        private const string REFERENCIA_COMPETICIONES = "competiciones";
        private const string REFERENCIA_CATEGORIAS = "categorias";
        private const string REFERENCIA_PREMIOS = "premios";
        private const string REFERENCIA_DIVISAS = "divisas";
        private const string REFERENCIA_HABILIDADES = "habilidades";
        private const string REFERENCIA_MEJORAS = "mejoras";
        private const string REFERENCIA_MEJORAS_FEE = "mejoras_fee";
        private const string REFERENCIA_SUBPRODUCTOS_FEE = "subproductos_fee";
        private const string REFERENCIA_FOTOS = "fotos";

        /// <summary>
        /// Unity calls this before the first frame. Only counters and caches are reset here;
        /// contador_invitados starts at 1 and mayor_id_habilidad at 1, matching the floors the
        /// loaders use.
        /// </summary>
        void Start()
        {
            datos_equipo_bot = null;
            id_servidor_versus = 0;
            contador_invitados = 1;
            total_equipaciones = 0;
            total_formaciones = 0;
            num_elemento_inventario = 0;
            num_elementos_tienda = 0;
            inventario = null;
            categorias = null;
            mayor_id_habilidad = 1;
            tienda_cargada = false;
        }

        /// <summary>
        /// Serializes the item and writes it at inventario/&lt;id_equipo&gt;/&lt;id&gt;, replacing
        /// any item with that id. The SetRawJsonValueAsync task is not awaited inside Task.Run, so
        /// the returned Task finishes once the write has been issued and does not carry its
        /// outcome.
        /// </summary>
        public Task RegistrarInventarioAsync(DatosInventario datos_inventario)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_inventario);
                databaseReference.Child(REFERENCIA_INVENTARIO).Child(datos_inventario.id_equipo).Child(datos_inventario.id.ToString()).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Reads amigos/&lt;id_equipo&gt; and returns AMIGOS_CARGADOS or ERROR. The counters and
        /// list are cleared before the query, so while it runs ExisteAmigo and DameNumAmigos report
        /// no friends.
        /// </summary>
        public Task<Estados> CargarEquiposAmigosAsync(string id_equipo)
        {
            num_amigos = 0;
            amigos = null;
            return databaseReference.Child("amigos").Child(id_equipo).GetValueAsync().ContinueWith((task) =>
            {
                if (task.IsCanceled)
                {
                    return Estados.ERROR;
                }
                if (task.IsFaulted)
                {
                    return Estados.ERROR;
                }
                // Both caches are rebuilt only on success; a failed read leaves amigos null and
                // the previous dictionary untouched.
                amigos = new List<DatosAmigo>();
                dicAmigosEquipos = new Dictionary<string, EquipoAmigoInfo>();
                // The requested team's own entry gets a name only when it is the team cached in
                // datos_equipo; for any other id its nombre is null.
                dicAmigosEquipos[id_equipo] = new EquipoAmigoInfo { id = id_equipo, nombre = this.datos_equipo != null && id_equipo.Equals(this.datos_equipo.id_equipo) ? this.datos_equipo.nombre : null };
                foreach (DataSnapshot child in task.Result.Children)
                {
                    string value = child.GetRawJsonValue();
                    DatosAmigo datos_equipo = JsonUtility.FromJson<DatosAmigo>(value);
                    amigos.Add(datos_equipo);
                    num_amigos++;
                    // num_amigos has already been incremented, so the first friend gets pos 1, the
                    // second pos 2, and so on.
                    dicAmigosEquipos[datos_equipo.id_equipo_amigo] = new EquipoAmigoInfo { id = datos_equipo.id_equipo_amigo, nombre = datos_equipo.nombre_equipo_amigo, pos = num_amigos };
                }
                return Estados.AMIGOS_CARGADOS;
            });
        }

        public bool SiTiendaCargada()
        {
            return tienda_cargada;
        }

        /// <summary>
        /// Reads the shop ordered by cantidad_divisa, so the cached list keeps that ascending
        /// order; DameProductoTienda indexes it by position.
        /// </summary>
        public Task<Estados> CargarTiendaAsync() 
        {
            tienda = null;
            num_elementos_tienda = 0;
            return databaseReference.Child(REFERENCIA_TIENDA).OrderByChild("cantidad_divisa").GetValueAsync().ContinueWith((task) =>
            {
                if (task.IsCanceled)
                {
                    return Estados.ERROR;
                }
                if (task.IsFaulted)
                {
                    return Estados.ERROR;
                }
                tienda = new List<ProductoTienda>();              
                foreach (DataSnapshot child in task.Result.Children)
                {
                    string value = child.GetRawJsonValue();
                    ProductoTienda producto = JsonUtility.FromJson<ProductoTienda>(value);
                    // Products whose disponible flag is false are dropped here, so
                    // num_elementos_tienda counts only those offered; of 5 products with 2
                    // unavailable, 3 are cached.
                    if (producto.disponible)
                    {
                        tienda.Add(producto);
                        num_elementos_tienda++;
                    }
                }
                // Set only on this success path; callers use SiTiendaCargada to skip reloading.
                tienda_cargada = true;
                return Estados.TIENDA_CARGADA;
            });
        }

        /// <summary>
        /// Reads logros/&lt;id_equipo&gt;, caching each achievement and the best placement in
        /// mayor_logro_conseguido.
        /// </summary>
        public Task<Estados> CargarLogrosEquipoAsync(string id_equipo)
        {
            logros_equipo = null;
            num_logros_equipo = 0;
            mayor_logro_conseguido = 0;
            return databaseReference.Child("logros").Child(id_equipo).GetValueAsync().ContinueWith((task) =>
            {
                if (task.IsCanceled)
                {
                    return Estados.ERROR;
                }
                if (task.IsFaulted)
                {
                    return Estados.ERROR;
                }
                logros_equipo = new List<LogroEquipo>();
                foreach (DataSnapshot child in task.Result.Children)
                {
                    string value = child.GetRawJsonValue();
                    LogroEquipo logro_equipo = JsonUtility.FromJson<LogroEquipo>(value);
                    logros_equipo.Add(logro_equipo);
                    num_logros_equipo++;
                    // The first achievement seeds the value and later ones replace it only with a
                    // lower puesto: placements 3, 1, 2 leave 1.
                    if (mayor_logro_conseguido == 0)
                    {
                        mayor_logro_conseguido = logro_equipo.puesto;
                    }
                    else if (logro_equipo.puesto < mayor_logro_conseguido)
                    {
                        mayor_logro_conseguido = logro_equipo.puesto;
                    }
                }
                return Estados.LOGROS_CARGADOS;
            });
        }
        /// <summary>
        /// Looks up a team whose "nombre" child equals the argument and keeps the first match. On a
        /// match it replaces datos_equipo, the same field RegistrarDatosEquipo and
        /// CargarDatosEquipo fill, so the cached own team is overwritten by the found team.
        /// </summary>
        public void BuscarEquipoPorNombre(string nombre_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_equipos.OrderByChild("nombre").EqualTo(nombre_equipo).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    // A name query can return several teams; only the first child in snapshot
                    // order is used.
                    if (snapshot.ChildrenCount > 0)
                    {
                        string value = snapshot.Children.ElementAt(0).GetRawJsonValue();
                        datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                        id_equipo_buscado = datos_equipo.id_equipo;
                        nombre_equipo_buscado = datos_equipo.nombre;
                        codigo_operacion = Estados.EQUIPO_ENCONTRADO;
                        operacion_completa = true;
                    }
                    else
                    {
                        codigo_operacion = Estados.EQUIPO_NO_ENCONTRADO;
                        operacion_completa = true;
                    }
                }
            });
        }

        /// <summary>
        /// Polling version of CargarClasificacionEquipoAsync: reads
        /// clasificacion/&lt;jornada&gt;/&lt;categoria&gt;/&lt;equipo&gt;, for example "12/3/abc"
        /// for jornada 12, categoria 3, team abc, and reports CLASIFICACION_CARGADA or
        /// CLASIFICACION_NO_EXISTE.
        /// </summary>
        public void CargarClasificacionEquipo(int id_jornada, int id_categoria, string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            // Cleared before the query so DameDatosClasificacionEquipo returns null unless this
            // read found an entry.
            datos_clasificacion = null;
            reference_clasificacion.Child(id_jornada + "/" + id_categoria + "/" + id_equipo).GetValueAsync().ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    // A missing node is not a failure: the operation completes with
                    // CLASIFICACION_NO_EXISTE and datos_clasificacion stays null.
                    if (snapshot.Exists){
                        string value = snapshot.GetRawJsonValue();
                        datos_clasificacion = JsonUtility.FromJson<DatosClasificacion>(value);
                        operacion_completa = true;
                        codigo_operacion = Estados.CLASIFICACION_CARGADA;
                    }
                    else
                    {
                        operacion_completa = true;
                        codigo_operacion = Estados.CLASIFICACION_NO_EXISTE;
                    }

                }

            });
        }

        /// <summary>
        /// Same path and outcome codes as CargarClasificacionEquipo, but the code is returned
        /// instead of stored, so it does not disturb a pending void operation.
        /// </summary>
        public Task<Estados> CargarClasificacionEquipoAsync(int id_jornada, int id_categoria, string id_equipo)
        {
            datos_clasificacion = null;
            return reference_clasificacion.Child(id_jornada + "/" + id_categoria + "/" + id_equipo).GetValueAsync().ContinueWith((task) =>
            {
                if (task.IsCanceled)
                {
                    return Estados.ERROR;
                }
                if (task.IsFaulted)
                {
                    return Estados.ERROR;
                }
                DataSnapshot snapshot = task.Result;
                if (snapshot.Exists)
                {
                    string value = snapshot.GetRawJsonValue();
                    datos_clasificacion = JsonUtility.FromJson<DatosClasificacion>(value);
                    return Estados.CLASIFICACION_CARGADA;
                }
                else
                {
                    return Estados.CLASIFICACION_NO_EXISTE;
                }
            });
        }

        /// <summary>
        /// Issues the removal of inventario/&lt;id_equipo&gt;/&lt;id_articulo&gt; and, without
        /// waiting for it, drops the first cached item with that id and decrements the counter so
        /// both stay in step.
        /// </summary>
        public Task EliminarDatosInventarioAsync(string id_equipo, long id_articulo)
        {
            return Task.Run(() =>
            {
                databaseReference.Child("inventario").Child(id_equipo).Child(id_articulo.ToString()).RemoveValueAsync();
                // The loop stops after the first match, so at most one cached item is removed per
                // call.
                for(int i = 0; i < num_elemento_inventario; i++)
                {
                    if(inventario[i].id == id_articulo)
                    {
                        inventario.RemoveAt(i);
                        num_elemento_inventario--;
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Queries equipos_bot for bots whose id_categoria equals the argument and keeps the one
        /// with the least xp.
        /// </summary>
        public Task<Estados> CargarBotAsync(int id_categoria)
        {
            datos_equipo_bot = null;           
            return reference_equipos_bot.OrderByChild("id_categoria").EqualTo(id_categoria).GetValueAsync().ContinueWith((task) =>
            {
                if (task.IsCanceled)
                {
                    return Estados.ERROR;
                }
                if (task.IsFaulted)
                {
                    return Estados.ERROR;
                }
                foreach (DataSnapshot child in task.Result.Children)
                {
                    string value = child.GetRawJsonValue();
                    DatosEquipo datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                    // Ties keep the earlier bot: with xp 50, 30, 30 the second bot is chosen and
                    // the third, not strictly lower, is ignored. Each kept bot is the result of
                    // Clone on the parsed object.
                    if (datos_equipo_bot == null)
                    {
                        datos_equipo_bot = (DatosEquipo)datos_equipo.Clone();
                    }
                    else if (datos_equipo.xp < datos_equipo_bot.xp)
                    {
                        datos_equipo_bot = (DatosEquipo) datos_equipo.Clone();
                    }                    
                }
                // Reached also when the category has no bot; the result is then BOT_CARGADO with
                // datos_equipo_bot left null, which DameEquipoBotDisponible returns.
                return Estados.BOT_CARGADO;
            });
        }

        /// <summary>
        /// Writes the whole entry at
        /// clasificacion/&lt;id_jornada&gt;/&lt;id_categoria&gt;/&lt;id_equipo&gt;, replacing every
        /// field of an existing one; it uses the same path as RegistrarClasificacionAsync and
        /// ActualizarDatosClasificacionAsync.
        /// </summary>
        public Task ActualizarClasificacionAsync(DatosClasificacion datos_clasificacion)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_clasificacion);
                reference_clasificacion.Child(datos_clasificacion.id_jornada.ToString()).Child(datos_clasificacion.id_categoria.ToString()).Child(datos_clasificacion.id_equipo).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Same write as ActualizarClasificacionAsync; SetRawJsonValueAsync creates the node when
        /// absent and replaces it otherwise.
        /// </summary>
        public Task RegistrarClasificacionAsync(DatosClasificacion datos_clasificacion)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_clasificacion);
                reference_clasificacion.Child(datos_clasificacion.id_jornada.ToString()).Child(datos_clasificacion.id_categoria.ToString()).Child(datos_clasificacion.id_equipo).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Replaces the bot's record at equipos_bot/&lt;id_equipo&gt;; the cached datos_equipo_bot
        /// is not updated.
        /// </summary>
        public Task ActualizarDatosEquipoBotAsync(DatosEquipo datos_equipo)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_equipo);
                reference_equipos_bot.Child(datos_equipo.id_equipo).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Replaces the team's record at equipos/&lt;id_equipo&gt;; the cached datos_equipo is not
        /// updated.
        /// </summary>
        public Task ActualizarDatosEquipoAsync(DatosEquipo datos_equipo)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_equipo);
                reference_equipos.Child(datos_equipo.id_equipo).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Replaces estadisticas/&lt;id_equipo&gt;; the cached estadistica_equipo keeps its
        /// previous value.
        /// </summary>
        public Task ActualizarEstadisticaEquipoAsync(EstadisticaEquipo datos_estadisticas)
        {
            return Task.Run(() =>
            {
                string json = JsonUtility.ToJson(datos_estadisticas);
                databaseReference.Child(REFERENCIA_ESTADISTICAS).Child(datos_estadisticas.id_equipo).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Same write as ActualizarClasificacionAsync, at the same jornada/categoria/equipo path.
        /// </summary>
        public Task ActualizarDatosClasificacionAsync(DatosClasificacion datos_clasificacion)
        {
            return Task.Run(() => {
                string json = JsonUtility.ToJson(datos_clasificacion);
                reference_clasificacion.Child(datos_clasificacion.id_jornada.ToString()).Child(datos_clasificacion.id_categoria.ToString()).Child(datos_clasificacion.id_equipo).SetRawJsonValueAsync(json);
            });  
        }

        /// <summary>
        /// Removes equipos_bot/&lt;id_equipo&gt; and reports BOT_ELIMINADO once the removal task
        /// completes; a cancelled or faulted removal leaves ERROR.
        /// </summary>
        public void EliminarBot(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            DatabaseReference reference;
            reference = reference_equipos_bot.Child(id_equipo);
            if (reference != null)
            {
                reference.RemoveValueAsync().ContinueWith(task => {
                    if (task.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsCompleted)
                    {
                        operacion_completa = true;
                        codigo_operacion = Estados.BOT_ELIMINADO;
                        return;
                    }
                });
            }
            else
            {
                operacion_completa = true;
            }
        }

        /// <summary>
        /// Bot chosen by the last CargarBotAsync, or null if none matched or none was loaded.
        /// </summary>
        public DatosEquipo DameEquipoBotDisponible()
        {
            return datos_equipo_bot;
        }

        //Contador Bots
        private int id_servidor_versus;
        public int DameIdBotDisponible()
        {
            return id_servidor_versus;
        }

        private void NuevoValorContadorBot(object sender, ValueChangedEventArgs e)
        {
        }

        //Contador Invitados

        private int contador_invitados;
        public int DameContadorInvitados()
        {
            return contador_invitados;
        }

        /// <summary>
        /// Atomically increments the contador_bot node through a transaction and stores the
        /// committed value, so concurrent clients each receive a different number. Read it with
        /// DameIdBotDisponible once the poll reports BOT_GENERADO.
        /// </summary>
        public void BuscarIdBotDisponible()
        {
            id_servidor_versus = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_contador_bot.RunTransaction(buscarIDContadorBotTransaccion)
                .ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    // The snapshot returned by RunTransaction holds the committed value, for
                    // example "42", which is parsed as an int.
                    id_servidor_versus = int.Parse(snapshot.GetRawJsonValue());
                    codigo_operacion = Estados.BOT_GENERADO;
                    operacion_completa = true;
                }
            });
        }

        /// <summary>
        /// Transaction body: a missing node counts as 0, so the first caller commits 1; a stored 41
        /// becomes 42. Firebase may run it again with fresh data if another client wrote first.
        /// </summary>
        private TransactionResult buscarIDContadorBotTransaccion(MutableData mutableData)
        {
            int value = mutableData.Value == null ? 0 : int.Parse(mutableData.Value.ToString());
            value++;
            mutableData.Value = value;
            return TransactionResult.Success(mutableData);
        }
        /// <summary>
        /// Increments the shared "contador" node through a transaction and stores the committed
        /// value in contador_invitados, reporting ID_GENERADO.
        /// </summary>
        public void GenerarIDEquipoInvitado()
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_contador_invitados.RunTransaction(buscarIDEquipoInvitadoTransaccion)
                .ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    contador_invitados = int.Parse(snapshot.GetRawJsonValue());
                    codigo_operacion = Estados.ID_GENERADO;
                    operacion_completa = true;
                }
            });
        }

        /// <summary>
        /// Guest numbers cycle through 1 to 999: a missing node gives 1 and 998 gives 999.
        /// </summary>
        TransactionResult buscarIDEquipoInvitadoTransaccion(MutableData mutableData)
        {
            int value = mutableData.Value == null ? 0 : int.Parse(mutableData.Value.ToString());
            value++;
            // When the increment reaches 1000, as from 999, the counter restarts at 1, so 0 and
            // 1000 are never committed.
            if (value >= 1000)
            {
                value = 1;
            }
            mutableData.Value = value;
            return TransactionResult.Success(mutableData);
        }

        /// <summary>
        /// Keeps contador_invitados in step with the database whenever "contador" changes; events
        /// carrying an error or an absent node are ignored and the old value stays.
        /// </summary>
        private void NuevoValorContadorInvitados(object sender, ValueChangedEventArgs e)
        {
            if (e.DatabaseError == null && e.Snapshot.Exists)
            {
                contador_invitados = int.Parse(e.Snapshot.GetRawJsonValue());
            }
        }

        /// <summary>
        /// Detaches both listeners added in Iniciar so the database stops calling into a destroyed
        /// component.
        /// </summary>
        private void OnDestroy()
        {
            reference_contador_invitados.ValueChanged -= NuevoValorContadorInvitados;
            reference_contador_bot.ValueChanged -= NuevoValorContadorBot;
        }
        /// <summary>
        /// Binds every reference the other methods use and subscribes to both counters.
        /// DatosFirebasePreparada becomes true after this runs; calling it twice adds the listeners
        /// twice.
        /// </summary>
        public void Iniciar()
        {
            databaseReference = FirebaseDatabase.DefaultInstance.RootReference;
            app_fotos = Firebase.Storage.FirebaseStorage.DefaultInstance.RootReference;

            reference_equipos = FirebaseDatabase.DefaultInstance.GetReference("equipos");
            reference_app = FirebaseDatabase.DefaultInstance.GetReference("app");
            reference_clasificacion = FirebaseDatabase.DefaultInstance.GetReference("clasificacion");
            reference_contador_invitados = FirebaseDatabase.DefaultInstance.GetReference("contador");
            reference_contador_bot = FirebaseDatabase.DefaultInstance.GetReference("contador_bot");
            reference_equipos_bot = FirebaseDatabase.DefaultInstance.GetReference("equipos_bot");
            
            reference_contador_invitados.ValueChanged += NuevoValorContadorInvitados;
            reference_contador_bot.ValueChanged += NuevoValorContadorBot;
        }
       
        /// <summary>
        /// Texture from the last completed DescargarFoto, or null if none finished.
        /// </summary>
        public Texture2D DameFotoPerfilFacebook()
        {
            return foto_perfil_fb;
        }
        
        /// <summary>
        /// Coroutine that downloads the image at url with WWW and keeps its texture; it ends by
        /// setting operacion_completa, finishing the operation CargarFotoFacebook began.
        /// </summary>
        IEnumerator<System.Object> DescargarFoto(string url)
        {
            bool sin_foto = false;
            WWW www = new WWW(url);
            // Suspends the coroutine until the download finishes, so the texture below is read
            // only after the response arrived.
            yield return www;
            if (www == null)
            {
                sin_foto = true;
            }
            else
            {
                // The texture is taken before Dispose releases the request.
                foto_perfil_fb = www.texture;
                www.Reset();
                www.Dispose();
            }
            if (!sin_foto)
            {
                codigo_operacion = Estados.EXISTE_FOTO;
            }
            operacion_completa = true;
        }

        /// <summary>
        /// Reads fotos/&lt;id_equipo&gt;; when a record exists it starts DescargarFoto on its
        /// storage_ref URL and leaves operacion_completa false until the coroutine finishes. The
        /// continuation is scheduled with FromCurrentSynchronizationContext so StartCoroutine runs
        /// on the Unity main thread, which holds only if this method is called from that thread.
        /// </summary>
        public void CargarFotoFacebook(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_FOTOS).Child(id_equipo).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    // With no children there is no photo record, and the operation completes with
                    // ERROR without touching foto_perfil_fb.
                    if (snapshot.ChildrenCount > 0)
                    {
                        string value = snapshot.GetRawJsonValue();
                        foto_perfil = JsonUtility.FromJson<FotoPerfil>(value);
                        StartCoroutine(DescargarFoto(foto_perfil.storage_ref));
                    }
                    else
                    {
                        operacion_completa = true;
                        return;
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Uploads the bytes to imageRef, then waits on GetDownloadUrlAsync through .Result and
        /// records the URL in fotos/&lt;id_equipo&gt; so CargarFotoFacebook can fetch it later.
        /// </summary>
        private void TerminarRegistrarFotoFacebook(StorageReference imageRef, string id_equipo, byte[] bytes)
        {
            imageRef.PutBytesAsync(bytes).ContinueWith((Task<StorageMetadata> task_2) =>
            {
                if (task_2.IsCanceled)
                {
                    operacion_completa = true;
                }
                else if (task_2.IsFaulted)
                {
                    operacion_completa = true;
                }
                else if (task_2.IsCompleted)
                {
                    // A faulted or cancelled URL request yields an empty string, which is still
                    // written into storage_ref.
                    string url_descarga = imageRef.GetDownloadUrlAsync().ContinueWith(task_url => task_url.IsFaulted || task_url.IsCanceled ? "" : task_url.Result.ToString()).Result;
                    foto_perfil = new FotoPerfil();
                    foto_perfil.id_equipo = id_equipo;
                    foto_perfil.storage_ref = url_descarga;
                    string json = JsonUtility.ToJson(foto_perfil);
                    // The record write is issued without waiting, and FOTO_REGISTRADA is set right
                    // after.
                    databaseReference.Child("fotos").Child(id_equipo).SetRawJsonValueAsync(json);
                    codigo_operacion = Estados.FOTO_REGISTRADA;
                    operacion_completa = true;
                }
            });
        }

        /// <summary>
        /// Stores a new profile picture at fotos/&lt;id_equipo&gt; in Storage: the old file is
        /// deleted first and the upload follows in TerminarRegistrarFotoFacebook.
        /// </summary>
        public void RegistrarFotoFacebook(string id_equipo, byte[] bytes)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            // Null bytes end the operation at once with ERROR.
            if (bytes == null)
            {
                operacion_completa = true;
                return;
            }
            StorageReference imageRef = app_fotos.Child("fotos/" + id_equipo);
            if (imageRef != null)
            {
                imageRef.DeleteAsync().ContinueWith(task => {
                    if (task.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    // A faulted delete, such as when no earlier picture exists, still proceeds to
                    // the upload; only a cancelled delete stops the operation.
                    if (task.IsFaulted)
                    {
                        TerminarRegistrarFotoFacebook(imageRef, id_equipo, bytes);
                        return;
                    }
                    if (task.IsCompleted)
                    {
                        TerminarRegistrarFotoFacebook(imageRef, id_equipo, bytes);
                        return;
                    }
                });
            }
            else
            {
                operacion_completa = true;
                return;
            }
        
        }
    
        /// <summary>
        /// Linear search of the loaded competitions by exact, case-sensitive name; null when none
        /// matches or the list was never loaded.
        /// </summary>
        public DatosCompeticion DameDatosCompeticionPorNombre(string nombre){
            for(int i = 0; i < num_competiciones; i++){
                if(competiciones[i].nombre.Equals(nombre)){
                    return competiciones[i];
                }
            }
            return null;
        }

        public int DameNumBundles()
        {
            return num_elementos_bundles;
        }

        /// <summary>
        /// Indexes by list position, valid for 0 to DameNumBundles() - 1.
        /// </summary>
        public DatosBundle DameDatosBundle(int pos)
        {
            return bundles[pos];
        }

        /// <summary>
        /// Returns the first loaded bundle with the given tipo, or null.
        /// </summary>
        public DatosBundle DameDatosBundlePorTipo(int tipo)
        {
            for (int i = 0; i < num_elementos_bundles; i++)
            {
                if(bundles[i].tipo == tipo){
                    return bundles[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Loads every level from "niveles" into the cache read by DameDatosNivel; reports
        /// NIVELES_CARGADO.
        /// </summary>
        public void CargarNiveles()
        {
            niveles = null;           
            num_elementos_niveles = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child("niveles").GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    niveles = new List<DatosNivel>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosNivel nivel = JsonUtility.FromJson<DatosNivel>(value);
                        niveles.Add(nivel);
                        num_elementos_niveles++;
                    }
                    codigo_operacion = Estados.NIVELES_CARGADO;
                    operacion_completa = true;
                    return;
                }
                
            });
        }

        /// <summary>
        /// Builds the offers shown for one category. The filters read the cached inventory, so
        /// CargarInventario has to finish first; with no inventory loaded num_elemento_inventario
        /// is 0 and nothing is excluded for ownership.
        /// </summary>
        public void CargarOfertas(int id_categoria)
        {
            ofertas = null;
            oferta_general = new DatosOferta();
            num_elementos_ofertas = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_OFERTAS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    ofertas = new List<DatosOferta>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosOferta oferta = JsonUtility.FromJson<DatosOferta>(value);
                        // An offer is kept only if it is available, meant for this category or for
                        // all (id_categoria 0), already started and not yet ended, with days
                        // compared as UTC day of the year.
                        if (oferta.disponible)
                        {
                            if (oferta.id_categoria == id_categoria || oferta.id_categoria == 0)
                            {
                                // dia_fin -1 means no end day. On day 45, an offer with dia_inicio
                                // 40 and dia_fin 50 passes, while one with dia_fin 44 or
                                // dia_inicio 46 is dropped.
                                if (oferta.dia_fin == -1 || oferta.dia_fin >= DateTime.UtcNow.DayOfYear)
                                {
                                    if (oferta.dia_inicio <= DateTime.UtcNow.DayOfYear)
                                    {
                                        bool añadir_oferta = true;
                                        // An inventory item with tipo_producto 8 whose id_producto
                                        // equals the offer id excludes it outright.
                                        if (ExisteOfertaEnInventario(oferta.id))
                                        {
                                            añadir_oferta = false;
                                        }
                                        else
                                        {
                                            // Products of type 1 or 2 in the pack exclude the
                                            // offer when the team already owns the same tipo and
                                            // id; other types are never checked against the
                                            // inventory.
                                            if (oferta.tipo_producto_1 == 2 || oferta.tipo_producto_1 == 1)
                                            {
                                                if (ExisteProductoEnInventario(oferta.tipo_producto_1, oferta.id_producto_1))
                                                {
                                                    añadir_oferta = false;
                                                }
                                            }
                                            // productos_pack decides how many product slots count:
                                            // 1 checks only the first, 2 the first two, 3 all
                                            // three.
                                            if (oferta.productos_pack > 1)
                                            {
                                                if (oferta.tipo_producto_2 == 2 || oferta.tipo_producto_2 == 1)
                                                {
                                                    if (ExisteProductoEnInventario(oferta.tipo_producto_2, oferta.id_producto_2))
                                                    {
                                                        añadir_oferta = false;
                                                    }
                                                }
                                            }
                                            if (oferta.productos_pack == 3)
                                            {
                                                if (oferta.tipo_producto_3 == 2 || oferta.tipo_producto_3 == 1)
                                                {
                                                    if (ExisteProductoEnInventario(oferta.tipo_producto_3, oferta.id_producto_3))
                                                    {
                                                        añadir_oferta = false;
                                                    }
                                                }
                                            }
                                        }
                                        if (añadir_oferta)
                                        {
                                            ofertas.Add(oferta);
                                            num_elementos_ofertas++;
                                            // When several accepted offers have id_categoria 0,
                                            // the last one in snapshot order becomes
                                            // oferta_general.
                                            if (oferta.id_categoria == 0)
                                            {
                                                oferta_general = oferta;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    codigo_operacion = Estados.OFERTAS_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every bundle; asset_bundle is cleared on each parsed entry so no loaded asset is
        /// carried in from the JSON.
        /// </summary>
        public void CargarBundles(){
            bundles = null;
            num_elementos_bundles = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_BUNDLES).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    bundles = new List<DatosBundle>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosBundle datos_bundle = JsonUtility.FromJson<DatosBundle>(value);
                        datos_bundle.asset_bundle = null;
                        bundles.Add(datos_bundle);
                        num_elementos_bundles++;
                    }
                    codigo_operacion = Estados.BUNDLES_CARGADOS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every skill into the cache read by DameDatosHabilidadPorId; reports
        /// HABILIDADES_CARGADAS.
        /// </summary>
        public void CargarHabilidades()
        {
            habilidades = null;
            num_elementos_habilidades = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_HABILIDADES).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    habilidades = new List<DatosHabilidad>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosHabilidad habilidad = JsonUtility.FromJson<DatosHabilidad>(value);
                        habilidades.Add(habilidad);
                        num_elementos_habilidades++;
                    }
                    codigo_operacion = Estados.HABILIDADES_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every prize; DameDatosPremio then returns the first prize of a category.
        /// </summary>
        public void CargarPremios()
        {
            premios = null;
            num_elementos_premios = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_PREMIOS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    premios = new List<DatosPremio>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosPremio datos_premios = JsonUtility.FromJson<DatosPremio>(value);
                        premios.Add(datos_premios);
                        num_elementos_premios++;
                    }
                    codigo_operacion = Estados.PREMIOS_CARGADOS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every currency into the cache read by DameDatosDivisaPorId; reports
        /// DIVISAS_CARGADAS.
        /// </summary>
        public void CargarDivisas()
        {
            divisas = null;
            num_elementos_divisas = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_DIVISAS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    divisas = new List<DatosDivisa>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosDivisa divisa = JsonUtility.FromJson<DatosDivisa>(value);
                        divisas.Add(divisa);
                        num_elementos_divisas++;
                    }
                    codigo_operacion = Estados.DIVISAS_CARGADAS;
                    operacion_completa = true;
                    return;
                }

            });
        }

        public DatosJornada DameDatosJornada()
        {
            return datos_jornada;
        }

		/// <summary>
		/// Reads jornadas/&lt;id&gt;; a missing node completes with ERROR and datos_jornada left
		/// null.
		/// </summary>
		public void CargarJornada(int id)
        {
            datos_jornada = null;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_JORNADAS).Child(id.ToString()).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    if (snapshot.Exists)
                    {
                        string value = snapshot.GetRawJsonValue();
                        datos_jornada = JsonUtility.FromJson<DatosJornada>(value);
                        codigo_operacion = Estados.JORNADA_CARGADA;
                    }
                    operacion_completa = true;
                    return;

                }

            });
        }

        /// <summary>
        /// Finds the jornada running today: queries jornadas whose "ano" equals the current UTC
        /// year, then keeps the first whose day range contains today's UTC day of the year.
        /// </summary>
        public void CargarJornadaActual()
        {
            datos_jornada = null;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_JORNADAS).OrderByChild("ano").EqualTo(DateTime.UtcNow.Year).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    // Example: on day 110, a jornada with dia_inicio 100 and dia_final 120
                    // matches; the range is inclusive at both ends.
                    int diaActual = DateTime.UtcNow.DayOfYear;
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        // Each candidate is parsed into datos_jornada before it is tested, so when
                        // none matches the field holds the last one read while the code stays
                        // ERROR; CodigoOperacion tells whether it is today's.
                        datos_jornada = JsonUtility.FromJson<DatosJornada>(value);
                        if (datos_jornada.dia_inicio <= diaActual && diaActual <= datos_jornada.dia_final) 
                        {
                            codigo_operacion = Estados.JORNADA_CARGADA;
                            operacion_completa = true;
                            return;
                        }
                    }
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every category; there is no counter, so DameDatosCategoriaPorId bounds its loop
        /// with the list's Count.
        /// </summary>
        public void CargarCategorias()
        {
            categorias = null;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_CATEGORIAS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    categorias = new List<DatosCategoria>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosCategoria categoria = JsonUtility.FromJson<DatosCategoria>(value);
                        categorias.Add(categoria);
                    }
                    codigo_operacion = Estados.CATEGORIAS_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every competition, read by position through DameDatosCompeticion or by name.
        /// </summary>
        public void CargarCompeticiones()
        {
            competiciones = null;
            num_competiciones = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_COMPETICIONES).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    competiciones = new List<DatosCompeticion>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosCompeticion competicion = JsonUtility.FromJson<DatosCompeticion>(value);
                        competiciones.Add(competicion);
                        num_competiciones++;
                    }
                    codigo_operacion = Estados.COMPETICIONES_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// First step of a three-node load: mejoras here, then mejoras_fee and subproductos_fee in
        /// CargarMejorasFee. On success this continuation does not complete the operation;
        /// completion and MEJORAS_CARGADAS come from the last step.
        /// </summary>
        public void CargarMejoras()
        {
            mejoras = null;
            num_elementos_mejoras = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_MEJORAS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    mejoras = new List<NivelMejora>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        NivelMejora mejora = JsonUtility.FromJson<NivelMejora>(value);
                        mejoras.Add(mejora);
                        num_elementos_mejoras++;
                    }
                    CargarMejorasFee();
                    return;
                }
            });
        }

        /// <summary>
        /// Lee los niveles de mejora de pago y sus subproductos; termina la carga de las mejoras.
        /// </summary>
        private void CargarMejorasFee()
        {
            // Runs on the continuation thread of the mejoras read; any failure here or in the
            // nested read completes with ERROR while mejoras stays loaded.
            databaseReference.Child(REFERENCIA_MEJORAS_FEE).GetValueAsync().ContinueWith(task => {
                if (task.IsFaulted || task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                mejoras_fee = new List<DatosNivelMejoraFee>();
                foreach (DataSnapshot child in task.Result.Children)
                {
                    mejoras_fee.Add(JsonUtility.FromJson<DatosNivelMejoraFee>(child.GetRawJsonValue()));
                }
                // Issued only after mejoras_fee has been parsed, so once MEJORAS_CARGADAS is
                // reported all three caches are filled.
                databaseReference.Child(REFERENCIA_SUBPRODUCTOS_FEE).GetValueAsync().ContinueWith(subtask => {
                    if (subtask.IsFaulted || subtask.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    subproductos_fee = new List<DatosSubproductoFee>();
                    foreach (DataSnapshot child in subtask.Result.Children)
                    {
                        subproductos_fee.Add(JsonUtility.FromJson<DatosSubproductoFee>(child.GetRawJsonValue()));
                    }
                    codigo_operacion = Estados.MEJORAS_CARGADAS;
                    operacion_completa = true;
                });
            });
        }

        /// <summary>
        /// Loads every drink, searched by id or tipo through the DameDatosBebida lookups.
        /// </summary>
        public void CargarBebidas()
        {
            bebidas = null;
            num_elementos_bebidas = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_BEBIDAS).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    bebidas = new List<DatosBebida>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosBebida bebida = JsonUtility.FromJson<DatosBebida>(value);
                        bebidas.Add(bebida);
                        num_elementos_bebidas++;
                    }
                    codigo_operacion = Estados.BEBIDAS_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every kit into the cache read by DameDatosEquipacionPorPosicion and
        /// DameDatosEquipacionPorId.
        /// </summary>
        public void CargarEquipaciones()
        {
            equipaciones = null;
            num_elementos_equipaciones = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_EQUIPACIONES).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    equipaciones = new List<DatosEquipacion>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosEquipacion equipacion = JsonUtility.FromJson<DatosEquipacion>(value);
                        equipaciones.Add(equipacion);
                        num_elementos_equipaciones++;
                    }
                    codigo_operacion = Estados.EQUIPACIONES_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Loads every formation; UltimaFormacion reads the last one loaded.
        /// </summary>
        public void CargarFormaciones()
        {
            formaciones = null;
            num_elementos_formaciones = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_FORMACIONES).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    formaciones = new List<DatosFormacion>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosFormacion formacion = JsonUtility.FromJson<DatosFormacion>(value);
                        formaciones.Add(formacion);
                        num_elementos_formaciones++;
                    }
                    codigo_operacion = Estados.FORMACIONES_CARGADAS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        public int DameMayorLogroConseguido()
        {
            return mayor_logro_conseguido;
        }

        /// <summary>
        /// Collects recent achievements across teams: each child of "logros" is a team node keyed
        /// by jornada, and only its first entry is read. The query orders team nodes by an
        /// id_jornada child and keeps at most 18 of them.
        /// </summary>
        public void CargarTodosLogros()
        {
            logros = null;
            num_todos_logros = 0;
            mayor_logro_conseguido = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child("logros").OrderByChild("id_jornada").LimitToFirst(18).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    logros = new List<LogroEquipo>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        // child.Children.ElementAt(0) takes the team's first stored achievement; a
                        // team node with no children would have no element here.
                        string value = child.Children.ElementAt(0).GetRawJsonValue();
                        LogroEquipo logro_equipo = JsonUtility.FromJson<LogroEquipo>(value);
                        logros.Add(logro_equipo);
                        num_todos_logros++;
                    }
                    // Sort order: newer jornada first, then higher categoria, then better, that is
                    // lower, puesto, then team id by CompareTo. Entries (jornada 5, cat 1, puesto
                    // 2) and (5, 1, 1) end up with puesto 1 first.
                    logros.Sort((LogroEquipo logro_1, LogroEquipo logro_2) => {
                        if(logro_1.id_jornada > logro_2.id_jornada){
                            return -1;
                        }else if(logro_1.id_jornada < logro_2.id_jornada){
                            return 1;
                        }else if(logro_1.id_categoria > logro_2.id_categoria){
                            return -1;
                        }else if(logro_1.id_categoria < logro_2.id_categoria){
                            return 1;
                        }else if(logro_1.puesto < logro_2.puesto){
                            return -1;
                        }else if(logro_1.puesto > logro_2.puesto){
                            return 1;
                        }else if(logro_1.puesto > logro_2.puesto){
                            return -1;
                        }else if(logro_1.puesto < logro_2.puesto){
                            return 1;
                        }else{
                            return logro_1.id_equipo.CompareTo(logro_2.id_equipo);
                        }
                    });
                    codigo_operacion = Estados.LOGROS_CARGADOS;
                    operacion_completa = true;
                    return;
                }
            });
        }

        public int DameTotalEquipaciones()
        {
            return total_equipaciones;
        }

        public int DameTotalFormaciones()
        {
            return total_formaciones;
        }

        public int DameMayorIdHabilidad()
        {
            return mayor_id_habilidad;
        }

        /// <summary>
        /// Loads the team's inventory and recomputes the derived totals (total_equipaciones,
        /// total_formaciones, mayor_id_habilidad); all are reset before the query, so they read as
        /// empty while it runs.
        /// </summary>
        public void CargarInventario(string id_equipo)
        {
            inventario = null;
            num_elemento_inventario = 0;
            total_equipaciones = 0;
            total_formaciones = 0;
            mayor_id_habilidad = 1;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_INVENTARIO).Child(id_equipo).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    inventario = new List<DatosInventario>();
                    foreach (DataSnapshot child in task.Result.Children)
                    {
                        string value = child.GetRawJsonValue();
                        DatosInventario inventario_datos = JsonUtility.FromJson<DatosInventario>(value);
                        // pos_lista records the item's list index at load time; later removals
                        // shift the list without updating it.
                        inventario_datos.pos_lista = num_elemento_inventario;
                        inventario.Add(inventario_datos);
                        num_elemento_inventario++;
                        // tipo_producto 2 adds to total_equipaciones, 1 to total_formaciones, and
                        // 6 raises mayor_id_habilidad: items of type 6 with ids 3 and 7 leave 7.
                        if(inventario_datos.tipo_producto == 2){
                            total_equipaciones++;
                        }else if(inventario_datos.tipo_producto == 1){
                            total_formaciones++;
                        }else if(inventario_datos.tipo_producto == 6){
                            if(inventario_datos.id_producto > mayor_id_habilidad){
                                mayor_id_habilidad = inventario_datos.id_producto;
                            }
                        }
                    }
                    codigo_operacion = Estados.INVENTARIO_CARGADO;
                    operacion_completa = true;
                    return;
                }
            });
        }

        public DatosClasificacion DameDatosClasificacionEquipo()
        {
            return datos_clasificacion;
        }

        public EstadisticaEquipo DameEstadisticaEquipo()
        {
            return estadistica_equipo;
        }

        /// <summary>
        /// Reads estadisticas/&lt;id_equipo&gt; into estadistica_equipo and reports
        /// ESTADISTICA_CARGADA.
        /// </summary>
        public void CargarEstadisticaEquipo(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_ESTADISTICAS).Child(id_equipo).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    string value = snapshot.GetRawJsonValue();
                    estadistica_equipo = JsonUtility.FromJson<EstadisticaEquipo>(value);
                    codigo_operacion = Estados.ESTADISTICA_CARGADA;
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Reads equipos/&lt;id_equipo&gt; into datos_equipo, the same field the searches and
        /// RegistrarDatosEquipo set.
        /// </summary>
        public void CargarDatosEquipo(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_equipos.Child(id_equipo).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    // A missing team completes with ERROR and keeps the previously cached
                    // datos_equipo.
                    if (!snapshot.Exists)
                    {
                        operacion_completa = true;
                        return;
                    }
                    string value = snapshot.GetRawJsonValue();
                    datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                    codigo_operacion = Estados.EQUIPO_CARGADO;
                    operacion_completa = true;
                    return;
                }
            });
            
        }

        /// <summary>
        /// True once Iniciar has assigned the root reference.
        /// </summary>
        public bool DatosFirebasePreparada()
        {
            return databaseReference != null;
        }

        /// <summary>
        /// Writes the bot record at equipos_bot/&lt;id_equipo&gt; and reports EQUIPO_REGISTRADO in
        /// the same call, without waiting for the write; datos_equipo_bot is left as it was.
        /// </summary>
        public void RegistrarDatosEquipoBot(DatosEquipo datos_equipo_bot)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(datos_equipo_bot);
            reference_equipos_bot.Child(datos_equipo_bot.id_equipo).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.EQUIPO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Caches the Clone result as datos_equipo, then writes the argument to
        /// equipos/&lt;id_equipo&gt;; status is set in the same call without waiting for the write.
        /// </summary>
        public void RegistrarDatosEquipo(DatosEquipo datos_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            this.datos_equipo = (DatosEquipo)datos_equipo.Clone();
            string json = JsonUtility.ToJson(datos_equipo);
            reference_equipos.Child(datos_equipo.id_equipo).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.EQUIPO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Caches the Clone result and replaces the whole "app" node with the serialized object.
        /// </summary>
        public void RegistrarDatosApp(DatosApp datos_app)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            this.datos_app = (DatosApp)datos_app.Clone();
            string json = JsonUtility.ToJson(datos_app);
            reference_app.SetRawJsonValueAsync(json);
            codigo_operacion = Estados.DATOS_APP_REGISTRADOS;
            operacion_completa = true;
        }

        /// <summary>
        /// Reads the "app" node into datos_app and reports DATOS_APP_CARGADOS.
        /// </summary>
        public void CargarDatosApp()
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_app.GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    string value = snapshot.GetRawJsonValue();
                    datos_app = JsonUtility.FromJson<DatosApp>(value);
                    codigo_operacion = Estados.DATOS_APP_CARGADOS;
                    operacion_completa = true;
                    return;
                }else{
                    operacion_completa = true;
                    return;
                }
            });
        }

        public DatosApp DameDatosApp()
        {
            return datos_app;
        }

        /// <summary>
        /// Caches the Clone result as estadistica_equipo and replaces
        /// estadisticas/&lt;id_equipo&gt;; status is set without waiting for the write.
        /// </summary>
        public void RegistrarEstadisticaEquipo(EstadisticaEquipo estadisticas_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            this.estadistica_equipo = (EstadisticaEquipo) estadisticas_equipo.Clone();
            string json = JsonUtility.ToJson(estadisticas_equipo);
            databaseReference.Child(REFERENCIA_ESTADISTICAS).Child(estadisticas_equipo.id_equipo).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.ESTADISTICA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Writes one item at inventario/&lt;id_equipo&gt;/&lt;id&gt;; the cached list is not
        /// touched here, which AgregarDatosInventario handles.
        /// </summary>
        public void RegistrarInventario(DatosInventario inventario)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(inventario);
            databaseReference.Child(REFERENCIA_INVENTARIO).Child(inventario.id_equipo).Child(inventario.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.INVENTARIO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Writes at logros/&lt;id_equipo&gt;/&lt;id_jornada&gt;, the same key RegistrarLogro uses,
        /// so a team holds at most one achievement per jornada and a second write replaces the
        /// first.
        /// </summary>
        public Task ActualizarLogroAsync(LogroEquipo logro_equipo)
        {
            return Task.Run(() => {
                string json = JsonUtility.ToJson(logro_equipo);
                databaseReference.Child(REFERENCIA_LOGROS).Child(logro_equipo.id_equipo).Child(logro_equipo.id_jornada.ToString()).SetRawJsonValueAsync(json);
            });
        }

        /// <summary>
        /// Writes the achievement at logros/&lt;id_equipo&gt;/&lt;id_jornada&gt; and reports
        /// LOGRO_REGISTRADO without waiting; logros_equipo is not updated.
        /// </summary>
        public void RegistrarLogro(LogroEquipo logro_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(logro_equipo);
            databaseReference.Child(REFERENCIA_LOGROS).Child(logro_equipo.id_equipo).Child(logro_equipo.id_jornada.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.LOGRO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Stored under the owner's id and then the friend's id, so the link is one-way; adding the
        /// same friend again replaces the record.
        /// </summary>
        public void RegistrarEquipoAmigo(DatosAmigo equipo_amigo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(equipo_amigo);
            databaseReference.Child(REFERENCIA_AMIGOS).Child(equipo_amigo.id_equipo).Child(equipo_amigo.id_equipo_amigo).SetRawJsonValueAsync(json);

            codigo_operacion = Estados.AMIGO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Catalog writer: stores the drink at bebidas/&lt;id&gt;, replacing any with that id; the
        /// loaded bebidas cache is not updated.
        /// </summary>
        public void RegistrarBebida(DatosBebida bebida)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(bebida);
            databaseReference.Child(REFERENCIA_BEBIDAS).Child(bebida.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.BEBIDA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the bundle at bundles/&lt;id&gt;; takes a RegistroBundle, while CargarBundles
        /// reads entries back as DatosBundle.
        /// </summary>
        public void RegistrarBundle(RegistroBundle bundle)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(bundle);
            databaseReference.Child(REFERENCIA_BUNDLES).Child(bundle.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.BUNDLE_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the category at categorias/&lt;id&gt;, replacing any existing one.
        /// </summary>
        public void RegistrarCategoria(DatosCategoria categoria)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(categoria);
            databaseReference.Child(REFERENCIA_CATEGORIAS).Child(categoria.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.CATEGORIA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the competition at competiciones/&lt;id&gt;.
        /// </summary>
        public void RegistrarCompeticion(DatosCompeticion competicion)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(competicion);
            databaseReference.Child(REFERENCIA_COMPETICIONES).Child(competicion.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.COMPETICION_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the currency at divisas/&lt;id&gt;.
        /// </summary>
        public void RegistrarDivisa(DatosDivisa divisa)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(divisa);
            databaseReference.Child(REFERENCIA_DIVISAS).Child(divisa.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.DIVISA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the kit at equipaciones/&lt;id&gt;.
        /// </summary>
        public void RegistrarEquipacion(DatosEquipacion equipacion)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(equipacion);
            databaseReference.Child(REFERENCIA_EQUIPACIONES).Child(equipacion.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.EQUIPACION_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the formation at formaciones/&lt;id&gt;.
        /// </summary>
        public void RegistrarFormacion(DatosFormacion formacion)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(formacion);
            databaseReference.Child(REFERENCIA_FORMACIONES).Child(formacion.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.FORMACION_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the skill at habilidades/&lt;id&gt;.
        /// </summary>
        public void RegistrarHabilidad(DatosHabilidad habilidad)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(habilidad);
            databaseReference.Child(REFERENCIA_HABILIDADES).Child(habilidad.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.HABILIDAD_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the jornada at jornadas/&lt;id&gt;; CargarJornadaActual later matches it by its
        /// ano, dia_inicio and dia_final fields.
        /// </summary>
        public void RegistrarJornada(DatosJornada jornada)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(jornada);
            databaseReference.Child(REFERENCIA_JORNADAS).Child(jornada.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.JORNADA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Keyed by nivel rather than an id, so there is one upgrade entry per level.
        /// </summary>
        public void RegistrarMejora(NivelMejora mejora)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(mejora);
            databaseReference.Child(REFERENCIA_MEJORAS).Child(mejora.nivel.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.MEJORA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Keyed by nivel, one entry per level, matching how DameDatosNivel searches.
        /// </summary>
        public void RegistrarNivel(DatosNivel nivel)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(nivel);
            databaseReference.Child(REFERENCIA_NIVELES).Child(nivel.nivel.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.NIVEL_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the offer at ofertas/&lt;id&gt;; whether it is shown is decided later by the
        /// CargarOfertas filters.
        /// </summary>
        public void RegistrarOferta(DatosOferta oferta)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(oferta);
            databaseReference.Child(REFERENCIA_OFERTAS).Child(oferta.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.OFERTA_REGISTRADA;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the prize at premios/&lt;id&gt;.
        /// </summary>
        public void RegistrarPremio(DatosPremio premio)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(premio);
            databaseReference.Child(REFERENCIA_PREMIOS).Child(premio.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.PREMIO_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Stores the product at tienda/&lt;id&gt;; only entries whose disponible is true are kept
        /// by CargarTiendaAsync.
        /// </summary>
        public void RegistrarProductoTienda(ProductoTienda producto_tienda)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            string json = JsonUtility.ToJson(producto_tienda);
            databaseReference.Child(REFERENCIA_TIENDA).Child(producto_tienda.id.ToString()).SetRawJsonValueAsync(json);
            codigo_operacion = Estados.PRODUCTO_TIENDA_REGISTRADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Holds whichever team was cached last, by a load, a registration or any Buscar search.
        /// </summary>
        public DatosEquipo DameDatosEquipo()
        {
            return datos_equipo;
        }

        /// <summary>
        /// Two chained queries on clasificacion/&lt;jornada&gt;/&lt;categoria&gt; ordered by
        /// puntuacion. The first counts entries scoring at least posicion + 1 to rank the team; the
        /// second fetches the top ELEMENTOS_PAGINA entries for display.
        /// </summary>
        public void CargarClasificaciones(string id_equipo, int id_jornada, int id_categoria, int posicion)
        {
            clasificaciones = null;
            num_elementos_clasificaciones = 0;
            posicion_equipo_en_clasificacion = 0;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_clasificacion.Child(id_jornada + "/" + id_categoria).OrderByChild("puntuacion").StartAt(posicion + 1).GetValueAsync().ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    // Example: if posicion is the team's score of 20 and 4 teams score 21 or more,
                    // the team ranks 5; ties at the same score do not push it down.
                    posicion_equipo_en_clasificacion = (int)task.Result.ChildrenCount + 1;
                    // With ascending order by puntuacion, LimitToLast returns the highest scores,
                    // which the sort below reverses.
                    reference_clasificacion.Child(id_jornada + "/" + id_categoria).OrderByChild("puntuacion").LimitToLast(DatosFirebase.ELEMENTOS_PAGINA).GetValueAsync().ContinueWith(task_2 =>
                    {
                        if (task_2.IsCanceled)
                        {
                            operacion_completa = true;
                            return;
                        }
                        if (task_2.IsFaulted)
                        {
                            operacion_completa = true;
                            return;
                        }
                        if (task_2.IsCompleted)
                        {
                            clasificaciones = new List<DatosClasificacion>();
                            foreach (DataSnapshot child in task_2.Result.Children)
                            {
                                string value = child.GetRawJsonValue();
                                DatosClasificacion clasificacion = JsonUtility.FromJson<DatosClasificacion>(value);
                                clasificaciones.Add(clasificacion);
                                num_elementos_clasificaciones++;
                            }
                            // Display order: higher puntuacion, then more goles_favor, then higher
                            // nivel_equipo, then team id by CompareTo.
                            clasificaciones.Sort((DatosClasificacion c, DatosClasificacion d) =>
                            {
                                if (c.puntuacion > d.puntuacion)
                                {
                                    return -1;
                                }
                                else if (c.puntuacion < d.puntuacion)
                                {
                                    return 1;
                                }
                                else if (c.goles_favor > d.goles_favor)
                                {
                                    return -1;
                                }
                                else if (c.goles_favor < d.goles_favor)
                                {
                                    return 1;
                                }
                                else if (c.nivel_equipo > d.nivel_equipo)
                                {
                                    return -1;
                                }
                                else if (c.nivel_equipo < d.nivel_equipo)
                                {
                                    return 1;
                                }
                                else
                                {
                                    return c.id_equipo.CompareTo(d.id_equipo);
                                }
                            });
                            //Esto lo realizamos por si el usuario no esta dentro de los ELEMENTOS_PAGINA jugadores con mas puntos
                            for(int k = 0; k < clasificaciones.Count; k++)
                            {
                                if (clasificaciones[k].id_equipo.Equals(id_equipo))
                                {
                                    // When the team is in the fetched page, its index there
                                    // replaces the counted rank: index 2 gives position 3, so ties
                                    // are also broken by the sort.
                                    posicion_equipo_en_clasificacion = k+1;
                                    break;
                                }
                            }
                            codigo_operacion = Estados.CLASIFICACION_CARGADA;
                            operacion_completa = true;
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Indexes by position, valid for 0 to DameNumElementosInventario() - 1.
        /// </summary>
        public DatosInventario DameDatosInventarioPorPos(int pos)
        {
            return inventario[pos];
        }
            
        /// <summary>
        /// True if any cached item has the given tipo_producto; false while no inventory is loaded.
        /// </summary>
        public bool SiExisteInventarioPorTipoProducto(int tipo_producto)
        {
            for (int i = 0; i < num_elemento_inventario; i++)
            {
                if (inventario[i] != null && inventario[i].tipo_producto == tipo_producto)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// First cached item with that product and type, or null.
        /// </summary>
        public DatosInventario DameDatosInventarioPorIdProducto(int id_producto, int tipo_producto)
        {
            for (int i = 0; i < num_elemento_inventario; i++)
            {
                if (inventario[i] != null && inventario[i].id_producto == id_producto && inventario[i].tipo_producto == tipo_producto)
                {
                    return inventario[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Only the cached copies are marked; nothing is written, so the offer returns on the next
        /// CargarOfertas. Every copy with that id is marked, and DameDatosOferta skips marked ones.
        /// </summary>
        public void OfertaNoDisponible(int id)
        {
            for (int i = 0; i < num_elementos_ofertas; i++)
            {
                if (ofertas[i].id == id)
                {
                    ofertas[i].disponible = false;
                }
            }
        }

        /// <summary>
        /// Searches the list from the last CargarEquiposAmigosAsync by friend id; false while that
        /// load is pending or failed.
        /// </summary>
        public bool ExisteAmigo(string id_equipo)
        {
            for (int i = 0; i < num_amigos; i++)
            {
                if (amigos[i].id_equipo_amigo.Equals(id_equipo))
                {
                    return true;
                }
            }
            return false;
        }

        public string DameNombreEquipoBuscado()
        {
            return nombre_equipo_buscado;
        }

        public string DameIdEquipoBuscado(){
            return id_equipo_buscado;
        }

        /// <summary>
        /// Same as BuscarEquipoPorNombre but matches the "nombre_unico" child; it also replaces
        /// datos_equipo on a match.
        /// </summary>
        public void BuscarEquipoPorNombreUnico(string nombre_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
                reference_equipos.OrderByChild("nombre_unico").EqualTo(nombre_equipo).GetValueAsync().ContinueWith(task => {
                    if (task.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsCompleted)
                    {
                        DataSnapshot snapshot = task.Result;
                        if (snapshot.ChildrenCount > 0)
                        {
                            string value = snapshot.Children.ElementAt(0).GetRawJsonValue();
                            datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                            id_equipo_buscado = datos_equipo.id_equipo;
                            nombre_equipo_buscado = datos_equipo.nombre;
                            codigo_operacion = Estados.EQUIPO_ENCONTRADO;
                            operacion_completa = true;
                        }
                        else
                        {
                            codigo_operacion = Estados.EQUIPO_NO_ENCONTRADO;
                            operacion_completa = true;
                        }
                    }else{
                        operacion_completa = true;
                        return;
                    }
                });
        }

        /// <summary>
        /// Looks up the team whose "token_cuenta" child equals the argument, keeping the first
        /// match in datos_equipo.
        /// </summary>
        public void BuscarEquipoPorToken(string token_cuenta)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;

            reference_equipos.OrderByChild("token_cuenta").EqualTo(token_cuenta).GetValueAsync().ContinueWith(task => {
                if (task.IsCanceled)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsFaulted)
                {
                    operacion_completa = true;
                    return;
                }
                if (task.IsCompleted)
                {
                    DataSnapshot snapshot = task.Result;
                    if (snapshot.ChildrenCount > 0)
                    {
                        string value = snapshot.Children.ElementAt(0).GetRawJsonValue();
                        datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                        id_equipo_buscado = datos_equipo.id_equipo;
                        nombre_equipo_buscado = datos_equipo.nombre;
                        codigo_operacion = Estados.EQUIPO_ENCONTRADO;
                        operacion_completa = true;
                    }
                    else
                    {
                        codigo_operacion = Estados.EQUIPO_NO_ENCONTRADO;
                        operacion_completa = true;
                    }
                }else{
                    operacion_completa = true;
                    return;
                }
            });
        }

        /// <summary>
        /// Matches the "id_equipo" child; id_equipo_buscado is set from the argument rather than
        /// the parsed record.
        /// </summary>
        public void BuscarEquipoPorId(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;

           reference_equipos.OrderByChild("id_equipo").EqualTo(id_equipo)
                   .GetValueAsync().ContinueWith(task => {
                       if (task.IsCanceled)
                       {
                           operacion_completa = true;
                           return;
                       }
                       if (task.IsFaulted)
                       {
                           operacion_completa = true;
                           return;
                       }
                       if (task.IsCompleted)
                       {
                           DataSnapshot snapshot = task.Result;
                           if (snapshot.ChildrenCount > 0)
                           {
                               string value = snapshot.Children.ElementAt(0).GetRawJsonValue();
                               datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                               nombre_equipo_buscado = datos_equipo.nombre;
                               id_equipo_buscado = id_equipo;
                               codigo_operacion = Estados.EQUIPO_ENCONTRADO;
                               operacion_completa = true;
                           }
                           else
                           {
                               codigo_operacion = Estados.EQUIPO_NO_ENCONTRADO;
                               operacion_completa = true;
                           }
                       }else{
                           operacion_completa = true;
                           return;
                       }
                   });
        }

        /// <summary>
        /// Replaces every cached item with the same id_producto and tipo_producto, then writes the
        /// argument under its own id through RegistrarInventarioAsync.
        /// </summary>
        public void ActualizarDatosInventario(DatosInventario datos_inventario)
        {
            for (int i = 0; i < num_elemento_inventario; i++)
            {
                if (inventario[i].id_producto == datos_inventario.id_producto && inventario[i].tipo_producto == datos_inventario.tipo_producto)
                {
                    inventario[i] = datos_inventario;
                }
            }
            RegistrarInventarioAsync(datos_inventario);
        }

        /// <summary>
        /// Indexes by list position, not by rule; returns null for an offer marked unavailable by
        /// OfertaNoDisponible.
        /// </summary>
        public DatosOferta DameDatosOferta(int regla){
            if(ofertas[regla].disponible){
                return ofertas[regla];
            }
            return null;
        }

        /// <summary>
        /// Searches from the end, so later offers win: first an available one with this rule and
        /// category, and only if none, one with this rule for all categories (id_categoria 0).
        /// </summary>
        public DatosOferta DameDatosOferta(int regla, int categoria){
            for(int i = num_elementos_ofertas-1; i >= 0; i--){
                if(ofertas[i].regla == regla && ofertas[i].id_categoria == categoria && ofertas[i].disponible){
					return ofertas[i];
                }
            }
            for (int i = num_elementos_ofertas - 1; i >= 0; i--)
            {
                if (ofertas[i].regla == regla && ofertas[i].id_categoria == 0 && ofertas[i].disponible)
                {
                    return ofertas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Indexes the sorted list from CargarTodosLogros, valid below DameNumTodosLogros().
        /// </summary>
        public LogroEquipo DameLogro(int pos)
        {
            return logros[pos];
        }

        /// <summary>
        /// Indexes the team's own achievements from CargarLogrosEquipoAsync, valid below
        /// DameNumLogrosEquipo().
        /// </summary>
        public LogroEquipo DameLogroEquipo(int pos)
        {
            return logros_equipo[pos];
        }

        /// <summary>
        /// First loaded prize whose id_categoria matches, or null.
        /// </summary>
        public DatosPremio DameDatosPremio(int categoria)
        {
            for (int i = 0; i < num_elementos_premios; i++)
            {
                if (premios[i].id_categoria == categoria)
                {
                    return premios[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Polled by callers after any void operation; true only once its continuation has run.
        /// </summary>
        public bool OperacionCompleta()
        {
            return operacion_completa;
        }

        /// <summary>
        /// Meaningful once OperacionCompleta is true; before that it reads ERROR.
        /// </summary>
        public Estados CodigoOperacion()
        {
            return codigo_operacion;
        }

        public int DameNumElementosClasificaciones()
        {
            return num_elementos_clasificaciones;
        }
            
        public int DameNumAmigos()
        {
            return num_amigos;
        }

        public int DameNumCompeticiones()
        {
            return num_competiciones;
        }

        public int DameNumTodosLogros()
        {
            return num_todos_logros;
        }

        public int DameNumLogrosEquipo()
        {
            return num_logros_equipo;
        }

        public int DameNumOfertas()
        {
            return num_elementos_ofertas;
        }

        public int DamePosicionEquipoEnClasificacion()
        {
            return posicion_equipo_en_clasificacion;
        }

        /// <summary>
        /// Index 0 is the top of the ranking after the CargarClasificaciones sort.
        /// </summary>
        public DatosClasificacion DameElementoClasificaciones(int pos)
        {
            return clasificaciones[pos];
        }

        public DatosAmigo DameEquipoAmigo(int pos)
        {
            return amigos[pos];
        }

        public int DameNumElementosTienda()
        {
            return num_elementos_tienda;
        }

        public int DameNumElementosInventario()
        {
            return num_elemento_inventario;
        }

        public int DameNumElementosEquipaciones()
        {
            return num_elementos_equipaciones;
        }

        public int DameNumElementosFormaciones()
        {
            return num_elementos_formaciones;
        }

        /// <summary>
        /// Linear search over the loaded currencies; null if absent.
        /// </summary>
        public DatosDivisa DameDatosDivisaPorId(int id)
        {
            for (int i = 0; i < num_elementos_divisas; i++)
            {
                if (divisas[i].id == id)
                {
                    return divisas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Despite the parameter name, this is a list position, not a competition id.
        /// </summary>
        public DatosCompeticion DameDatosCompeticion(int id){
            return competiciones[id];
        }

        /// <summary>
        /// First available shop product with the given id and type, or null.
        /// </summary>
        public ProductoTienda DameProductoEnTienda(int id_producto, int tipo_producto)
        {
            for (int i = 0; i < num_elementos_tienda; i++)
            {
                if (tienda[i].id_producto == id_producto && tienda[i].tipo_producto == tipo_producto)
                {
                    return tienda[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The loop reads categorias.Count, so the categories must be loaded before this is called.
        /// </summary>
        public DatosCategoria DameDatosCategoriaPorId(int id)
        {
            for (int i = 0; i < categorias.Count; i++)
            {
                if (categorias[i].id == id)
                {
                    return categorias[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by level number over the cache from CargarNiveles.
        /// </summary>
        public DatosNivel DameDatosNivel(int nivel)
        {
            for (int i = 0; i < num_elementos_niveles; i++)
            {
                if (niveles[i].nivel == nivel)
                {
                    return niveles[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Indexes by position, valid below DameNumElementosEquipaciones().
        /// </summary>
        public DatosEquipacion DameDatosEquipacionPorPosicion(int pos)
        {
            return equipaciones[pos];
        }

        public DatosEquipacion DameDatosEquipacionPorId(int id)
        {
            for (int i = 0; i < num_elementos_equipaciones; i++)
            {
                if (equipaciones[i].id == id)
                {
                    return equipaciones[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches level, product id and product type in the cache filled by CargarMejorasFee; null
        /// when none matches.
        /// </summary>
        public DatosNivelMejoraFee DameDatosNivelMejoraFeePorNivelYProducto(int nivel, Producto producto)
        {
            return mejoras_fee.Find(m => m.nivel == nivel && m.id_producto == producto.id && m.tipo_producto == producto.tipo_producto);
        }

        /// <summary>
        /// First subproduct with the id, or null; needs the full CargarMejoras chain to have
        /// succeeded.
        /// </summary>
        public DatosSubproductoFee DameDatosSubproductoFeePorId(int id)
        {
            return subproductos_fee.Find(s => s.id == id);
        }

        /// <summary>
        /// Linear search by level over the upgrades loaded by CargarMejoras.
        /// </summary>
        public NivelMejora DameDatosNivelMejoraPorNivel(int nivel)
        {
            for (int i = 0; i < num_elementos_mejoras; i++)
            {
                if (mejoras[i].nivel == nivel)
                {
                    return mejoras[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by id over the loaded skills.
        /// </summary>
        public DatosHabilidad DameDatosHabilidadPorId(int id)
        {
            for (int i = 0; i < num_elementos_habilidades; i++)
            {
                if (habilidades[i].id == id)
                {
                    return habilidades[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by id over the loaded drinks.
        /// </summary>
        public DatosBebida DameDatosBebidaPorId(int id)
        {
            for (int i = 0; i < num_elementos_bebidas; i++)
            {
                if (bebidas[i].id == id)
                {
                    return bebidas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// First loaded drink with the given tipo, or null.
        /// </summary>
        public DatosBebida DameDatosBebidaPorTipo(int tipo)
        {
            for (int i = 0; i < num_elementos_bebidas; i++)
            {
                if (bebidas[i].tipo == tipo)
                {
                    return bebidas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by id over the loaded formations.
        /// </summary>
        public DatosFormacion DameDatosFormacionPorId(int id)
        {
            for (int i = 0; i < num_elementos_formaciones; i++)
            {
                if (formaciones[i].id == id)
                {
                    return formaciones[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Used by CargarOfertas to hide offers containing a product the team already owns.
        /// </summary>
        bool ExisteProductoEnInventario(int tipo_producto, int id_producto)
        {
            for (int i = 0; i < num_elemento_inventario; i++)
            {
                if (inventario[i] != null && inventario[i].tipo_producto == tipo_producto && inventario[i].id_producto == id_producto)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An offer counts as owned when an inventory item of tipo_producto 8 carries the offer id
        /// in id_producto.
        /// </summary>
        bool ExisteOfertaEnInventario(int id)
        {
            for (int i = 0; i < num_elemento_inventario; i++)
            {
                if (inventario[i] != null && inventario[i].tipo_producto == 8 && inventario[i].id_producto == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same load as CargarDatosEquipo, so the rival's record replaces datos_equipo.
        /// </summary>
        public void CargarDatosEquipoContrarioPorId(string id_equipo)
        {
            CargarDatosEquipo(id_equipo);
        }

        public void CargarDatosEquipoPorId(string id_equipo)
        {
            CargarDatosEquipo(id_equipo);
        }

        /// <summary>
        /// Removes the one-way friend link amigos/&lt;id_equipo&gt;/&lt;id_equipo_amigo&gt; and
        /// reports AMIGO_ELIMINADO without waiting; the cached friends list is not changed.
        /// </summary>
        public void EliminarEquipoAmigo(string id_equipo, string id_equipo_amigo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            databaseReference.Child(REFERENCIA_AMIGOS).Child(id_equipo).Child(id_equipo_amigo).RemoveValueAsync();
            codigo_operacion = Estados.AMIGO_ELIMINADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Clears the cached entry, then removes
        /// clasificacion/&lt;jornada&gt;/&lt;categoria&gt;/&lt;equipo&gt; and reports
        /// CLASIFICACION_ELIMINADA once the removal completes.
        /// </summary>
        public void EliminarClasificacion(DatosClasificacion datos_clasificacion){
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            this.datos_clasificacion = null;
            DatabaseReference datos_referencia;
            datos_referencia = reference_clasificacion.Child(datos_clasificacion.id_jornada + "/" + datos_clasificacion.id_categoria + "/" + datos_clasificacion.id_equipo);
            if (datos_referencia != null){
                datos_referencia.RemoveValueAsync().ContinueWith(task =>
                {
                    if (task.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsCompleted)
                    {
                        operacion_completa = true;
                        codigo_operacion = Estados.CLASIFICACION_ELIMINADA;
                        return;
                    }
                    operacion_completa = true;
                    return;
                });
            }else{
                operacion_completa = true;
                return;
            }
        }

        /// <summary>
        /// Issues the removal of equipos/&lt;id_equipo&gt; and reports EQUIPO_ELIMINADO without
        /// waiting; account data elsewhere is removed by EliminarDatosCuenta.
        /// </summary>
        public void EliminarDatosEquipo(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_equipos.Child(id_equipo).RemoveValueAsync();
            codigo_operacion = Estados.EQUIPO_ELIMINADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Removes what hangs from the team besides its record: statistics, inventory,
        /// achievements, friends and profile photo.
        /// </summary>
        public void EliminarDatosCuenta(string id_equipo)
        {
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            // All six removals are issued without waiting for any of them, so the status reported
            // below does not reflect their results.
            databaseReference.Child(REFERENCIA_ESTADISTICAS).Child(id_equipo).RemoveValueAsync();
            databaseReference.Child(REFERENCIA_INVENTARIO).Child(id_equipo).RemoveValueAsync();
            databaseReference.Child(REFERENCIA_LOGROS).Child(id_equipo).RemoveValueAsync();
            databaseReference.Child(REFERENCIA_AMIGOS).Child(id_equipo).RemoveValueAsync();
            databaseReference.Child(REFERENCIA_FOTOS).Child(id_equipo).RemoveValueAsync();
            app_fotos.Child("fotos/" + id_equipo).DeleteAsync();
            // The local inventory cache is emptied to match the removed node.
            inventario = null;
            num_elemento_inventario = 0;
            codigo_operacion = Estados.INVENTARIO_ELIMINADO;
            operacion_completa = true;
        }

        /// <summary>
        /// Matches the "email" child; unlike the other searches, it clears the previous result
        /// first, so after a miss both Dame...Buscado accessors return null.
        /// </summary>
        public void BuscarEquipoPorEmail(string email)
        {
            id_equipo_buscado = null;
            nombre_equipo_buscado = null;
            codigo_operacion = Estados.ERROR;
            operacion_completa = false;
            reference_equipos.OrderByChild("email").EqualTo(email)
                .GetValueAsync().ContinueWith(task => {
                    if (task.IsCanceled)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        operacion_completa = true;
                        return;
                    }
                    if (task.IsCompleted)
                    {
                        DataSnapshot snapshot = task.Result;
                        if (snapshot.ChildrenCount > 0)
                        {
                            string value = snapshot.Children.ElementAt(0).GetRawJsonValue();
                            datos_equipo = JsonUtility.FromJson<DatosEquipo>(value);
                            id_equipo_buscado = datos_equipo.id_equipo;
                            nombre_equipo_buscado = datos_equipo.nombre;
                            codigo_operacion = Estados.EQUIPO_ENCONTRADO;
                            operacion_completa = true;
                        }
                        else
                        {
                            codigo_operacion = Estados.EQUIPO_NO_ENCONTRADO;
                            operacion_completa = true;
                        }
                    }else{
                        operacion_completa = true;
                        return;
                    }
                });
        }

        /// <summary>
        /// Delegates to RegistrarLogro, with the same path and status.
        /// </summary>
        public void AgregarLogroEquipo(LogroEquipo logro_equipo)
        {
            RegistrarLogro(logro_equipo);
        }

        /// <summary>
        /// Indexes the cached shop list, valid below DameNumElementosTienda().
        /// </summary>
        public ProductoTienda DameProductoTienda(int pos)
        {
            return tienda[pos];
        }

        public void EliminarDatosInventarioPorPos(int pos)
        {
            // Reads the item's team and id from the cache, then removes it from both the database
            // and the cache.
            EliminarDatosInventarioAsync(inventario[pos].id_equipo, inventario[pos].id);
        }

        /// <summary>
        /// Shows the given coins and bills in the menu's top panel, as the HUD does.
        /// </summary>
        public void ActualizarPanelPerfilHUD(int monedas, int billetes)
        {
            // The "#" placeholders print nothing for zero, so values of 0 or less are shown as
            // "0". Larger values are grouped with literal spaces: 1234567 becomes "1 234 567 ".
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad").GetComponent<Text>().text = monedas > 0 ? monedas.ToString("# ### ### ") : "0";
            GameObject.Find("/MenuPrincipal/GUI/PanelSuperior/Billetes/Cantidad").GetComponent<Text>().text = billetes > 0 ? billetes.ToString("# ### ### ") : "0";
        }

        public int UltimaFormacion()
        {
            // Id of the last formation in load order; needs a non-empty loaded list.
            return formaciones[num_elementos_formaciones - 1].id;
        }

        public void GuardarTurno(int turno)
        {
            turno_guardado = turno;
        }

        /// <summary>
        /// One of the teams already loaded here (the team or the bot), by its id; null for any other.
        /// </summary>
        public DatosEquipo dame_datos_equipo(string id_equipo)
        {
            // Compares the given id first with the cached team, then with the cached bot.
            if (datos_equipo != null && id_equipo.Equals(datos_equipo.id_equipo))
            {
                return datos_equipo;
            }
            if (datos_equipo_bot != null && id_equipo.Equals(datos_equipo_bot.id_equipo))
            {
                return datos_equipo_bot;
            }
            return null;
        }

        /// <summary>
        /// Gives the item a new id and adds it to the cache and the database, as
        /// AgregarDatosInventario does, but from a Task.Run thread with the write issued directly.
        /// </summary>
        public Task AgregarDatosInventarioAsync(DatosInventario datos_inventario)
        {
            return Task.Run(() => {
                if (inventario != null)
                {
                    // The new id is the largest cached id plus one: ids 1, 4, 2 give 5, so gaps
                    // left by removals are not reused.
                    int num_id = 0;
                    for (int i = 0; i < num_elemento_inventario; i++)
                    {
                        if (inventario[i].id > num_id)
                        {
                            num_id = inventario[i].id;
                        }
                    }
                    datos_inventario.id = num_id + 1;
                    inventario.Add(datos_inventario);
                    num_elemento_inventario++;
                    string json = JsonUtility.ToJson(datos_inventario);
                    databaseReference.Child(REFERENCIA_INVENTARIO).Child(datos_inventario.id_equipo).Child(datos_inventario.id.ToString()).SetRawJsonValueAsync(json);
                }
                else
                {
                    // With no cached inventory the id becomes the incremented counter, so the
                    // first item added after a reset gets 1.
                    num_elemento_inventario++;
                    datos_inventario.id = num_elemento_inventario;
                    string json = JsonUtility.ToJson(datos_inventario);
                    databaseReference.Child(REFERENCIA_INVENTARIO).Child(datos_inventario.id_equipo).Child(datos_inventario.id.ToString()).SetRawJsonValueAsync(json);
                }
            });
        }
        /// <summary>
        /// Same id rule as AgregarDatosInventarioAsync: largest cached id plus one when the
        /// inventory is loaded, otherwise the incremented counter. Then RegistrarInventario writes
        /// it and sets INVENTARIO_REGISTRADO.
        /// </summary>
        public void AgregarDatosInventario(DatosInventario datos_inventario)
        {
            if (inventario != null)
            {
                int num_id = 0;
                for (int i = 0; i < num_elemento_inventario; i++)
                {
                    if (inventario[i].id > num_id)
                    {
                        num_id = inventario[i].id;
                    }
                }
                datos_inventario.id = num_id + 1;
                inventario.Add(datos_inventario);
                num_elemento_inventario++;
                RegistrarInventario(datos_inventario);
            }
            else
            {
                num_elemento_inventario++;
                datos_inventario.id = num_elemento_inventario;
                RegistrarInventario(datos_inventario);
            }
        }
    }
}
