// Part of the engine stand-in (not a Unity API): the link between the stand-in and the program that hosts it (host/, tests).
// The host sets the screen (Screen.width...), registers scenes (SceneManager.Register),
// gives input (SetTouch, ReleaseTouch, PressKey) and runs frames (Frame).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StubHost
    {
        // What a player would see and hear (texts shown, dialogs, URLs, purchases, sounds); the host prints it.
        public static Action<string> Print = s => { };

        // Application.Quit was called.
        public static bool QuitRequested { get; internal set; }

        internal static bool s_bInFrame;

        // One frame of dt seconds: time goes on; each active, enabled script gets Start (the first time), Update,
        // its coroutines, LateUpdate; then input of this frame is over and a scene asked for is loaded.
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            s_bInFrame = true;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.s_objects)
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour b) scripts.Add(b);
            foreach (MonoBehaviour b in scripts)
                if (Runs(b) && !b.m_bStarted)
                {
                    b.m_bStarted = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in scripts)
                if (Runs(b) && b.m_bStarted) b.Call("Update");
            foreach (MonoBehaviour b in scripts)
                if (!b.m_bDestroyed && b.gameObject.activeInHierarchy) b.RunCoroutines();
            foreach (MonoBehaviour b in scripts)
                if (Runs(b) && b.m_bStarted) b.Call("LateUpdate");
            s_bInFrame = false;
            UI.Text.ShowChanged();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        static bool Runs(MonoBehaviour b) => !b.m_bDestroyed && b.enabled && b.gameObject.activeInHierarchy;

        // A finger (0, 1, ...) down at (x, y), screen pixels from the bottom left; call again each frame it moves.
        public static void SetTouch(float x, float y, int finger = 0) => Input.SetTouch(finger, x, y);

        // The finger lifted (seen as Ended in the next frame).
        public static void ReleaseTouch(int finger = 0) => Input.ReleaseTouch(finger);

        // The key is down in the next frame.
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        // Before each test: ends all objects, forgets the scenes, time, input, loaded resources; screen and device
        // back to their defaults; PlayerPrefs read again from their file.
        public static void Reset()
        {
            s_bInFrame = false;
            foreach (GameObject go in GameObject.s_objects.ToArray())
                if (go.transform.parent == null && !go.m_bDestroyed) Object.Destroy(go);
            GameObject.s_objects.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            SystemInfo.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
        }
    }
}
