using UnityEngine;

/// <summary>
/// The main menu's states.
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
}
