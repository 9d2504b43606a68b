namespace jalriNor.UI
{
    /// <summary>
    /// The kinds of button action: a plain click, or a change to the UI state named by the value.
    /// </summary>
    public enum UIAction
    {
        Click,
        ChangeState,
    }
}
