// Stand-in for Unity's engine (UnityEngine.SceneManagement.SceneManager): scenes are not written, so the host registers
// a builder for each scene name; loading one ends the objects of the scene (not those kept with DontDestroyOnLoad)
// and runs the builder. Asked during a frame, the load happens at the end of that frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        static string s_pending;

        // Stand-in only: the host's builder of a scene.
        public static void Register(string name, Action build) => s_builders[name] = build;

        public static void LoadScene(string sceneName)
        {
            if (StubHost.s_bInFrame) s_pending = sceneName;
            else Load(sceneName);
        }

        internal static void LoadPending()
        {
            string name = s_pending;
            s_pending = null;
            if (name != null) Load(name);
        }

        static void Load(string name)
        {
            foreach (GameObject go in GameObject.s_objects.ToArray())
                if (go.transform.parent == null && !go.m_bKeep && !go.m_bDestroyed) Object.Destroy(go);
            StubHost.Print("scene: " + name);
            s_builders[name]();
        }

        internal static void Reset()
        {
            s_builders.Clear();
            s_pending = null;
        }
    }
}
