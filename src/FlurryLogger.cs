/*
 * Sends analytics events through DoodlePlatform.Call with "logEvent": each public method fixes the
 * event's name and passes its values to Log, which joins them with commas into one string. For
 * example, Cash_Out("daily", 100) sends "Cash_Out" with "daily,100". The single instance comes
 * from Singleton, and the class keeps no state between calls.
 */
using jalriNor.Cs;

/// <summary>
/// The analytics events, each sent with its values to the analytics service through the app's
/// activity.
/// </summary>
public class FlurryLogger : Singleton<FlurryLogger>
{
    public void Cash_Out(string source, int num) { Log("Cash_Out", source, num); }
    public void Cash_Consume(string item, int num) { Log("Cash_Consume", item, num); }
    public void Cash_Purchased(string price, string product) { Log("Cash_Purchased", price, product); }
    public void DailyBonus_Open(int day) { Log("DailyBonus_Open", day); }
    public void Golf_Purchased(int num) { Log("Golf_Purchased", num); }
    public void Snooker_Purchased(int num) { Log("Snooker_Purchased", num); }
    public void First_LTO(int num) { Log("First_LTO", num); }
    public void Second_LTO(int num) { Log("Second_LTO", num); }
    public void Third_LTO(int num) { Log("Third_LTO", num); }
    public void Fourth_LTO(int num) { Log("Fourth_LTO", num); }
    public void Fifth_LTO(int num) { Log("Fifth_LTO", num); }
    public void Ad_Over(string place) { Log("Ad_Over", place); }
    public void Level_Play_First(string level) { Log("Level_Play_First", level); }
    public void Tutorial_Clicking(int num) { Log("Tutorial_Clicking", num); }
    public void Tutorial_Sliding(int num) { Log("Tutorial_Sliding", num); }
    public void Tutorial_Start(string step) { Log("Tutorial_Start", step); }
    public void Tutorial_Complete(string step) { Log("Tutorial_Complete", step); }

    private void Log(string name, params object[] values)
    {
        // string.Join writes each value with ToString and writes a null element as empty text.
        DoodlePlatform.Call("logEvent", name, string.Join(",", values));
    }
}
