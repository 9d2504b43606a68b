using UnityEngine;

public class MainState : AbsPanelState {
	public MainState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_MAIN;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {
        // Hides the daily element every time the main state resets; the pool finds it while inactive.
        GameObjectPool.Instance.Find ("main_daily").SetActiveRecursively (false);
    }

    public override string GoName()
    {
        // Prepare uses this name for the pool lookup, so it must match the panel object.
        return "mainpanel";
    }
}
