using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Stage scene's labels and panels.
/// </summary>
public class StageUIManager : MonoBehaviour
{
    public static StageUIManager Instance;
    public static bool GotVideo;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRule(string rule) { }

    public void InitShow(int level, int targetCount, string gameType) { }

    public void UpdateScoreDarts(List<HitPoint> scores, int index, int dartSum, int dartsLeft, bool isSnooker) { }

    public void ShowHitWord(string word) { }

    public void ShowTips(string tips) { }

    public void ShowResult(int result, string gift = null) { }

    public void ShowBalloon(int area) { }

    public void HitOnce() { }

    public void UpdateVideoBtn(bool show) { }

    public void VideoAdPlayOver() { }
}
