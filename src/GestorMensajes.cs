/*
 * Manages a PlayerIO connection with two rooms. The session room is named after the team id and
 * detects the same team signed in on another device. The shared "mensajes" room carries challenges
 * between teams, and each client keeps only those addressed to its team. Authentication and room
 * joins finish in callbacks, so progress is kept in four integer states that callers poll through
 * the Estado methods. The expected order is Iniciar, then after authentication ConectarCanalSesion
 * and ConectarCanalReto, then ComprobarSesionDuplicada, EsperarReto or LanzarReto; CerrarCanales
 * returns everything to the initial state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Drasarel
{
  public class GestorMensajes : MonoBehaviour
  {
    /// <summary>
    /// States of canal_sesion_estado and canal_reto_estado: closed, joined, or join failed
    /// (ERROR_CANAL is also set when no client is authenticated).
    /// </summary>
    [HideInInspector]
    public const int CANAL_CERRADO = 0;
    [HideInInspector]
    public const int CANAL_ABIERTO = 1;
    [HideInInspector]
    public const int ERROR_CANAL = 2;

    /// <summary>
    /// States of sesion_estado; SESION_DUPLICADA is set when another device answers for the same
    /// team.
    /// </summary>
    [HideInInspector]
    public const int ESPERANDO_SESION = 0;
    [HideInInspector]
    public const int SESION_UNICA = 1;
    [HideInInspector]
    public const int SESION_DUPLICADA = 2;

    /// <summary>
    /// States of reto_estado, this client's side of one challenge at a time; each incoming
    /// challenge message is acted on only in the state it expects.
    /// </summary>
    [HideInInspector]
    public const int DESACTIVADO = 0;
    [HideInInspector]
    public const int ESPERANDO_RETO = 1;
    [HideInInspector]
    public const int RETO_RECIBIDO = 2;
    [HideInInspector]
    public const int RETO_ACEPTADO = 3;
    [HideInInspector]
    public const int RETO_ENVIADO = 4;
    [HideInInspector]
    public const int RETO_RECHAZADO = 5;
    [HideInInspector]
    public const int RETO_ANULADO = 6;

    /// <summary>
    /// Null until authentication succeeds; the Conectar methods test it to choose between joining a
    /// room and ERROR_CANAL.
    /// </summary>
    PlayerIOClient.Client playerIOClient;

    int reto_estado;
    int sesion_estado;
    int canal_sesion_estado;
    int canal_reto_estado;
    
    /// <summary>
    /// cs_sesion is the session room connection and cr_sesion the challenge room connection; both
    /// are null while not joined.
    /// </summary>
    PlayerIOClient.Connection cs_sesion;
    PlayerIOClient.Connection cr_sesion;
    
    string id_equipo;
    /// <summary>
    /// Team that challenged this one, set when a "reto" message is accepted; used to address
    /// replies and to match a later "reto_anulado".
    /// </summary>
    string id_equipo_retador;
    /// <summary>
    /// Team this one challenged, set by LanzarReto; incoming replies must name it.
    /// </summary>
    string id_equipo_retado;
    string id_sala;
    string id_sala_retador;
    
    GestorApp gestorApp;

    private void Awake()
    {
      gestorApp = GameObject.Find("/App").GetComponent<GestorApp>();
    }

    private void Start()
    {
      // Same reset as in Iniciar, so the getters return the closed and inactive states before
      // anything connects.
      playerIOClient = null;

      cs_sesion = null;
      cr_sesion = null;

      canal_sesion_estado = CANAL_CERRADO;
      canal_reto_estado = CANAL_CERRADO;
      sesion_estado = ESPERANDO_SESION;
      reto_estado = DESACTIVADO;
    }

    public void Iniciar(string _id_equipo, string _id_sala)
    {
      // Clearing the client first means a Conectar call made before the new authentication
      // finishes reports ERROR_CANAL.
      playerIOClient = null;

      cs_sesion = null;
      cr_sesion = null;

      canal_sesion_estado = CANAL_CERRADO;
      canal_reto_estado = CANAL_CERRADO;
      sesion_estado = ESPERANDO_SESION;
      reto_estado = DESACTIVADO;

      id_equipo = _id_equipo;
      id_sala = _id_sala;

      // Authenticates against the game id from GestorApp, with the team id as userId. On failure
      // only a debug message is written, so playerIOClient stays null.
      PlayerIOClient.PlayerIO.Authenticate(
        gestorApp.DameGameId(),
        "public",
        new Dictionary<string, string> {
          { "userId", _id_equipo },
        },
        null,
        delegate (PlayerIOClient.Client client)
        {
          gestorApp.MensajeDebug("PlayerIO iniciado");

          playerIOClient = client;
        },
        delegate (PlayerIOClient.PlayerIOError error)
        {
          gestorApp.MensajeDebug("PlayerIO error");
        }
      );
    }

    public int EstadoCanalReto()
    {
      return canal_reto_estado;
    }

    public int EstadoCanalSesion()
    {
      return canal_sesion_estado;
    }

    public int EstadoSesion()
    {
      return sesion_estado;
    }

    public int EstadoReto()
    {
      return reto_estado;
    }

    /// <summary>
    /// Required before any "reto" message is accepted; DesconectarCanalReto drops the state back to
    /// DESACTIVADO.
    /// </summary>
    public void EsperarReto()
    {
      reto_estado = ESPERANDO_RETO;
    }

    public void ConectarCanalSesion()
    {
      cs_sesion = null;

      // The state stays CANAL_CERRADO while the join is in progress and becomes CANAL_ABIERTO or
      // ERROR_CANAL in a callback, so callers wait by polling EstadoCanalSesion.
      canal_sesion_estado = CANAL_CERRADO;

      if (playerIOClient != null)
      {
        // The room id is the team id, so every device signed in as the same team meets in the same
        // room.
        playerIOClient.Multiplayer.CreateJoinRoom(
          id_equipo,
          "bounce",
          true, null, null,
          delegate (PlayerIOClient.Connection connection)
          {
            gestorApp.MensajeDebug("PlayerIO: Conectado canal sesión");

            cs_sesion = connection;

            cs_sesion.OnMessage += MensajeRecibidoCanalSesion;
            cs_sesion.OnDisconnect += DesconectarCanalSesion;

            canal_sesion_estado = CANAL_ABIERTO;
          },
          delegate (PlayerIOClient.PlayerIOError error)
          {
            canal_sesion_estado = ERROR_CANAL;
          }
        );
      }
      else
      {
        canal_sesion_estado = ERROR_CANAL;
      }
    }

    public void ConectarCanalReto()
    {
      cr_sesion = null;

      canal_reto_estado = CANAL_CERRADO;

      if (playerIOClient != null)
      {
        // Every team joins this same room, so challenges reach all clients and are filtered by the
        // team ids inside each message.
        playerIOClient.Multiplayer.CreateJoinRoom(
           "mensajes",
          "bounce",
          true,
          null,
          null,
          delegate (PlayerIOClient.Connection connection)
          {
            gestorApp.MensajeDebug("PlayerIO: Conectado canal reto");

            cr_sesion = connection;

            cr_sesion.OnMessage += MensajeRecibidoCanalReto;
            cr_sesion.OnDisconnect += DesconectarCanalReto;

            canal_reto_estado = CANAL_ABIERTO;
          },
          delegate (PlayerIOClient.PlayerIOError error)
          {
            canal_reto_estado = ERROR_CANAL;
          }
        );
      }
      else
      {
        canal_reto_estado = ERROR_CANAL;
      }
    }

    public void CerrarCanales()
    {
      // Logs out and disconnects whatever exists, then nulls the fields so later calls find no
      // connection.
      if (playerIOClient != null) playerIOClient.Logout();
      if (cs_sesion != null) cs_sesion.Disconnect();
      if (cr_sesion != null) cr_sesion.Disconnect();

      playerIOClient = null;
      cs_sesion = null;
      cr_sesion = null;

      canal_sesion_estado = CANAL_CERRADO;
      sesion_estado = ESPERANDO_SESION;
      canal_reto_estado = CANAL_CERRADO;
      reto_estado = DESACTIVADO;
    }

    private void MensajeRecibidoCanalSesion(object sender, PlayerIOClient.Message m)
    {
      switch (m.Type)
      {
        case "nueva_sesion":
          // Reply only when the announcement is for this team and comes from another device; the
          // device check keeps a device from answering its own announcement. Example: device B
          // sends nueva_sesion(T, B), device A already in room T replies existe_sesion(T, A), and
          // B marks itself duplicated when that reply arrives.
          if (m.GetString(0).Equals(id_equipo) && !m.GetString(1).Equals(SystemInfo.deviceUniqueIdentifier))
          {
            PlayerIOClient.Message message = PlayerIOClient.Message.Create(
              "existe_sesion",
              id_equipo,
              SystemInfo.deviceUniqueIdentifier
            );

            cs_sesion.Send(message);
          }
          break;
        case "existe_sesion":
          // A reply carrying this device's own identifier is ignored; a reply from any other
          // device for the same team marks this session as a duplicate.
          if (m.GetString(0).Equals(id_equipo) && !m.GetString(1).Equals(SystemInfo.deviceUniqueIdentifier))
          {
            sesion_estado = SESION_DUPLICADA;
          }
          break;
      }
    }

    /// <summary>
    /// Sends reto_aceptado(challenger, this team), which the challenger matches against its own id
    /// and its stored target; this client's reto_estado is not changed here.
    /// </summary>
    public void AceptarReto()
    {
      if (cr_sesion != null)
      {
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(
          "reto_aceptado",
          id_equipo_retador,
          id_equipo
        );

        cr_sesion.Send(message);
      }
    }

    public void RechazarReto(bool ocupado)
    {
      if (cr_sesion != null)
      {
        // Index 2 carries ocupado, which the challenger reads back with GetBoolean(2).
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(
          "reto_rechazado",
          id_equipo_retador,
          id_equipo,
          ocupado
        );

        cr_sesion.Send(message);
      }
    }

    public void AnularReto()
    {
      // Tells the challenged team the challenge is withdrawn, and returns this side to
      // ESPERANDO_RETO so it can receive challenges again.
      if (cr_sesion != null && canal_reto_estado == CANAL_ABIERTO)
      {
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(
          "reto_anulado",
          id_equipo_retado,
          id_equipo
        );

        cr_sesion.Send(message);

        reto_estado = ESPERANDO_RETO;
      }
    }

    private void MensajeRecibidoCanalReto(object sender, PlayerIOClient.Message m)
    {

      switch (m.Type)
      {
        case "reto":
          // Example: team A sends reto("B", "A", "s1"); on team B, in ESPERANDO_RETO, index 0
          // matches "B", so "A" and "s1" are stored as challenger and room, and GestorApp is told.
          if (reto_estado == ESPERANDO_RETO && m.GetString(0).Equals(id_equipo))
          {
            id_equipo_retador = m.GetString(1);
            id_sala_retador = m.GetString(2);

            reto_estado = RETO_RECIBIDO;

            gestorApp.RetoRecibido(id_equipo_retador, id_sala_retador);
          }
          break;
        case "reto_aceptado":
          // Only the challenged team can answer: index 0 must be this team and index 1 the stored
          // target, and only while the state is RETO_ENVIADO.
          if (reto_estado == RETO_ENVIADO && m.GetString(0).Equals(id_equipo) && m.GetString(1).Equals(id_equipo_retado))
          {
            reto_estado = RETO_ACEPTADO;

            gestorApp.RetoAceptado();
          }
          break;
        case "reto_rechazado":
          if (reto_estado == RETO_ENVIADO && m.GetString(0).Equals(id_equipo) && m.GetString(1).Equals(id_equipo_retado))
          {
            reto_estado = RETO_RECHAZADO;

            gestorApp.RetoRechazado(m.GetBoolean(2));
          }
          break;
        case "reto_anulado":
          // Only the stored challenger can cancel, and only while this side is still in
          // RETO_RECIBIDO.
          if (reto_estado == RETO_RECIBIDO && m.GetString(0).Equals(id_equipo) && m.GetString(1).Equals(id_equipo_retador))
          {
            reto_estado = RETO_ANULADO;

            gestorApp.RetoAnulado();
          }
          break;
      }
    }

    private void DesconectarCanalSesion(object sender, string m)
    {
      // Resets to closed so EstadoCanalSesion shows the session room must be joined again.
      if (cs_sesion != null) cs_sesion.Disconnect();

      cs_sesion = null;
      canal_sesion_estado = CANAL_CERRADO;
    }

    private void DesconectarCanalReto(object sender, string m)
    {
      if (cr_sesion != null) cr_sesion.Disconnect();

      cr_sesion = null;
      canal_reto_estado = CANAL_CERRADO;
      // Losing the challenge room also ends any challenge in progress; EsperarReto must be called
      // again after rejoining.
      reto_estado = DESACTIVADO;
    }

    public void ComprobarSesionDuplicada()
    {
      // Sends nueva_sesion(team, device) only once the session room is joined; any answer arrives
      // later in MensajeRecibidoCanalSesion.
      if (canal_sesion_estado == CANAL_ABIERTO &&
          cs_sesion != null)
      {
        gestorApp.MensajeDebug("PlayerIO: ComprobarSesionDuplicada");

        PlayerIOClient.Message m = PlayerIOClient.Message.Create(
          "nueva_sesion",
          id_equipo,
          SystemInfo.deviceUniqueIdentifier
        );

        cs_sesion.Send(m);
      }
    }

    public void LanzarReto(string _id_equipo_retado)
    {
      // Nothing is recorded or sent unless the challenge room is open; the target and RETO_ENVIADO
      // are stored before sending, and replies are matched only in that state.
      if (canal_reto_estado == CANAL_ABIERTO)
      {
        id_equipo_retado = _id_equipo_retado;
        reto_estado = RETO_ENVIADO;

        // The message carries the target team, this team and this team's room id, which the
        // receiver reads at indexes 0, 1 and 2.
        PlayerIOClient.Message m = PlayerIOClient.Message.Create(
          "reto",
          _id_equipo_retado,
          id_equipo,
          id_sala
        );

        if (cr_sesion != null)
        {
          cr_sesion.Send(m);
        }
      }
    }

    public void IniciarCopia(string _id_equipo, string _id_sala)
    {
      playerIOClient = null;

      cs_sesion = null;
      cr_sesion = null;

      canal_sesion_estado = 5;
      canal_reto_estado = 9;
      sesion_estado = 5;
      reto_estado = 9;

      id_equipo = _id_equipo;
      id_sala = _id_sala;

      PlayerIOClient.PlayerIO.Authenticate(
        gestorApp.DameGameId(),
        "Pennsylvania",
        new Dictionary<string, string> {
          { "find", _id_equipo },
        },
        null,
        delegate (PlayerIOClient.Client client)
        {
          gestorApp.MensajeDebug("PlayerIO iniciado");

          playerIOClient = client;
        },
        delegate (PlayerIOClient.PlayerIOError error)
        {
          gestorApp.MensajeDebug("PlayerIO error");
        }
      );
    }

    public void ConectarCanalSesionCopia()
    {
      cs_sesion = null;

      canal_sesion_estado = 6;

      if (playerIOClient != null)
      {
        playerIOClient.Multiplayer.CreateJoinRoom(
          id_equipo,
          "grandmother",
          true, null, null,
          delegate (PlayerIOClient.Connection connection)
          {
            gestorApp.MensajeDebug("PlayerIO: Conectado canal sesión");

            cs_sesion = connection;

            cs_sesion.OnMessage += MensajeRecibidoCanalSesion;
            cs_sesion.OnDisconnect += DesconectarCanalSesion;

            canal_sesion_estado = CANAL_ABIERTO;
          },
          delegate (PlayerIOClient.PlayerIOError error)
          {
            canal_sesion_estado = ERROR_CANAL;
          }
        );
      }
      else
      {
        canal_sesion_estado = 6;
      }
    }

    public void ConectarCanalRetoCopia()
    {
      cr_sesion = null;

      canal_reto_estado = 3;

      if (playerIOClient != null)
      {
        playerIOClient.Multiplayer.CreateJoinRoom(
          "obtain",
          "laborious",
          true, null, null,
          delegate (PlayerIOClient.Connection connection)
          {
            gestorApp.MensajeDebug("PlayerIO: Conectado canal reto");

            cr_sesion = connection;

            cr_sesion.OnMessage += MensajeRecibidoCanalReto;
            cr_sesion.OnDisconnect += DesconectarCanalReto;

            canal_reto_estado = CANAL_ABIERTO;
          },
          delegate (PlayerIOClient.PlayerIOError error)
          {
            canal_reto_estado = ERROR_CANAL;
          }
        );
      }
      else
      {
        canal_reto_estado = ERROR_CANAL;
      }
    }

    public void CerrarCanalesCopia()
    {
      if (playerIOClient != null) playerIOClient.Logout();
      if (cs_sesion != null) cs_sesion.Disconnect();
      if (cr_sesion != null) cr_sesion.Disconnect();

      playerIOClient = null;
      cs_sesion = null;
      cr_sesion = null;

      canal_sesion_estado = 2;
      sesion_estado = 2;
      canal_reto_estado = 9;
      reto_estado = 8;
    }

    public void AceptarRetoCopia()
    {
      if (cr_sesion != null)
      {
        object[] datos = new object[2];
        datos[0] = id_equipo_retador;
        datos[1] = id_equipo;

        PlayerIOClient.Message message = PlayerIOClient.Message.Create("find", datos);

        cr_sesion.Send(message);
      }
    }

    public void RechazarRetoCopia(bool ocupado)
    {
      if (cr_sesion != null)
      {
        object[] datos = new object[3];
        datos[0] = id_equipo_retador;
        datos[1] = id_equipo;
        datos[2] = ocupado;

        PlayerIOClient.Message message = PlayerIOClient.Message.Create("To", datos);

        cr_sesion.Send(message);
      }
    }

    public void AnularRetoCopia()
    {
      if (cr_sesion != null && canal_reto_estado == 6)
      {
        object[] datos = new object[7];
        datos[6] = id_equipo_retado;
        datos[3] = id_equipo;

        PlayerIOClient.Message message = PlayerIOClient.Message.Create("August", datos);

        cr_sesion.Send(message);

        reto_estado = RETO_ACEPTADO;
      }
    }

    public void ComprobarSesionDuplicadaCopia()
    {
      if (canal_sesion_estado == 9 &&
          cs_sesion != null)
      {
        gestorApp.MensajeDebug("label");

        object[] datos = new object[5];
        datos[6] = id_equipo;
        datos[2] = SystemInfo.deviceUniqueIdentifier;

        PlayerIOClient.Message m = PlayerIOClient.Message.Create("because", datos);

        cs_sesion.Send(m);
      }
    }

    public void LanzarRetoCopia(string _id_equipo_retado)
    {
      if (canal_reto_estado == 6)
      {
        id_equipo_retado = _id_equipo_retado;
        reto_estado = 8;

        object[] datos = new object[0];
        datos[2] = _id_equipo_retado;
        datos[2] = id_equipo;
        datos[5] = id_sala;

        PlayerIOClient.Message m = PlayerIOClient.Message.Create("exist", datos);

        if (cr_sesion != null)
        {
          cr_sesion.Send(m);
        }
      }
    }
  }
}
