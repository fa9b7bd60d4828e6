// Stand-in for Unity's animation (Animator, Animation, StateMachineBehaviour): keeps parameters, fired triggers and the state last played; no clips run.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string stateName;
        public AnimatorStateInfo(string name) { stateName = name; }
        public bool IsName(string name) { return stateName != null && stateName == name; }
    }

    /// <summary>Bools are kept for reading back; SetTrigger adds to <see cref="triggers"/> until ResetTrigger. Play (the
    /// start's part: the unwritten controller would change states) records the state and runs the exit and enter hooks
    /// of the behaviours attached to the states.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        /// <summary>Triggers set and not yet reset (stand-in: read back by the start and tests).</summary>
        public readonly HashSet<string> triggers = new HashSet<string>();
        /// <summary>The state last played (stand-in).</summary>
        public string currentState;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) ? v : triggers.Contains(name); }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState); }

        /// <summary>Stand-in: attaches a behaviour to a state, as the controller asset would.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            List<StateMachineBehaviour> list;
            if (!behaviours.TryGetValue(stateName, out list)) behaviours[stateName] = list = new List<StateMachineBehaviour>();
            list.Add(behaviour);
        }

        public void Play(string stateName)
        {
            List<StateMachineBehaviour> list;
            AnimatorStateInfo previous = new AnimatorStateInfo(currentState);
            if (currentState != null && behaviours.TryGetValue(currentState, out list))
                foreach (StateMachineBehaviour b in list.ToArray()) b.OnStateExit(this, previous, 0);
            currentState = stateName;
            if (behaviours.TryGetValue(stateName, out list))
                foreach (StateMachineBehaviour b in list.ToArray()) b.OnStateEnter(this, new AnimatorStateInfo(stateName), 0);
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>The legacy animation component: no clip runs, Play answers that it started.</summary>
    public class Animation : Behaviour
    {
        public bool Play() { return true; }
    }
}
