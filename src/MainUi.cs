using UnityEngine;

/// <summary>
/// The main menu scene.
/// </summary>
public class MainUi : MonoBehaviour
{
    public static MainUi Instance;
    public static bool GotServerTime;
    public static bool IsAdShowed;

    void Awake()
    {
        Instance = this;
    }

    public static void BackFromGame(GameBuilder builder) { }

    public void GotServerTime_() { }

    public void GotVideoAd() { }

    public void RefreshAllItem(bool isDart, bool isBoard) { }

    public void ShowShop(string id) { }

    public void RefreshBuy() { }

    public void RefreshSpecial() { }
}
