/*
 * Defines the stage start panel state: Prepare deactivates the pooled "stagestartpanel" and its
 * children, Key returns its manager constant, and Reset is empty.
 */
using UnityEngine;

public class StageStartState : AbsPanelState {
	public StageStartState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_STAGESTART;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "stagestartpanel";
    }
}
