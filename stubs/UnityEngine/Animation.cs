// Stand-in for Unity's API (Animation, AnimationClip, AnimationEvent, audio): written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>No curves: a clip is its events and a length (by default its last event's time).</summary>
    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        float? explicitLength;

        public float length
        {
            get
            {
                if (explicitLength.HasValue) return explicitLength.Value;
                float l = 0;
                foreach (var e in events) l = Mathf.Max(l, e.time);
                return l;
            }
            set => explicitLength = value;
        }

        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    /// <summary>Plays one clip at a time; an event's function is sent to the object when the clip passes its time.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float clipTime;

        public bool isPlaying => playing is object;

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public bool Play(string animation)
        {
            if (!clips.TryGetValue(animation, out var clip)) return false;
            playing = clip;
            clipTime = -1;
            return true;
        }

        /// <summary>
        /// Unity fades into the clip over time; this stub switches to it at once, as Play does.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);

        public void Stop() => playing = null;

        internal void Advance(float dt)
        {
            var clip = playing;
            if (clip is null) return;
            float from = clipTime;
            clipTime = (clipTime < 0 ? 0 : clipTime) + dt;
            foreach (var e in clip.events.ToArray())
            {
                if (e.time > from && e.time <= clipTime) gameObject.SendMessage(e.functionName);
                if (!ReferenceEquals(playing, clip)) return;
            }
            if (clipTime >= clip.length) playing = null;
        }

        internal override void OnCloned()
        {
            clips = new Dictionary<string, AnimationClip>(clips);
            playing = null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Stays true until Stop, unlike Unity, where it turns false once a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
