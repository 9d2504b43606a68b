/*
 * Plays audio clips loaded from Resources under Sounds/ through AudioSource components that it
 * adds to its own GameObject on first use. One source serves all music: it is set to loop and is
 * given each new clip. Each effect name gets its own cached source, which later calls reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.Sounds
{
    /// <summary>
    /// Plays clips from Resources "Sounds/&lt;name&gt;": one looping music track, and effects.
    /// </summary>
    public abstract class AbsSoundManager<T> : SingletonScript<T> where T : MonoBehaviour
    {
        private AudioSource music;
        /// <summary>
        /// Keyed by the clip name given to PlayEffect. An entry is never removed, so each distinct
        /// effect keeps its own AudioSource for the object's life.
        /// </summary>
        private Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();

        public virtual void PlayMusic(string name)
        {
            if (music == null)
            {
                music = gameObject.AddComponent<AudioSource>();
                music.loop = true;
            }
            music.clip = Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip;
            music.Play();
        }

        public virtual void PlayEffect(string name, bool restart = false)
        {
            AudioSource source;
            if (!effects.TryGetValue(name, out source))
            {
                source = gameObject.AddComponent<AudioSource>();
                source.clip = Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip;
                effects[name] = source;
            }
            // Without restart, a call made while the effect still plays is ignored rather than
            // starting it over.
            if (restart || !source.isPlaying)
            {
                source.Play();
            }
        }

        public void StopEffect(string name)
        {
            AudioSource source;
            if (effects.TryGetValue(name, out source))
            {
                source.Stop();
            }
        }

        public void StopAllMusic()
        {
            if (music != null)
            {
                music.Stop();
            }
        }
    }
}
