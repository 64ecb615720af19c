// Stand-in for Unity's engine (Canvas, and UnityEngine.UI: Text, Image): state only, nothing is drawn;
// a text that the player can see is told to the host (StubHost.Print). Only the members the game uses.
using UnityEngine.UI;

namespace UnityEngine
{
    // A disabled canvas hides the UI below it.
    public class Canvas : Behaviour
    {
        internal override void OnEnabledChanged()
        {
            if (enabled) ShowTexts(transform);
        }

        static void ShowTexts(Transform t)
        {
            foreach (Component c in t.gameObject.m_components)
                if (c is Text text) text.ShowIfShown();
            foreach (Transform child in t.m_children) ShowTexts(child);
        }
    }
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

        string m_text = "";
        public string text
        {
            get => m_text;
            set
            {
                if (value == m_text) return;
                m_text = value;
                ShowIfShown();
            }
        }

        internal override void OnShown() { ShowIfShown(); }

        internal override void OnEnabledChanged() { ShowIfShown(); }

        // Prints "path/of/object: text" when the player can see it: enabled, active, under no disabled canvas.
        internal void ShowIfShown()
        {
            if (!enabled || !gameObject.activeInHierarchy || m_text == "") return;
            string path = gameObject.name;
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.m_components.Exists(c => c is Canvas cv && !cv.enabled)) return;
                if (t != transform) path = t.gameObject.name + "/" + path;
            }
            StubHost.Print(path + ": " + m_text);
        }
    }
}
