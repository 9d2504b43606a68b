/*
 * Defines the shop panel state: Prepare deactivates the pooled "shoppanel" and its children, Key
 * returns its manager constant, and Reset is empty.
 */
using UnityEngine;

public class ShopState : AbsPanelState {
	public ShopState ()
	{
	}

    public override void Prepare()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }

    public override string Key()
    {
        return DoodleGameUIManager.STATE_SHOP;
    }

    public override void Reset(jalriNor.UI.IUIState state, params object[] messages)
    {

    }

    public override string GoName()
    {
        return "shoppanel";
    }
}
