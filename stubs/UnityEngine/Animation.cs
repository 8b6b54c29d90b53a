// Stand-in for Unity's animation: the Animator (parameters, a state driven by a controller rule, root
// motion), the legacy Animation component with its clips, and linear animation curves.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string name;
        readonly float time;
        internal AnimatorStateInfo(string name, float time) { this.name = name; this.time = time; }
        /// <summary>Each state of the stand-in lasts one second of animator time.</summary>
        public float normalizedTime { get { return time; } }
        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The stand-in for the controller asset, run every frame: from the parameters it picks the
        /// state (Play), sets marker curves (SetFloat, e.g. "AttackMarker") and the root motion
        /// (deltaPosition).
        /// </summary>
        public Action<Animator> controller;
        Dictionary<string, float> parameters;
        string state = "";
        float stateTime;

        public float speed { get; set; } = 1;
        public bool applyRootMotion { get; set; }
        /// <summary>The root motion of this frame; the controller rule sets it.</summary>
        public Vector3 deltaPosition { get; set; }

        public void SetFloat(string name, float value)
        {
            if (parameters == null) parameters = new Dictionary<string, float>();
            parameters[name] = value;
        }

        /// <summary>Moves the value toward the target, reaching it in about dampTime.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            SetFloat(name, dampTime + deltaTime > 0 ? current + (value - current) * deltaTime / (dampTime + deltaTime) : value);
        }

        public float GetFloat(string name)
        {
            float value;
            return parameters != null && parameters.TryGetValue(name, out value) ? value : 0;
        }

        public void SetBool(string name, bool value) { SetFloat(name, value ? 1 : 0); }
        public bool GetBool(string name) { return GetFloat(name) != 0; }

        /// <summary>Enters the state; its time starts again only when the state changes.</summary>
        public void Play(string stateName)
        {
            if (stateName == state) return;
            state = stateName;
            stateTime = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, stateTime); }

        void Update()
        {
            stateTime += Time.deltaTime * speed;
            deltaPosition = Vector3.zero;
            if (controller != null) controller(this);
            gameObject.SendMessage("OnAnimatorMove", null);
        }
    }

    public sealed class Animation : Behaviour
    {
        List<AnimationState> states;

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }
        public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }

        /// <summary>
        /// The states of this component. A copy made by Instantiate may share its original's list:
        /// it then takes fresh states of the same clips.
        /// </summary>
        List<AnimationState> States
        {
            get
            {
                if (states == null) states = new List<AnimationState>();
                else if (states.Count > 0 && !ReferenceEquals(states[0].owner, this)) states = states.ConvertAll(s => new AnimationState(this, s.name, s.clip));
                return states;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            var state = this[newName];
            if (state != null) state.clip = clip;
            else States.Add(new AnimationState(this, newName, clip));
        }

        public AnimationClip GetClip(string name)
        {
            var state = this[name];
            return state == null ? null : state.clip;
        }

        public bool Play()
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        /// <summary>Stops the other clips; a clip already playing goes on without rewinding.</summary>
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) return false;
            foreach (var other in States)
                if (other != state) other.Stop();
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (var state in States) state.Stop();
        }

        public bool IsPlaying(string name)
        {
            var state = this[name];
            return state != null && state.enabled;
        }

        /// <summary>Clips play once: a clip stops when its length has passed.</summary>
        void Update()
        {
            foreach (var state in States)
            {
                if (!state.enabled) continue;
                state.time += Time.deltaTime * state.speed;
                if (state.time >= state.clip.length) state.Stop();
            }
        }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal readonly Animation owner;
        internal readonly string name;
        internal AnimationClip clip;
        internal bool enabled;
        internal float time;
        internal AnimationState(Animation owner, string name, AnimationClip clip) { this.owner = owner; this.name = name; this.clip = clip; }
        public float speed { get; set; } = 1;
        internal void Stop() { enabled = false; time = 0; }
    }

    public class TrackedReference { public static implicit operator bool(TrackedReference exists) { return exists != null; } }

    public sealed class AnimationClip : Object
    {
        /// <summary>Seconds; the host gives it with the clip.</summary>
        public float length { get; set; }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
        public float time { get; set; }
        public float value { get; set; }
    }

    /// <summary>Linear between its keys, constant beyond the first and the last.</summary>
    public sealed class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public Keyframe[] keys { get; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time <= b.time) return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return keys[keys.Length - 1].value;
        }
    }
}
