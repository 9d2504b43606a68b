using UnityEngine;
using jalriNor.UI;

/// <summary>
/// The menu's free-coins video button: shown while a video is ready; its click asks for the video.
/// </summary>
public class VideoAdManager : MonoBehaviour
{
    public static VideoAdManager Instance;
    public GameObject btn;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A video may have become ready while another scene was on.
        UpdateStatus(StageUIManager.GotVideo);
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    public void UpdateStatus(bool show)
    {
        btn.SetActiveRecursively(show);
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (uiEvent.name.Equals(btn.name))
        {
            DoodlePlatform.ShowVideo();
            return true;
        }
        return false;
    }
}
