using jalriNor.UI;

/// <summary>
/// A menu state with its panel: entering shows the panel found by GoName(), leaving hides it.
/// </summary>
public abstract class AbsPanelState : IUIState
{
    public abstract void Prepare();

    public abstract string Key();

    public abstract void Reset(IUIState state, params object[] messages);

    public abstract string GoName();

    public virtual void Enter()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(true);
    }

    public virtual void Exit()
    {
        GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(false);
    }
}
