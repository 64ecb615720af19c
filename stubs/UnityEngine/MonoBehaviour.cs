// Stand-in for Unity's engine (UnityEngine.MonoBehaviour, Coroutine, WaitForSeconds): scripts, their message methods
// (found by name, any access, and called by reflection) and coroutines. The frame loop that drives them is StubHost.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool m_bAwake, m_bStarted, m_bOnEnabled;
        readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        // Calls the method of that name if the script has one (with the argument when it takes one).
        internal object Call(string name, object arg = null)
        {
            Type type = GetType();
            if (!s_methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
                s_methods[(type, name)] = m;
            }
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // The object became active (or the script was added to an active one): Awake once, then OnEnable.
        internal void Activate()
        {
            if (!m_bAwake)
            {
                m_bAwake = true;
                Call("Awake");
            }
            if (enabled && !m_bOnEnabled && !m_bDestroyed)
            {
                m_bOnEnabled = true;
                Call("OnEnable");
            }
        }

        // The object became inactive (its coroutines stop) or the script was disabled (they go on).
        internal void Deactivate(bool bStop)
        {
            if (bStop) m_coroutines.Clear();
            if (!m_bOnEnabled) return;
            m_bOnEnabled = false;
            Call("OnDisable");
        }

        internal override void OnEnabledChanged()
        {
            if (!gameObject.activeInHierarchy) return;
            if (enabled) Activate(); else Deactivate(false);
        }

        // Runs the routine up to its first yield now, the rest in the frames to come.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            m_coroutines.Add(co);
            if (!co.Step()) m_coroutines.Remove(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Call(methodName, value));

        // Resumes the coroutines whose wait is over (once a frame, after Update).
        internal void RunCoroutines()
        {
            foreach (Coroutine co in m_coroutines.ToArray())
                if (m_coroutines.Contains(co) && co.m_nFrame != Time.frameCount && Time.time >= co.m_fWake && !co.Step())
                    m_coroutines.Remove(co);
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator m_routine;
        internal int m_nFrame;      // the frame of the last step: a yield waits at least for the next one
        internal float m_fWake;     // the time when a WaitForSeconds is over

        internal Coroutine(IEnumerator routine) => m_routine = routine;

        // One step; false when the routine has ended.
        internal bool Step()
        {
            m_nFrame = Time.frameCount;
            if (!m_routine.MoveNext()) return false;
            m_fWake = m_routine.Current is WaitForSeconds w ? Time.time + w.m_fSeconds : 0f;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float seconds) => m_fSeconds = seconds;
    }
}
