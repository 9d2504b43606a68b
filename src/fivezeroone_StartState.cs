/*
 * Defines the "fivezeroone_startpanel" state: Prepare deactivates that pooled object and its
 * children, Key returns the manager's constant, and Reset is empty.
 */
using UnityEngine;

public class Fivezeroone_StartState : AbsPanelState {
	public Fivezeroone_StartState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_FIVEZEROONE_START;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "fivezeroone_startpanel";
    }
}
