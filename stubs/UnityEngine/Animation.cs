// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// The legacy Animation component: clips are names and lengths; a playing state's time advances
// with its speed each frame, with Unity's wrap modes. Nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationCurve
    {
        /// <summary>A curve with no keys evaluates to 0.</summary>
        public float Evaluate(float time)
        {
            // Gives 0 for any time, unlike Unity, which interpolates between the curve's keys;
            // this stub has no keys to set.
            return 0f;
        }
    }

    public sealed class AnimationState
    {
        internal Animation m_owner;

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }

        public float length
        {
            get { return clip.length; }
        }

        public float normalizedTime
        {
            get { return clip.length > 0f ? time / clip.length : 0f; }
            set { time = value * clip.length; }
        }

        internal void Advance(float dt)
        {
            time += dt * speed;
            WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_owner.m_wrapMode;
            float len = clip.length;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
            {
                return;
            }
            bool atEnd = speed >= 0f ? time >= len : time <= 0f;
            if (!atEnd)
            {
                return;
            }
            if (mode == WrapMode.ClampForever)
            {
                time = speed >= 0f ? len : 0f;
            }
            else
            {
                // Once / Clamp / Default: the state stops at the end and rewinds.
                enabled = false;
                time = 0f;
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        internal static readonly List<Animation> s_all = new List<Animation>();

        [SerializeField] private AnimationClip[] m_clips = new AnimationClip[0];
        [SerializeField] private AnimationClip m_clip;
        [SerializeField] private bool m_playAutomatically = true;
        [SerializeField] internal WrapMode m_wrapMode = WrapMode.Default;
        [SerializeField] private AnimationCullingType m_cullingType = AnimationCullingType.AlwaysAnimate;
        private List<AnimationState> m_states;

        /// <summary>
        /// Only stored: AdvanceAll advances states whatever this holds, unlike Unity, where
        /// BasedOnRenderers stops animating while the renderers are off screen.
        /// </summary>
        public AnimationCullingType cullingType
        {
            get { return m_cullingType; }
            set { m_cullingType = value; }
        }

        private List<AnimationState> States
        {
            get
            {
                if (m_states == null)
                {
                    m_states = new List<AnimationState>();
                    foreach (AnimationClip c in m_clips)
                    {
                        if (c != null)
                        {
                            AddState(c);
                        }
                    }
                    if (m_clip != null)
                    {
                        AnimationState byName = Find(m_clip.name);
                        if (byName == null)
                        {
                            AddState(m_clip);
                        }
                        else
                        {
                            m_clip = byName.clip;
                        }
                    }
                }
                return m_states;
            }
        }

        private void AddState(AnimationClip c)
        {
            AnimationState s = new AnimationState();
            s.m_owner = this;
            s.clip = c;
            s.name = c.name;
            s.speed = 1f;
            s.wrapMode = c.wrapMode;
            m_states.Add(s);
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_states)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        public AnimationState this[string name]
        {
            get
            {
                List<AnimationState> states = States;
                return Find(name);
            }
        }

        /// <summary>
        /// Internal here, while Unity's parameterless Play is public; it plays the default clip by
        /// its name and gives false when there is none.
        /// </summary>
        internal bool Play()
        {
            return m_clip != null && Play(m_clip.name);
        }

        /// <summary>Stops the other states; the named one plays on from its current time.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in States)
            {
                if (s != state && s.enabled)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
            state.enabled = true;
            return true;
        }

        /// <summary>The clip shown by the start: the first playing state's name.</summary>
        internal string PlayingClip()
        {
            foreach (AnimationState s in States)
            {
                if (s.enabled)
                {
                    return s.name;
                }
            }
            return null;
        }

        internal void OnBecameActive()
        {
            if (m_playAutomatically && m_enabled && m_clip != null)
            {
                Play();
            }
        }

        internal static void AdvanceAll()
        {
            bool dead = false;
            float dt = Time.deltaTime;
            for (int i = 0; i < s_all.Count; ++i)
            {
                Animation a = s_all[i];
                if (a.m_destroyed)
                {
                    dead = true;
                    continue;
                }
                if (!a.m_enabled || a.m_states == null || !a.m_gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (AnimationState s in a.m_states)
                {
                    if (s.enabled)
                    {
                        s.Advance(dt);
                    }
                }
            }
            if (dead)
            {
                s_all.RemoveAll(a => a.m_destroyed);
            }
        }
    }
}
