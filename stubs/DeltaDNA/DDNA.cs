// Stand-in for the DeltaDNA analytics SDK (DeltaDNA): events are kept in memory, in the order recorded, for tests to read, and each is written to the log (name and parameters), as the service would show it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DeltaDNA
{
    public class Singleton<T> where T : new()
    {
        static T instancia;
        public static T Instance { get { if (instancia == null) instancia = new T(); return instancia; } }
    }

    public static class Logger
    {
        public enum Level { INFO }
    }

    public class DDNA : Singleton<DDNA>
    {
        /// <summary>Every event recorded, oldest first.</summary>
        public readonly List<GameEvent> RecordedEvents = new List<GameEvent>();
        public string ClientVersion { get; set; }
        public bool HasStarted { get; private set; }

        /// <summary>
        /// The level is ignored in this stub, unlike the SDK, which sets how much it logs.
        /// </summary>
        public void SetLoggingLevel(Logger.Level level) { }

        public void StartSDK() { HasStarted = true; }

        public void RecordEvent(GameEvent gameEvent)
        {
            // Nothing is uploaded in this stub, unlike the SDK, which queues each event and sends
            // it to the DeltaDNA collect service.
            RecordedEvents.Add(gameEvent);
            UnityEngine.Debug.Log("DeltaDNA event " + gameEvent.Name + " {" + string.Join(", ", gameEvent.Parameters.Select(p => p.Key + "=" + Texto(p.Value))) + "}");
        }

        static string Texto(object valor)
        {
            var producto = valor as Product;
            if (producto == null) return System.Convert.ToString(valor, CultureInfo.InvariantCulture);
            var partes = producto.Items.Concat(producto.VirtualCurrencies).Select(d => string.Join(" ", d.Values)).ToList();
            if (producto.RealCurrencyType != null) partes.Add(producto.RealCurrencyAmount + " " + producto.RealCurrencyType);
            return "[" + string.Join(", ", partes) + "]";
        }
    }

    public class GameEvent
    {
        public string Name { get; private set; }
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public GameEvent(string name) { Name = name; }

        public GameEvent AddParam(string key, object value) { Parameters[key] = value; return this; }
    }

    /// <summary>What a transaction spends or receives: items, virtual currencies and a real currency.</summary>
    public class Product
    {
        public readonly List<Dictionary<string, object>> Items = new List<Dictionary<string, object>>();
        public readonly List<Dictionary<string, object>> VirtualCurrencies = new List<Dictionary<string, object>>();
        public string RealCurrencyType { get; private set; }
        public int RealCurrencyAmount { get; private set; }

        public Product AddItem(string name, string type, int amount)
        {
            Items.Add(new Dictionary<string, object> { { "itemName", name }, { "itemType", type }, { "itemAmount", amount } });
            return this;
        }

        public Product AddVirtualCurrency(string name, string type, int amount)
        {
            VirtualCurrencies.Add(new Dictionary<string, object> { { "virtualCurrencyName", name }, { "virtualCurrencyType", type }, { "virtualCurrencyAmount", amount } });
            return this;
        }

        public Product SetRealCurrency(string type, int amount)
        {
            RealCurrencyType = type;
            RealCurrencyAmount = amount;
            return this;
        }
    }
}
