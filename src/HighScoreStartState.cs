/*
 * Defines the high-score start panel state: Prepare deactivates the pooled "highscorestartpanel"
 * and its children, Key returns the manager's constant, and Reset is empty.
 */
using UnityEngine;

public class HighScoreStartState : AbsPanelState {
	public HighScoreStartState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_HIGHSCORESTART;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "highscorestartpanel";
    }
}
