using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity;
using jalriNor.UI;

/// <summary>
/// The Stage scene's labels and panels: what StageGame tells, the result panel and its buttons, the
/// pause panel.
/// </summary>
public class StageUIManager : MonoBehaviour
{
    public static StageUIManager Instance;
    /// <summary>
    /// Whether a video ad is ready, so that a lost stage offers one more dart.
    /// </summary>
    public static bool GotVideo;

    public UILabel lbLevel, lbRule, lbTips, lbHitWord, lbTargets, lbBalloon, lbResult;
    public GameObject pnResult, btnNext, btnReplay, btnVideo, pnPause;

    private StageGame game;
    private int result;
    private int tipsFrame;

    void Awake()
    {
        Instance = this;
        game = GetComponent<StageGame>();
    }

    void Start()
    {
        SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
    }

    public void OnDestroy()
    {
        SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        switch (uiEvent.name)
        {
            case "stage_next":
                game.NextLevel();
                return true;
            case "stage_replay":
                game.Replay();
                return true;
            case "stage_menu":
                Loading.type = Loading.GOTO_MAIN;
                Application.LoadLevelAsync("Loading");
                return true;
            case "stage_video":
                DoodlePlatform.ShowVideo();
                return true;
            case "stage_pause":
                game.Pause();
                pnPause.SetActiveRecursively(true);
                return true;
            case "stage_continue":
                pnPause.SetActiveRecursively(false);
                game.Continue();
                return true;
        }
        return false;
    }

    public void ShowRule(string rule)
    {
        lbRule.text = rule;
    }

    /// <summary>
    /// A stage starts: its level, the targets label only where there are targets, the balloons
    /// label only for balloons, the result panel gone.
    /// </summary>
    public void InitShow(int level, int targetCount, string gameType)
    {
        lbLevel.text = "Level " + level;
        lbTips.text = lbHitWord.text = lbBalloon.text = string.Empty;
        lbTargets.gameObject.SetActiveRecursively(targetCount > 0);
        lbBalloon.gameObject.SetActiveRecursively(gameType.Equals("balloon"));
        pnResult.SetActiveRecursively(false);
    }

    /// <summary>
    /// The targets in order, the ones hit in (), the next one in []; then the darts left.
    /// </summary>
    public void UpdateScoreDarts(List<HitPoint> scores, int index, int dartSum, int dartsLeft, bool isSnooker)
    {
        string text = string.Empty;
        for (int i = 0; i < scores.Count; i++)
        {
            HitPoint hp = scores[i];
            string name = isSnooker ? hp.area + string.Empty
                : hp.area == 25 ? (hp.mul == 2 ? "DB" : "SB") : (hp.mul == 3 ? "T" : hp.mul == 2 ? "D" : "S") + hp.area;
            text += (i < index ? "(" + name + ")" : i == index ? "[" + name + "]" : name) + " ";
        }
        lbTargets.text = text + "Darts: " + dartsLeft + "/" + dartSum;
    }

    public void ShowHitWord(string word)
    {
        lbHitWord.text = word;
    }

    /// <summary>
    /// The tips of one dart are shown together, so that a bust's reason stays beside the points
    /// left.
    /// </summary>
    public void ShowTips(string tips)
    {
        lbTips.text = tipsFrame == Time.frameCount && lbTips.text.Length > 0 ? lbTips.text + " " + tips : tips;
        tipsFrame = Time.frameCount;
    }

    /// <summary>
    /// 0 lost, 1 won, 2 a prize of the bonus wheel, which is granted here: Cash_N is N coins,
    /// anything else a dart or board.
    /// </summary>
    public void ShowResult(int result, string gift = null)
    {
        this.result = result;
        pnResult.SetActiveRecursively(true);
        lbResult.text = result == 0 ? "Failed" : result == 1 ? "Stage Clear" : "You got " + gift;
        btnNext.SetActiveRecursively(result != 0);
        btnReplay.SetActiveRecursively(result != 2);
        UpdateVideoBtn(GotVideo);
        if (result == 2)
        {
            if (gift.StartsWith("Cash_"))
            {
                int num = int.Parse(gift.Substring(5));
                Singleton<GameContext>.Instance.coins += num;
                Singleton<FlurryLogger>.Instance.Cash_Out("StagePrize", num);
            }
            else
            {
                Singleton<ConfigData>.Instance.GotDartOrBoard(gift);
            }
        }
    }

    public void ShowBalloon(int area)
    {
        lbBalloon.text = (lbBalloon.text.Length == 0 ? "Balloons hit:" : lbBalloon.text) + " " + area;
    }

    /// <summary>
    /// A new throw begins: the last hit's word goes.
    /// </summary>
    public void HitOnce()
    {
        lbHitWord.text = string.Empty;
    }

    /// <summary>
    /// One more dart is offered on a lost stage while a video is ready.
    /// </summary>
    public void UpdateVideoBtn(bool show)
    {
        btnVideo.SetActiveRecursively(show && pnResult.active && result == 0);
    }

    public void VideoAdPlayOver()
    {
        pnResult.SetActiveRecursively(false);
        game.OneMoreDart();
    }
}
