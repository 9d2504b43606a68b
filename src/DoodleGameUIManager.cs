using System.Collections.Generic;
using UnityEngine;
using jalriNor.UI;

/// <summary>
/// The main menu's states: each state shows its panel; a ChangeState button (its value the state's
/// key) enters another, and Back returns along the way that was taken.
/// </summary>
public class DoodleGameUIManager : MonoBehaviour
{
    public const string STATE_MAIN = "main";
    public const string STATE_SHOP = "shop";
    public const string STATE_STAGECHOOSE = "stagechoose";
    public const string STATE_STAGESTART = "stagestart";
    public const string STATE_QUICKPLAY = "quickplay";
    public const string STATE_FIVEZEROONE_START = "fivezeroone_start";
    public const string STATE_HIGHSCOREREADY = "highscoreready";
    public const string STATE_HIGHSCORESTART = "highscorestart";
    public const string STATE_PHOTODARTS = "photodarts";

    private Dictionary<string, IUIState> states = new Dictionary<string, IUIState>();
    private Stack<string> history = new Stack<string>();
    private IUIState current;

    void Start()
    {
        IUIState[] all = { new MainState(), new ShopState(), new StageChooseState(), new StageStartState(), new QuickPlayState(),
            new Fivezeroone_StartState(), new HighScoreReadyState(), new HighScoreStartState(), new PhotoDartsState() };
        foreach (IUIState state in all)
        {
            state.Prepare();
            states[state.Key()] = state;
        }
        ChangeState(STATE_MAIN);
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (uiAction != UIAction.ChangeState)
        {
            return false;
        }
        ChangeState(actionValue);
        return true;
    }

    /// <summary>
    /// A state already on the way taken is gone back to; any other is a step further.
    /// </summary>
    public void ChangeState(string key)
    {
        IUIState previous = current;
        if (history.Contains(key))
        {
            while (history.Pop() != key)
            {
            }
        }
        else if (previous != null)
        {
            history.Push(previous.Key());
        }
        if (previous != null)
        {
            previous.Exit();
        }
        current = states[key];
        current.Enter();
        current.Reset(previous);
    }

    /// <summary>
    /// Goes back one state; false in the main state, where there is nothing to go back to.
    /// </summary>
    public bool Back()
    {
        if (history.Count == 0)
        {
            return false;
        }
        ChangeState(history.Peek());
        return true;
    }
}
