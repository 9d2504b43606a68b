/*
 * Message dialog whose Show writes the static text into the quick or stage label, chosen by the
 * static isQuick, and hides the other panel.
 */
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity;

public class DialogUIManager : AbsUI
{
    public GameObject pnQuick;
    public GameObject pnStage;
    public UILabel lbQuick;
    public UILabel lbCoin;
    public UILabel lbStage;
    public static bool isQuick;
    public static string text;

    void Awake()
    {

    }

    void Start()
    {
    }

    public override void Show()
    {
        base.Show();
        // No panel is switched on here; base.Show has already activated the whole hierarchy.
        if (isQuick)
        {
            pnStage.SetActiveRecursively(false);
            lbQuick.text = text;
        }
        else
        {
            pnQuick.SetActiveRecursively(false);
            lbStage.text = text;
        }
    }

    void Update()
    {
    }
}
