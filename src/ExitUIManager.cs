/*
 * Exit panel that places its title and buttons by whether the game is ad-free, shows exit ads on
 * Show and hides them on Hide; HideAd slides the layout from the with-ad to the no-ad offsets over
 * FrameCount frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;

public class ExitUIManager : AbsUI
{
    public UIAnchor title;
    public UIAnchor buttons;
    public float titleNoAd;
    public float buttonsNoAd;
    public float titleWithAd;
    public float buttonsWithAd;
    public int FrameCount = 10;

    void Start()
    {
        // Where Is30 holds, the with-ad offsets become 0.9 and 0.45, overriding values set
        // beforehand.
        if (AndroidManager.Instance.Is30())
        {
            titleWithAd = .9f;
            buttonsWithAd = .45f;
        }
    }
    public override void Show()
    {
        base.Show();
        if (Singleton<GameContext>.Instance.ad_free)
        {
            title.relativeOffset.y = titleNoAd;
            buttons.relativeOffset.y = buttonsNoAd;
        }
        else
        {
            title.relativeOffset.y = titleWithAd;
            buttons.relativeOffset.y = buttonsWithAd;
        }

        DoodlePlatform.ShowExitAds();
    }

    public override bool Hide()
    {
        DoodlePlatform.HideExitAds();
        return base.Hide();
    }

    void Update()
    {
    }

    internal void HideAd()
    {
        StartCoroutine(NoAdMove());
    }

    /// <summary>
    /// Steps from the with-ad offsets toward the no-ad offsets, one step per frame. i runs from 1
    /// to FrameCount, so the last frame sets the no-ad offsets.
    /// </summary>
    IEnumerator NoAdMove()
    {
        for (int i = 1; i <= FrameCount; ++i)
        {
            // E.g. FrameCount 10, titleWithAd 0.9 and titleNoAd 0.5 give 0.86 on the first frame
            // and 0.5 on the tenth.
            title.relativeOffset.y = titleWithAd+i*(titleNoAd-titleWithAd)/FrameCount;
            buttons.relativeOffset.y = buttonsWithAd + i * (buttonsNoAd - buttonsWithAd) / FrameCount;
            // A non-null yield value makes Unity resume the loop one frame later.
            yield return 1;
        }
    }
}
