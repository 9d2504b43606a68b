/*
 * Listens to UIActionHandler's action event for the component's lifetime. The handler switches on
 * the event name but has only a default branch, so it returns true for every event unless a
 * subclass overrides it.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.UI;
using jalriNor.Devs;
using jalriNor.Unity.GameObjects;
using jalriNor;

public class UIHandler:MonoBehaviour {

    private static Dictionary<string, int> fn;

    public void Start() {
		// Subscribes on Start and unsubscribes in OnDestroy.
		UIActionHandler.Instance.onHandleAction += OnHandleAction;
	}

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        switch (uiEvent.name)
        {
            default:
                return true;
        }
    }
}
