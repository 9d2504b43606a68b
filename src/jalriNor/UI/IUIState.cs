namespace jalriNor.UI
{
    /// <summary>
    /// A state of the menu UI, as DoodleGameUIManager drives it.
    /// </summary>
    public interface IUIState
    {
        void Prepare();
        string Key();
        void Enter();
        void Exit();
        void Reset(IUIState state, params object[] messages);
    }
}
