// Stand-in for Unity's events (UnityEngine.Events): listeners kept in a list and called in order by Invoke. A button's
// onClick has no listener here (the scenes that would wire it are not written): its Invoke does nothing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        public void Invoke() { }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}
