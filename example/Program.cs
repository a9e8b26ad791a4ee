// The start: stands in for the engine's player loop, scene loading and touch input. It builds the
// three scenes (Scenes.cs), steps the frame loop and takes typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // Build index 0 is the splash scene; the step that follows runs Awake and Start on its
        // scripts before the first listing.
        Engine.Load(0);
        Engine.Step();
        Print();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && Command(line)) Print();
    }

    /// <summary>Runs one command; false when it ends the run.</summary>
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The second word is the argument; a command given alone gets an empty one.
        var name = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            // A blank line gives no words, so FirstOrDefault is null and the line is ignored.
            case null: return true;
            case "quit": return false;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    Console.WriteLine("wait takes a number of seconds");
                // A number that does not parse leaves seconds at 0, so no frame runs after the
                // message; wait 1 runs Math.Round(1 / 0.02) = 50 frames, or fewer if the game
                // quits on the way.
                for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.Quit; i++) Engine.Step();
                return true;
            case "tap":
                var button = GameObject.Find(name)?.GetComponent<Button>();
                if (button == null) { Console.WriteLine($"no button {name} on the screen"); return true; }
                button.onClick?.Invoke();
                break;
            case "hold":
            case "release":
                // Only children of androidPanel count as controls; hold sends the control's name
                // to shipAndroid as a method name, and release sends the name with up added, so
                // release sag calls sagup.
                if (GameObject.Find(name)?.transform.parent?.gameObject.name != "androidPanel") { Console.WriteLine($"no control {name} on the screen"); return true; }
                Engine.Send(GameObject.Find("player").GetComponent<shipAndroid>(), words[0] == "hold" ? name : name + "up");
                break;
            default:
                Console.WriteLine("commands: tap NAME, hold NAME, release NAME, wait SECONDS, quit");
                return true;
        }
        // The frame that handles the touch, and one more so that a scene it loads is awake.
        Engine.Step();
        Engine.Step();
        return true;
    }

    public static void Print()
    {
        var live = Engine.Live();
        Console.WriteLine($"== scene {Engine.Scene}");
        Console.WriteLine("buttons: " + string.Join(" ", live.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)));
        Console.WriteLine("texts: " + string.Join(" | ", live.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.gameObject.name}: {t.text}")));
        // Buttons carry an Image too, so they are left out here and each button is listed once.
        Console.WriteLine("images: " + string.Join(" ", live.Where(o => o.GetComponent<Button>() == null).Select(o => o.GetComponent<Image>())
            .Where(i => i != null).Select(i => i.gameObject.name + (i.sprite == null ? "" : $"[{i.sprite.name}]"))));
        var player = GameObject.Find("player");
        // Scenes without a player end the listing here.
        if (player == null) return;
        var p = player.transform.position;
        // Only boxes within 60 units left or right and 30 up or down of the player are listed,
        // with their positions to one decimal in invariant format.
        Console.WriteLine("near the player: " + string.Join(" ", live.Where(o => o.GetComponent<BoxCollider2D>() != null)
            .Where(o => Math.Abs(o.transform.position.x - p.x) < 60 && Math.Abs(o.transform.position.y - p.y) < 30)
            .Select(o => FormattableString.Invariant($"{o.name}({o.transform.position.x:0.0},{o.transform.position.y:0.0})"))));
    }
}
