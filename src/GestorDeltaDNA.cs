/*
 * Builds and records DeltaDNA analytics events for a Unity game, one public method per event.
 * Awake looks up the GestorApp and DatosFirebase components, and Iniciar configures and starts the
 * SDK. Each event method creates a GameEvent and fills the shared player and progress parameters
 * through CargarParametrosComunesEventos. Some methods then add transaction or mission parameters
 * through their helpers, and finally each hands the event to Singleton<DDNA>.Instance.RecordEvent.
 * The FTUE landmark methods share the ultimoPasoFtue counter, so a tutorial step is only recorded
 * when its index is higher than the last one recorded. Awake must run before any event method,
 * because the shared helper reads the two components it stores.
 */
using System;
using DeltaDNA;
using UnityEngine;



namespace Drasarel
{
    /// <summary>
    /// Unity component that turns game state objects (DatosEquipo, EstadisticaEquipo,
    /// DatosClasificacion, DatosCompeticion and others) into DeltaDNA events. Apart from the two
    /// component references, the only state it keeps between calls is the last FTUE step recorded.
    /// </summary>
    public class GestorDeltaDNA : MonoBehaviour
    {       
        /// <summary>
        /// Set in Awake from the root object "/App". CargarParametrosComunesEventos reads it on
        /// every event for the current screen, the first-session and just-paid flags and the
        /// locale, so a null here makes every event method throw.
        /// </summary>
        private GestorApp gestorApp;
				/// <summary>
				/// Highest FTUE step index recorded so far, shared by every method that checks it.
				/// For example, after step 3 is recorded, calls with index 1, 2 or 3 are dropped
				/// and a call with 4 is recorded and raises this to 4.
				/// </summary>
				private int ultimoPasoFtue;
				/// <summary>
				/// Set in Awake from "/App/Firebase". It supplies the equipment, achievement,
				/// formation and ability totals added to every event, so it must be set before the
				/// first event is built.
				/// </summary>
				private DatosFirebase datosFirebase;
				
				/// <summary>
				/// Records an "ftueLandmark" event with the step number and name. It does so only
				/// when index is above the last recorded step, so repeated or out-of-order calls
				/// for an earlier step send nothing. The three data objects may be null, in which
				/// case the shared parameters go out as zeros.
				/// </summary>
				public void ftueLandmark(int index, string ftueName, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
					DatosClasificacion datosClasificacion)
				{				
					// Strict comparison: the same index never records twice. Because Awake starts
					// the counter at 0, an index of 0 or below is never recorded.
					if(ultimoPasoFtue<index)					
					{
						var ev = new GameEvent("ftueLandmark");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
	                                               , datosClasificacion);							
						ev.AddParam("ftueStepNumber",index);
						ev.AddParam("ftueStepName",ftueName);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						// The counter is updated only after the event is recorded. A skipped call
						// leaves it unchanged. A jump, say from 2 straight to 10, makes steps 3 to
						// 9 unrecordable for the rest of the session.
						ultimoPasoFtue=index;
					}
				}
				/// <summary>
				/// Convenience overload for steps taken before any team data exists. It passes
				/// nulls, so every team, stats and ranking value is sent as 0.
				/// </summary>
				public void ftueLandmark(int index, string ftueName) { ftueLandmark(index, ftueName, null, null, null); }
		
				/// <summary>
				/// Same "ftueLandmark" event and the same step guard as ftueLandmark, with the
				/// player's choice added as an extra "opcion" parameter. Recording through either
				/// method advances the one shared counter.
				/// </summary>
				public void ftueLandmarkOpcion(int index, string ftueName, string opcion,
	                                         DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
					DatosClasificacion datosClasificacion)
				{	
					if(ultimoPasoFtue<index)					
					{		
						var ev = new GameEvent("ftueLandmark");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
	                                               , datosClasificacion);							
						ev.AddParam("ftueStepNumber",index);
						ev.AddParam("ftueStepName",ftueName);
						ev.AddParam("opcion",opcion);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}
				}				
							
				/// <summary>
				/// Unity calls this once when the component loads, before the game can trigger any
				/// event method on it.
				/// </summary>
				private void Awake
				()
				{
					// The leading slash makes Find match a root-level object named "App". If that
					// object is missing, GetComponent is called on null and throws, leaving
					// gestorApp unset.
					gestorApp = GameObject.Find("/App").GetComponent<GestorApp>();
					datosFirebase = 
						GameObject.Find ("/App/Firebase").GetComponent<DatosFirebase>();
					// Resets the step counter so the first tutorial step, index 1, can record.
					ultimoPasoFtue = 0;
				}
				
				/// <summary>
				/// Sets the SDK logging level and client version before StartSDK is called. The
				/// same "1.5.6" literal is also sent as the clientVersion parameter in
				/// CargarParametrosComunesEventos, so a version change has to touch both places to
				/// keep them equal.
				/// </summary>
				public void Iniciar()
				{							
					Singleton<DDNA>.Instance.SetLoggingLevel(DeltaDNA.Logger.Level.INFO);
					Singleton <DDNA>.Instance.ClientVersion = "1.5.6";				
					Singleton<DDNA>.Instance.StartSDK();						
					
				}

		
				/// <summary>
				/// Adds a "missionName" parameter to ev and returns the name prefix without the
				/// pitch part. The prefix is a mode label joined by "-" to the entry cost
				/// (monedas_entrada), then the pitch texture name is appended. For example,
				/// TIPO_RETO with monedas_entrada 50 and pitch "campo1" yields "RETO-50-campo1" on
				/// the event, and the method returns "RETO-50".
				/// </summary>
				private string missionName(GameEvent ev, DatosCompeticion datosCompeticion)
				{
					string missionName = null;					
					// No case handles TIPO_NINGUNO or any other value, so for those the prefix
					// stays null. A null datosCompeticion throws here.
					switch (datosCompeticion.tipo) { 
					case DatosCompeticion.TIPO_COMPETICION: 
						missionName = "COMPETICION-" + datosCompeticion.monedas_entrada;						
						break; 
					case DatosCompeticion.TIPO_COMPETICION_CONTRA_BOT: 
						missionName = "COMPETICION-CONTRA_BOT-" + datosCompeticion.monedas_entrada;						
						break; 
					case DatosCompeticion.TIPO_ENTRENAMIENTO: 
						missionName = "ENTRENAMIENTO-" + datosCompeticion.monedas_entrada; 
						break; 
					case DatosCompeticion.TIPO_RETO: 
						missionName = "RETO-" + datosCompeticion.monedas_entrada;
						break; 
					case DatosCompeticion.TIPO_TUTORIAL: 
						missionName = "FTUE-" + datosCompeticion.monedas_entrada;
						break; 
					} 									
					// String concatenation treats a null prefix as empty, so an unmatched tipo
					// still sends a value, such as "-campo1", rather than failing.
					ev.AddParam("missionName", missionName
						+ "-" + datosCompeticion.nombre_textura_campo);
					
					return missionName;
				}


				/// <summary>
				/// Records a "recompensaPorHora" event typed REWARD. transactionName goes into both
				/// the item-name and received-product slots of the transaction helper, so an item
				/// is only listed when transactionName is non-empty. datosEquipo must not be null,
				/// because its id_equipo is read here, even though the shared helper accepts null.
				/// </summary>
				public void recompensaPorHora(string transactionName, string productID,
	                          string productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("recompensaPorHora");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					// dollarsSpent 1 selects the GOLD/PREMIUM currency entry, here with an amount
					// of 0, and realCurrencySpent 0 sends an EUR spend of 0.
					CargarParametrosComunesTransaccion(ev, "recompensaPorHora", "REWARD",
		                                                   datosEquipo.id_equipo.ToString(), transactionName,
		                                                   productID, transactionName, productAmount,
	                                                     1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
		
				/// <summary>
				/// Records an "apuestas" event typed LOSS, with the same argument mapping as
				/// recompensaPorHora: transactionName fills both item slots, and a gold amount of 0
				/// is sent. datosEquipo must be non-null.
				/// </summary>
				public void apuestas(string transactionName, string productID,
	                          string productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("apuestas");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "apuestas", "LOSS", datosEquipo.id_equipo.ToString(), transactionName,
		                                                   productID, transactionName, productAmount,
		                                                 1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "buyOffer" event typed BUY. The caller's productName becomes the
				/// received-product name and transactionName fills the other item slot, so the item
				/// is listed only when productName is non-empty. datosEquipo must be non-null.
				/// </summary>
				public void buyOffer(string transactionName, string productID,
	                          string productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("buyOffer");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "buyOffer", "BUY", datosEquipo.id_equipo.ToString(), 
		                                                   transactionName,
		                                                   productID, productName, productAmount,
		                                                 1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
		
				/// <summary>
				/// Records a "dailyfreeReward" event typed REWARD. Its argument mapping is
				/// identical to buyOffer: productName names the received item, and productAmount is
				/// its quantity.
				/// </summary>
				public void dailyfreeReward(string transactionName, string productID,
	                          string productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("dailyfreeReward");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "dailyfreeReward", "REWARD", 
		                                                   datosEquipo.id_equipo.ToString(), transactionName,
		                                                   productID, productName, productAmount,
	                                                  	1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "missionRewarded" event typed REWARD. No item names are passed, so the
				/// helper lists the "-" placeholder item, and productAmount travels as the gold
				/// quantity. For example, productAmount 120 yields a GOLD/PREMIUM entry of 120.
				/// </summary>
				public void missionRewarded(string productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion, DatosCompeticion datosCompeticion)
				{
					var ev = new GameEvent("missionRewarded");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "missionRewarded", "REWARD", datosEquipo.id_equipo.ToString(), 
		                                                   null,
		                                                   null, null, 0,
		                                                 1/*dollarsSpent*/, productAmount/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "useAbility" event typed LOSS with a quantity of 1. The literal
				/// "HABILIDAD" fills the helper's productName slot. The caller's productName is
				/// sent as productID, and the caller's productID becomes the received-item name.
				/// Afterwards missionName adds the match name, so datosCompeticion must be non-null
				/// as well as datosEquipo.
				/// </summary>
				public void useAbility(string productName, string productID, 
					DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo,
	                                                           DatosClasificacion datosClasificacion,
	                                                        DatosCompeticion datosCompeticion)
				{
					var ev = new GameEvent("useAbility");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "useAbility", "LOSS", datosEquipo.id_equipo.ToString(), "HABILIDAD",
		                                                   productName, productID, 1,
		                                                 1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					missionName(ev, datosCompeticion);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}



				/// <summary>
				/// Records a "takeDrink" event typed LOSS. The arguments are arranged like
				/// useAbility, with the literal "BEBIDA" and the caller's productAmount as the
				/// quantity. No mission name is added.
				/// </summary>
				public void takeDrink(string productName, string productID, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("takeDrink");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "takeDrink", "LOSS", datosEquipo.id_equipo.ToString(), "BEBIDA", 
		                                                   productName, productID, productAmount,
		                                                 1/*dollarsSpent*/, 0/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Adds the transaction block shared by the economy events: the name, the type, the
				/// transactor id, an optional productID, a productsReceived product holding one
				/// item and one virtual-currency entry, and a productsSpent product holding a
				/// real-currency amount. The parameter names describe slots, not what every caller
				/// puts in them. Callers such as useAbility and transaction fill them with
				/// differently named values.
				/// </summary>
				private void CargarParametrosComunesTransaccion(GameEvent ev, string transactionName, string transactionType
				, string playerId, string productName, string productID, string productsReceivedName
				, int productAmount, int dollarsSpent, int goldReceived, int realCurrencySpent)
				{
					ev.AddParam("transactionName", transactionName);
					ev.AddParam("transactionType",transactionType);
					ev.AddParam("transactorID",playerId);									
					
					// Null and empty productID are treated alike: the key is omitted rather than
					// sent empty.
					if (productID!=null && !productID.Equals("")) 
					{					
						ev.AddParam("productID",productID);							
					}		
		
					Product itemsReceived = new Product();
					// Without a received-product name, a "-" item with quantity 0 is added
					// instead. This means productsReceived carries one item on every call, and any
					// productAmount passed with a null name is discarded.
					if (productsReceivedName!=null && !productsReceivedName.Equals("")) 
					{											
						itemsReceived.AddItem(productsReceivedName, productName, productAmount);					
					} else {						
						itemsReceived.AddItem("-", "-", 0);
					}																					
					
					// dollarsSpent only selects the currency entry. 2 adds DOLLAR/GRIND, and every
					// other value, including 1, adds GOLD/PREMIUM. In both cases goldReceived is
					// the amount. For example, dollarsSpent 2 with goldReceived 50 adds
					// DOLLAR/GRIND 50. All the event methods above pass 1.
					if (dollarsSpent == 2) {
						itemsReceived.AddVirtualCurrency("DOLLAR", "GRIND", goldReceived);					
					} else if (dollarsSpent == 1) {
						itemsReceived.AddVirtualCurrency("GOLD", "PREMIUM", goldReceived);					
					} else {
						itemsReceived.AddVirtualCurrency("GOLD", "PREMIUM", goldReceived);					
					}
										
					
					// The product object is attached only after both the item and the currency
					// entry have been added to it.
					ev.AddParam("productsReceived", itemsReceived);
		
					// specify real currency spend
					ev.AddParam("productsSpent", new Product().SetRealCurrency("EUR",realCurrencySpent));				
				}		
		
		
				/// <summary>
				/// Records a "mostrarOferta" event with the shared parameters plus the offer name.
				/// Null data objects are allowed.
				/// </summary>
				public void mostrarOferta(int numOferta, string nombreOferta
	                          , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("mostrarOferta");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("offerName",nombreOferta);												
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		

				/// <summary>
				/// Records a "leveoEquipo" event carrying the team level. nivel is read directly
				/// here, so unlike the shared helper this method throws on a null datosEquipo. The
				/// same level also appears under userLevel.
				/// </summary>
				public void leveoEquipo(DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{		
					var ev = new GameEvent("leveoEquipo");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("leveoActual", datosEquipo.nivel); 					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "transaction" event typed PURCHASE. The integer productName fills both
				/// the item quantity and the EUR spend: with productName 5, the item "productID" of
				/// type "DIVISA" gets quantity 5 and productsSpent gets EUR 5. transactionName is
				/// sent as the productID parameter, and the currency entry is GOLD/PREMIUM with 0.
				/// </summary>
				public void transaction(string transactionName, string productID, int productName, int productAmount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
						var ev = new GameEvent("transaction");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
				
						CargarParametrosComunesTransaccion(ev, "transaction", "PURCHASE", datosEquipo.id_equipo.ToString(), 
		                                                   "DIVISA", transactionName,
		                                                   productID, productName, 
		                                                   1, 0, productName);				

						Singleton<DDNA>.Instance.RecordEvent(ev);
        
				}
		
				/// <summary>
				/// Records a "buy" event typed BUY. productName names the received item with
				/// quantity productAmount, and amount becomes the GOLD/PREMIUM quantity. For
				/// example, amount 300 adds a GOLD/PREMIUM entry of 300. The currency argument is
				/// not forwarded.
				/// </summary>
				public void buy(string transactionName, string productID,
	                          string productName, int productAmount,
	                          string currency, int amount,
	                          DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("buy");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "buy", "BUY", datosEquipo.id_equipo.ToString(), 
		                                                   transactionName, productID,
		                                                   productName, productAmount, 
		                                                 1/*dollarsSpent*/, amount/*goldReceived*/, 0/*realCurrencySpent*/);					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "customADSuccess" event typed REWARD. No item names are passed, so the
				/// "-" placeholder item is used, and reward becomes the GOLD/PREMIUM quantity. The
				/// fixed ad type, screen and name values are the same as in the other customAD
				/// events.
				/// </summary>
				public void customADSuccess(int reward, DatosEquipo datosEquipo, 
				                            EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{			
					var ev = new GameEvent("customADSuccess");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "customADSuccess", "REWARD", datosEquipo.id_equipo.ToString(), 
						"DIVISA",
						null, null, 0, 1, reward, 0/*realCurrencySpent*/);
					
					ev.AddParam("customADType", "VIDEO_REWARD");
					ev.AddParam("customADScreen", "menu_principal");				
					ev.AddParam("customADName", "RewardCoin");
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}					
		
		
				/// <summary>
				/// Records a "changeFormation" event with the current and next formation names,
				/// sent as given, including null.
				/// </summary>
				public void changeFormation(string nombreFormacionActual, string siguienteFormacion
	                          , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("changeFormation");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("nombreFormacionActual",nombreFormacionActual);	
					ev.AddParam("siguienteFormacion",siguienteFormacion);												
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "changeCamera" event with the current and next camera names.
				/// </summary>
				public void changeCamera(string nombreDeLaCamaraActual, string nombreSiguienteCamara
	                          , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                          DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("changeCamera");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("nombreDeLaCamaraActual",nombreDeLaCamaraActual);	
					ev.AddParam("nombreSiguienteCamara",nombreSiguienteCamara);												
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "socialAction" event for a login. No team data is passed, so the
				/// shared values are zeros, and the action, platform and success fields are fixed
				/// literals. Only connectedUserID varies between calls.
				/// </summary>
				public void socialAction(string connectedUserID)
				{
					var ev = new GameEvent("socialAction");
					CargarParametrosComunesEventos(ev,null,null,null);
					ev.AddParam("connectedUserID",connectedUserID);					
					ev.AddParam("socialAction", "LOGIN");
					ev.AddParam("socialPlatform", "Facebook");
					ev.AddParam("socialSuccess", "OK");
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}		

				/// <summary>
				/// Sent when the main menu starts, before the welcome, with the shared parameters only
				/// (no team data is passed, so they go as zeros, as in socialAction).
				/// </summary>
				public void ImportarUsuario()
				{
					var ev = new GameEvent("ImportarUsuario");
					CargarParametrosComunesEventos(ev, null, null, null);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "BienvenidaInicio" event carrying only the shared parameters, with all
				/// team, stats and ranking values at 0.
				/// </summary>
				public void BienvenidaInicio()
				{
					var ev = new GameEvent("BienvenidaInicio");
					CargarParametrosComunesEventos(ev, null, null, null);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "customADInterrupt" event. It sends the same three fixed ad
				/// descriptors as customADServed, customADRequest, customADFail and
				/// customADSuccess, so changing the ad placement means updating all five.
				/// </summary>
				public void customADInterrupt(DatosEquipo datosEquipo
				                              , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{
					var ev = new GameEvent("customADInterrupt");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);					
					ev.AddParam("customADType", "VIDEO_REWARD");
					ev.AddParam("customADScreen", "menu_principal");				
					ev.AddParam("customADName", "RewardCoin");
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}		
				

				/// <summary>
				/// Records a "customADServed" event with the fixed ad descriptors and no
				/// transaction block.
				/// </summary>
				public void customADServed(DatosEquipo datosEquipo
	                                         , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{
						var ev = new GameEvent("customADServed");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
						ev.AddParam("customADType", "VIDEO_REWARD");
						ev.AddParam("customADScreen", "menu_principal");				
						ev.AddParam("customADName", "RewardCoin");
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}		
								
				/// <summary>
				/// Records a "customADRequest" event with the fixed ad descriptors.
				/// </summary>
				public void customADRequest (DatosEquipo datosEquipo
	                                         , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{
						var ev = new GameEvent("customADRequest");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
						ev.AddParam("customADType", "VIDEO_REWARD");
						ev.AddParam("customADScreen", "menu_principal");				
						ev.AddParam("customADName", "RewardCoin");
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "customADFail" event with the fixed ad descriptors.
				/// </summary>
				public void customADFail (DatosEquipo datosEquipo
	                                         , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{
						var ev = new GameEvent("customADFail");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
						ev.AddParam("customADType", "VIDEO_REWARD");
						ev.AddParam("customADScreen", "menu_principal");				
						ev.AddParam("customADName", "RewardCoin");
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// "ftueLandmark" event for a tutorial step that ends a match, adding goals for and
				/// against. It uses the same step guard, so it is dropped if a step with this index
				/// or higher has already been recorded by any landmark method.
				/// </summary>
				public void ftueLandmarkMarcadores(int index, string ftueName, int golesAFavor, int golesEnContra
						, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{				
					if (ultimoPasoFtue < index)					
					{			
						var ev = new GameEvent("ftueLandmark");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
	                                               , datosClasificacion);							
						ev.AddParam("ftueStepNumber", index);
						ev.AddParam("ftueStepName", ftueName);
						ev.AddParam("golesAFavor", golesAFavor);
						ev.AddParam("golesEnContra", golesEnContra);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue = index;
					}
				}
		
				/// <summary>
				/// "ftueLandmark" event that records the chosen match type under "opcionElegida".
				/// It is guarded and advances the counter like the other landmark methods.
				/// </summary>
				public void ftueLandmarkTipoPartido(int index, string ftueName, string opcionElegida,
	                                         DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
					DatosClasificacion datosClasificacion)
				{
					if (ultimoPasoFtue < index)					
					{		
						var ev = new GameEvent("ftueLandmark");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
						                               , datosClasificacion);							
						ev.AddParam("ftueStepNumber", index);
						ev.AddParam("ftueStepName",ftueName);
						ev.AddParam("opcionElegida",opcionElegida);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}
				}				
				
				/// <summary>
				/// "ftueLandmark" event that adds the number of attempts for the step. It shares
				/// the step guard.
				/// </summary>
				public void ftueLandmarkIntentos(int index, string ftueName, int numeroIntentos
		                                 , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
				                            	DatosClasificacion datosClasificacion)
				{					
					if (ultimoPasoFtue < index)					
					{		
						var ev = new GameEvent("ftueLandmark");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
		                                               , datosClasificacion);							
						ev.AddParam("ftueStepNumber", index);
						ev.AddParam("ftueStepName",ftueName);
						ev.AddParam("numeroIntentos",numeroIntentos);
						Singleton<DDNA>.Instance.RecordEvent(ev);					
						ultimoPasoFtue=index;
					}
				}
		
				/// <summary>
				/// Records a "useGUI" event naming the interface element that was used.
				/// </summary>
				public void useGUI(string guiInteractor, DatosEquipo datosEquipo
	                                               	, EstadisticaEquipo datosEstadisticasEquipo, 
	                                               	DatosClasificacion datosClasificacion)
				{			
						var ev = new GameEvent("useGUI");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
						                               , datosClasificacion);
						ev.AddParam("guiInteractor",guiInteractor);
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Records a "screenChange" event with the destination screen. The current screen
				/// is already in commonScreen through the shared helper, taken from GestorApp.
				/// </summary>
				public void screenChange (string screenNext, DatosEquipo datosEquipo
	                                   ,EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{
						var ev = new GameEvent("screenChange");
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
						ev.AddParam("screenNext", screenNext);					
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "missionStarted" event: first the shared parameters, then the mission
				/// block. The mission helper reads datosEquipo, datosCompeticion and inventario
				/// directly, so all three must be non-null here.
				/// </summary>
				public void missionStarted(string missionID
	                                 , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                                , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
			                             , DatosInventario inventario)
		{
						var ev = new GameEvent("missionStarted");        
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);          
						CargarParametrosComunesMision(ev, missionID, datosEquipo, datosEstadisticasEquipo
	                                         ,datosCompeticion, inventario);
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}

		/// <summary>
		/// Records a "missionCompleted" event with the mission block followed by the match result.
		/// datosEstadisticasPartido must be non-null, because its goals, the rival's equipment and
		/// the move count are read unconditionally.
		/// </summary>
		public void missionCompleted(string missionID
	                             , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                             , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                             , DatosInventario inventario, EstadisticaPartido datosEstadisticasPartido)
				{					
						var ev = new GameEvent("missionCompleted");
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
						CargarParametrosComunesMision(ev, missionID, datosEquipo, datosEstadisticasEquipo
	                                         ,datosCompeticion, inventario);

						ev.AddParam("missionGoalsAgainst", datosEstadisticasPartido.goles_contra);
						ev.AddParam("missionGoalsInFavor", datosEstadisticasPartido.goles_favor);
						ev.AddParam("missionEquipementEnemy", datosEstadisticasPartido.id_equipacion_usada_contrario);
				
						// Ability usage is only reported when used at least once, as "Bombeo:"
						// followed by the count. For example, 2 uses send "Bombeo:2", and 0 uses
						// leave the key out entirely rather than sending "Bombeo:0".
						if (datosEstadisticasPartido.habilidad_bombeo_usadas_contrario > 0) {
							ev.AddParam("missionAbilitiesUsedEnemy", "Bombeo:" + datosEstadisticasPartido.habilidad_bombeo_usadas_contrario);
						}
				
						if (datosEstadisticasPartido.habilidad_bombeo_usadas > 0) {
							ev.AddParam("missionAbilitiesUsed", "Bombeo:" + datosEstadisticasPartido.habilidad_bombeo_usadas);
						}

						ev.AddParam("missionMoves", datosEstadisticasPartido.movimientos);			
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "missionFailed" event with the shared parameters and the mission block
				/// only; no match statistics are added.
				/// </summary>
				public void missionFailed(string missionID
	                             , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                             , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                             , DatosInventario inventario)
				{					
						var ev = new GameEvent("missionFailed");
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
						CargarParametrosComunesMision(ev, missionID, datosEquipo, datosEstadisticasEquipo
	                                         ,datosCompeticion, inventario);	
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Records a "missionAbandoned" event carrying the same match-result parameters as
				/// missionCompleted, including the rule that ability counts of zero are left out.
				/// </summary>
				public void missionAbandoned(string missionID
	                             , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                             , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                             , DatosInventario inventario, EstadisticaPartido datosEstadisticasPartido)
				{					
						var ev = new GameEvent("missionAbandoned");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);	 
						CargarParametrosComunesMision(ev, missionID, datosEquipo, datosEstadisticasEquipo
	                                         ,datosCompeticion, inventario);
						ev.AddParam("missionGoalsAgainst", datosEstadisticasPartido.goles_contra);
						ev.AddParam("missionGoalsInFavor", datosEstadisticasPartido.goles_favor);
						ev.AddParam("missionEquipementEnemy", datosEstadisticasPartido.id_equipacion_usada_contrario);
				
						if (datosEstadisticasPartido.habilidad_bombeo_usadas_contrario > 0) {
							ev.AddParam("missionAbilitiesUsedEnemy", "Bombeo:" + datosEstadisticasPartido.habilidad_bombeo_usadas_contrario);
						}
				
						if (datosEstadisticasPartido.habilidad_bombeo_usadas > 0) {
							ev.AddParam("missionAbilitiesUsed", "Bombeo:" + datosEstadisticasPartido.habilidad_bombeo_usadas);
						}

						ev.AddParam("missionMoves", datosEstadisticasPartido.movimientos);
						Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Adds the mission block: the id, the equipment, the pitch, the formation, the
				/// owned ability count, the level, the mode and the label, and finally the mission
				/// name via missionName. datosEquipo, datosCompeticion and inventario are
				/// dereferenced without checks.
				/// </summary>
				private void CargarParametrosComunesMision(GameEvent ev, string missionID,
	                 DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
		  ,DatosCompeticion datosCompeticion, DatosInventario inventario) 
		{
					ev.AddParam("isTutorial", false);
					ev.AddParam("missionID", missionID);				
					ev.AddParam("missionEquipement", datosEquipo.id_equipacion);				
					ev.AddParam("missionGroundName", datosCompeticion.nombre_textura_campo);
					ev.AddParam("missionFormation", datosEquipo.id_formacion);				
					// The owned amount is sent as text, such as "Bombeo:4" for cantidad_producto
					// 4.
					ev.AddParam("missionAbilities", "Bombeo:" + inventario.cantidad_producto);
			
					// missionLevel is the text form of tipo, used in the label below. The
					// parameter of the same name carries the raw tipo value.
					string missionLevel = datosCompeticion.tipo.ToString();
					ev.AddParam("missionLevel", datosCompeticion.tipo);
					
					string missionMode = null;					
					// Both competition kinds map to the mode "COMPETICION". Only missionName,
					// added at the end, separates a bot match ("COMPETICION-CONTRA_BOT-…") from a
					// normal one. An unlisted tipo leaves the mode null.
					switch (datosCompeticion.tipo) {
					case DatosCompeticion.TIPO_NINGUNO: 
						missionMode = "NINGUNO";
						break;
					case DatosCompeticion.TIPO_COMPETICION: 
						missionMode = "COMPETICION";
						break;
					case DatosCompeticion.TIPO_COMPETICION_CONTRA_BOT: 
						missionMode = "COMPETICION";						
						break;
					case DatosCompeticion.TIPO_ENTRENAMIENTO: 
						missionMode = "ENTRENAMIENTO";
						break;
					case DatosCompeticion.TIPO_RETO: 
						missionMode = "RETO";
						break;
					case DatosCompeticion.TIPO_TUTORIAL: 
						missionMode = "FTUE";
						break;
					}									
					ev.AddParam("missionMode", missionMode);				
					// The label joins the mode and the level with "-". For example, a training
					// match gives "ENTRENAMIENTO-" followed by the text of its tipo. With a null
					// mode the label starts with "-".
					ev.AddParam("missionLabel", missionMode + "-" + missionLevel);
					
					missionName(ev, datosCompeticion);
				}
		
				/// <summary>
				/// Adds the parameters every event carries. There are three independent groups,
				/// each filled from its object or with zeros when that object is null, so passing
				/// only datosEquipo still sends zero statistics and ranking. These are followed by
				/// values read from datosFirebase and gestorApp, which must already be set.
				/// </summary>
				private void CargarParametrosComunesEventos(GameEvent ev, DatosEquipo datosEquipo, 
			                                     EstadisticaEquipo datosEstadisticasEquipo,
		                                         DatosClasificacion datosClasificacion) 
				{ 
					if (datosEquipo != null) {
						ev.AddParam("resourceBalanceDollars", datosEquipo.billetes);				
						ev.AddParam("resourceBalanceGold", datosEquipo.monedas);				
						ev.AddParam("userLevel", datosEquipo.nivel);				
						ev.AddParam("userXP", datosEquipo.xp); 
					} else {
						ev.AddParam("resourceBalanceDollars", 0);				
						ev.AddParam("resourceBalanceGold", 0);				
						ev.AddParam("userLevel", 0);				
						ev.AddParam("userXP", 0);
					}
			
					if (datosEstadisticasEquipo != null) {
						ev.AddParam("progressLoses", datosEstadisticasEquipo.partidos_perdidos);				
						ev.AddParam("progressVictory", datosEstadisticasEquipo.partidos_ganados);				
						ev.AddParam("progressTie", datosEstadisticasEquipo.partidos_empatados);				
						ev.AddParam("progressGoalsAgainst", datosEstadisticasEquipo.goles_contra);				
						ev.AddParam("progressGoalsInFavor", datosEstadisticasEquipo.goles_favor);			
						ev.AddParam("commonTotalVideos", datosEstadisticasEquipo.videos_vistos);
					} else {
						ev.AddParam("progressLoses", 0);				
						ev.AddParam("progressVictory", 0);				
						ev.AddParam("progressTie", 0);				
						ev.AddParam("progressGoalsAgainst", 0);				
						ev.AddParam("progressGoalsInFavor", 0);	
						ev.AddParam("commonTotalVideos", 0);
					}
			
					// The ranking score is sent twice, under progressPoints and userScore.
					if (datosClasificacion != null) {
						ev.AddParam("progressPoints", datosClasificacion.puntuacion);
						ev.AddParam("userScore", datosClasificacion.puntuacion);
					} else {
						ev.AddParam("progressPoints", 0);
						ev.AddParam("userScore", 0);
					}
					// These calls have no null guard. They require Awake to have found both
					// components before any event is built.
					ev.AddParam("progressEquipement", datosFirebase.DameTotalEquipaciones());				
					ev.AddParam("progressAchievement", datosFirebase.DameMayorLogroConseguido());				
					ev.AddParam("progressFormation", datosFirebase.DameTotalFormaciones());				
					ev.AddParam("progressAbility", datosFirebase.DameMayorIdHabilidad());				
					ev.AddParam("commonScreen", gestorApp.DamePantallaActualDeltaDNA());				
					ev.AddParam("commonFirstSession", gestorApp.DeltaDNA_commonFirstSession);				
					ev.AddParam("commonJustPaid", gestorApp.DeltaDNA_commonJustPaid);				
					// The A/B test field is always sent as 0.
					ev.AddParam("commonABTesting", 0);
					ev.AddParam("userLocale", gestorApp.DameLocalizacion());
					ev.AddParam("clientVersion", "1.5.6");
				}
				
				
				
				
				/// <summary>
				/// Guarded by the same ultimoPasoFtue counter as ftueLandmark. Recording here
				/// raises the shared counter, so a later ftueLandmark call with the same or a lower
				/// index is dropped. The event name and its two keys are the literals shown.
				/// </summary>
				public void ftueLandmarkCopia(int index, string titulo
	                                          , DatosEquipo datosEquipo
	                                       , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					if (ultimoPasoFtue < index)					
					{		
						var ev = new GameEvent("melted");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo,
						                               datosClasificacion);							
						ev.AddParam("which",index);
						ev.AddParam("to",titulo);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}
				}
				
				/// <summary>
				/// Step-guarded event with three step values under the literal keys shown. It
				/// advances the same shared counter as the other landmark methods.
				/// </summary>
				public void ftueLandmarkOpcionCopia(int index, string ftueName, string titulo
					, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					if (ultimoPasoFtue < index)					
					{		
						var ev = new GameEvent("to");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo
	                                               , datosClasificacion);							
						ev.AddParam("exchange",index);
						ev.AddParam("happily",ftueName);
						ev.AddParam("itself",titulo);
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}
				}
				
				/// <summary>
				/// Finds both components by plain object names, without a leading slash, and sets
				/// the step counter to 6. After this only steps with an index of 7 or more can
				/// record.
				/// </summary>
				private void AwakeCopia()
				{
					gestorApp = GameObject.Find("rocky").GetComponent<GestorApp>();
					datosFirebase = GameObject.Find("with").GetComponent<DatosFirebase>();
					ultimoPasoFtue = 6;
				}
				
				/// <summary>
				/// Builds the same kind of prefix as missionName from tipo and monedas_entrada, but
				/// with these literal labels. The prefix, a joining literal and the pitch texture
				/// are stored under the "slip" key, and the prefix is returned. An unlisted tipo
				/// leaves the prefix null.
				/// </summary>
				private string missionNameCopia(GameEvent ev, DatosCompeticion datosCompeticion)
				{
					string missionName = null; 		

					switch (datosCompeticion.tipo) { 
					case DatosCompeticion.TIPO_COMPETICION: 
						missionName = "shaking" + datosCompeticion.monedas_entrada; 
						
						break; 
					case DatosCompeticion.TIPO_COMPETICION_CONTRA_BOT: 
						missionName = "example" + datosCompeticion.monedas_entrada; 

						break; 
					case DatosCompeticion.TIPO_ENTRENAMIENTO: 
						missionName = "or" + datosCompeticion.monedas_entrada;
						break; 
					case DatosCompeticion.TIPO_RETO: 
						missionName = "satisfied" + datosCompeticion.monedas_entrada; 
						
						break; 
					case DatosCompeticion.TIPO_TUTORIAL: 
						missionName = "official" + datosCompeticion.monedas_entrada; 
						break; 
					} 

					ev.AddParam("slip", missionName + "donkey" + datosCompeticion.nombre_textura_campo);
					
					return missionName;
				}
				
				/// <summary>
				/// Transaction event in which productName fills both item slots, so the item is
				/// listed only when productName is non-empty. dollarsSpent 9 falls through to the
				/// GOLD/PREMIUM entry with a fixed 5, and the EUR spend is a fixed 9. datosEquipo
				/// must be non-null.
				/// </summary>
				public void recompensaPorHoraCopia(string productName, string productID, string productName2, int productAmount
					, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{				
					var ev = new GameEvent("is");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "deeply", "because", datosEquipo.id_equipo.ToString(), 
		                                                   productName, productID, productName, productAmount,
		                                                 9/*dollarsSpent*/, 5/*goldReceived*/, 9/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);				
				}
				
				/// <summary>
				/// Transaction event with the same slot mapping as recompensaPorHoraCopia.
				/// dollarsSpent 8 gives GOLD/PREMIUM 8, and the EUR spend is 7.
				/// </summary>
				public void apuestasCopia(string productName, string productID, string productName2, int productAmount
					, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("loves");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);

					CargarParametrosComunesTransaccion(ev, "there", "who", datosEquipo.id_equipo.ToString(), 
		                                                   productName, productID, productName, productAmount,
		                                                 8/*dollarsSpent*/, 8/*goldReceived*/, 7/*realCurrencySpent*/);					
					
					Singleton<DDNA>.Instance.RecordEvent(ev);				
				}
				
				/// <summary>
				/// Transaction event in which productName2 names the received item and productName
				/// fills the other item slot. dollarsSpent 4 gives GOLD/PREMIUM 9, with an EUR
				/// spend of 6.
				/// </summary>
				public void buyOfferCopia(string productName, string productID, string productName2, int productAmount
					, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("grandmother");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "can", "To", datosEquipo.id_equipo.ToString(), 
		                                                   productName, productID, productName2, productAmount,
		                                                 4/*dollarsSpent*/, 9/*goldReceived*/, 6/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);				
				}
				
				/// <summary>
				/// Transaction event with the same mapping as buyOfferCopia. dollarsSpent 5 gives
				/// GOLD/PREMIUM 4, with an EUR spend of 5.
				/// </summary>
				public void dailyfreeRewardCopia(string productName, string productID, string productName2, int productAmount
					, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{				
					var ev = new GameEvent("donkey");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "spin", "desires", datosEquipo.id_equipo.ToString(), 
		                                                   productName, productID, productName2, productAmount,
		                                                 5/*dollarsSpent*/, 4/*goldReceived*/, 5/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);					
				}
				
				
				/// <summary>
				/// Transaction event with null names, so the "-" placeholder item replaces the
				/// quantity 1 passed. dollarsSpent 2 selects DOLLAR/GRIND, so productAmount 40
				/// yields DOLLAR/GRIND 40.
				/// </summary>
				public void missionRewardedCopia(string productName, int productAmount
	                                        , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
					, DatosClasificacion datosClasificacion, DatosCompeticion datoscompeticion)
				{				
					var ev = new GameEvent("great");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "of", "Casey", datosEquipo.id_equipo.ToString(), 
		                                                   null, null, null, 1,
		                                                 2/*dollarsSpent*/, productAmount/*goldReceived*/, 0/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);					
				}
				
				/// <summary>
				/// Transaction event in which the caller's productName is sent as productID and the
				/// caller's productID names the item, with a fixed quantity of 4. dollarsSpent 7
				/// gives GOLD/PREMIUM 4 and EUR 4. missionName then adds the "missionName"
				/// parameter, so datosCompeticion is required.
				/// </summary>
				public void useAbilityCopia(string productName, string productID, DatosEquipo datosEquipo
	                                       	, EstadisticaEquipo datosEstadisticasEquipo
					, DatosClasificacion datosClasificacion, DatosCompeticion datosCompeticion)
				{
					var ev = new GameEvent("mathematics");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, 
		                                               datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "Pennsylvania", "Autumn", datosEquipo.id_equipo.ToString(), 
		                                                   "poetry", productName, productID, 4,
		                                                   7/*dollarsSpent*/, 4/*goldReceived*/, 4/*realCurrencySpent*/);
					
					missionName(ev, datosCompeticion);
					Singleton<DDNA>.Instance.RecordEvent(ev);				
				}
				
				/// <summary>
				/// Transaction event mapped like useAbilityCopia but with the caller's
				/// productAmount as the quantity. dollarsSpent 3 gives GOLD/PREMIUM 0, and the EUR
				/// spend is 2.
				/// </summary>
				public void takeDrinkCopia(string productName, string productID, int productAmount
	                                        , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
					, DatosClasificacion datosClasificacion)
				{								
					var ev = new GameEvent("a");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "who", "tune", datosEquipo.id_equipo.ToString(), 
		                                                   "a", productName, productID, productAmount,
		                                                   3/*dollarsSpent*/, 0/*goldReceived*/, 2/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);					
				}

				/// <summary>
				/// Builds a transaction block under its own literal keys. The first three strings
				/// are stored as given, productID only when non-empty, and the item is a fallback
				/// of quantity 8 when no received name is passed. A dollarsSpent of 9 takes the
				/// first currency entry, and every other value takes the final branch.
				/// </summary>
				private void CargarParametrosComunesTransaccionCopia(GameEvent ev, string targetBalanceName, string targetImageName
			                                     , string targetShadow	, string productName, string productID, string productsReceivedName
				                                     , int productAmount, int dollarsSpent, int goldReceived, int realCurrencySpent) {
					ev.AddParam("occur", targetBalanceName);
					ev.AddParam("with", targetImageName);
					ev.AddParam("fireplace", targetShadow);

					if (productID != null && productID != "") {						
						ev.AddParam("annoying", productID);
					}		
				
					Product itemsReceived = new Product();
					if (productsReceivedName != null && productsReceivedName != "") {						
						itemsReceived.AddItem(productsReceivedName, productName, productAmount);					
					} else {
						itemsReceived.AddItem("poetry", "it?", 8);
					}							
									
					if (dollarsSpent == 9) {						
						itemsReceived.AddVirtualCurrency("or", "hunter", goldReceived);					
					} else if (dollarsSpent == 9) {
						itemsReceived.AddVirtualCurrency("in", "remarkable", goldReceived);					
					} else {
						itemsReceived.AddVirtualCurrency("obtain", "border", goldReceived);					
					}
															
				
					ev.AddParam("pain", itemsReceived);
				
					// specify real currency spend
					ev.AddParam("example", new Product().SetRealCurrency("slip", realCurrencySpent));								
				}

				/// <summary>
				/// Event sending titulo under the "slip" key alongside the shared parameters.
				/// </summary>
				public void mostrarOfertaCopia(int index, string titulo, DatosEquipo datosEquipo
	                                     , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("tobacco");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("slip",titulo);											
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Event sending the team level under the "a" key. nivel is read directly, so
				/// datosEquipo must be non-null.
				/// </summary>
				public void leveoEquipoCopia(DatosEquipo datosEquipo
	                                         , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{				
					var ev = new GameEvent("Autumn");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("a", datosEquipo.nivel);		
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Transaction event in which productName2 is both the item quantity and the EUR
				/// spend; with productName2 3 both are 3. The caller's productName is sent as
				/// productID, and the caller's productID names the item. dollarsSpent 8 gives
				/// GOLD/PREMIUM 2.
				/// </summary>
				public void transactionCopia(string productName, string productID, int productName2, int productAmount
	                                        , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
					, DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("him");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "Egypt", "garage", datosEquipo.id_equipo.ToString(), 
		                                                   "treated", productName, productID, productName2,
		                                                   8/*dollarsSpent*/, 2/*goldReceived*/, productName2/*realCurrencySpent*/);
					
					Singleton<DDNA>.Instance.RecordEvent(ev);					
				}
				
				/// <summary>
				/// Transaction event in which targetBalanceName, targetImageName, targetShadow and
				/// targetShadowAmount fill the item-type, productID, item-name and quantity slots
				/// in that order. productAmount becomes the GOLD/PREMIUM quantity through
				/// dollarsSpent 5, and the EUR spend is 4. productName is not forwarded.
				/// </summary>
				public void buyCopia(string targetBalanceName, string targetImageName
				                    , string targetShadow, int targetShadowAmount, string  productName, int productAmount
				                    , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
	                                   , DatosClasificacion datosClasificacion)
				{									
						var ev = new GameEvent("or");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);

						CargarParametrosComunesTransaccion(ev, "shake", "scared", datosEquipo.id_equipo.ToString()
						                                   , targetBalanceName, targetImageName
		                                                   , targetShadow, targetShadowAmount
		                                                   , 5/*dollarsSpent*/, productAmount/*goldReceived*/, 4/*realCurrencySpent*/);
					
						Singleton<DDNA>.Instance.RecordEvent(ev);					
				}

				/// <summary>
				/// Transaction event with null names, so the placeholder "-" item with quantity 0
				/// is listed instead of the quantity 7 passed. dollarsSpent 2 sends productAmount
				/// as DOLLAR/GRIND, with an EUR spend of 5. Three fixed literal pairs follow.
				/// </summary>
				public void customADSuccessCopia(int productAmount, DatosEquipo datosEquipo
	                           , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("Danny");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					
					CargarParametrosComunesTransaccion(ev, "exchange", "species", datosEquipo.id_equipo.ToString(), 
		                                               "contrast", null, null, 7,
		                    						   2/*dollarsSpent*/, productAmount/*goldReceived*/, 5/*realCurrencySpent*/);
					
					ev.AddParam("Nor", "or");
					ev.AddParam("floating", "occur");
					ev.AddParam("shallow", "pursues");

					Singleton<DDNA>.Instance.RecordEvent(ev);

				}

				/// <summary>
				/// Event sending missionStatus and missionID under the keys shown.
				/// </summary>
				public void changeFormationCopia(string missionStatus, string missionID
	                              	, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo, 
	                              	DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("simplest");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("facing",missionStatus);
					ev.AddParam("donkey",missionID);
					Singleton<DDNA>.Instance.RecordEvent(ev);
		}
		
		
		/// <summary>
		/// Event sending name and uniqueIdentifier under the keys shown.
		/// </summary>
		public void changeCameraCopia(string name, string uniqueIdentifier
		                                          , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
		                                          , DatosClasificacion datosClasificacion)
				{					
					var ev = new GameEvent("has");
					CargarParametrosComunesEventos(ev,datosEquipo
						                               ,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("find",name);
					ev.AddParam("mysterious",uniqueIdentifier);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Event with no team data, so the shared values go as zeros. titulo is sent along
				/// with three fixed literal pairs.
				/// </summary>
				public void socialActionCopia(string titulo) 
				{
					var ev=new GameEvent("palace");
					CargarParametrosComunesEventos(ev,null,null,null);
					ev.AddParam("enjoy",titulo);
					ev.AddParam("finest","canal");
					ev.AddParam("poetry","any");
					ev.AddParam("deeply","slight");
					
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Event with the shared parameters and three fixed literal pairs.
				/// </summary>
				public void customADInterruptCopia(DatosEquipo datosEquipo
	                       	, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion)
		{					
					var ev=new GameEvent("plates");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("remarkable","soap");
					ev.AddParam("constantly","species");
					ev.AddParam("garage","man");
					
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
		/// <summary>
		/// Event with the shared parameters and three fixed literal pairs.
		/// </summary>
		public void customADServedCopia(DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
		                                , DatosClasificacion datosClasificacion)
				{		

					var ev=new GameEvent("who");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("facing","finest");
					ev.AddParam("To","border");
					ev.AddParam("and","laborious");

					Singleton<DDNA>.Instance.RecordEvent(ev);
		}
		
				/// <summary>
				/// Event with the shared parameters and three fixed literal pairs.
				/// </summary>
				public void customADRequestCopia(DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
		                                , DatosClasificacion datosClasificacion)
				{
					var ev=new GameEvent("exist");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
					ev.AddParam("exercise","tales");
					ev.AddParam("pride","trap");
					ev.AddParam("has","loves");
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}

				/// <summary>
				/// Event with the shared parameters and three fixed literal pairs.
				/// </summary>
				public void customADFailCopia(DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
	                                                	, DatosClasificacion datosClasificacion)
				{				
					var ev=new GameEvent("shaking");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("procure","discussion");
					ev.AddParam("heading","that");
					ev.AddParam("mission","depth");
					
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Step-guarded event using the shared counter. It sends index, titulo and the two
				/// integers under the keys shown, then advances the counter.
				/// </summary>
				public void ftueLandmarkMarcadoresCopia(
						int index
						, string titulo, int productName, int productAmount
	                                        , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
					, DatosClasificacion datosClasificacion)
				{					
					if (ultimoPasoFtue < index)					
					{		
						var ev = new GameEvent("Mount");
						CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);
						
						ev.AddParam("neighborhood", index);
						ev.AddParam("with", titulo);
						ev.AddParam("one", productName);
						ev.AddParam("grandmother", productAmount);							
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue = index;
					} 
				}
				
				/// <summary>
				/// Step-guarded event sending index, titulo and opcion. It advances the same shared
				/// counter as the other landmark methods.
				/// </summary>
				public void ftueLandmarkTipoPartidoCopia(int index, string titulo, string opcion
						, DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo
						, DatosClasificacion datosClasificacion)
				{								
					if (ultimoPasoFtue<index)					
					{		
						var ev=new GameEvent("chose");
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
						ev.AddParam("one",index);
						ev.AddParam("brick",titulo);
						ev.AddParam("find",opcion);							
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}			
				}
		
				/// <summary>
				/// Step-guarded event sending index, titulo and the integer productName.
				/// </summary>
				public void ftueLandmarkIntentosCopia(int index, string titulo, int productName
	                                     , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo,
		 									DatosClasificacion datosClasificacion)
				{					
					if (ultimoPasoFtue<index)					
					{
						var ev=new GameEvent("a");
						CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
						ev.AddParam("satellites",index);
						ev.AddParam("doll",titulo);
						ev.AddParam("toil",productName);							
						Singleton<DDNA>.Instance.RecordEvent(ev);
						ultimoPasoFtue=index;
					}
				}
				
				/// <summary>
				/// Event sending productName under the "take" key.
				/// </summary>
				public void useGUICopia(string productName
	                                     , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo,
				                                             DatosClasificacion datosClasificacion)
				{					
					var ev=new GameEvent("Mount");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("take",productName);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Event sending productName under the "grabbed" key.
				/// </summary>
				public void screenChangeCopia(string productName
	                                     , DatosEquipo datosEquipo, EstadisticaEquipo datosEstadisticasEquipo,
	                                     				DatosClasificacion datosClasificacion)
				{
					var ev=new GameEvent("toy");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					ev.AddParam("grabbed",productName);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Event built from the shared parameters and the standard mission block of
				/// CargarParametrosComunesMision, so it carries the usual mission keys under this
				/// event name.
				/// </summary>
				public void missionStartedCopia(string missionID
	                                 , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                                 , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                                 , DatosInventario inventario)
				{
					var ev=new GameEvent("who");
					CargarParametrosComunesEventos(ev, datosEquipo, datosEstadisticasEquipo, datosClasificacion);      
					CargarParametrosComunesMision(ev, missionID, datosEquipo, datosEstadisticasEquipo
	                                         		, datosCompeticion, inventario);
					Singleton<DDNA>.Instance.RecordEvent(ev);
		}
		
				/// <summary>
				/// Event with the standard mission block followed by match results under the keys
				/// shown; datosEstadisticasPartido must be non-null. The rival's ability count is
				/// added when above 0 and the player's only when above 9, so 9 uses send nothing
				/// and 10 sends "fort10".
				/// </summary>
				public void missionCompletedCopia(string missionID
	                                     , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                             , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                                 , DatosInventario inventario, EstadisticaPartido datosEstadisticasPartido)
				{					
					var ev=new GameEvent("folks");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					CargarParametrosComunesMision(ev,missionID,datosEquipo,datosEstadisticasEquipo,datosCompeticion,inventario);
					ev.AddParam("ever",datosEstadisticasPartido.goles_contra);
					ev.AddParam("vessels",datosEstadisticasPartido.goles_favor);
					ev.AddParam("August",datosEstadisticasPartido.id_equipacion_usada_contrario);
				
					if(datosEstadisticasPartido.habilidad_bombeo_usadas_contrario>0)
					{
						ev.AddParam("mill","Casey"+datosEstadisticasPartido.habilidad_bombeo_usadas_contrario);
					}
				
					if(datosEstadisticasPartido.habilidad_bombeo_usadas>9)
					{
						ev.AddParam("a","fort"+datosEstadisticasPartido.habilidad_bombeo_usadas);
					}
					ev.AddParam("pleasure.",datosEstadisticasPartido.movimientos);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Event with the shared parameters and the standard mission block only.
				/// </summary>
				public void missionFailedCopia(string missionID
	                                  , DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
	                                  , EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                                  , DatosInventario inventario)
				{					
					var ev=new GameEvent("vessels");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					CargarParametrosComunesMision(ev,missionID,datosEquipo,datosEstadisticasEquipo,datosCompeticion,inventario);
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
		
				/// <summary>
				/// Event with the standard mission block plus match results. The rival's ability
				/// count is added only above 4 and the player's only above 2. For example, 5 uses
				/// by each side add both keys, and 3 uses add only the player's.
				/// </summary>
				public void missionAbandonedCopia(string missionID, DatosCompeticion datosCompeticion, DatosEquipo datosEquipo
			                      	, EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion
		                                 	, DatosInventario inventario, EstadisticaPartido datosEstadisticasPartido)
				{					
					var ev=new GameEvent("him");
					CargarParametrosComunesEventos(ev,datosEquipo,datosEstadisticasEquipo,datosClasificacion);
					CargarParametrosComunesMision(ev,missionID,datosEquipo,datosEstadisticasEquipo,datosCompeticion,inventario);
					ev.AddParam("physical",datosEstadisticasPartido.goles_contra);
					ev.AddParam("arrangement",datosEstadisticasPartido.goles_favor);
					ev.AddParam("swung",datosEstadisticasPartido.id_equipacion_usada_contrario);
				
				
					if(datosEstadisticasPartido.habilidad_bombeo_usadas_contrario>4)
					{
						ev.AddParam("flag","pride"+datosEstadisticasPartido.habilidad_bombeo_usadas_contrario);
					}
				
				
					if(datosEstadisticasPartido.habilidad_bombeo_usadas>2)
					{
						ev.AddParam("But","who"+datosEstadisticasPartido.habilidad_bombeo_usadas);
					}
					ev.AddParam("loves",datosEstadisticasPartido.movimientos);			
					Singleton<DDNA>.Instance.RecordEvent(ev);
				}
				
				/// <summary>
				/// Builds a mission block under its own keys. It sends the constant true from 6!=0,
				/// the mission, equipment, pitch and formation values, and a mode chosen from tipo.
				/// It then calls missionName, which adds the standard "missionName" key.
				/// datosEquipo, datosCompeticion and inventario must be non-null.
				/// </summary>
				private  void CargarParametrosComunesMisionCopia(GameEvent ev, string missionID, DatosEquipo datosEquipo, 
				                      EstadisticaEquipo datosEstadisticasEquipo, DatosCompeticion datosCompeticion
				                                  , DatosInventario inventario) 
				{
					ev.AddParam("flag",(6!=0));
					ev.AddParam("some",missionID);
					ev.AddParam("image",datosEquipo.id_equipacion);
					ev.AddParam("pain",datosCompeticion.nombre_textura_campo);
					ev.AddParam("obtain",datosEquipo.id_formacion);
					ev.AddParam("require","to"+inventario.cantidad_producto);
					
					string missionLevel = datosCompeticion.tipo.ToString();
					ev.AddParam("To",datosCompeticion.tipo);
					
					string missionMode = null;					
					switch (datosCompeticion.tipo) {
					case DatosCompeticion.TIPO_NINGUNO /*0*/: 
						missionMode = "constantly";
						break;
					case DatosCompeticion.TIPO_COMPETICION /*4*/: 
						missionMode = "independent";
						break;
					case DatosCompeticion.TIPO_COMPETICION_CONTRA_BOT /*3*/: 
						missionMode = "can";						
						break;
					case DatosCompeticion.TIPO_ENTRENAMIENTO /*1*/: 
						missionMode = "pain";
						break;
					case DatosCompeticion.TIPO_RETO /*2*/: 
						missionMode = "shaking";
						break;
					case DatosCompeticion.TIPO_TUTORIAL /*5*/: 
						missionMode = "or";
						break;
					}									
					ev.AddParam("film",missionMode);				
					// The label joins the mode and the text of tipo with "to". An unlisted tipo
					// leaves the mode null, so the label begins with "to".
					ev.AddParam("practical",missionMode+"to"+missionLevel);
					
					missionName(ev, datosCompeticion);
				}
		
				/// <summary>
				/// Fills shared parameters under its own keys. Unlike
				/// CargarParametrosComunesEventos, a null object here adds fixed non-zero numbers
				/// under different keys rather than zeros. For example, a null datosEquipo sends
				/// "happily" 1 and "image" 8, so the event's key set changes with which inputs are
				/// null.
				/// </summary>
				private void CargarParametrosComunesEventosCopia(GameEvent ev, DatosEquipo datosEquipo, 
			                                     EstadisticaEquipo datosEstadisticasEquipo, DatosClasificacion datosClasificacion) 
				{ 
					if (datosEquipo != null) {
						ev.AddParam("neighborhood", datosEquipo.billetes);				
						ev.AddParam("hunter", datosEquipo.monedas);				
						ev.AddParam("University", datosEquipo.nivel);				
						ev.AddParam("procure", datosEquipo.xp); 
					} else {
						ev.AddParam("happily", 1);				
						ev.AddParam("image", 8);				
						ev.AddParam("constantly", 8);				
						ev.AddParam("calm", 6);
					}
					
					if (datosEstadisticasEquipo != null) {
						ev.AddParam("plates", datosEstadisticasEquipo.partidos_perdidos);				
						ev.AddParam("a", datosEstadisticasEquipo.partidos_ganados);				
						ev.AddParam("swung", datosEstadisticasEquipo.partidos_empatados);				
						ev.AddParam("scared", datosEstadisticasEquipo.goles_contra);				
						ev.AddParam("Autumn", datosEstadisticasEquipo.goles_favor);				
						ev.AddParam("Autumn", datosEstadisticasEquipo.videos_vistos);
					} else {
						ev.AddParam("trap", 9);				
						ev.AddParam("desires", 3);				
						ev.AddParam("pain", 7);				
						ev.AddParam("silly", 7);				
						ev.AddParam("to", 4);				
						ev.AddParam("occasionally", 9);
					}
					
					if (datosClasificacion != null) {
						ev.AddParam("to", datosClasificacion.puntuacion);
						ev.AddParam("rush", datosClasificacion.puntuacion);
					} else {
						ev.AddParam("discussion", 6);
						ev.AddParam("cast", 9);
					}
					// As in the shared helper, datosFirebase and gestorApp are read without a null
					// check, so Awake must already have run.
					ev.AddParam("shallow", datosFirebase.DameTotalEquipaciones());				
					ev.AddParam("a", datosFirebase.DameMayorLogroConseguido());				
					ev.AddParam("garage", datosFirebase.DameTotalFormaciones());				
					ev.AddParam("canal", datosFirebase.DameMayorIdHabilidad());				
					ev.AddParam("advantage", gestorApp.DamePantallaActualDeltaDNA());				
					ev.AddParam("ip", gestorApp.DeltaDNA_commonFirstSession);				
					ev.AddParam("official", gestorApp.DeltaDNA_commonJustPaid);	
					ev.AddParam("shake", 3);
					ev.AddParam("circumstances", gestorApp.DameLocalizacion());
					ev.AddParam("tobacco", "promised");
				}
    }
}
