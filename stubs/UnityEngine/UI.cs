// Stand-in for Unity's engine (Canvas, and UnityEngine.UI: Text, Image): state only, nothing is drawn;
// a text that the player can see is told to the host (StubHost.Print). Only the members the game uses.
using UnityEngine.UI;

namespace UnityEngine
{
    // A disabled canvas hides the UI below it.
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public string text { get; set; } = "";

        string m_shown;     // what the player saw at the end of the last frame; null while hidden

        // At the end of each frame: prints "path/of/object: text" for each text that the player sees now and didn't
        // see so: enabled, active, under no disabled canvas, not empty.
        internal static void ShowChanged()
        {
            foreach (GameObject go in GameObject.s_objects)
                foreach (Component c in go.m_components)
                    if (c is Text t)
                    {
                        string shown = t.Path();
                        if (shown != null && shown != t.m_shown) StubHost.Print(shown);
                        t.m_shown = shown;
                    }
        }

        string Path()
        {
            if (!enabled || !gameObject.activeInHierarchy || text == "" || text == null) return null;
            string path = gameObject.name;
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.m_components.Exists(c => c is Canvas cv && !cv.enabled)) return null;
                if (t != transform) path = t.gameObject.name + "/" + path;
            }
            return path + ": " + text;
        }
    }
}
