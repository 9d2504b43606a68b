using jalriNor.Unity;

namespace jalriNor.UI
{
    public delegate bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent);

    /// <summary>
    /// Hands each button action to every handler; each decides by the event's name or action.
    /// </summary>
    public class UIActionHandler : SingletonScript<UIActionHandler>
    {
        public event OnHandleAction onHandleAction;

        public void Handle(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            if (onHandleAction == null)
            {
                return;
            }
            foreach (OnHandleAction handler in onHandleAction.GetInvocationList())
            {
                handler(uiAction, actionValue, uiEvent);
            }
        }
    }
}
