/*
 * Defines the quick play panel state: Prepare deactivates the pooled "quickplaypanel" and its
 * children, Key returns its manager constant, and Reset is empty.
 */
using UnityEngine;

public class QuickPlayState : AbsPanelState {
	public QuickPlayState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_QUICKPLAY;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "quickplaypanel";
    }
}
