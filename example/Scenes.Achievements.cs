// The achievement room (the scene the scripts call "Fuck") and the bar that AchvCamera.ShowAchv shows.
using jalriNor.UI;
using UnityEngine;

public static partial class Scenes
{
    static void SceneFuck()
    {
        // A medal or trophy for each achievement, four a row around the cube the overview looks at;
        // turned so that AchvCamera's lookPos (0,-2,0) lies in front of it.
        var infos = ConfigData.Instance.GetAcvList();
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject model = Make(infos[i].pricemodel, null, new Vector3((i % 4 - 1.5f) * 1.5f, (1 - i / 4) * 1.5f, 0), typeof(Renderer), typeof(BoxCollider));
            model.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        GameObject cube = Make("cube");
        GameObject main = Make("Main Camera", null, new Vector3(0, 1, -10), typeof(Camera));
        main.tag = "MainCamera";
        AchvCamera achv = main.AddComponent<AchvCamera>();
        achv.cube = cube;
        achv.titleOffx = -1;
        achv.detailOffx = 1;

        // The UI, far from the models, seen by its own camera; its buttons on the layer UI.
        GameObject ui = Make("UI Root", null, new Vector3(1000, 0, 0));
        achv.uiCamera = Make("UICamera", ui, new Vector3(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
        achv.pnUI = Make("TopPanal", ui);
        GameObject title = Make("pn_title", achv.pnUI, new Vector3(0, 3, 0), typeof(UIAnchor));
        GameObject detail = Make("pn_detail", achv.pnUI, new Vector3(0, -1, 0), typeof(UIAnchor));
        achv.pnTitle = title.GetComponent<UIAnchor>();
        achv.pnDetail = detail.GetComponent<UIAnchor>();
        achv.lbTitle = Make("lb_title", title, default, typeof(UILabel)).GetComponent<UILabel>();
        achv.lbDetail = Make("lb_detail", detail, default, typeof(UILabel)).GetComponent<UILabel>();
        achv.imLink = Make("im_link", detail, new Vector3(0, -1, 0), typeof(UISprite)).GetComponent<UISprite>();
        Make("acv_close", detail, new Vector3(1.5f, 1, 0), typeof(BoxCollider), typeof(UIEvent));
        Make("exit", ui, new Vector3(-2.5f, 4, 0), typeof(BoxCollider), typeof(UIEvent));
        foreach (GameObject go in EngineHost.SceneObjects())
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t == ui.transform)
                {
                    go.layer = LayerMask.NameToLayer("UI");
                }
            }
        }
    }

    static void PrefabsAchievements()
    {
        GameObject bar = Make("acv_bar_bg", null, default, typeof(UIAnchor), typeof(UIStretch));
        Make("ac_bar_text", bar, default, typeof(UILabel));
        EngineHost.RegisterAsset("Prefabs/acv_bar_bg", bar);
    }
}
