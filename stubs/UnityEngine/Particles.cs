// Stand-in for Unity's particle systems (ParticleSystem): keeps whether it plays; no particles. A burst that the start
// names is what a play emits: a child of the system's object, made on each play and gone a second later.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>Set by the start: the name of the child that each play emits (none if null).</summary>
        public string burst;

        public bool isPlaying { get; private set; }
        public void Play(bool withChildren = true)
        {
            isPlaying = true;
            if (burst == null) return;
            var emitted = new GameObject(burst);
            emitted.transform.SetParent(transform, false);
            Object.Destroy(emitted, 1f);
        }
        public void Stop(bool withChildren = true) { isPlaying = false; }
        public void Clear(bool withChildren = true) { }
    }
}
