using UnityEngine;

namespace jalriNor.UI
{
    /// <summary>
    /// The component on a button: NGUI's click hands its action, value and itself to UIActionHandler.
    /// </summary>
    public class UIEvent : MonoBehaviour
    {
        public UIAction action;
        public string value;

        void OnClick()
        {
            UIActionHandler.Instance.Handle(action, value, this);
        }
    }
}
