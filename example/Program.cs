// The start: does the engine's part (the frame loop, the scenes and prefabs, the player's input) on
// the stand-ins of stubs/, and turns typed commands into input. Every rule of the game runs in src/.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Set by the first "drag" after a press, so that drag gets one Started broadcast before its
    /// Updated ones; "up" sends Ended only while it is set, and both "down" and "up" clear it.
    /// </summary>
    static bool dragging;

    public static void Main(string[] args)
    {
        // Subscribed before the first load, so the name of the opening scene is printed too.
        EngineHost.SceneLoaded += name => Console.WriteLine("scene: " + name);
        Scenes.Start("userdata");
        // The first argument names the opening scene; with no arguments "Loading" is loaded.
        Run(() => EngineHost.LoadScene(args.Length > 0 ? args[0] : "Loading"));
        string line;
        // Reads until end of input; empty entries are dropped, so "tap  10   20" still gives the
        // three words "tap", "10", "20", and a blank line is skipped.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // Run catches any exception, such as a missing word, an unparsable number or an
                // unknown enum name, and prints it, so the loop keeps reading commands.
                Run(() => Command(words));
            }
        }
    }

    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    /// <summary>
    /// Takes words[1] as x and words[2] as y, parsed with the invariant culture so "1.5" reads the
    /// same whatever the machine's locale; too few words throw, and Run catches that.
    /// </summary>
    static Vector2 Point(string[] words)
    {
        return new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Every gesture carries the single finger with index 0, the same one the press and release
    /// events use.
    /// </summary>
    static FingerGestures.Finger[] Fingers()
    {
        return new[] { new FingerGestures.Finger(0) };
    }

    /// <summary>
    /// Commands that send input break out of the switch and then step one frame, so the broadcast
    /// is handled before the next line; "wait", "tap", "where", "show" and unknown words return
    /// without that frame.
    /// </summary>
    public static void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            // "tap 100 200" runs "down" (one frame), then MouseUp at the same point, then "up" (a
            // second frame); tap itself adds no third frame.
            case "tap":
                Command(new[] { "down", words[1], words[2] });
                EngineHost.MouseUp(Point(words));
                Command(new[] { "up", words[1], words[2] });
                return;
            case "down":
                dragging = false;
                EngineHost.Broadcast("OnFingerDown", new FingerDownEvent { Finger = new FingerGestures.Finger(0), Position = Point(words) });
                break;
            case "drag":
                // "down 0 0", "drag 10 10", "drag 20 20", "up 20 20" broadcasts Started at
                // (10,10), Updated at (10,10), Updated at (20,20) and then Ended at (20,20).
                if (!dragging)
                {
                    dragging = true;
                    EngineHost.Broadcast("OnDrag", new DragGesture { Fingers = Fingers(), Phase = ContinuousGesturePhase.Started, Position = Point(words) });
                }
                EngineHost.Broadcast("OnDrag", new DragGesture { Fingers = Fingers(), Phase = ContinuousGesturePhase.Updated, Position = Point(words) });
                break;
            case "swipe":
                // The direction is parsed by its enum name as typed, with the case matching
                // exactly.
                EngineHost.Broadcast("OnSwipe", new SwipeGesture { Fingers = Fingers(), Direction = Enum.Parse<FingerGestures.SwipeDirection>(words[1]) });
                break;
            case "up":
                if (dragging)
                {
                    EngineHost.Broadcast("OnDrag", new DragGesture { Fingers = Fingers(), Phase = ContinuousGesturePhase.Ended, Position = Point(words) });
                }
                dragging = false;
                EngineHost.Broadcast("OnFingerUp", new FingerUpEvent { Finger = new FingerGestures.Finger(0), Position = Point(words) });
                break;
            case "click":
                // Sends OnClick straight to the named object, with no finger events before it.
                Scenes.Active(words[1]).SendMessage("OnClick");
                break;
            case "key":
                EngineHost.KeyUp(Enum.Parse<KeyCode>(words[1]));
                break;
            case "where":
                // Prints the named object's screen position, with x and y rounded to whole units.
                Vector3 point = Scenes.ScreenPoint(Scenes.Active(words[1]));
                Console.WriteLine(words[1] + ": " + Mathf.Round(point.x) + " " + Mathf.Round(point.y));
                return;
            case "show":
                Console.WriteLine("scene: " + Application.loadedLevelName);
                Console.WriteLine("coins: " + GameContext.Instance.coins);
                // Lists only active objects that carry a UILabel, each as its name and text.
                foreach (UILabel label in EngineHost.SceneObjects().Where(o => o.active).Select(o => o.GetComponent<UILabel>()).Where(l => l != null))
                {
                    Console.WriteLine(label.name + ": " + label.text);
                }
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        EngineHost.Frame();
    }
}
