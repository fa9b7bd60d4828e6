/*
 * Drives the main menu's scene by calling its controller methods by name and then checks two
 * things: what the scene shows, through texts, toggles, buttons and animator triggers, and what
 * was saved, through database nodes read back as JSON. Every test first reaches the menu with
 * Partida.HastaElMenu, because Equipo(), Guardado and Articulos all need the team that run
 * creates. The helpers Abierto, Escribir, OtraSesion, App, Datos and EsperarMenu come from Partida
 * through the static using. Some tests change the in-memory team or statistics, and others write
 * database nodes and then call OtraSesion before checking what the menu does with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Firebase.Database;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Drasarel.Tests.Partida;

namespace Drasarel.Tests
{
    /// <summary>The main menu's start-up, navigation, shop, offers, inventory, kit upgrades and gifts,
    /// through the scene the start builds, from a new guest team in Spanish.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Root of the menu scene; the local Tocar sends every controller call here.
        /// </summary>
        const string Menu = "/MenuPrincipal";
        const string Paneles = "/MenuPrincipal/GUI/Paneles/";
        const string Tienda = "/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda/";
        const string Inventario = "/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil/ContenedorInventario/";
        /// <summary>
        /// A "Component.Method" name handed to Partida.Tocar on a shop card; the card's own handler
        /// is what buys it.
        /// </summary>
        const string Comprar = "ControladorPrefabArticuloTienda.ArticuloSeleccionado";
        /// <summary>
        /// The shop cards are found by the name of their object under each grid's Contenedor, such
        /// as "2" or "1", rather than by their position.
        /// </summary>
        const string KitRojo = Tienda + "ContenedorEquipaciones/GridEquipacionesEspeciales/Contenedor/2";
        const string Formacion121 = Tienda + "ContenedorFormaciones/GridFormacionesEspeciales/Contenedor/2";
        const string Lata = Tienda + "ContenedorBebidas/GridBebidasEnergeticas/Contenedor/1";
        const string Bombear = Tienda + "ContenedorHabilidades/GridHabilidadesBasicas/Contenedor/1";
        const string Monedas500 = Tienda + "ContenedorDivisas/GridDivisasMonedas/Contenedor/1";
        const string Billetes10 = Tienda + "ContenedorDivisas/GridDivisasBilletes/Contenedor/2";

        /// <summary>
        /// Prefixes the method with ControladorMenuPrincipal and passes segundos on to
        /// Partida.Tocar, which is one second unless a slower step such as a count-up needs more.
        /// </summary>
        static void Tocar(string metodo, string argumento = null, float segundos = 1f)
        {
            Partida.Tocar(Menu, "ControladorMenuPrincipal." + metodo, argumento, segundos);
        }

        /// <summary>
        /// A missing node comes back as null and is parsed as the JSON literal null, so this
        /// returns a Null element instead of throwing; calling GetProperty or EnumerateObject on
        /// that element throws.
        /// </summary>
        static JsonElement Nodo(string ruta) { return JsonDocument.Parse(Partida.Nodo(ruta) ?? "null").RootElement; }
        static JsonElement EquipoGuardado() { return Nodo("equipos/" + Equipo().id_equipo); }
        /// <summary>
        /// Throws if the saved team has no such field or the value is not an integer, so a missing
        /// save fails the assertion loudly.
        /// </summary>
        static int Guardado(string campo) { return EquipoGuardado().GetProperty(campo).GetInt32(); }

        /// <summary>The team's saved inventory rows of a product type.</summary>
        static List<JsonElement> Articulos(int tipo)
        {
            // The inventory node is an object keyed by row, and only the values are kept. If the
            // team has no inventory node, EnumerateObject throws, so Assert.Empty on this list
            // still needs the node to exist.
            JsonElement inventario = Nodo("inventario/" + Equipo().id_equipo);
            // From how the tests use them, type 1 holds formations, 2 kits, 5 drinks and 6 skills.
            return inventario.EnumerateObject().Select(p => p.Value).Where(a => a.GetProperty("tipo_producto").GetInt32() == tipo).ToList();
        }

        static void AbrirTienda()
        {
            Partida.HastaElMenu();
            // Five seconds leave time for the shop to build its cards before anyone looks them up
            // by path.
            Tocar("MenuTienda", null, 5f);
        }

        // ---- start-up ----

        [Fact]
        public void TheFirstMenuShowsTheBalanceTheTutorialAndTheWelcomePack()
        {
            Partida.HastaElMenu();
            // A new guest's balance is the welcome pack's, which counts up when it is collected.
            Assert.Equal("0", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
            // Energy shows as current/maximum; 18 is the maximum, as the full-energy drink test
            // sets it.
            Assert.Equal("6/18", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Bebidas/CantidadEnergia"));
            Assert.True(Abierto("PanelFTUE") && GameObject.Find(Paneles + "PanelFTUE/VentanaInicio").activeSelf);
            Assert.Equal("¡Bienvenid@ a la liga!", Partida.Texto(Paneles + "PanelFTUE/VentanaInicio/TextoExplicativo1"));
            // An inactive FondoBloqueo means nothing is covering the menu to block touches.
            Assert.False(GameObject.Find("/App/Paneles/FondoBloqueo").activeSelf);
            Assert.False(Abierto("PanelAvisoSesionAbierta"));

            // The welcome pack: collected, its panel closes and the balance counts up to the pack.
            Assert.True(GameObject.Find(Paneles + "PanelBienvenida").activeSelf);
            // Twenty-five seconds cover the balance counting up once the pack is collected.
            Tocar("RecogerPackBienvenida", null, 25f);
            Assert.Contains("cerrar_panel", GameObject.Find(Paneles + "PanelBienvenida").GetComponent<Animator>().triggers);
            // The padding matches the "# ### ### " format the match tests use: for 500, the two
            // empty digit groups leave their separator spaces, which gives "  500 " with the
            // trailing space.
            Assert.Equal("  500 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
            Assert.Equal("  10 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Billetes/Cantidad"));
        }

        [Fact]
        public void ALaterSessionShowsTheLastRoundThenTheLevelUpThenTheFreeEnergy()
        {
            Partida.HastaElMenu();
            GestorApp app = App();
            string id = Equipo().id_equipo;
            // A standing path is round id, then category (1 here, as for a new team), then team
            // id.
            string actual = "clasificacion/" + app.DameDatosJornadaActual().id + "/1/" + id;
            string anterior = "clasificacion/" + app.DameDatosJornadaAnterior().id + "/1/" + id;
            // The round ended with the team first (on its own) with 9 points; it has the XP of level 2.
            Escribir(anterior, Partida.Nodo(actual).Replace("\"puntuacion\":0", "\"puntuacion\":9").Replace("\"id_jornada\":" + app.DameDatosJornadaActual().id, "\"id_jornada\":" + app.DameDatosJornadaAnterior().id));
            // Wait blocks until the removal is done, so the new session cannot still find the
            // current row.
            FirebaseDatabase.DefaultInstance.GetReference(actual).RemoveValueAsync().Wait();
            Escribir("equipos/" + id + "/xp", "100");
            // And the day's free energy is due.
            Escribir("estadisticas/" + id + "/proxima_energia_gratuita", DateTime.UtcNow.AddMinutes(-1).Ticks.ToString());
            OtraSesion();

            Assert.True(GameObject.Find(Paneles + "PanelResultadoJornada").GetComponent<Animator>().GetBool("abrir_panel"));
            Assert.Equal("1", Partida.Texto(Paneles + "PanelResultadoJornada/Ventana/Jugador/PuestoClasificacion/Puesto"));
            // The level-up panel must not show 2 yet, because it only follows once the round
            // result is closed.
            Assert.NotEqual("2", Partida.Texto(Paneles + "PanelLevelUP/Ventana/Nivel/Cantidad"));
            Tocar("BotonCerrarPanelResultadoJornada", null, 2f);
            // The saved balance before this was 500, as the gift tests show, so first place in the
            // round paid 1000: 500 + 1000 = 1500.
            Assert.Equal(1500, Guardado("monedas"));

            Assert.Equal("2", Partida.Texto(Paneles + "PanelLevelUP/Ventana/Nivel/Cantidad"));
            Assert.Equal(2, Guardado("nivel"));
            Assert.False(Abierto("PanelEnergiaGratis"));
            Tocar("CerrarPanelLevelUp", null, 3f);
            // Closing the level-up saves 15 bills, five more than the welcome pack's 10.
            Assert.Equal(15, Guardado("billetes"));

            Assert.True(Abierto("PanelEnergiaGratis"));
            Tocar("CerrarPanelEnergiaGratis");
            // The free energy arrives as one drink row (type 5) with quantity 1.
            Assert.Equal(1, Articulos(5).Single().GetProperty("cantidad_producto").GetInt32());
            // The next free energy is pushed about a day ahead; more than 23 hours allows for the
            // time the run takes.
            Assert.True(new DateTime(Nodo("estadisticas/" + id).GetProperty("proxima_energia_gratuita").GetInt64()) > DateTime.UtcNow.AddHours(23));
        }

        [Fact]
        public void TheSeasonEndWindowGivesTheRestartTimeWithinTheDay()
        {
            Partida.HastaElMenu();
            string id = Equipo().id_equipo;
            // The team's GMT+1 clock is an hour and a minute ahead of UTC, so its minute is past the UTC one.
            DateTime gmt1 = DateTime.UtcNow.AddMinutes(61);
            Escribir("equipos/" + id + "/mostrar_fin_clasificacion", "true");
            Escribir("equipos/" + id + "/hora_gmt1", gmt1.Hour.ToString());
            Escribir("equipos/" + id + "/minuto_gmt1", gmt1.Minute.ToString());
            OtraSesion();
            // Only the end of the text is parsed; the test checks that the hour and minute are
            // valid clock values, not what they are.
            Match hora = Regex.Match(Partida.Texto(Paneles + "PanelFinClasificacion/Ventana/Texto"), @"a las (\d+):(\d+)$");
            Assert.True(hora.Success);
            Assert.InRange(int.Parse(hora.Groups[1].Value), 0, 23);
            Assert.InRange(int.Parse(hora.Groups[2].Value), 0, 59);
        }

        [Fact]
        public void ASessionOpenOnAnotherDeviceIsReported()
        {
            Partida.HastaElMenu();
            string id = Equipo().id_equipo;
            Program.Execute("quit");
            // The app is quit and built again on the same data path and database, so the team's
            // next session starts with nothing in memory.
            Program.BuildApp(Application.persistentDataPath, Program.DefaultDatabase);
            // The team's other device is in the team's session room and answers the new session's call.
            PlayerIOClient.PlayerIO.Authenticate("drasarel", "public", new Dictionary<string, string> { { "userId", "otro" } }, null,
                cliente => cliente.Multiplayer.CreateJoinRoom(id, "bounce", true, null, null,
                    conexion => conexion.OnMessage += (emisor, m) => { if (m.Type == "nueva_sesion") conexion.Send("existe_sesion", id, "otro-dispositivo"); }, null), null);
            // Up to 60 seconds for the rebuilt app to reach the menu, then ten more for the answer
            // to arrive.
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find(Menu) != null, 60f), "no menu");
            EngineLoop.Run(10f);
            Assert.True(Abierto("PanelAvisoSesionAbierta"));
        }

        [Fact]
        public void ATeamWithoutEnergyStartsOnTheNoEnergyPanelThatLeadsToTheDrinks()
        {
            Partida.HastaElMenu();
            // Zero energy is saved before the new session so that the session starts on the
            // no-energy panel, and the welcome pack stays hidden.
            Escribir("equipos/" + Equipo().id_equipo + "/energia", "0");
            OtraSesion();
            Assert.True(Abierto("PanelSinEnergia"));
            Assert.False(GameObject.Find(Paneles + "PanelBienvenida").activeSelf);
            Assert.Equal("TIENDA", Partida.Texto(Paneles + "PanelSinEnergia/Ventana/BotonTienda/Texto"));
            Tocar("BotonPanelSinEnergiaSuficiente", null, 5f);
            // The panel's button leads to the shop, and the drinks grid's first card (the can) is
            // there.
            Assert.Equal("Lata", Partida.Texto(Tienda + "ContenedorBebidas/GridBebidasEnergeticas/Contenedor/1/Nombre"));
            Assert.False(GameObject.Find("/App/Paneles/FondoBloqueo").activeSelf);
        }

        // ---- navigation ----

        static Animator Gui() { return GameObject.Find("/MenuPrincipal/GUI").GetComponent<Animator>(); }

        [Fact]
        public void BackClosesTheScreensInTheOrderTheyOpened()
        {
            Partida.HastaElMenu();
            Tocar("MenuPerfil");
            Assert.Contains("activar_menu_perfil", Gui().triggers);
            // Pushing state 4 stacks the inventory screen over the profile, so the first back
            // closes PanelInventarioPerfil.
            Tocar("ApilarEstadoMenu", "4");

            Tocar("BotonMenuVolverAtras");
            Assert.Contains("cerrar_panel", GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelInventarioPerfil").GetComponent<Animator>().triggers);
            Animator brillos = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").GetComponent<Animator>();
            // Clearing the state lets the next assertion tell whether back made the glow play
            // again.
            brillos.currentState = null;
            Tocar("BotonMenuVolverAtras", null, 3f);
            // Back on the main menu: its glow played and the background is free again.
            Assert.StartsWith("VNormal", brillos.currentState);
            Assert.False(GameObject.Find("/App/Paneles/FondoBloqueo").activeSelf);

            // The stack is empty: back changes nothing.
            brillos.currentState = null;
            Tocar("BotonMenuVolverAtras", null, 3f);
            // With the stack empty, back plays no glow, so the state stays null.
            Assert.Null(brillos.currentState);

            // The profile opens again.
            Gui().ResetTrigger("activar_menu_perfil");
            Tocar("MenuPerfil");
            Assert.Contains("activar_menu_perfil", Gui().triggers);
        }

        [Fact]
        public void TheShopsOffersCloseWithTheShop()
        {
            Partida.HastaElMenu();
            // States 2 and 6, the shop and then its offers, are pushed in that order.
            Tocar("ApilarEstadoMenu", "2");
            Tocar("ApilarEstadoMenu", "6");
            Tocar("BotonMenuVolverAtras");
            // Shop and offers are gone in one step: the next back finds the stack empty.
            Animator tienda = GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelArticulosTienda").GetComponent<Animator>();
            Assert.Contains("cerrar_panel", tienda.triggers);
            // Reset so that the second back can be shown to set no trigger at all.
            tienda.ResetTrigger("cerrar_panel");
            Tocar("BotonMenuVolverAtras", null, 3f);
            Assert.Empty(tienda.triggers);
            Assert.Null(GameObject.Find("/MenuPrincipal/GUI/PanelCentral/PanelBrillosMenu").GetComponent<Animator>().currentState);
        }

        // ---- offers ----

        const string OfertaKit = Paneles + "PanelesDinamicos/oferta_equipacion";

        /// <summary>A team past its first session: its menu opens on the offer of its category.</summary>
        static Animator MenuConOferta()
        {
            Partida.HastaElMenu();
            OtraSesion();
            return GameObject.Find(OfertaKit).GetComponent<Animator>();
        }

        [Fact]
        public void TheOfferOfTheTeamsCategoryIsShownAndBoughtWithCoins()
        {
            // A team's second session opens on its category's offer.
            Assert.Contains("abrir_panel", MenuConOferta().triggers);
            Assert.Equal("  200 ", Partida.Texto(OfertaKit + "/Ventana/BotonComprar/Precio"));

            Partida.Tocar(OfertaKit, "GestorPanelOferta.BotonComprarOferta", null, 8f);
            // The offer cost 200 of the saved 500: 500 − 200 = 300.
            Assert.Equal(300, Guardado("monedas"));
            Assert.Contains(Articulos(2), a => a.GetProperty("id_producto").GetInt32() == 2);
            // The bought offer shows as a kit row and also as a type 8 row, both for product 2.
            Assert.Contains(Articulos(8), a => a.GetProperty("id_producto").GetInt32() == 2);
            Assert.Contains("cerrar_panel", GameObject.Find(OfertaKit).GetComponent<Animator>().triggers);
        }

        [Fact]
        public void AnOfferOwnedIsNotOfferedAgain()
        {
            Animator panel = MenuConOferta();
            Partida.Tocar(OfertaKit, "GestorPanelOferta.CerrarOferta");
            // Each reopen starts from a cleared trigger, so the check only sees that call.
            panel.ResetTrigger("abrir_panel");
            Tocar("AbrirPanelOfertaGeneral", null, 2f);
            Assert.Contains("abrir_panel", panel.triggers);
            Partida.Tocar(OfertaKit, "GestorPanelOferta.BotonComprarOferta", null, 8f);
            panel.ResetTrigger("abrir_panel");
            Tocar("AbrirPanelOfertaGeneral", null, 2f);
            // Once bought, asking for the offer again does not open it.
            Assert.DoesNotContain("abrir_panel", panel.triggers);

            OtraSesion();
            Tocar("AbrirPanelOfertaGeneral", null, 2f);
            // In a later session no offer panel is built under PanelesDinamicos at all, and the
            // coins show the offer was paid only once.
            Assert.Null(GameObject.Find(Paneles + "PanelesDinamicos").transform.Cast<Transform>().FirstOrDefault());
            Assert.Equal(300, Guardado("monedas"));
        }

        [Fact]
        public void AnOfferNeedsMoreCoinsThanItsPriceAndAMoneyOfferIsNotGrantedUnpaid()
        {
            MenuConOferta();
            // Exactly the price (200) in memory is refused, so a purchase needs more coins than it
            // costs.
            Equipo().monedas = 200;
            Partida.Tocar(OfertaKit, "GestorPanelOferta.BotonComprarOferta", null, 3f);
            Assert.True(Abierto("PanelSinMonedas"));
            Assert.Empty(Articulos(8));
            // The single kit row is the team's starting kit; the refused offer added nothing.
            Assert.Single(Articulos(2));

            // Three matches lost in a row: back on the menu, the monetisation rules offer the bills, paid with money:
            // declined, and refused with a receipt the validator can't check.
            Escribir("estadisticas/" + Equipo().id_equipo + "/partidos_perdidos_seguidos", "3");
            // The in-memory statistics are set as well as the saved node, so the menu sees three
            // losses without a new session.
            App().DameEstadisticaEquipo().partidos_perdidos_seguidos = 3;
            // Switching the language and waiting for the menu again brings the menu up anew, and
            // that is where the bills offer appears.
            Tocar("BotonIdiomaEnglish");
            EsperarMenu();
            const string OfertaBilletes = Paneles + "PanelesDinamicos/oferta_billetes";
            Assert.Contains("abrir_panel", GameObject.Find(OfertaBilletes).GetComponent<Animator>().triggers);
            // The first tap is not paid, and the second is paid with a receipt that cannot be
            // checked; neither grants anything.
            Partida.Tocar(OfertaBilletes, "GestorPanelOferta.BotonComprarOferta", null, 3f);
            // Set inside try/finally so that a failing tap cannot leave later tests paying.
            UnityPurchasing.PaidByTest = true;
            try { Partida.Tocar(OfertaBilletes, "GestorPanelOferta.BotonComprarOferta", null, 3f); }
            finally { UnityPurchasing.PaidByTest = false; }
            Assert.Equal(10, Guardado("billetes"));
            Assert.Empty(Articulos(8));
        }

        // ---- shop ----

        [Fact]
        public void TheShopSellsAKitForCoinsAndMovesItToTheInventory()
        {
            AbrirTienda();
            // The cards of each kind not owned: kits, formations, skills, drinks, coins and bills.
            Assert.Equal("Roja", Partida.Texto(KitRojo + "/Nombre"));
            Assert.Equal("1-2-1", Partida.Texto(Formacion121 + "/Nombre"));
            Assert.Equal("Formación 1-2-2", Partida.Texto(Tienda + "ContenedorFormaciones/GridFormacionesInventario/Contenedor/1/Descripcion"));
            Assert.Equal("Bombear", Partida.Texto(Bombear + "/Nombre"));
            Assert.Equal("Lata", Partida.Texto(Lata + "/Nombre"));
            Assert.Equal("  500 ", Partida.Texto(Monedas500 + "/CantidadProducto/Cantidad"));
            Assert.Equal("  10 ", Partida.Texto(Billetes10 + "/CantidadProducto/Cantidad"));

            // The red kit costs 300 of 500, which leaves the 200 checked below.
            Partida.Tocar(KitRojo, Comprar, null, 12f);

            Assert.Equal(200, Guardado("monedas"));
            Assert.Contains(Articulos(2), a => a.GetProperty("id_producto").GetInt32() == 2);
            // The red kit was the only special kit card, so buying it empties that grid and moves
            // the card to the inventory grid.
            Assert.Equal(0, GameObject.Find(Tienda + "ContenedorEquipaciones/GridEquipacionesEspeciales/Contenedor").transform.childCount);
            Assert.Equal("Roja", Partida.Texto(Tienda + "ContenedorEquipaciones/GridEquipacionesInventario/Contenedor/2/Nombre"));
            Assert.Equal("  200 ", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Monedas/Cantidad"));
        }

        [Fact]
        public void APurchaseNeedsThePriceInCoinsOrBills()
        {
            AbrirTienda();
            Partida.Tocar(KitRojo, Comprar, null, 10f);
            // 200 coins left: the formation (300) is refused and nothing changes.
            Partida.Tocar(Formacion121, Comprar, null, 2f);
            Assert.True(Abierto("PanelSinMonedas"));
            Assert.Equal(200, Guardado("monedas"));
            Assert.DoesNotContain(Articulos(1), a => a.GetProperty("id_producto").GetInt32() == 2);

            // 10 bills buy two packs of coins (5 each, the last leaving 0); the third is refused.
            Partida.Tocar(Monedas500, Comprar, null, 2f);
            Partida.Tocar(Monedas500, Comprar, null, 2f);
            Assert.Equal(0, Guardado("billetes"));
            Assert.False(Abierto("PanelSinBilletes"));
            Partida.Tocar(Monedas500, Comprar, null, 2f);
            Assert.True(Abierto("PanelSinBilletes"));
            Assert.Equal(0, Guardado("billetes"));
        }

        [Fact]
        public void CoinsBoughtWithBillsAreCreditedWhenThePanelCloses()
        {
            AbrirTienda();
            // Twice in one visit: each close plays the coins effect and the panel closes when its burst is gone.
            foreach (int monedas in new[] { 1000, 1500 })
            {
                Partida.Tocar(Monedas500, Comprar, null, 2f);
                Tocar("CerrarPanelCompraMonedas", null, 3f);
                Assert.False(GameObject.Find(Paneles + "PanelCompraRealizada").activeSelf);
                Assert.Equal(monedas, Guardado("monedas"));
            }
            Assert.Equal(0, Guardado("billetes"));
        }

        [Fact]
        public void SkillsBoughtAddToTheOwnedQuantity()
        {
            AbrirTienda();
            Partida.Tocar(Bombear, Comprar, null, 5f);
            // Buying adds to the existing row of product 1 (type 6) instead of adding a new row;
            // the inventory card shows the same total.
            Assert.Equal(6, Articulos(6).Single(a => a.GetProperty("id_producto").GetInt32() == 1).GetProperty("cantidad_producto").GetInt32());
            Assert.Equal("x6", Partida.Texto(Inventario + "GridHabilidades/Contenedor/1/Cantidad"));
        }

        [Fact]
        public void BillsBoughtWithMoneyAreNotGrantedUnpaidOrWithAnUnverifiedReceipt()
        {
            AbrirTienda();
            // The store must be initialised, or neither purchase below would reach payment.
            Assert.True(GameObject.Find("/App/GoogleStore").GetComponent<GoogleStore>().TiendaIniciada());
            Partida.Tocar(Billetes10, Comprar, null, 3f);
            Assert.Equal(10, Guardado("billetes"));
            UnityPurchasing.PaidByTest = true;
            try { Partida.Tocar(Billetes10, Comprar, null, 3f); }
            finally { UnityPurchasing.PaidByTest = false; }
            Assert.Equal(10, Guardado("billetes"));
            // Both the saved and the in-memory bills stay at 10, so nothing is granted either way.
            Assert.Equal(10, Equipo().billetes);
        }

        // ---- inventory ----

        [Fact]
        public void TheInventoryEquipsAKitAndAFormationAndADrinkGivesEnergy()
        {
            AbrirTienda();
            // Enough coins in memory for the kit, the formation and the can.
            Equipo().monedas = 700;
            Partida.Tocar(KitRojo, Comprar, null, 2f);
            Partida.Tocar(Formacion121, Comprar, null, 2f);
            Partida.Tocar(Lata, Comprar, null, 2f);
            Tocar("MenuPerfil");
            // Pushing state 4 opens the inventory over the profile, where the owned items' cards
            // are.
            Tocar("ApilarEstadoMenu", "4");

            // The kit: its equip toggle turns on.
            string kit = Inventario + "GridEquipaciones/Contenedor/2";
            // The toggle is turned on first, as a tap would, and then the card's handler runs.
            GameObject.Find(kit + "/BotonEquipar").GetComponent<Toggle>().isOn = true;
            Partida.Tocar(kit, "ControladorPrefabArticuloInventario.ArticuloSeleccionado");
            Assert.Equal(2, Guardado("id_equipacion"));

            // The formation is saved when the inventory closes.
            string formacion = Inventario + "GridFormaciones/Contenedor/2";
            // "EQUIPAR" shows that the bought formation is not equipped yet.
            Assert.Equal("EQUIPAR", Partida.Texto(formacion + "/BotonEquipar/Texto"));
            GameObject.Find(formacion + "/BotonEquipar").GetComponent<Toggle>().isOn = true;
            Partida.Tocar(formacion, "ControladorPrefabArticuloInventario.ArticuloSeleccionado");
            // The formation is only saved when back closes the inventory.
            Tocar("BotonMenuVolverAtras");
            Assert.Equal(2, Guardado("id_formacion"));

            // The drink: one energy, then it is gone from the inventory and its card from both grids.
            int id = Datos().DameDatosInventarioPorIdProducto(1, 5).id;
            string lata = Inventario + "GridBebidas/Contenedor/" + id;
            Partida.Tocar(lata, "ControladorPrefabArticuloInventario.ArticuloSeleccionado", null, 3f);
            // One can gives one energy: 6 → 7.
            Assert.Equal(7, Guardado("energia"));
            Assert.Empty(Articulos(5));
            Assert.Equal(0, GameObject.Find(Inventario + "GridBebidas/Contenedor").transform.Cast<Transform>().Count(t => t.name == id.ToString()));
            Assert.Equal("7/18", Partida.Texto("/MenuPrincipal/GUI/PanelSuperior/Bebidas/CantidadEnergia"));
        }

        [Fact]
        public void ADrinkIsNotUsedAtFullEnergy()
        {
            AbrirTienda();
            Partida.Tocar(Lata, Comprar, null, 2f);
            // At 18, the maximum, the can is refused with a notice and stays in the inventory; the
            // use button stays active.
            Equipo().energia = 18;
            Tocar("BotonUsarPanelCompraRealizada", null, 3f);
            Assert.Equal("Ya dispones de la máxima energía", Partida.Texto(Paneles + "PanelAvisoGenerico/Ventana/Texto"));
            Assert.Single(Articulos(5));
            Assert.True(GameObject.Find(Paneles + "PanelCompraRealizada/Ventana/Botonera3/BotonUsar").GetComponent<Button>().interactable);
        }

        // ---- kit upgrades ----

        [Fact]
        public void AKitWithEnoughGoalsIsUpgradedForCoins()
        {
            Partida.HastaElMenu();
            // Five goals scored in competition with the white kit (level 10 asks for 5).
            Datos().DameDatosInventarioPorIdProducto(1, 2).goles_marcados = 5;
            Datos().DameDatosInventarioPorIdProducto(1, 2).fuerza = 2;
            string kit = Inventario + "GridEquipaciones/Contenedor/1";
            Partida.Tocar(kit, "ControladorPrefabArticuloInventario.ActivarMejoras");
            Assert.True(Abierto("PanelComprarMejoraEquipacion"));
            // This upgrade costs 100 coins, which leaves 500 − 100 = 400.
            Assert.Equal("100", Partida.Texto(Paneles + "PanelComprarMejoraEquipacion/Ventana/MejorarON/Precio/Cantidad"));
            Tocar("BotonMejorarONPanelComprarMejoraEquipacion", null, 5f);

            JsonElement kitGuardado = Articulos(2).Single();
            Assert.Equal(3, kitGuardado.GetProperty("fuerza").GetInt32());
            // A power upgrade moves the kit on to its time levels (19 + tiempo).
            Assert.Equal(20, kitGuardado.GetProperty("nivel_mejora").GetInt32());
            // The upgrade spends the goals, so the counter starts again at 0.
            Assert.Equal(0, kitGuardado.GetProperty("goles_marcados").GetInt32());
            Assert.Equal(400, Guardado("monedas"));

            // The kit's three power points, and the next level's preview, which reads the paid levels (mejoras_fee,
            // subproductos_fee): fuerza 3 + 1.
            Partida.Tocar(kit, "ControladorPrefabArticuloInventario.MostrarMejoras");
            // A dot counts as lit when its Image component is enabled.
            Func<string, bool> punto = ruta => GameObject.Find(Paneles + "PanelComprarMejoraEquipacion/Ventana/" + ruta).GetComponent<Image>().enabled;
            // The current panel lights up to dot 3, and the preview lights dot 4 for the next
            // level.
            Assert.True(punto("MejorarOFF/Skills/MejoraFuerzaSkills/Punto_3") && !punto("MejorarOFF/Skills/MejoraFuerzaSkills/Punto_4"));
            Assert.True(punto("MejorarON/Skills/MejoraFuerzaSkills/Nivel_1/Punto_4") && !punto("MejorarON/Skills/MejoraFuerzaSkills/Nivel_1/Punto_3"));
            Assert.Equal("Goles 0/5", Partida.Texto(Paneles + "PanelComprarMejoraEquipacion/Ventana/MejorarOFF/Goles"));
        }

        [Fact]
        public void AnUpgradeNeedsItsPrice()
        {
            Partida.HastaElMenu();
            // 99 is one short of the 100 price.
            Equipo().monedas = 99;
            Datos().DameDatosInventarioPorIdProducto(1, 2).goles_marcados = 5;
            Partida.Tocar(Inventario + "GridEquipaciones/Contenedor/1", "ControladorPrefabArticuloInventario.ActivarMejoras");
            Tocar("BotonMejorarONPanelComprarMejoraEquipacion", null, 3f);
            Assert.True(Abierto("PanelSinMonedas"));
            // The saved strength is still the starting 1, since the refusal saved nothing.
            Assert.Equal(1, Articulos(2).Single().GetProperty("fuerza").GetInt32());
        }

        // ---- gifts ----

        [Fact]
        public void GiftsGiveFreeCoinsHourlyAndCoinsForAVideo()
        {
            Partida.HastaElMenu();
            Tocar("AbrirPanelRegalos");
            // Both buttons are read before the gifts are taken, so the last check sees them turned
            // off.
            Button gratis = GameObject.Find(Paneles + "PanelRegalos/Ventana/MonedasGratis/BotonMonedasGratis").GetComponent<Button>();
            Button video = GameObject.Find(Paneles + "PanelRegalos/Ventana/VerVideo/BotonVerVideo").GetComponent<Button>();
            Assert.True(gratis.interactable && video.interactable);

            Tocar("BotonRecogerMonedasGratisPanelRegalos", null, 5f);
            Tocar("BotonVerVideoPanelRegalos", null, 5f);
            // The free coins and the video together take the saved 500 to 650.
            Assert.Equal(650, Guardado("monedas"));
            JsonElement estadistica = Nodo("estadisticas/" + Equipo().id_equipo);
            Assert.Equal(1, estadistica.GetProperty("videos_vistos").GetInt32());
            // The next free coins are about an hour away; 59 minutes allows for the run's own
            // time.
            Assert.True(new DateTime(estadistica.GetProperty("proxima_recogida_regalo_monedas").GetInt64()) > DateTime.UtcNow.AddMinutes(59));
            Assert.False(gratis.interactable || video.interactable);
        }

        [Fact]
        public void AVideoThatCannotPlayPaysNothing()
        {
            Partida.HastaElMenu();
            // Initialising advertising with null leaves the video unable to play.
            UnityEngine.Advertisements.Advertisement.Initialize(null);
            Tocar("AbrirPanelRegalos");
            Tocar("BotonVerVideoPanelRegalos", null, 3f);
            // The coins stay at the starting 500 and the button stays active, so the player can
            // try again.
            Assert.Equal(500, Guardado("monedas"));
            Assert.True(GameObject.Find(Paneles + "PanelRegalos/Ventana/VerVideo/BotonVerVideo").GetComponent<Button>().interactable);
            Assert.False(GameObject.Find("/App/Paneles/FondoBloqueo").activeSelf);
        }
    }
}
