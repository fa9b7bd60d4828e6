/*
 * Tests DatosFirebase on the in-memory database replacement, reset and refilled from
 * start/database.json for each test. Iniciar builds the component and runs one frame before
 * calling its Iniciar; Esperar starts one operation and steps the engine loop until
 * OperacionCompleta is true, within RunUntil's 5f limit. Results are then read through the Dame
 * getters and CodigoOperacion, so each load must finish before its getters are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Firebase.Database;
using UnityEngine;
using Xunit;

namespace Drasarel.Tests
{
    /// <summary>DatosFirebase on the database replacement loaded with start/database.json.</summary>
    public class DatosFirebaseTests
    {
        /// <summary>
        /// CallerFilePath fills in this source file's own path, so the data file is found beside
        /// the tests folder whatever the working directory.
        /// </summary>
        static string BaseDeDatos([CallerFilePath] string fichero = "")
        {
            return Path.Combine(Path.GetDirectoryName(fichero), "..", "start", "database.json");
        }

        /// <summary>A DatosFirebase started on the database file, without the node sinNodo if one is named.</summary>
        static DatosFirebase Iniciar(string sinNodo = null)
        {
            EngineLoop.Reset();
            FirebaseDatabase.Reset();
            FirebaseDatabase.LoadFile(BaseDeDatos());
            // Removing the node before the component exists lets a test start from data where it
            // is absent.
            if (sinNodo != null) FirebaseDatabase.DefaultInstance.GetReference(sinNodo).RemoveValueAsync();
            DatosFirebase df = new GameObject("Firebase").AddComponent<DatosFirebase>();
            EngineLoop.Frame();
            EngineLoop.Call(df.Iniciar);
            return df;
        }

        static void Esperar(DatosFirebase df, Action operacion)
        {
            EngineLoop.Call(operacion);
            Assert.True(EngineLoop.RunUntil(df.OperacionCompleta, 5f));
        }

        static DatosOferta Oferta(int id, int dia_inicio, int dia_fin)
        {
            // An available offer running from dia_inicio to dia_fin, as days of the year.
            return new DatosOferta { id = id, nombre = "o" + id, dia_inicio = dia_inicio, dia_fin = dia_fin, productos_pack = 1, tipo_producto_1 = 3, disponible = true };
        }

        static int[] Ofertas(DatosFirebase df)
        {
            return Enumerable.Range(0, df.DameNumOfertas()).Select(i => df.DameDatosOferta(i).id).ToArray();
        }

        [Fact]
        public void OffersShownAreOfTheTeamsCategoryOrAllRunningTodayAndNotOwned()
        {
            DatosFirebase df = Iniciar();
            int hoy = DateTime.UtcNow.DayOfYear;
            // Offer 5 starts tomorrow and offer 6 ended yesterday, so neither runs today and both
            // stay out of the list.
            df.RegistrarOferta(Oferta(5, hoy + 1, 366));
            df.RegistrarOferta(Oferta(6, 1, hoy - 1));
            Esperar(df, () => df.CargarInventario("T0001"));
            Esperar(df, () => df.CargarOfertas(1));
            // 1 is for every category, 2 and 4 (no end day) for category 1, 3 for category 2.
            Assert.Equal(new[] { 1, 2, 4 }, Ofertas(df));

            // Once the team holds product ids 2 and 4, offers 2 and 4 are expected to drop out;
            // the inventory is loaded again before the offers so they see it.
            df.RegistrarInventario(new DatosInventario { id = 1, id_equipo = "T0001", tipo_producto = 2, id_producto = 2, cantidad_producto = 1 });
            df.RegistrarInventario(new DatosInventario { id = 2, id_equipo = "T0001", tipo_producto = 8, id_producto = 4, cantidad_producto = 1 });
            Esperar(df, () => df.CargarInventario("T0001"));
            Esperar(df, () => df.CargarOfertas(1));
            Assert.Equal(new[] { 1 }, Ofertas(df));
        }

        static void Clasificar(DatosFirebase df, string id, int puntos, int goles)
        {
            // Wait blocks until the write finishes, so every entry is stored before the next load
            // reads it.
            df.RegistrarClasificacionAsync(new DatosClasificacion { id_equipo = id, nombre_equipo = id, id_jornada = 26, id_categoria = 1, puntuacion = puntos, goles_favor = goles }).Wait();
        }

        [Fact]
        public void ATeamsPlaceCountsTheTeamsAheadOnPointsThenGoals()
        {
            DatosFirebase df = Iniciar();
            // E00 to E10 score 30 down to 20 with one goal each; Yo on 5 points trails all eleven,
            // hence place 12, and the list gives 10 rows headed by E00.
            for (int i = 0; i <= 10; i++) Clasificar(df, "E" + i.ToString("00"), 30 - i, 1);
            Clasificar(df, "Yo", 5, 9);
            Esperar(df, () => df.CargarClasificaciones("Yo", 26, 1, 5));
            Assert.Equal(12, df.DamePosicionEquipoEnClasificacion());
            Assert.Equal(10, df.DameNumElementosClasificaciones());
            Assert.Equal("E00", df.DameElementoClasificaciones(0).id_equipo);

            // At 25 points and 0 goals, E00 to E04 lead on points and E05 ties at 25 but has more
            // goals, so six are ahead and the place is 7.
            Clasificar(df, "Yo", 25, 0);
            Esperar(df, () => df.CargarClasificaciones("Yo", 26, 1, 25));
            Assert.Equal(7, df.DamePosicionEquipoEnClasificacion());
        }

        [Fact]
        public void TheCurrentRoundIsThisYearsAndTheOneBeforeItLoadsToo()
        {
            DatosFirebase df = Iniciar();
            Esperar(df, df.CargarJornadaActual);
            Assert.Equal(DatosFirebase.Estados.JORNADA_CARGADA, df.CodigoOperacion());
            DatosJornada actual = df.DameDatosJornada();
            Assert.Equal(DateTime.UtcNow.Year, actual.ano);

            Esperar(df, () => df.CargarJornada(actual.id - 1));
            Assert.Equal(DatosFirebase.Estados.JORNADA_CARGADA, df.CodigoOperacion());
        }

        [Fact]
        public void AMissingNodeIsReportedAsMissing()
        {
            DatosFirebase df = Iniciar();
            // A missing team standing reports CLASIFICACION_NO_EXISTE with a null result, while a
            // missing round or team reports ERROR.
            Esperar(df, () => df.CargarClasificacionEquipo(26, 1, "T0001"));
            Assert.Equal(DatosFirebase.Estados.CLASIFICACION_NO_EXISTE, df.CodigoOperacion());
            Assert.Null(df.DameDatosClasificacionEquipo());

            Esperar(df, () => df.CargarJornada(1));
            Assert.Equal(DatosFirebase.Estados.ERROR, df.CodigoOperacion());
            Assert.Null(df.DameDatosJornada());

            Esperar(df, () => df.CargarDatosEquipo("T9999"));
            Assert.Equal(DatosFirebase.Estados.ERROR, df.CodigoOperacion());
        }

        [Fact]
        public void AGuestIdIsGeneratedWhenTheCounterIsNotStoredYet()
        {
            // With the contador node removed, a guest id is still generated and the counter reads
            // 1.
            DatosFirebase df = Iniciar("contador");
            Esperar(df, df.GenerarIDEquipoInvitado);
            Assert.Equal(DatosFirebase.Estados.ID_GENERADO, df.CodigoOperacion());
            Assert.Equal(1, df.DameContadorInvitados());
        }
    }
}
