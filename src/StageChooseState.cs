/*
 * Defines the stage choose panel state: Prepare deactivates the pooled "stagechoosepanel" and its
 * children, Key returns its manager constant, and Reset is empty.
 */
using UnityEngine;

public class StageChooseState : AbsPanelState {
	public StageChooseState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_STAGECHOOSE;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "stagechoosepanel";
    }
}
