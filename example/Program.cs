// The start: builds the main scene, runs the frame loop and reads typed commands until quit or
// the end of input. Usage: dotnet run --project example [-- SAVE.json]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Only the first argument is used, as the save file; with none, Start gets null and no
        // save file is set.
        Start(args.Length > 0 ? args[0] : null);
        Console.WriteLine("Commands: click NAME, gui LABEL, key CODE, swipe up|down, hit NAME TAG, wait SECONDS, focus on|off, pause on|off, scene NAME, editor on|off, show, quit");
        string line;
        // The loop ends at the end of input, when ReadLine gives null, or when Run returns false
        // after quit; the loop body is empty on purpose.
        while ((line = Console.ReadLine()) != null && Run(line)) { }
        // line is null only when input ran out, so Engine.Quit runs here just in that case; the
        // quit command already calls it inside Run.
        if (line == null) Engine.Quit();
    }

    /// <summary>Loads the main scene (with the save file, if named) and runs it until the main form is up.</summary>
    public static void Start(string saveFile)
    {
        if (saveFile != null) Engine.UseSaveFile(saveFile);
        // Registration must come before LoadScene, which finds the builder for "Main" by name;
        // GameEntry's Start, which shows MainUIForm, then runs during the two frames that follow.
        Scenes.Register();
        SceneManager.LoadScene("Main");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Carries out one typed command; false after quit.</summary>
    public static bool Run(string line)
    {
        // Splits into at most two pieces, the command and the rest as one argument, so "hit Boss
        // Player" gives "hit" and "Boss Player". A blank line gives no words and is skipped.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // Find gives null when no active object has the name, and ?. carries that through,
                // so button is null for a missing object or a missing Button; a frame runs either
                // way.
                var button = Find(arg)?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no active button " + arg);
                else button.onClick.Invoke();
                Engine.Frame();
                break;
            case "gui": Engine.PressGui(arg); break;
            // Parsing ignores case, so "key escape" gives KeyCode.Escape.
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(arg, true)); break;
            case "swipe":
                // Drags from the screen centre by a quarter of the screen height; "up" adds it and
                // any other argument subtracts it. On a 1080-high screen the drag goes from y=540
                // to 810 for up, or to 270 otherwise.
                var from = new Vector3(Screen.width / 2, Screen.height / 2);
                Engine.Drag(from, from + new Vector3(0, arg == "up" ? Screen.height / 4 : -Screen.height / 4));
                break;
            case "hit":
                // "Boss Player" gives target "Boss" and tag "Player"; the bullet is a child of the
                // target tagged with the second word, and its new BoxCollider goes to
                // Engine.Trigger.
                var parts = arg.Split(' ');
                var target = Find(parts[0]);
                if (target == null) { Console.WriteLine("no active object " + parts[0]); break; }
                var bullet = new GameObject("Bullet") { tag = parts[1] };
                bullet.transform.SetParent(target.transform);
                Engine.Trigger(target, bullet.AddComponent<BoxCollider>());
                Engine.Frame();
                break;
            // Invariant culture, so "0.5" reads the same whatever the machine's locale.
            case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            // Only the exact word "on" turns it on; any other argument turns it off.
            case "focus": Engine.Focus(arg == "on"); Engine.Frame(); break;
            case "pause": Engine.Pause(arg == "on"); Engine.Frame(); break;
            case "scene": SceneManager.LoadScene(arg); Engine.Frame(); break;
            // Unlike most commands, this one runs no frame.
            case "editor": Engine.IsEditor = arg == "on"; break;
            case "show": Show(); break;
            case "quit": Engine.Quit(); return false;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
        return true;
    }

    /// <summary>
    /// Picks the first object in Engine.Objects order that is active in the hierarchy and has
    /// exactly this name; inactive objects of that name are passed over.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    /// <summary>Prints the active objects as a tree, with their texts, fills and alphas.</summary>
    public static void Show()
    {
        // Roots are the objects with no parent; each is printed with its subtree, starting at
        // depth 0.
        foreach (var root in Engine.Objects.Where(g => g.transform.parent == null).ToList()) Show(root.transform, 0);
    }

    static void Show(Transform t, int depth)
    {
        // Returning before the children hides an inactive object's whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var group = t.GetComponent<CanvasGroup>();
        // Fill is printed only when it is not 1, with up to two decimals, so fillAmount 0.333
        // shows as fill=0.33.
        Console.WriteLine(new string(' ', depth * 2) + t.name
            + (text != null ? $" \"{text.text}\"" : "")
            + (image != null && image.fillAmount != 1f ? $" fill={image.fillAmount:0.##}" : "")
            + (group != null ? $" alpha={group.alpha:0.##}" : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
