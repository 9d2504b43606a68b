using UnityEngine;

/// <summary>
/// The menu's free-coins video button.
/// </summary>
public class VideoAdManager : MonoBehaviour
{
    public static VideoAdManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateStatus(bool show) { }
}
