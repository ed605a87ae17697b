// Part of the UnityEngine stand-in: legacy Animation with AnimationState, AnimationClip, WrapMode,
// PlayMode, QueueMode, AnimationCullingType, and Animator. Clips are art: a clip is a named blank
// object with a length (1 second unless its asset says otherwise). Animation keeps real timing on
// the game clock: a state plays for length/speed seconds unless it loops, queued clips follow when
// the playing ones end, and IsPlaying/isPlaying report it. Nothing is posed and no animation
// events fire (an Animator's events are stand-in data of its layout, see Animator).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }

    public sealed class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 30f;
        public WrapMode wrapMode;
    }

    public sealed class AnimationState
    {
        internal readonly Animation owner;
        float m_Speed = 1f, anchorTime, anchorClock;
        bool m_Enabled;

        internal AnimationState(Animation owner, AnimationClip clip, string name, WrapMode wrapMode)
        {
            this.owner = owner; this.clip = clip; this.name = name; this.wrapMode = wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float speed
        {
            get { return m_Speed; }
            set { Rebase(RawTime); m_Speed = value; }
        }

        public float time
        {
            get { owner.Advance(); return RawTime; }
            set { Rebase(value); }
        }

        public float normalizedTime
        {
            get { float l = length; return l > 0f ? time / l : 0f; }
            set { Rebase(value * length); }
        }

        internal bool Playing { get { return m_Enabled; } }
        float RawTime { get { return m_Enabled ? anchorTime + (Time.time - anchorClock) * m_Speed : anchorTime; } }
        void Rebase(float t) { anchorTime = t; anchorClock = Time.time; }

        internal WrapMode EffectiveWrap
        {
            get
            {
                if (wrapMode != WrapMode.Default) return wrapMode;
                return clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once;
            }
        }

        /// <summary>Game time at which a non-looping state runs out, or +infinity.</summary>
        internal float EndClock
        {
            get
            {
                WrapMode w = EffectiveWrap;
                if (!m_Enabled || w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || m_Speed <= 0f)
                    return float.PositiveInfinity;
                return anchorClock + (length - anchorTime) / m_Speed;
            }
        }

        internal void Start(float clock) { anchorTime = 0f; anchorClock = clock; m_Enabled = true; }
        internal void Halt() { m_Enabled = false; anchorTime = 0f; anchorClock = Time.time; }
    }

    public sealed class Animation : Behaviour
    {
        // Serialised (so Instantiate copies them): the clips and their state names; the states are
        // made from them on first use.
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();
        [SerializeField] WrapMode m_WrapMode;

        List<AnimationState> states;
        Queue<string> queued;

        public AnimationCullingType cullingType;

        List<AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new List<AnimationState>();
                    queued = new Queue<string>();
                    for (int i = 0; i < m_Clips.Count; i++)
                        states.Add(NewState(m_Clips[i], m_ClipNames[i]));
                }
                return states;
            }
        }

        AnimationState NewState(AnimationClip c, string name)
        {
            return new AnimationState(this, c, name, c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : m_WrapMode);
        }

        /// <summary>Setting it also sets the wrap mode of every state.</summary>
        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; foreach (AnimationState s in States) s.wrapMode = value; }
        }

        public AnimationState this[string name]
        {
            get { foreach (AnimationState s in States) if (s.name == name) return s; return null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) { Debug.LogError("AddClip: the clip is null."); return; }
            List<AnimationState> all = States;
            int i = m_ClipNames.IndexOf(newName);
            if (i >= 0) { m_Clips[i] = clip; all[i] = NewState(clip, newName); return; }
            m_Clips.Add(clip); m_ClipNames.Add(newName);
            all.Add(NewState(clip, newName));
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
        public int GetClipCount() { return States.Count; }

        public bool isPlaying { get { Advance(); foreach (AnimationState s in States) if (s.Playing) return true; return false; } }
        public bool IsPlaying(string name) { Advance(); AnimationState s = this[name]; return s != null && s.Playing; }

        /// <summary>Stops the other states; a state already playing goes on without rewinding.</summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            Advance();
            AnimationState target = this[animation];
            if (target == null)
            {
                Debug.LogWarning(string.Format("The animation state {0} could not be played because it couldn't be found!", animation));
                return false;
            }
            queued.Clear();
            foreach (AnimationState s in States) if (s != target && s.Playing) s.Halt();
            if (!target.Playing) target.Start(Time.time);
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            Advance();
            AnimationState target = this[animation];
            if (target == null) return null;
            bool busy = false;
            foreach (AnimationState s in States) busy |= s.Playing;
            if (queue == QueueMode.PlayNow || !busy)
            {
                foreach (AnimationState s in States) if (s.Playing) s.Halt();
                queued.Clear();
                target.Start(Time.time);
            }
            else queued.Enqueue(animation);
            return target;
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            return PlayQueued(animation, queue, mode);
        }

        public void Stop() { foreach (AnimationState s in States) s.Halt(); queued.Clear(); }

        /// <summary>Ends the states whose time ran out and starts queued ones at the moment the
        /// previous ones ended.</summary>
        internal void Advance()
        {
            float now = Time.time;
            while (true)
            {
                float lastEnd = float.NegativeInfinity;
                bool stillPlaying = false;
                foreach (AnimationState s in States)
                {
                    if (!s.Playing) continue;
                    float end = s.EndClock;
                    if (end <= now) { s.Halt(); lastEnd = Math.Max(lastEnd, end); }
                    else stillPlaying = true;
                }
                if (stillPlaying || queued.Count == 0) return;
                AnimationState next = this[queued.Dequeue()];
                if (next != null) next.Start(float.IsNegativeInfinity(lastEnd) ? now : lastEnd);
            }
        }
    }

    /// <summary>Animator controllers are art, so there is no state machine. What the game relies
    /// on is kept: bool parameters, and the animation events of the controller's clips, which a
    /// layout gives in `events` (stand-in data, not Unity API): each names a trigger ("enable": the
    /// default state starts when the Animator is enabled; "param=true" / "param=false": a SetBool
    /// that changes the parameter to that value starts a transition), a time in seconds after it,
    /// and the method that SendMessage calls on the GameObject then. A new trigger, or disabling,
    /// drops the events still pending, as a state change cuts its clip short.</summary>
    public sealed class Animator : Behaviour
    {
        [Serializable]
        public class ClipEvent
        {
            public string when = "enable";
            public float time;
            public string function = "";
        }

        public List<ClipEvent> events = new List<ClipEvent>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<KeyValuePair<float, string>> pending = new List<KeyValuePair<float, string>>();

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            bools[name] = value;
            if (old != value) Trigger(name + "=" + (value ? "true" : "false"));
        }

        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

        void OnEnable() { Trigger("enable"); }
        void OnDisable() { pending.Clear(); }

        void Update()
        {
            while (pending.Count > 0 && pending[0].Key <= Time.time)
            {
                string function = pending[0].Value;
                pending.RemoveAt(0);
                gameObject.SendMessage(function);
            }
        }

        void Trigger(string when)
        {
            pending.Clear();
            foreach (ClipEvent e in events)
            {
                if (e == null || !string.Equals(e.when, when, StringComparison.OrdinalIgnoreCase)) continue;
                float due = Time.time + e.time;
                int at = pending.FindIndex(p => p.Key > due);
                pending.Insert(at < 0 ? pending.Count : at, new KeyValuePair<float, string>(due, e.function));
            }
        }
    }
}
