// Stand-in for Unity's engine (UnityEngine.Object): the base of what the engine keeps; clones, ends and finds objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;

        public string name { get; set; }

        // A destroyed object equals null (so a singleton's "instance == null" finds the next one).
        public static bool operator ==(Object a, Object b) => a is null || a.m_bDestroyed ? b is null || b.m_bDestroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        // A copy of a prefab (or of a scene object) put into the scene at a place.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = ((GameObject)original).Clone(null);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return go;
        }

        // Ends an object (its subtree) or a component, now: OnDisable and OnDestroy are called.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.End();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        // Keeps the object's root when another scene is loaded.
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.m_bKeep = true;
        }

        // The first component of the type on an active object.
        public static Object FindObjectOfType(Type type) => Array.Find(FindObjectsOfType<Component>(), type.IsInstanceOfType);

        // The components of the type on the active objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.s_objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }
}
