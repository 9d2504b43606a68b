/*
 * Defines the photo darts panel state: Prepare deactivates the pooled "photodartspanel" and its
 * children, Key returns its manager constant, and Reset is empty.
 */
using UnityEngine;

public class PhotoDartsState : AbsPanelState {
	public PhotoDartsState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_PHOTODARTS;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "photodartspanel";
    }
}
