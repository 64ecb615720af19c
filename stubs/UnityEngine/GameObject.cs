// Stand-in for Unity's engine (UnityEngine.GameObject): named objects in a hierarchy, their components, activity.
// Scenes are not written: Find of a path that no object holds makes it; GetComponent of a missing component adds it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();  // the live objects of the scene
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bKeep;      // DontDestroyOnLoad
        internal bool m_bPrefab;    // a template from Resources, in no scene

        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool bPrefab)
        {
            this.name = name;
            m_bPrefab = bPrefab;
            transform = new Transform { m_gameObject = this };
            m_components.Add(transform);
            if (!bPrefab) s_objects.Add(this);
        }

        public GameObject gameObject => this;

        public string tag { get; set; } = "Untagged";

        public bool activeInHierarchy => m_bActiveSelf && !m_bPrefab && !m_bDestroyed
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // The old shortcuts to components.
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public Light light => GetComponent<Light>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public void SetActive(bool value)
        {
            bool bWas = activeInHierarchy;
            m_bActiveSelf = value;
            if (activeInHierarchy == bWas) return;
            foreach (GameObject go in Tree())
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour b)
                    {
                        if (value) b.Activate(); else b.Deactivate(true);
                    }
        }

        // This object and its descendants that are active themselves.
        List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            for (int i = 0; i < tree.Count; i++)
                foreach (Transform t in tree[i].transform.m_children)
                    if (t.gameObject.m_bActiveSelf) tree.Add(t.gameObject);
            return tree;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return (T)(object)AddComponent(typeof(T));
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (activeInHierarchy) b.Deactivate(true);
                if (b.m_bAwake) b.Call("OnDestroy");
            }
            c.m_bDestroyed = true;
            m_components.Remove(c);
        }

        // The object at a path "a/b/c" (the first name anywhere, then children), made with its parents where missing.
        public static GameObject Find(string name)
        {
            string[] names = name.Split('/');
            GameObject go = s_objects.Find(o => o.name == names[0]) ?? new GameObject(names[0]);
            for (int i = 1; i < names.Length; i++)
            {
                Transform t = go.transform.m_children.Find(c => c.gameObject.name == names[i]);
                if (t == null)
                {
                    t = new GameObject(names[i]).transform;
                    t.parent = go.transform;
                }
                go = t.gameObject;
            }
            return go;
        }

        // Calls the method of that name (any access) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour b) b.Call(methodName, value);
        }

        // A copy with the same children and fresh components of the same types (a clone of a root is named "(Clone)").
        internal GameObject Clone(Transform parent)
        {
            GameObject go = new GameObject(parent == null ? name + "(Clone)" : name) { m_bActiveSelf = m_bActiveSelf };
            go.transform.parent = parent;
            go.transform.m_localPosition = transform.m_localPosition;
            go.transform.m_localRotation = transform.m_localRotation;
            go.transform.localScale = transform.localScale;
            foreach (Transform t in transform.m_children) t.gameObject.Clone(go.transform);
            foreach (Component c in m_components)
                if (!(c is Transform)) go.AddComponent(c.GetType());
            return go;
        }

        internal void End()
        {
            foreach (Transform t in transform.m_children.ToArray()) t.gameObject.End();
            foreach (Component c in m_components.ToArray()) RemoveComponent(c);
            m_bDestroyed = true;
            s_objects.Remove(this);
            transform.parent = null;
        }
    }
}
