/*
 * Builds and handles the stage list. Awake makes one button per configured stage, ten to a row.
 * Start adds OnHandleAction to UIActionHandler, and OnDestroy removes it again. The handler takes
 * the play button and every stage_ button and returns true for them; it returns false for any
 * other name so other handlers can take it.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.UI;

/// <summary>
/// The main menu's stage list, one button a stage named "stage_" + its index: an opened stage goes
/// to the stage start panel, whose play button starts it through Loading; a locked one shows the
/// dialog.
/// </summary>
public class StageChooseUIManager : MonoBehaviour
{
    public const int MAX_STAGE = 70;
    public DoodleGameUIManager uiManager;
    public DialogUIManager dialog;
    public UILabel lbStage;
    private List<StageInfo> configList;

    void Awake()
    {
        configList = Singleton<ConfigData>.Instance.GetStageList();
        for (int i = 0; i < configList.Count; ++i)
        {
            GameObject item = new GameObject("stage_" + i);
            item.transform.parent = transform;
            // Ten to a row, 60 apart: i = 23 gives x = 3 * 60 = 180 and y = -(23 / 10) * 60 =
            // -120.
            item.transform.localPosition = new Vector3(i % 10 * 60, -i / 10 * 60, 0);
            item.AddComponent<UIEvent>();
            // Buttons show 1-based numbers, so index 0 reads "1".
            item.AddComponent<UILabel>().text = (i + 1) + (configList[i].Opened ? string.Empty : " (locked)");
        }
    }

    void Start()
    {
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (uiEvent.name.Equals("stagestart_play"))
        {
            Loading.Load(Loading.GOTO_Stage, null);
            return true;
        }
        if (!uiEvent.name.StartsWith("stage_"))
        {
            return false;
        }
        // Substring(6) removes "stage_", so "stage_12" gives index 12 into configList.
        int index = int.Parse(uiEvent.name.Substring(6));
        if (configList[index].Opened)
        {
            // The chosen index is kept in StageGame.LevelIndex, because the play button loads the
            // stage without passing one.
            StageGame.LevelIndex = index;
            lbStage.text = "Stage " + (index + 1) + ": " + configList[index].GameType;
            uiManager.ChangeState(DoodleGameUIManager.STATE_STAGESTART);
        }
        else
        {
            DialogUIManager.isQuick = false;
            DialogUIManager.text = "Stage " + (index + 1) + " is not open yet";
            dialog.Show();
        }
        return true;
    }
}
