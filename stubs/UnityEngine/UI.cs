// Stand-in for Unity's engine (Canvas, and UnityEngine.UI: Text, Image): state only, nothing is drawn;
// a text, canvas or image that the player comes to see (or no longer sees) is told to the host (StubHost.Print).
// Only the members the game uses.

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
        // see so: enabled, active, under no disabled canvas, not empty; and "canvas path: shown" or "image path: shown"
        // ("...: hidden") for each canvas or image that the player now sees (no longer sees).
        internal static void ShowChanged()
        {
            foreach (GameObject go in GameObject.s_objects)
                foreach (Component c in go.m_components)
                    if (c is Text t)
                    {
                        string shown = t.text == "" || t.text == null ? null : Path(t);
                        if (shown != null) shown += ": " + t.text;
                        if (shown != null && shown != t.m_shown) StubHost.Print(shown);
                        t.m_shown = shown;
                    }
                    else if (c is Canvas || c is Image)
                    {
                        Behaviour b = (Behaviour)c;
                        bool seen = Path(b) != null;
                        if (b.m_bSeen != seen)
                            StubHost.Print((c is Canvas ? "canvas " : "image ") + Path(b, true) + (seen ? ": shown" : ": hidden"));
                        b.m_bSeen = seen;
                    }
        }

        // "path/of/object" if the player sees it (or bAlways), else null.
        static string Path(Behaviour b, bool bAlways = false)
        {
            if (!bAlways && (!b.enabled || !b.gameObject.activeInHierarchy)) return null;
            string path = b.gameObject.name;
            for (Transform t = b.transform; t != null; t = t.parent)
            {
                if (!bAlways && t.gameObject.m_components.Exists(c => c is Canvas cv && !cv.enabled)) return null;
                if (t != b.transform) path = t.gameObject.name + "/" + path;
            }
            return path;
        }
    }
}
