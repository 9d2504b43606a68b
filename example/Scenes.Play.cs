// The scene Play (a quick match), and the boards of its modes.
using System;
using System.Collections.Generic;
using jalriNor.UI;
using UnityEngine;

public static partial class Scenes
{
    static void ScenePlay()
    {
        // The match opens far off and flies in to the throwing pose.
        CameraManger cameras = Cameras(new Vector3(0, 1, -4));
        cameras.showAroundTime = 1.5f;
        GameObject ui;
        GesturesManager gestures = Gestures(out ui);

        QuickGame game = Control<QuickGame>(gestures);
        game.cameraManager = cameras;
        game.aiSpread = 0.06f;
        game.lbScore1 = Widget("lb_score1", ui, -0.3f, 0.8f, "").GetComponent<UILabel>();
        game.lbScore2 = Widget("lb_score2", ui, 0.3f, 0.8f, "").GetComponent<UILabel>();
        game.lbTurn = Widget("lb_turn", ui, 0, 0.7f, "").GetComponent<UILabel>();
        game.pnResult = Widget("pn_result", ui, 0, 0, null);
        game.lbResult = Widget("lb_result", game.pnResult, 0, 0.2f, "").GetComponent<UILabel>();
        // Replay on the result, the menu at any time.
        Button("btn_replay", game.pnResult, 0, -0.2f, "replay");
        Button("btn_menu", ui, -0.4f, 0.9f, "menu");
    }

    /// <summary>
    /// The snooker board (Board501_01 and BoardHS_01 are the stage's): the standard board, whose
    /// parts GetHitPoint reads as their areas, balls 1 to 7 among them.
    /// </summary>
    static void PrefabsPlay()
    {
        EngineHost.RegisterAsset("Prefabs/Board_Snooker", MakeBoard("Board_Snooker", null, Vector3.zero));
    }
}
