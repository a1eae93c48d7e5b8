// Stand-in for the Unity engine: legacy Animation, AnimationState, AnimationClip, AnimationEvent, WrapMode, PlayMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// Settable here, since no curves are imported: the host gives each clip its length in seconds.
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events = new List<AnimationEvent>(); foreach (AnimationEvent e in value) AddEvent(e); }
        }

        /// Kept in time order; the same event added twice fires twice.
        public void AddEvent(AnimationEvent evt)
        {
            int i = m_Events.Count;
            while (i > 0 && m_Events[i - 1].time > evt.time) i--;
            m_Events.Insert(i, evt);
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip, WrapMode wrapMode) { this.name = name; this.clip = clip; this.wrapMode = wrapMode; }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal WrapMode EffectiveWrapMode
        {
            get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once; }
        }
    }

    /// Time advances by speed each frame while a state is enabled; Loop and PingPong time keeps growing
    /// (as in Unity), Once ends with time 0 and the state stopped, ClampForever holds at the end.
    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        WrapMode m_WrapMode;
        bool m_Started;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;

        /// Also sets the wrap mode of every state.
        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; foreach (AnimationState s in m_States) s.wrapMode = value; }
        }

        public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(newName, clip, m_WrapMode));
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

        /// Plays the default clip.
        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode)
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name, mode);
        }

        /// Stops the others (same layer or all); a state already playing is not rewound.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in m_States)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) StopState(s);
            state.enabled = true;
            state.weight = 1f;
            return true;
        }

        /// Starts the state alongside the others at the target weight.
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState state = this[animation];
            if (state == null) return;
            state.enabled = true;
            // fadeLength is ignored here: the weight is set to targetWeight at once, whereas Unity
            // fades it there over fadeLength seconds.
            state.weight = targetWeight;
        }

        public void Stop() { foreach (AnimationState s in m_States) StopState(s); }

        static void StopState(AnimationState s) { s.enabled = false; s.time = 0f; }

        internal override void EngineStep(float deltaTime)
        {
            if (!m_Started)
            {
                m_Started = true;
                if (playAutomatically && clip != null && !isPlaying) Play();
            }
            // States started by an event during this step begin advancing next frame.
            foreach (AnimationState s in m_States.FindAll(x => x.enabled))
                if (s.enabled && s.speed != 0f) Advance(s, deltaTime);
        }

        /// <summary>
        /// Only moves the state's time and fires the clip's events. No curves are sampled, so
        /// nothing on the object moves and weight has no effect, unlike Unity, where each frame the
        /// clip's curves drive the object's properties.
        /// </summary>
        void Advance(AnimationState s, float deltaTime)
        {
            float length = s.length, prev = s.time, next = prev + s.speed * deltaTime;
            bool forward = s.speed > 0f;
            WrapMode mode = s.EffectiveWrapMode;
            List<KeyValuePair<float, AnimationEvent>> due = new List<KeyValuePair<float, AnimationEvent>>();
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
            {
                if (length > 0f)
                {
                    int first = (int)Math.Floor(Math.Min(prev, next) / length) - 1, last = (int)Math.Floor(Math.Max(prev, next) / length) + 1;
                    foreach (AnimationEvent e in s.clip.events)
                        for (int pass = first; pass <= last; pass++)
                        {
                            bool backward = mode == WrapMode.PingPong && (pass & 1) != 0;
                            float at = pass * length + (backward ? length - e.time : e.time);
                            if ((forward ? prev < at && at <= next : next <= at && at < prev)
                                && !due.Exists(d => d.Value == e && d.Key == at)) due.Add(new KeyValuePair<float, AnimationEvent>(at, e));
                        }
                }
                s.time = next;
            }
            else
            {
                float end = Math.Clamp(next, 0f, length);
                foreach (AnimationEvent e in s.clip.events)
                    if (forward ? prev < e.time && e.time <= end : end <= e.time && e.time < prev)
                        due.Add(new KeyValuePair<float, AnimationEvent>(e.time, e));
                bool finished = forward ? next >= length : next <= 0f;
                if (finished && mode != WrapMode.ClampForever) StopState(s);
                else s.time = end;
            }
            due.Sort((a, b) => forward ? a.Key.CompareTo(b.Key) : b.Key.CompareTo(a.Key));
            foreach (KeyValuePair<float, AnimationEvent> d in due) Fire(d.Value);
        }

        // The argument follows the receiving method's parameter type: AnimationEvent gets the event, string/float/int
        // their parameter, an Object type the object reference; a method without parameters gets none.
        void Fire(AnimationEvent e)
        {
            object arg = null;
            foreach (Component c in gameObject.m_Components)
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (m.Name != e.functionName || ps.Length != 1) continue;
                        Type p = ps[0].ParameterType;
                        arg = p == typeof(AnimationEvent) ? e : p == typeof(string) ? e.stringParameter : p == typeof(float) ? e.floatParameter
                            : p == typeof(int) ? e.intParameter : (object)e.objectReferenceParameter;
                        goto found;
                    }
            }
            found:
            gameObject.SendMessage(e.functionName, arg, SendMessageOptions.RequireReceiver);
        }
    }
}
