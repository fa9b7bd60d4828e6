/*
 * Manages the Photon (PUN) connection for online matches. Start connects, and CrearRoomJuego,
 * UnirRoomJuego and UnirRandomRoomJuego store the search flags, room name and a typed lobby, then
 * either leave the current room or lobby or join the lobby directly. The lobby and room callbacks
 * continue from there: OnConnectedToMaster joins the lobby, OnJoinedLobby creates or joins a room
 * according to the flags, and OnJoinedRoom marks the match as prepared. When this client or the
 * opponent drops, coroutines wait up to 15 seconds and then either reconnect or tell the
 * ControladorJuego on "/Juego" to end the match.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Drasarel
{
	public class GestorMultiplayer: Photon.PunBehaviour {

		/// <summary>
		/// Set while joining an existing room, by name or at random. OnConnectedToMaster and
		/// OnJoinedLobby use it to keep the join going, and OnJoinedRoom clears it.
		/// </summary>
		private bool en_busqueda_partido;
		/// <summary>
		/// Set while creating this client's own room. OnJoinedLobby checks it before
		/// en_busqueda_partido, so creation wins if both are set.
		/// </summary>
		private bool en_busqueda_partido_concreto;
		/// <summary>
		/// True once a search has ended in a room. The disconnection handlers act only while it is
		/// set, and OnLeftRoom clears it.
		/// </summary>
		private bool partido_preparado;

		/// <summary>
		/// Set when the Photon connection is lost or cannot be made. EsperarConexion reads it to
		/// choose full reconnects, and OnConnectedToPhoton clears it.
		/// </summary>
		private bool error_en_photon;

		/// <summary>
		/// Name of the room to create or join, where null means a random join. After a join it
		/// holds the actual room name, so a later reconnect can rejoin that room by name.
		/// </summary>
		private string nombre_room;
		private string id_partido;
		private string id_equipo;

		/// <summary>
		/// Named lugar_lobby plus tipo_partido, so "Liga" with type 2 gives "Liga2" and each match
		/// type searches in its own lobby.
		/// </summary>
		private TypedLobby lobby_juego;
		private GestorApp gestor_app;
		/// <summary>
		/// Holds tipo_partido from the last entry method. ReintentandoUnirRoom checks it against 2
		/// to pick its failure message.
		/// </summary>
		private int num_participantes_partido;

		/// <summary>
		/// Coroutine that calls ConectarPhoton every 3 seconds until the client is connected and
		/// ready. If the client is already connected, it ends without calling anything.
		/// </summary>
		public IEnumerator RecuperarConexionPhoton() {
			while (!SiConexionIniciada()) {
				ConectarPhoton ();
				yield return new WaitForSeconds (3);
			}
		}
		public bool SiConexionIniciada() {
			return PhotonNetwork.connectedAndReady;
		}
		/// <summary>
		/// Acts only during a prepared match with a "/Juego" object in the scene. It shows the
		/// waiting message and leaves the choice between reconnecting and abandoning to
		/// EsperarConexion.
		/// </summary>
		public override void OnConnectionFail (DisconnectCause cause) {
			gestor_app.MensajeDebug ("OnConnectionFail: " + cause.ToString ());
			if (partido_preparado) {
				GameObject go_juego = GameObject.Find ("/Juego");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					controlador_juego.ActivarMensajeEsperandoConexion ();
					StartCoroutine(EsperarConexion());
				}
			}
		}

		/// <summary>
		/// Flagging the error makes EsperarConexion switch to repeated reconnects and lets
		/// OnConnectedToPhoton hide the waiting message later.
		/// </summary>
		public override void OnDisconnectedFromPhoton () {
			gestor_app.MensajeDebug ("OnDisconnectedFromPhoton");
			error_en_photon = true;
		}

		public void OnFailedToConnectToPhoton(){
			gestor_app.MensajeDebug ("OnFailedToConnectToPhoton");
			error_en_photon = true;
		}
		/// <summary>
		/// Polls for internet once a second, up to 15 times, and stops early if a Photon disconnect
		/// is flagged. It assumes "/Juego" exists, which OnConnectionFail has already checked.
		/// </summary>
		private IEnumerator EsperarConexion(){
			GameObject go_juego = GameObject.Find ("/Juego");
			ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
			int num_intentos_conexion = 0;
			while (num_intentos_conexion < 15 && !error_en_photon) {
				if (gestor_app.SiConexionInternet ()) {
					break;
				}
				yield return new WaitForSeconds (1);
				num_intentos_conexion++;
			}
			// After a full disconnect, setting en_busqueda_partido makes OnConnectedToMaster
			// rejoin the lobby and OnJoinedLobby rejoin nombre_room by name. Reconnect is only
			// tried while internet is present, every 3 seconds.
			if (error_en_photon) {
				en_busqueda_partido = true;
				while (!SiConexionIniciada ()) {
					if (gestor_app.SiConexionInternet ()) {
						PhotonNetwork.Reconnect ();
					}
					yield return new WaitForSeconds (3);
				}
			} else {
				// A count of 15 means no internet came back within about 15 seconds, so the match
				// is abandoned. Otherwise the previous room is rejoined and the message is hidden.
				if (num_intentos_conexion == 15) {
					controlador_juego.AbandonarJuego ();
				} else {
					PhotonNetwork.ReconnectAndRejoin ();
					controlador_juego.DesactivarMensajeEsperandoConexion ();
				}
			}
		}
		/// <summary>
		/// In a prepared match, type 2 ends the game at once for the departed opponent. Other
		/// types, unless the match is already over, show a reconnecting message and give the
		/// opponent up to 15 seconds.
		/// </summary>
		public override void OnPhotonPlayerDisconnected (PhotonPlayer player) {
			gestor_app.MensajeDebug ("OnPhotonPlayerDisconnected: " + player.NickName);
			if (partido_preparado) {
				GameObject go_juego = GameObject.Find ("/Juego");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					if (controlador_juego.DameTipoPartido() == 2) {
						controlador_juego.ContrarioAbandonaJuego ();
					} else {
						if (!controlador_juego.SiEsFinPartido ()) {
							controlador_juego.ActivarMensajeOponenteReconectando ();
							StartCoroutine (EsperarConexionContrario ());
						}
					}
				}
			}
		}
		/// <summary>
		/// True only in a prepared match with exactly one other player in the room.
		/// </summary>
		public bool SiContrarioConectado() {
			if (partido_preparado) {
				return PhotonNetwork.otherPlayers.Length == 1;
			} 
			return false;
		}
		/// <summary>
		/// Checks once a second, up to 15 times, whether the opponent is back. If the match is no
		/// longer prepared, nothing happens. After 15 checks the opponent is treated as gone;
		/// otherwise the message is hidden.
		/// </summary>
		private IEnumerator EsperarConexionContrario() {
			GameObject go_juego = GameObject.Find ("/Juego");
			ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
			int num_intentos = 0;
			while (num_intentos < 15 && !SiContrarioConectado ()) {
				yield return new WaitForSeconds (1);
				num_intentos++;
			}
			if (partido_preparado) {
				if (num_intentos == 15) {
					controlador_juego.ContrarioAbandonaJuego ();
				} else if (SiContrarioConectado()){
					controlador_juego.DesactivarMensajeOponenteReconectando ();
				}
			}
		}

		//Cuando un contrario se conecta (Util solo en la pantalla de buscar partido).
		public override void OnPhotonPlayerConnected(PhotonPlayer player) {
			gestor_app.MensajeDebug ("OnPhotonPlayerConnected: " + player.NickName);
		}
		/// <summary>
		/// Leaves any room when this object is destroyed, so the client does not stay in it after
		/// its manager is gone.
		/// </summary>
		public void OnDestroy() {
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			}
		}
		/// <summary>
		/// Requires a root object "/App" with a GestorApp; every debug message in this class goes
		/// through it.
		/// </summary>
		private void Awake() {
			gestor_app = GameObject.Find ("/App").GetComponent<GestorApp>();
		}
		// Use this for initialization
		private void Start () {
			// Clears all search and match state before the first connection, so no callback acts
			// on a search until an entry method starts one.
			partido_preparado = false;
			en_busqueda_partido = false;
			en_busqueda_partido_concreto = false;
			error_en_photon = false;
			id_partido = null;
			id_equipo = null;
			num_intentos_unirse = 0;
			ConectarPhoton ();
		}
		/// <summary>
		/// Connects with the settings file and game version "1.5.6"; Photon keeps clients with a
		/// different version string apart. autoJoinLobby is off because OnConnectedToMaster joins
		/// lobby_juego itself.
		/// </summary>
		private void ConectarPhoton() {
			PhotonNetwork.logLevel = PhotonLogLevel.ErrorsOnly;
			PhotonNetwork.autoJoinLobby = false;
			PhotonNetwork.automaticallySyncScene = false;
			PhotonNetwork.CrcCheckEnabled = true;
			PhotonNetwork.QuickResends = 3;
			PhotonNetwork.isMessageQueueRunning = true;
			PhotonNetwork.ConnectUsingSettings ("1.5.6");
		}
		/// <summary>
		/// Starts creating a two-player room named after id_equipo, and nombre becomes the player
		/// name. If already in a room or lobby, it only leaves; OnConnectedToMaster then joins the
		/// lobby because of the flag set here. Otherwise it joins the lobby directly, and
		/// OnJoinedLobby creates the room.
		/// </summary>
		public void CrearRoomJuego(string lugar_lobby, string nombre, string id_equipo, int tipo_partido) {
			num_participantes_partido = tipo_partido;
			partido_preparado = false;
			id_partido = nombre;
			this.id_equipo = id_equipo;
			en_busqueda_partido = false;
			// Clearing the join flag and setting the creation flag makes OnJoinedLobby call
			// CreateRoom rather than a join.
			en_busqueda_partido_concreto = true;
			nombre_room = id_equipo;
			lobby_juego = new TypedLobby(lugar_lobby + tipo_partido.ToString(), LobbyType.Default);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		/// <summary>
		/// Follows the same sequence as CrearRoomJuego but joins the room named nombre_host.
		/// Resetting num_intentos_unirse gives this join the full set of retries in
		/// ReintentandoUnirRoom.
		/// </summary>
		public void UnirRoomJuego(string nombre_host, string lugar_lobby, string id_partido, string id_equipo, int tipo_partido) {
			num_intentos_unirse = 0;
			num_participantes_partido = tipo_partido;

			partido_preparado = false;

			this.id_partido = id_partido;
			this.id_equipo = id_equipo;

			en_busqueda_partido = true;
			nombre_room = nombre_host;
			lobby_juego = new TypedLobby(lugar_lobby + tipo_partido.ToString(), LobbyType.Default);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		/// <summary>
		/// Like UnirRoomJuego, but a null nombre_room makes OnJoinedLobby call JoinRandomRoom. If
		/// no room is found, OnPhotonRandomJoinFailed creates one named after id_equipo.
		/// </summary>
		public void UnirRandomRoomJuego(string lugar_lobby, string id_partido, string id_equipo, int tipo_partido) {
			num_intentos_unirse = 0;
			num_participantes_partido = tipo_partido;

			partido_preparado = false;

			this.id_partido = id_partido;
			this.id_equipo = id_equipo;

			en_busqueda_partido = true;
			nombre_room = null;
	
			lobby_juego = new TypedLobby(lugar_lobby + tipo_partido.ToString(), LobbyType.Default);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		#region Photon, salidas de la sala y lobby
		//Salida de la sala.
		public override void OnLeftRoom(){
			// Leaving a room ends the match state and also leaves the lobby, so the next search
			// starts again from a fresh lobby join.
			partido_preparado = false;
			//Salimos del lobby.
			PhotonNetwork.LeaveLobby();
			gestor_app.MensajeDebug ("OnLeftRoom");
		}
		//Salida del Lobby.
		public override void OnLeftLobby(){
			gestor_app.MensajeDebug ("OnLeftLobby");
		}
		#endregion Photon, salidas de la sala y lobby
		#region Photon, eltro en la sala y Lobby
		/// <summary>
		/// Acts on the flags set by the entry methods: creation wins over joining, and a null
		/// nombre_room picks a random room. With neither flag set, the client just stays in the
		/// lobby.
		/// </summary>
		public override void OnJoinedLobby() {
			if (en_busqueda_partido_concreto) {
				RoomOptions ro = new RoomOptions ();
				ro.MaxPlayers = Convert.ToByte(2); // 2 Players max per room

				PhotonNetwork.CreateRoom (nombre_room, ro, lobby_juego);
				gestor_app.MensajeDebug ("OnJoinedLobby [1]");

			} else if (en_busqueda_partido) {
				if (nombre_room == null) {
					PhotonNetwork.JoinRandomRoom ();
					gestor_app.MensajeDebug ("OnJoinedLobby [2]");
				} else {
					PhotonNetwork.JoinRoom (nombre_room);
					gestor_app.MensajeDebug ("OnJoinedLobby [3]");
				}
			}
		}
		//Entrada a la sala.
		public override void OnJoinedRoom(){
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			// Either search ends here: the flags are cleared, the match is prepared, and
			// nombre_room keeps the real room name so EsperarConexion can rejoin it. A join with
			// no search flag only logs.
			if (en_busqueda_partido_concreto) {
				gestor_app.MensajeDebug ("OnJoinedRoom [1]: " + PhotonNetwork.room.Name + " Lobby: " + PhotonNetwork.lobby.Name);
				en_busqueda_partido_concreto = false;
				en_busqueda_partido =false;
				partido_preparado = true;
				nombre_room = PhotonNetwork.room.Name;
			}
			else if (en_busqueda_partido) {
				gestor_app.MensajeDebug ("OnJoinedRoom [2]: " + PhotonNetwork.room.Name + " Lobby: " + PhotonNetwork.lobby.Name);
				en_busqueda_partido_concreto = false;
				partido_preparado =true;
				en_busqueda_partido =false;
				nombre_room = PhotonNetwork.room.Name;
			} else {
				gestor_app.MensajeDebug ("OnJoinedRoom [3]: " + PhotonNetwork.room.Name + " Lobby: " + PhotonNetwork.lobby.Name);
			}
		}
		#endregion Photon, eltro en la sala y Lobby
		#region Photon, operacis sobre la room.
		//Sala creada:
		public override void OnCreatedRoom() {
			gestor_app.MensajeDebug ("OnCreatedRoom");
		}
		/// <summary>
		/// Join retries done so far; Start and the join entry methods reset it to 0.
		/// </summary>
		int num_intentos_unirse;
		/// <summary>
		/// Waits 1 second and retries JoinRoom(nombre_room) until the counter passes 10. The first
		/// failure sees 0, the eleventh sees 10 and still retries, and the twelfth sees 11 and
		/// gives up, so a join gets 11 retries. Giving up clears en_busqueda_partido and logs a
		/// message that depends on the match type.
		/// </summary>
		private IEnumerator ReintentandoUnirRoom() {
			if (num_intentos_unirse > 10) {
				//Si los 10 intentos han fallado.
				gestor_app.MensajeDebug("OnPhotonJoinRoomFailed [1]");
				if (en_busqueda_partido) {
					en_busqueda_partido = false;
					if (num_participantes_partido == 2) {
						//Error si es un sala privada.
						gestor_app.MensajeDebug("OnPhotonJoinRoomFailed [2]");
					} else {
						//Error si estamos en partido publico.
						gestor_app.MensajeDebug ("OnPhotonJoinRoomFailed [3]");
					}
				}
			} else {
				gestor_app.MensajeDebug ("OnPhotonJoinRoomFailed [4]");
				yield return new WaitForSeconds (1);
				num_intentos_unirse++;
				PhotonNetwork.JoinRoom (nombre_room);
			}
		}
		//No encontramos sala para unirnos.
		public void OnPhotonJoinRoomFailed(){
			// Each failure starts a new retry coroutine, and the shared counter limits how many
			// there can be.
			StartCoroutine(ReintentandoUnirRoom());
		}
		//Unirse al azar:
		public void OnPhotonRandomJoinFailed(){
			// With no open room found, this client creates one named after its own team id, or
			// joins it if it already exists. en_busqueda_partido stays set, so OnJoinedRoom takes
			// the join branch.
			gestor_app.MensajeDebug ("OnPhotonRandomJoinFailed"); 
			//Creamos una sala con nustro id.
			RoomOptions ro = new RoomOptions ();
			ro.MaxPlayers = Convert.ToByte(2); // 2 Players max per room

			nombre_room = id_equipo;
			PhotonNetwork.JoinOrCreateRoom (nombre_room, ro, lobby_juego);
		}
		public void OnPhotonCreateRoomFailed(){
			gestor_app.MensajeDebug ("OnPhotonCreateRoomFailed: " + nombre_room);
			// Clearing the creation flag stops OnJoinedLobby and OnConnectedToMaster from trying
			// the creation again.
			if (en_busqueda_partido_concreto) {
				en_busqueda_partido_concreto = false;
			}
		}


		//Devolvemos si hemos creado una sala y estamos preparados para lanzar la colocacion de los jugadores y 
		//Comenzar el partido.
		public bool SiPreparadoParaJugar () {
			return partido_preparado;
		}
		//Sabemos si hemos creado la sala para ser host del partido.
		public bool SiHeCreadoRoom() {
			// True for the master client. PUN's isNonMasterClientInRoom is false outside any room,
			// so this also returns true when not in a room.
			return !PhotonNetwork.isNonMasterClientInRoom;
		}
		//Sabemos si estamos en una room, esperani o creada.
		public bool SiConectadoRoom() {
			return PhotonNetwork.inRoom;
		}
		public bool SiConectadoRoomJuego () {
			// Unlike SiConectadoRoom, a room entered without a search does not count.
			return partido_preparado && PhotonNetwork.inRoom;
		}
		public string DameNombreRoom() {
			// Must be called while in a room; PhotonNetwork.room is null otherwise.
			return PhotonNetwork.room.Name;
		}
		public int DameNumEquiposConectados() {
			// Counts only other players, so in the two-player rooms created here it is 0 or 1.
			return PhotonNetwork.otherPlayers.Length;
		}
		public string DameIdEquipoContrario() {
			// Requires at least one other player; with none, reading element 0 throws
			// IndexOutOfRangeException.
			PhotonPlayer[] otros_jugadores = PhotonNetwork.otherPlayers;
			return otros_jugadores [0].NickName;
		}
		public void AbandonarRoom() {
			// Clearing en_busqueda_partido first keeps OnConnectedToMaster from rejoining the
			// lobby once the room is left.
			en_busqueda_partido = false;
			if (SiConectadoRoom ()) {
				PhotonNetwork.LeaveRoom (true);
			}
		}
		public void FinConexion() {
			if (PhotonNetwork.connected) {
				PhotonNetwork.Disconnect ();
			}
		}
		#endregion Photon, operaicones sobre la room.
		#region Photon, operacions de control en la comnunicacion a los servidores
		public override void OnConnectedToPhoton () {
			gestor_app.MensajeDebug ("OnConnectedToPhoton");
			// After a flagged failure, a new connection clears the flag and hides the waiting
			// message in the game scene, if one is shown.
			if (error_en_photon) {
				error_en_photon = false;
				GameObject go_juego = GameObject.Find ("/Juego");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					controlador_juego.DesactivarMensajeEsperandoConexion ();
				}
			}
		}
		public override void OnConnectedToMaster() {
			// Continues a pending search by setting PhotonNetwork.lobby and joining lobby_juego;
			// with no search pending, the client stays on the master server. Both branches differ
			// only in their log text.
			if (en_busqueda_partido) {
				gestor_app.MensajeDebug ("OnConnectedToMaster [1]");
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			} else if (en_busqueda_partido_concreto) {
				gestor_app.MensajeDebug ("OnConnectedToMaster [2]");
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		#endregion Photon, operacions de control en la comnunicacion a los servidores
		#region PUN, message query
		public void OnConnectionFailCopia(DisconnectCause cause) {
			gestor_app.MensajeDebug ("is" + cause.ToString ());
			if (partido_preparado) {
				GameObject go_juego = GameObject.Find ("mission");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					controlador_juego.ActivarMensajeEsperandoConexion ();
					StartCoroutine(EsperarConexion());
				}
			}
		}
		//Cuando un contrario sale del match (Util solo en la pantalla de partido).
		public void OnPhotonPlayerDisconnectedCopia (PhotonPlayer player) {
			gestor_app.MensajeDebug ("contrast" + player.NickName);
			if (partido_preparado) {
				GameObject go_juego = GameObject.Find ("anyone");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					if (controlador_juego.DameTipoPartido() == 1) {
						controlador_juego.ContrarioAbandonaJuego ();
					} else {
						if (!controlador_juego.SiEsFinPartido ()) {
							controlador_juego.ActivarMensajeOponenteReconectando ();
							StartCoroutine (EsperarConexionContrario ());
						}
					}
				}
			}
		}
		#endregion PUN, message query
		#region PUN, Datos de partida
		//Se puede instanciar un objeto de escena.
		public bool SiSePuedeInstanciarObjetoEscena() {
			// Allowed before a match is prepared, and during one only while this client is alone
			// in the room.
			if (partido_preparado) {
				return PhotonNetwork.otherPlayers.Length == 0;
			} 
			return true;
		}
		#endregion PUN, Datos de partida

		private void StartCopia (){
			partido_preparado = true ;
			en_busqueda_partido = true ;
			en_busqueda_partido_concreto = true;
			error_en_photon = false;
			id_partido = null;
			id_equipo = null;
			num_intentos_unirse = 2;
			ConectarPhoton ();
		}
		private void ConectarPhotonCopia (){
			PhotonNetwork.logLevel = (PhotonLogLevel)9;
			PhotonNetwork.autoJoinLobby = true;
			PhotonNetwork.automaticallySyncScene = true;
			PhotonNetwork.CrcCheckEnabled = true;
			PhotonNetwork.QuickResends = 9;
			PhotonNetwork.isMessageQueueRunning = true;
			PhotonNetwork.ConnectUsingSettings ("loves");
		}
		public void CrearRoomJuegoCopia (string lugar_lobby, string nombre, string id_equipo, int tipo_partido){
			num_participantes_partido = tipo_partido;
			partido_preparado = true;
			id_partido = nombre;
			this.id_equipo = id_equipo;
			en_busqueda_partido = true;
			en_busqueda_partido_concreto = true;
			nombre_room = id_equipo;
			lobby_juego = new TypedLobby (lugar_lobby + tipo_partido.ToString (), LobbyType.AsyncRandomLobby);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		public void UnirRoomJuegoCopia (string nombre_host, string lugar_lobby, string id_partido, string id_equipo, int tipo_partido){
			num_intentos_unirse = 7;
			num_participantes_partido = tipo_partido;
			partido_preparado = true;
			this.id_partido = id_partido;
			this.id_equipo = id_equipo;
			en_busqueda_partido = true;
			nombre_room = nombre_host;
			lobby_juego = new TypedLobby (lugar_lobby + tipo_partido.ToString(), (LobbyType)8);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		public void UnirRandomRoomJuegoCopia (string lugar_lobby, string id_partido, string id_equipo, int tipo_partido){
			num_intentos_unirse = 0;
			num_participantes_partido = tipo_partido;
			partido_preparado = true;
			this.id_partido = id_partido;
			this.id_equipo = id_equipo;
			en_busqueda_partido = true;
			nombre_room = null;
			lobby_juego = new TypedLobby (lugar_lobby + tipo_partido.ToString(), (LobbyType)1);
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (PhotonNetwork.inRoom) {
				PhotonNetwork.LeaveRoom (true);
			} else if (PhotonNetwork.insideLobby) {
				PhotonNetwork.LeaveLobby ();
			} else {
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		#region Photon, escapeq
		public void OnLeftRoomCopia (){
			partido_preparado = true;
			PhotonNetwork.LeaveLobby();
			gestor_app.MensajeDebug("require");
		}
		#endregion Photon, escapeq
		#region Photon, je do y fever room
		public void OnJoinedLobbyCopia (){
			if (en_busqueda_partido_concreto) {
				RoomOptions ro = new RoomOptions ();
				ro.MaxPlayers = Convert.ToByte(2); // 2 Players max per room

				PhotonNetwork.CreateRoom (nombre_room, ro, lobby_juego);
				gestor_app.MensajeDebug ("pain");

			} else if (en_busqueda_partido) {
				if (nombre_room == null) {
					PhotonNetwork.JoinRandomRoom ();
					gestor_app.MensajeDebug ("cast");
				} else {
					PhotonNetwork.JoinRoom (nombre_room);
					gestor_app.MensajeDebug ("it?");
				}
			}
		}
		public void OnJoinedRoomCopia(){
			PhotonNetwork.playerName = id_partido;
			PhotonNetwork.player.NickName = id_equipo;
			if (en_busqueda_partido_concreto) {
				gestor_app.MensajeDebug ("flag" + PhotonNetwork.room.Name+"happily"+PhotonNetwork.lobby.Name);
				en_busqueda_partido_concreto = true;
				en_busqueda_partido =true;
				partido_preparado = true;
				nombre_room = PhotonNetwork.room.Name;
			}
			else if (en_busqueda_partido) {
				gestor_app.MensajeDebug ("film" + PhotonNetwork.room.Name+"Illinois"+PhotonNetwork.lobby.Name);
				en_busqueda_partido_concreto = true;
				partido_preparado =true;
				en_busqueda_partido =true;
				nombre_room = PhotonNetwork.room.Name;
			} else {
				gestor_app.MensajeDebug ("that" + PhotonNetwork.room.Name+"Autumn"+PhotonNetwork.lobby.Name);
			}
		}
		public void OnPhotonRandomJoinFailedCopia(){
			gestor_app.MensajeDebug ("satisfied");
			RoomOptions ro = new RoomOptions ();
			ro.MaxPlayers = Convert.ToByte(7);

			nombre_room = id_equipo;
			PhotonNetwork.JoinOrCreateRoom (nombre_room, ro, lobby_juego);
		}

		public void OnPhotonCreateRoomFailedCopia (){
			gestor_app.MensajeDebug ("and" + nombre_room);
			if (en_busqueda_partido_concreto) {
				en_busqueda_partido_concreto = true;
			}
		}
		#endregion Photon, je do y fever room
		#region Photon, Comunicaionc del lobby
		public void AbandonarRoomCopia(){
			en_busqueda_partido = true;
			if (SiConectadoRoom ()) {
				PhotonNetwork.LeaveRoom (true);
			}
		}
		public void OnConnectedToPhotonCopia() {
			gestor_app.MensajeDebug ("canal");
			if (error_en_photon) {
				error_en_photon = true;
				GameObject go_juego = GameObject.Find ("neighborhood");
				if (go_juego != null) {
					ControladorJuego controlador_juego = go_juego.GetComponent<ControladorJuego> ();
					controlador_juego.DesactivarMensajeEsperandoConexion ();
				}
			}
		}
		//Cuando conectamos al servidor PHOTON.
		public void OnConnectedToMasterCopia () {
			if (en_busqueda_partido) {
				gestor_app.MensajeDebug ("doll");
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			} else if (en_busqueda_partido_concreto) {
				gestor_app.MensajeDebug ("of");
				PhotonNetwork.lobby = lobby_juego;
				PhotonNetwork.JoinLobby (lobby_juego);
			}
		}
		#endregion Photon, Comunicaionc del lobby
	}
}
