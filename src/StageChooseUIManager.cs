using UnityEngine;

/// <summary>
/// The main menu's stage list.
/// </summary>
public class StageChooseUIManager : MonoBehaviour
{
    public const int MAX_STAGE = 70;
}
