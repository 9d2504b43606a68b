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
        GameObject main = Make("Main Camera", null, new Vector3(0, 1, -4), typeof(Camera), typeof(CameraManger));
        main.tag = "MainCamera";
        CameraManger cameras = main.GetComponent<CameraManger>();
        cameras.camThrow = Make("cam_throw", null, new Vector3(0, 0, -2), typeof(Camera)).GetComponent<Camera>();
        cameras.camLook = Make("cam_look", null, new Vector3(0.2f, -0.2f, -1.2f), typeof(Camera)).GetComponent<Camera>();
        cameras.camLook.fieldOfView = 40;
        cameras.showAroundTime = 1.5f;
        cameras.showBoardTime = cameras.backTime = 0.5f;
        cameras.stayTime = 1;

        ShadowManager shadows = Make("Projectors", null, default, typeof(ShadowManager)).GetComponent<ShadowManager>();
        shadows.defaultShadowObject = Make("shadow_rest", shadows.gameObject, new Vector3(0, 0, -20));
        shadows.shadowList = new List<CharacterShadow>();
        for (int i = 0; i < 6; i++)
        {
            shadows.shadowList.Add(Make("shadow_" + i, shadows.gameObject, default, typeof(CharacterShadow)).GetComponent<CharacterShadow>());
        }

        // The UI, seen by its own camera, away from the board.
        GameObject ui = Make("UI Root", null, new Vector3(10, 0, 0));
        GameObject Widget(string name, GameObject parent, float x, float y, string text, params Type[] components)
        {
            GameObject go = Make(name, parent, new Vector3(x, y, 0), components);
            go.layer = LayerMask.NameToLayer("UI");
            if (text != null)
            {
                go.AddComponent<UILabel>().text = text;
            }
            return go;
        }
        GesturesManager gestures = Make("GesturesManager", null, default, typeof(GesturesManager)).GetComponent<GesturesManager>();
        gestures.uiCamera = Widget("Camera", ui, 0, 0, null, typeof(Camera)).GetComponent<Camera>();
        gestures.uiCamera.transform.localPosition = new Vector3(0, 0, -2);
        gestures.starF = Make("star", null, default, typeof(Renderer));
        gestures.starF.transform.localScale = Vector3.one * 0.08f;
        gestures.sightStarObject = Make("sight_star", gestures.starF, default, typeof(Renderer), typeof(SightStar));
        gestures.starF.SetActiveRecursively(false);

        GameObject control = Make("GlobalControl", null, default, typeof(QuickGame), typeof(DartsManager));
        control.GetComponent<DartsManager>().starF = gestures.starF;
        QuickGame game = control.GetComponent<QuickGame>();
        game.gesturesManager = gestures;
        game.cameraManager = cameras;
        game.aiSpread = 0.06f;
        game.lbScore1 = Widget("lb_score1", ui, -0.3f, 0.8f, "").GetComponent<UILabel>();
        game.lbScore2 = Widget("lb_score2", ui, 0.3f, 0.8f, "").GetComponent<UILabel>();
        game.lbTurn = Widget("lb_turn", ui, 0, 0.7f, "").GetComponent<UILabel>();
        game.pnResult = Widget("pn_result", ui, 0, 0, null);
        game.lbResult = Widget("lb_result", game.pnResult, 0, 0.2f, "").GetComponent<UILabel>();
        // Replay on the result, the menu at any time.
        foreach (GameObject button in new[] { Widget("btn_replay", game.pnResult, 0, -0.2f, "replay", typeof(UISprite), typeof(UIEvent), typeof(BoxCollider)),
            Widget("btn_menu", ui, -0.4f, 0.9f, "menu", typeof(UISprite), typeof(UIEvent), typeof(BoxCollider)) })
        {
            button.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.15f, 0.01f);
        }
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
