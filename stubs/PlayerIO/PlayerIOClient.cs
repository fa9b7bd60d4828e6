// Stand-in for the Player.IO client (PlayerIOClient) and its multiplayer server: rooms kept in memory in one process; a message sent reaches the other connections of the room, on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlayerIOClient
{
    public delegate void Callback<T>(T value);
    public delegate void MessageReceivedEventHandler(object sender, Message e);
    public delegate void DisconnectEventHandler(object sender, string message);

    public class PlayerIOError : Exception
    {
        public PlayerIOError(string message) : base(message) { }
    }

    public static class PlayerIO
    {
        static int generacion;
        internal static readonly Dictionary<string, List<Connection>> salas = new Dictionary<string, List<Connection>>();

        /// <summary>Signs a user in to a game: the "userId" argument must name one.</summary>
        public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments,
            string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
        {
            string usuario;
            if (string.IsNullOrEmpty(gameId) || authenticationArguments == null || !authenticationArguments.TryGetValue("userId", out usuario) || string.IsNullOrEmpty(usuario))
                Post(delegate { if (errorCallback != null) errorCallback(new PlayerIOError("Authenticate needs a game id and a userId.")); });
            else
                Post(delegate { if (successCallback != null) successCallback(new Client()); });
        }

        /// <summary>Closes every room and connection, and drops the callbacks not yet delivered.</summary>
        public static void ResetServer()
        {
            generacion++;
            salas.Clear();
        }

        /// <summary>Runs the callback on the engine's frame loop (after Update), unless the server is reset first.</summary>
        internal static void Post(Action action)
        {
            int g = generacion;
            EngineLoop.Post(delegate { if (g == generacion) action(); });
        }
    }

    public class Client
    {
        public Multiplayer Multiplayer { get; private set; }

        internal bool conectado = true;

        internal Client() { Multiplayer = new Multiplayer(this); }

        public void Logout() { conectado = false; }
    }

    public class Multiplayer
    {
        readonly Client client;
        internal Multiplayer(Client client) { this.client = client; }

        /// <summary>Joins the room with that id, opening it when nobody is in it.</summary>
        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData,
            Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
        {
            PlayerIO.Post(delegate
            {
                if (!client.conectado || string.IsNullOrEmpty(roomId))
                {
                    if (errorCallback != null) errorCallback(new PlayerIOError(client.conectado ? "No room id." : "The client has logged out."));
                    return;
                }
                List<Connection> sala;
                if (!PlayerIO.salas.TryGetValue(roomId, out sala)) PlayerIO.salas[roomId] = sala = new List<Connection>();
                var conexion = new Connection(roomId);
                sala.Add(conexion);
                if (successCallback != null) successCallback(conexion);
            });
        }
    }

    public class Connection
    {
        readonly string sala;
        public bool Connected { get; private set; }

        public event MessageReceivedEventHandler OnMessage;
        public event DisconnectEventHandler OnDisconnect;

        internal Connection(string sala) { this.sala = sala; Connected = true; }

        public void Send(string type, params object[] parameters) { Send(Message.Create(type, parameters)); }

        /// <summary>Delivers the message to the other connections of the room.</summary>
        public void Send(Message message)
        {
            List<Connection> conexiones;
            if (!Connected || !PlayerIO.salas.TryGetValue(sala, out conexiones)) return;
            foreach (Connection otra in conexiones.Where(c => c != this).ToList())
            {
                Connection destino = otra;
                PlayerIO.Post(delegate { if (destino.Connected && destino.OnMessage != null) destino.OnMessage(destino, message); });
            }
        }

        /// <summary>Leaves the room; the server tells nobody (OnDisconnect is for a drop seen by the client).</summary>
        public void Disconnect()
        {
            Connected = false;
            List<Connection> conexiones;
            if (PlayerIO.salas.TryGetValue(sala, out conexiones)) conexiones.Remove(this);
        }
    }

    public class Message
    {
        readonly List<object> valores = new List<object>();
        public string Type { get; private set; }

        public Message(string type, params object[] parameters) { Type = type; Add(parameters); }
        public static Message Create(string type, params object[] parameters) { return new Message(type, parameters); }

        public void Add(params object[] parameters) { if (parameters != null) valores.AddRange(parameters); }

        public string GetString(uint index) { return (string)valores[(int)index]; }
        public override string ToString() { return Type + string.Concat(valores.Select(v => " " + (v is bool ? ((bool)v ? "true" : "false") : v))); }
        public bool GetBoolean(uint index) { return (bool)valores[(int)index]; }
    }
}
