// The scene Stage, and the prefabs its stage rows name: boards, the balloon group, the bonus wheel,
// the obstacle. The tracks (Boardpath_*) are left to Resources' blank placeholders.
using System;
using System.Collections.Generic;
using jalriNor.UI;
using UnityEngine;

public static partial class Scenes
{
    static void SceneStage()
    {
        // StageGame puts the camera at z -1.1 (-1.2 for groups), 1.04 before the board: a wide view
        // shows the whole board.
        GameObject main = Make("Main Camera", null, new Vector3(0, 0, -1.1f), typeof(Camera));
        main.tag = "MainCamera";
        main.GetComponent<Camera>().fieldOfView = 90;

        GameObject ui;
        GesturesManager gestures = Gestures(out ui);

        StageGame game = Control<StageGame>(gestures, typeof(StageUIManager));
        game.stageBg = Make("stage_bg", null, new Vector3(0, 0, 1), typeof(Renderer));

        StageUIManager stageUi = game.GetComponent<StageUIManager>();
        stageUi.lbLevel = Widget("lb_level", ui, -0.5f, 1.05f, "").GetComponent<UILabel>();
        stageUi.lbRule = Widget("lb_rule", ui, 0, 1.05f, "").GetComponent<UILabel>();
        stageUi.lbTips = Widget("lb_tips", ui, 0, 0.85f, "").GetComponent<UILabel>();
        stageUi.lbTargets = Widget("lb_targets", ui, 0, 0.7f, "").GetComponent<UILabel>();
        stageUi.lbBalloon = Widget("lb_balloon", ui, 0, 0.7f, "").GetComponent<UILabel>();
        stageUi.lbHitWord = Widget("lb_hitword", ui, 0, -0.6f, "").GetComponent<UILabel>();
        Button("stage_pause", ui, 0.6f, 1.05f, "pause");
        stageUi.pnResult = Widget("pn_result", ui, 0, -0.8f, null);
        stageUi.lbResult = Widget("lb_result", stageUi.pnResult, 0, 0, "").GetComponent<UILabel>();
        stageUi.btnNext = Button("stage_next", stageUi.pnResult, -0.45f, -0.2f, "next");
        stageUi.btnReplay = Button("stage_replay", stageUi.pnResult, -0.15f, -0.2f, "replay");
        Button("stage_menu", stageUi.pnResult, 0.15f, -0.2f, "menu");
        stageUi.btnVideo = Button("stage_video", stageUi.pnResult, 0.45f, -0.2f, "video");
        // The pause panel covers the screen, so that no throw starts under it.
        stageUi.pnPause = Widget("pn_pause", ui, 0, 0, "Paused", typeof(BoxCollider));
        stageUi.pnPause.GetComponent<BoxCollider>().size = new Vector3(2, 3, 0.01f);
        Button("stage_continue", stageUi.pnPause, 0, 0.2f, "continue");
        Button("stage_menu", stageUi.pnPause, 0, -0.2f, "menu");
        stageUi.pnPause.SetActiveRecursively(false);
    }

    /// <summary>
    /// The boards of the stage rows, the balloon group, the bonus wheel and the obstacle.
    /// </summary>
    static void PrefabsStage()
    {
        GameObject Part(string name, GameObject parent, float x, float y, float width, float height)
        {
            GameObject go = Make(name, parent, new Vector3(x, y, 0), typeof(Renderer), typeof(BoxCollider));
            go.layer = LayerMask.NameToLayer("Board");
            go.GetComponent<BoxCollider>().size = new Vector3(width, height, 0.02f);
            return go;
        }
        EngineHost.RegisterAsset("Prefabs/Board501_01", MakeBoard("Board501_01", null, Vector3.zero));
        EngineHost.RegisterAsset("Prefabs/BoardStage_02", MakeBoard("BoardStage_02", null, Vector3.zero));
        // The area board names each part of the standard one with one more field (Board_20_2_0),
        // but the single bull (Board_25_1).
        GameObject board = MakeBoard("BoardStage_01", null, Vector3.zero);
        for (int i = 0; i < board.transform.childCount; i++)
        {
            GameObject part = board.transform.GetChild(i).gameObject;
            part.name += part.name == "Board_25_1" ? string.Empty : "_0";
        }
        EngineHost.RegisterAsset("Prefabs/BoardStage_01", board);

        // The ten rings of the high score board, worth 5 to 50 (Board_5 ... Board_50), in two columns.
        board = Make("BoardHS_01");
        for (int ring = 1; ring <= 10; ring++)
        {
            Part("Board_" + ring * 5, board, ring <= 5 ? -0.1f : 0.1f, 0.4f - (ring - 1) % 5 * 0.2f, 0.2f, 0.2f);
        }
        EngineHost.RegisterAsset("Prefabs/BoardHS_01", board);

        // Five balloons (balloon_N, with Balloon), each with its skin: the part a dart bursts.
        GameObject group = Make("Group_01", null, new Vector3(0, 0, -0.06f));
        for (int n = 1; n <= 5; n++)
        {
            GameObject balloon = Make("balloon_" + n, group, new Vector3(-0.6f + n * 0.2f, n % 2 * 0.3f - 0.15f, 0), typeof(Balloon));
            Part("skin", balloon, 0, 0, 0.15f, 0.2f).tag = "Balloon";
        }
        EngineHost.RegisterAsset("Prefabs/Group_01", group);

        // The bonus wheel: "Run" turns with BonusRotate, the block beside it flaps as it passes.
        board = Make("BonusDartBoard");
        Part("Board_0", Make("Run", board, default, typeof(BonusRotate), typeof(Renderer)), 0, 0, 0.8f, 0.8f);
        Make("block", board, new Vector3(0, 0.45f, -0.01f), typeof(BounceBlock), typeof(Renderer));
        EngineHost.RegisterAsset("Prefabs/BonusDartBoard", board);

        // The obstacle turns about the board's centre: its block goes round in front of the parts.
        GameObject obstacle = Make("Obstacle_01", null, default, typeof(Renderer));
        GameObject block = Make("block", obstacle, new Vector3(0.25f, 0, -0.02f), typeof(Renderer), typeof(BoxCollider));
        obstacle.layer = block.layer = LayerMask.NameToLayer("Obstacle");
        block.GetComponent<BoxCollider>().size = new Vector3(0.15f, 0.15f, 0.02f);
        EngineHost.RegisterAsset("Prefabs/Obstacle_01", obstacle);
    }
}
