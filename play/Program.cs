// The start: a console host that does the Unity engine's part for the game's scripts. It loads the
// scenes that Scenes.cs builds, runs frames of 1/60 s, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each simulated frame lasts 1/60 s, and "wait" turns seconds into frames with it.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public static void Main()
    {
        Open();
        Console.WriteLine(Screen());
        // The loop ends at the end of input or on a line that is "quit" once trimmed. The screen
        // is printed after every other line, including one that was refused or failed.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            try { Do(line); }
            catch (Exception e) { Debug.Log(e); }
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Registers both scenes and loads the title.</summary>
    public static void Open()
    {
        // Engine.Load looks the name up in Engine.scenes and runs the builder at once, so both
        // builders must be registered before the first load.
        Engine.scenes["title"] = Scenes.TitleScene;
        Engine.scenes["main"] = Scenes.MainScene;
        Engine.Load("title");
    }

    /// <summary>Runs one command. A click, a take or a press is followed by one frame; what can't be
    /// done is said and changes nothing.</summary>
    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word becomes "", so "wait" with no argument reaches Number and is refused as
        // "not a number: ".
        string verb = word.Length > 0 ? word[0] : "", arg = word.Length > 1 ? word[1] : "";
        try
        {
            switch (verb)
            {
                case "":
                    return;
                case "hold":
                    // The value stays in Input.axes until the next hold, so "hold right" followed
                    // by "wait 1" moves through 60 frames.
                    Input.axes["Horizontal"] = arg == "left" ? -1 : arg == "right" ? 1 : arg == "none" ? 0 : throw new Refused("hold left, right or none");
                    return;
                case "wait":
                    // Example: "wait 0.5" gives Math.Round(0.5 / (1/60)) = 30 frames. "wait 0.005"
                    // rounds to 0, and a negative time also runs no frame.
                    for (int i = (int)Math.Round(Number(arg) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                    return;
                case "mouse":
                    // The coordinates are screen pixels. A missing y is refused as "not a number".
                    Input.mousePosition = new Vector3(Number(arg), Number(word.Length > 2 ? word[2] : ""), 0);
                    return;
                case "click":
                    // Find gives the first live object with that exact name. Click sends
                    // OnMouseDown to every script on it, even disabled ones.
                    Engine.Click(GameObject.Find(arg) ?? throw new Refused("no " + arg + " here"));
                    break;
                case "take":
                    int slot = (int)Number(arg);
                    // The player types slots 1 to 5, while NotifyPickup takes a 0-based index:
                    // "take 1" passes 0.
                    if (slot < 1 || slot > 5) throw new Refused("take 1 to 5");
                    Only<drag>().NotifyPickup(slot - 1);
                    break;
                case "press":
                    Press(arg);
                    break;
                default:
                    throw new Refused("unknown command " + verb);
            }
            // Only click, take and press get here, since the other verbs return first. A Refused
            // thrown earlier skips this frame, so a refused command advances no time.
            Engine.Frame(FrameTime);
        }
        catch (Refused refused)
        {
            // The message goes to standard output, among the screen lines, not to the log.
            Console.WriteLine(refused.Message);
        }
    }

    static void Press(string button)
    {
        switch (button)
        {
            case "start": Only<start>().StartGame2(); break;
            case "next":
                // TextOut moves the box off the screen, out of the pointer's reach.
                if (!Only<Database>().textIsShown) throw new Refused("the text box is hidden");
                Only<Database>().NextText();
                break;
            case "slot1": Only<Database>().OnClickInventory1(); break;
            case "slot2": Only<Database>().OnClickInventory2(); break;
            case "slot3": Only<Database>().OnClickInventory3(); break;
            case "slot4": Only<Database>().OnClickInventory4(); break;
            case "slot5": Only<Database>().OnClickInventory5(); break;
            case "notebook": Only<taccuino>().switchTaccuino(); break;
            case "back":
                // Going back possesses ayin through its Possess component. This is only allowed
                // while the button is interactable, which Scenes sets false at the start.
                if (!Only<Button>().interactable) throw new Refused("the back button is hidden");
                Only<ayin>().GetComponent<Possess>().PossessMe();
                break;
            case "jump": Only<Database>().mDetective.Jump(); break;
            default: throw new Refused("no button " + button);
        }
    }

    /// <summary>What the screen shows, in a few lines.</summary>
    public static string Screen()
    {
        // The title scene has only the start script, so nothing below applies there. The volume is
        // printed with two decimals, e.g. 1 → "1.00".
        if (Engine.scene == "title") return "== title | music volume " + Only<start>().music.volume.ToString("0.00", CultureInfo.InvariantCulture);
        Database db = Only<Database>();
        charactermove detective = GameObject.Find("detective").GetComponent<charactermove>();
        StringBuilder screen = new StringBuilder();
        // With no active camera, the ?. yields null and the concatenation prints nothing after
        // "camera".
        screen.AppendLine("== main | camera " + db.activeCamera?.name + " | detective " + detective.whoami
            + " x " + detective.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
        screen.AppendLine(db.textIsShown ? "text " + db.textName.text + ": " + db.test.text : "text hidden");
        // An empty item shows "-", and a slot's sprite name is added in brackets, e.g. "1 - | 2
        // totem [totem]".
        screen.AppendLine("slots: " + string.Join(" | ", db.inventory.Select((item, i) =>
            (i + 1) + " " + (item == "" ? "-" : item) + (db.inv[i].sprite == null ? "" : " [" + db.inv[i].sprite.name + "]"))));
        taccuino notebook = Only<taccuino>();
        for (int i = 0; i < 5; i++)
            screen.AppendLine("notebook " + (i + 1) + (notebook.strokes[i].color.a > 0 ? " (crossed): " : ": ") + notebook.taccuinoUI[i].text);
        screen.Append("back button " + (Only<Button>().interactable ? "shown" : "hidden"));
        return screen.ToString();
    }

    static T Only<T>() where T : Component
    {
        // This returns the first component of type T among live objects, in creation order. With
        // none, Do prints the Refused message.
        return Engine.All<T>().FirstOrDefault() ?? throw new Refused("no " + typeof(T).Name + " in this scene");
    }

    static float Number(string text)
    {
        // Parsing uses the invariant culture, so "0.5" parses whatever the system locale.
        // NumberStyles.Float also accepts forms such as "5e-1".
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : throw new Refused("not a number: " + text);
    }

    /// <summary>
    /// Marks a command that can't be done: Do catches it, prints the message and runs no frame.
    /// </summary>
    class Refused : Exception
    {
        public Refused(string message) : base(message) { }
    }
}
