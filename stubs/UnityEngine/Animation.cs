// Stand-in for Unity's engine (Animation, AnimationState, WrapMode, ParticleSystem): state only, nothing is played;
// only the members the game uses.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Loop }

    public class AnimationState
    {
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        // The state of the clip 'name' (the clips aren't loaded here, so any name has one).
        public AnimationState this[string name]
        {
            get
            {
                if (!m_states.TryGetValue(name, out AnimationState s)) m_states[name] = s = new AnimationState();
                return s;
            }
        }

        // Starts the clip 'animation' from its beginning.
        public bool Play(string animation)
        {
            this[animation].time = 0;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1;
        public void Play() { }
    }
}
