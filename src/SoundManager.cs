/*
 * Sound manager that plays music only while musicon is set, stopping all music first, and effects
 * only while soundon is set, both read from GameContext.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Sounds;

public class SoundManager : AbsSoundManager<SoundManager>
{
    public override void PlayMusic(string name)
    {
        if (Singleton<GameContext>.Instance.musicon)
        {
            StopAllMusic();
            base.PlayMusic(name);
        }
    }

    public override void PlayEffect(string name, bool restart=false)
    {
        if (Singleton<GameContext>.Instance.soundon)
        {
            base.PlayEffect(name,restart);
        }
    }
}
