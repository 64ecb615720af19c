// Stand-in for Unity's engine (UnityEngine.Component, Behaviour): what is attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        // The old shortcut to the object's camera.
        public Camera camera => GetComponent<Camera>();
    }

    public class Behaviour : Component
    {
        bool m_bEnabled = true;
        internal bool m_bSeen;      // the player saw it at the end of the last frame (canvases and images)

        public bool enabled
        {
            get => m_bEnabled;
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                OnEnabledChanged();
            }
        }

        internal virtual void OnEnabledChanged() { }
    }
}
