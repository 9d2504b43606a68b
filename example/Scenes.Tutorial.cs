// The scene Tutorial, and the prefabs of a throw: the hand and the shop's darts.
using System;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.UI;
using UnityEngine;

public static partial class Scenes
{
    static void SceneTutorial()
    {
        // The camera is placed at z -2, and the gestures and the UI root are made before the game
        // control that takes the gestures.
        CameraManger cameras = Cameras(new Vector3(0, 0, -2));
        GameObject ui;
        GesturesManager gestures = Gestures(out ui);

        TutorailGame game = Control<TutorailGame>(gestures);
        game.cameraManager = cameras;
        // A board name that Game.GetHitPoint reads.
        game.board = MakeBoard("BoardSell_01", null, Vector3.zero);
        // The step panels are kept by index in stepList; steps 1 and 2 have no text of their own,
        // because their hints are the child panels pnRelease and pnSlide made just below.
        game.stepList = new List<GameObject>
        {
            Widget("step_0", ui, 0, 0.6f, "Touch and hold to aim"),
            Widget("step_1", ui, 0, 0.6f, null),
            Widget("step_2", ui, 0, 0.6f, null),
            Widget("step_3", ui, 0, 0.6f, "Well done! How do you like to throw?"),
        };
        game.pnRelease = Widget("pn_release", game.stepList[1], 0, 0, "Let go to throw");
        game.pnSlide = Widget("pn_slide", game.stepList[2], 0, 0, "Slide the dart up to throw");
        foreach (string name in new[] { "btn_click", "btn_slide" })
        {
            // The two choice buttons sit at x -0.2 and 0.2 at y -0.8; Substring(4) removes "btn_",
            // so their texts are "click" and "slide".
            GameObject button = Button(name, game.stepList[3], name == "btn_click" ? -0.2f : 0.2f, -0.8f, name.Substring(4));
            if (name == "btn_click")
            {
                game.btnClick = button.GetComponent<UISprite>();
            }
            else
            {
                game.btnSlide = button.GetComponent<UISprite>();
            }
        }
        game.pnScore = Widget("pn_score", ui, 0, 0.3f, null);
        game.lbScore = Widget("lb_score", game.pnScore, 0, 0, "").GetComponent<UILabel>();
        game.pnRetry = Widget("pn_retry", ui, 0, 0.3f, "Missed! Try again");
        // The retry panel starts hidden; the score panel is left shown.
        game.pnRetry.SetActiveRecursively(false);
    }

    /// <summary>
    /// The hand ("hand" with Hand and its clips: throw lets the dart go) and each dart of the shop.
    /// </summary>
    static void PrefabsThrow()
    {
        GameObject root = Make("Hand");
        GameObject hand = Make("hand", root, default, typeof(Hand), typeof(Animation));
        GameObject box = Make("box", hand);
        // The box is scaled to 1/160 of the hand's scale in each axis.
        box.transform.localScale = Vector3.one / 160;
        // Both the hand and its box go on the "Hand" layer.
        hand.layer = box.layer = LayerMask.NameToLayer("Hand");
        hand.GetComponent<Hand>().box = box;
        AnimationClip throwClip = new AnimationClip { length = 0.4f };
        // The throw clip lasts 0.4 s, and DartOutHand fires at 0.2 s, halfway through.
        throwClip.AddEvent(new AnimationEvent { time = 0.2f, functionName = "DartOutHand" });
        hand.animation.AddClip(new AnimationClip { length = 1 }, "idle");
        hand.animation.AddClip(new AnimationClip { length = 0.2f }, "aim");
        hand.animation.AddClip(throwClip, "throw");
        EngineHost.RegisterAsset("Prefabs/Hand", root);

        // Only shop rows whose id starts with "Dart" get a prefab, so the Board rows are skipped;
        // each one is registered as "Prefabs/" + id, for example "Prefabs/Dart_03".
        foreach (DartsShop item in new DartsGenerator().GetRows(typeof(DartsShop)))
        {
            if (item.id.StartsWith("Dart"))
            {
                GameObject dart = Make(item.id, null, default, typeof(Dart));
                Make("center", dart);
                Make("body", dart, default, typeof(Renderer));
                EngineHost.RegisterAsset("Prefabs/" + item.id, dart);
            }
        }
    }
}
