/*
 * Defines the high-score ready panel state: Prepare hides the pooled "highscorereadypanel" object
 * with its children, Key returns the manager's constant, and Reset does nothing.
 */
using UnityEngine;

public class HighScoreReadyState : AbsPanelState {
	public HighScoreReadyState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_HIGHSCOREREADY;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "highscorereadypanel";
    }
}
