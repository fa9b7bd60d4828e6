// Stand-in for Photon PUN 1 (PhotonNetwork and its server): one process, rooms kept in memory; callbacks and RPCs reach the scripts on the engine's frame loop; each RPC the local client sends is written to the log, for whoever plays the other player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonLogLevel { ErrorsOnly }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, AllViaServer, AllBufferedViaServer }

/// <summary>Nothing here drops a connection: no cause is ever given.</summary>
public enum DisconnectCause { }

public enum LobbyType : byte { Default, AsyncRandomLobby }

public class TypedLobby
{
    public string Name;
    public LobbyType Type;
    public TypedLobby() { Name = ""; }
    public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }
    internal bool Same(TypedLobby other) { return other != null && Name == other.Name && Type == other.Type; }
}

public class RoomOptions
{
    public byte MaxPlayers;
}

public class PhotonPlayer
{
    public string NickName;
    public int ID { get; internal set; }
    public bool IsMasterClient { get { Room r = PhotonNetwork.RoomOf(this); return r != null && r.players.Count > 0 && r.players[0] == this; } }
    public PhotonPlayer(string nickName) { NickName = nickName; }
    public override string ToString() { return "#" + ID + " '" + NickName + "'"; }
}

/// <summary>A room of the server. The first player of the list is its master client.</summary>
public class Room
{
    public string Name { get; private set; }
    public byte MaxPlayers { get; private set; }
    internal readonly TypedLobby lobby;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastActor;
    internal Room(string name, RoomOptions options, TypedLobby lobby) { Name = name; MaxPlayers = options == null ? (byte)0 : options.MaxPlayers; this.lobby = lobby; }
    internal bool Full { get { return MaxPlayers > 0 && players.Count >= MaxPlayers; } }
    internal void Add(PhotonPlayer p) { p.ID = ++lastActor; players.Add(p); }
}

/// <summary>An RPC the local client sent, as the other player receives it.</summary>
public class PhotonRpc
{
    public string methodName;
    public object[] parameters;
}

public static class PhotonNetwork
{
    enum Estado { Desconectado, Master, Lobby, Sala }

    static Estado estado;
    static bool conectando;
    static int generacion;
    static Room sala;
    static string ultimaSala;
    static readonly List<Room> salas = new List<Room>();

    public static PhotonLogLevel logLevel;
    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;
    public static bool CrcCheckEnabled;
    public static int QuickResends;
    public static bool isMessageQueueRunning = true;
    public static TypedLobby lobby = new TypedLobby();
    public static readonly PhotonPlayer player = new PhotonPlayer("");
    /// <summary>Every RPC the local client sent while in a room (what the other player receives), oldest first.</summary>
    public static readonly List<PhotonRpc> SentRpcs = new List<PhotonRpc>();

    public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
    public static bool connected { get { return estado != Estado.Desconectado; } }
    public static bool connectedAndReady { get { return estado != Estado.Desconectado && !conectando; } }
    public static bool insideLobby { get { return estado == Estado.Lobby; } }
    public static bool inRoom { get { return estado == Estado.Sala; } }
    public static Room room { get { return inRoom ? sala : null; } }
    public static bool isMasterClient { get { return inRoom && player.IsMasterClient; } }
    public static bool isNonMasterClientInRoom { get { return inRoom && !player.IsMasterClient; } }
    public static PhotonPlayer[] otherPlayers { get { return inRoom ? sala.players.Where(p => p != player).ToArray() : new PhotonPlayer[0]; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (estado != Estado.Desconectado || conectando) return false;
        conectando = true;
        Post(delegate
        {
            conectando = false;
            estado = Estado.Master;
            Send("OnConnectedToPhoton");
            if (autoJoinLobby) JoinLobby(); else Send("OnConnectedToMaster");
        });
        return true;
    }

    public static bool Reconnect()
    {
        if (estado != Estado.Desconectado || conectando) return false;
        conectando = true;
        Post(delegate { conectando = false; estado = Estado.Master; Send("OnConnectedToPhoton"); Send("OnConnectedToMaster"); });
        return true;
    }

    /// <summary>Reconnects after a drop and goes back into the last room.</summary>
    public static bool ReconnectAndRejoin()
    {
        if (estado != Estado.Desconectado || conectando || ultimaSala == null) return false;
        conectando = true;
        Post(delegate
        {
            conectando = false;
            estado = Estado.Master;
            Send("OnConnectedToPhoton");
            Entrar(salas.FirstOrDefault(r => r.Name == ultimaSala), "OnPhotonJoinRoomFailed");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (estado == Estado.Desconectado) return;
        Post(delegate
        {
            if (estado == Estado.Desconectado) return;
            Salir(player);
            estado = Estado.Desconectado;
            Send("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinLobby() { return JoinLobby(lobby); }
    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (estado != Estado.Master) return false;
        if (typedLobby != null) lobby = typedLobby;
        Post(delegate
        {
            if (estado != Estado.Master) return;
            estado = Estado.Lobby;
            Send("OnJoinedLobby");
        });
        return true;
    }

    /// <summary>Leaves the lobby; the client is back on the master server (OnLeftLobby, then OnConnectedToMaster).</summary>
    public static bool LeaveLobby()
    {
        if (estado != Estado.Lobby) return false;
        Post(delegate
        {
            if (estado != Estado.Lobby) return;
            estado = Estado.Master;
            Send("OnLeftLobby");
            Send("OnConnectedToMaster");
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!EnMaster()) return false;
        Post(delegate { if (EnMaster()) Crear(roomName, roomOptions, typedLobby); });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!EnMaster()) return false;
        Post(delegate { if (EnMaster()) Entrar(salas.FirstOrDefault(r => r.Name == roomName), "OnPhotonJoinRoomFailed"); });
        return true;
    }

    /// <summary>Joins an open room of the current lobby that has room for one more player.</summary>
    public static bool JoinRandomRoom()
    {
        if (!EnMaster()) return false;
        Post(delegate { if (EnMaster()) Entrar(salas.FirstOrDefault(r => r.lobby.Same(lobby) && !r.Full), "OnPhotonRandomJoinFailed"); });
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!EnMaster()) return false;
        Post(delegate
        {
            if (!EnMaster()) return;
            Room r = salas.FirstOrDefault(x => x.Name == roomName);
            if (r == null) Crear(roomName, roomOptions, typedLobby); else Entrar(r, "OnPhotonJoinRoomFailed");
        });
        return true;
    }

    /// <summary>Leaves the room (OnLeftRoom); the client is back on the master server (OnConnectedToMaster).</summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (estado != Estado.Sala) return false;
        Post(delegate
        {
            if (estado != Estado.Sala) return;
            Salir(player);
            ultimaSala = null;
            estado = Estado.Master;
            Send("OnLeftRoom");
            Send("OnConnectedToMaster");
        });
        return true;
    }

    // ---- the other player's part, for the start and tests ----

    /// <summary>A remote player joins a room: the local player's room when roomName is null, else the named room,
    /// which is opened (in the given lobby, or the current one) when it doesn't exist.</summary>
    public static PhotonPlayer RemoteJoin(string nickName, string roomName = null, TypedLobby typedLobby = null)
    {
        Room r = roomName == null ? sala : salas.FirstOrDefault(x => x.Name == roomName);
        if (roomName == null && !inRoom) throw new InvalidOperationException("The local player is in no room.");
        if (r == null)
        {
            r = new Room(roomName, new RoomOptions { MaxPlayers = 2 }, typedLobby ?? lobby);
            salas.Add(r);
        }
        if (r.Full) throw new InvalidOperationException("Room " + r.Name + " is full.");
        var remoto = new PhotonPlayer(nickName);
        r.Add(remoto);
        if (inRoom && r == sala) Post(delegate { Send("OnPhotonPlayerConnected", remoto); });
        return remoto;
    }

    /// <summary>A remote player leaves its room.</summary>
    public static void RemoteLeave(PhotonPlayer remote)
    {
        bool aqui = inRoom && RoomOf(remote) == sala;
        Salir(remote);
        if (aqui) Post(delegate { Send("OnPhotonPlayerDisconnected", remote); });
    }

    /// <summary>The remote player calls an RPC of a local PhotonView; it runs on the frame loop.</summary>
    public static void RemoteRpc(PhotonView view, string methodName, params object[] parameters)
    {
        Post(delegate { Ejecutar(view, methodName, parameters ?? new object[0]); });
    }

    /// <summary>Empties the server (rooms, sent RPCs, pending callbacks) and leaves the client disconnected.</summary>
    public static void ResetServer()
    {
        generacion++;
        salas.Clear();
        SentRpcs.Clear();
        sala = null;
        ultimaSala = null;
        estado = Estado.Desconectado;
        conectando = false;
        lobby = new TypedLobby();
        player.NickName = "";
    }

    // ---- inside ----

    internal static Room RoomOf(PhotonPlayer p) { return salas.FirstOrDefault(r => r.players.Contains(p)); }

    static bool EnMaster() { return estado == Estado.Master || estado == Estado.Lobby; }

    static void Crear(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (roomName != null && salas.Any(r => r.Name == roomName))
        {
            Send("OnPhotonCreateRoomFailed", new object[] { (short)1, "A room named " + roomName + " exists already." });
            return;
        }
        var nueva = new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions, typedLobby ?? lobby);
        salas.Add(nueva);
        nueva.Add(player);
        sala = nueva;
        ultimaSala = nueva.Name;
        estado = Estado.Sala;
        Send("OnCreatedRoom");
        Send("OnJoinedRoom");
    }

    static void Entrar(Room r, string fallo)
    {
        if (r == null || r.Full)
        {
            Send(fallo, new object[] { (short)(r == null ? 2 : 3), r == null ? "No room to join." : "The room is full." });
            return;
        }
        r.Add(player);
        sala = r;
        ultimaSala = r.Name;
        estado = Estado.Sala;
        Send("OnJoinedRoom");
    }

    static void Salir(PhotonPlayer p)
    {
        Room r = RoomOf(p);
        if (r == null) return;
        r.players.Remove(p);
        if (r.players.Count == 0) salas.Remove(r);
    }

    internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        if (!inRoom)
        {
            Debug.LogError("PhotonView.RPC " + methodName + ": the client is not in a room.");
            return;
        }
        SentRpcs.Add(new PhotonRpc { methodName = methodName, parameters = parameters });
        Debug.Log(("Photon RPC sent to " + target + ": " + methodName + " " + string.Join(" ", parameters.Select(Texto))).TrimEnd());
        bool local = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
            || target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && isMasterClient);
        if (local) Post(delegate { Ejecutar(view, methodName, parameters); });
    }

    /// <summary>An RPC argument as the log shows it: vectors as x,y,z, floats always with a decimal point.</summary>
    static string Texto(object valor)
    {
        if (valor is float) return ((float)valor).ToString("0.0#####", CultureInfo.InvariantCulture);
        if (valor is Vector3) { var v = (Vector3)valor; return Texto(v.x) + "," + Texto(v.y) + "," + Texto(v.z); }
        if (valor is Vector2) { var v = (Vector2)valor; return Texto(v.x) + "," + Texto(v.y); }
        return valor is bool ? ((bool)valor ? "true" : "false") : Convert.ToString(valor, CultureInfo.InvariantCulture);
    }

    /// <summary>Calls the [PunRPC] methods of that name on the scripts of the view's object.</summary>
    static void Ejecutar(PhotonView view, string methodName, object[] parameters)
    {
        if (view == null) return;
        bool hecho = false;
        foreach (UnityEngine.MonoBehaviour script in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true) || m.GetParameters().Length != parameters.Length) continue;
                hecho = true;
                try
                {
                    var rutina = m.Invoke(script, parameters) as IEnumerator;
                    if (rutina != null) script.StartCoroutine(rutina);
                }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                catch (ArgumentException e) { Debug.LogException(e); }
            }
        if (!hecho) Debug.LogError("PhotonView " + view.viewID + " has no [PunRPC] method " + methodName + " taking " + parameters.Length + " argument(s).");
    }

    /// <summary>Sends a callback by name to every active object's scripts, as the engine's SendMessage does.</summary>
    static void Send(string callback, object argument = null)
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            go.SendMessage(callback, argument);
    }

    /// <summary>Runs the action on the engine's frame loop (after Update), unless the server is reset first.</summary>
    static void Post(Action action)
    {
        int g = generacion;
        EngineLoop.Post(delegate { if (g == generacion) action(); });
    }
}

/// <summary>Marks a method that a PhotonView's RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

/// <summary>The network identity of a scene object; RPCs reach the scripts on its object.</summary>
public class PhotonView : UnityEngine.MonoBehaviour
{
    static int ultimoId;
    public int viewID = ++ultimoId;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.RPC(this, methodName, target, parameters);
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    /// <summary>The PUN callbacks a script may override; PhotonNetwork sends them by name.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnLeftLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
    }
}

namespace Photon.Pun { static class NamespaceHolder { } }
namespace Photon.Realtime { static class NamespaceHolder { } }

namespace ExitGames.Client.Photon { static class NamespaceHolder { } }
