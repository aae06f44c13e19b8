// The host: does Unity's part for the game on the stand-in in stubs/. It builds each level's objects as
// its scene would, runs frames of game time, turns input lines into clicks on the level's buttons and
// prints what the player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Each Engine.Frame advances game time by 1/30 s, so Run(2) runs 60 frames and RunUntil's cap
    /// of 600 s is 18000 frames.
    /// </summary>
    private const int FramesPerSecond = 30;
    /// <summary>
    /// Maps each button that AddButton made to its handler line, such as "ElementClick fire". Build
    /// clears it, so only the current level's buttons can be clicked.
    /// </summary>
    private static readonly Dictionary<Button, string> clicks = new Dictionary<Button, string>();
    /// <summary>
    /// The root objects of the level being built. Build returns this list, and it becomes
    /// Engine.roots.
    /// </summary>
    private static List<GameObject> level;
    /// <summary>
    /// The Game component on the current level's "Skripte" object. Click invokes every handler on
    /// it, whichever button carried the line.
    /// </summary>
    private static Game game;
    /// <summary>
    /// The level last printed. Run prints again only when the loaded level differs from it.
    /// </summary>
    private static string shown;

    /// <summary>
    /// The order of Engine.levels sets the index passed to OnLevelWasLoaded, so "battleScreen"
    /// arrives as 4.
    /// </summary>
    static Play()
    {
        Engine.levels = new[] { "menu", "playerScreen", "coinToss", "createDemon", "battleScreen", "endScreen", "selectDemon" };
        Engine.build = Build;
    }

    // one line a click, until Game.ExitButton quits or the input ends
    public static void Main()
    {
        // LoadLevel only records the request. The menu is built at the end of the first of Load's
        // 30 frames, and Run prints it then.
        Load("menu");
        string line;
        // Application.Quit sets Engine.quit, and a null from ReadLine means the input has ended.
        // Blank lines are skipped.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Click(line);
            }
        }
    }

    public static void Load(string levelName)
    {
        Application.LoadLevel(levelName);
        Run(1);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < seconds * FramesPerSecond; i++)
        {
            Engine.Frame(1f / FramesPerSecond);
            // Checked after every frame, so a level that a handler or a timer loads is printed
            // once, in the frame it appears.
            if (Application.loadedLevelName != shown)
            {
                Show();
            }
        }
    }

    // runs frames until the condition holds, for at most 600 s of game time
    public static bool RunUntil(Func<bool> condition)
    {
        // The condition is tested before each frame and once more at the end. False therefore
        // means it never held within the cap.
        for (int i = 0; i < 600 * FramesPerSecond && !condition(); i++)
        {
            Run(1f / FramesPerSecond);
        }
        return condition();
    }

    // "Handler argument": clicks the level's button that carries them once it can be clicked;
    // for SetPlayers the words after it are typed into the two name fields first
    public static bool Click(string line)
    {
        // "SetPlayers x y" reduces to the click "SetPlayers" because its button carries no names.
        // Any other line must match its button's string word for word, such as "BattleChangeClick
        // 1".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string click = words[0] == "SetPlayers" ? words[0] : string.Join(" ", words);
        // Waits until a matching button is interactable and it and every ancestor are active with
        // any Canvas enabled. The battle change buttons under a disabled selectOverlay canvas wait
        // here until the game enables it.
        if (!RunUntil(() => clicks.Any(button => button.Value == click && Visible(button.Key.transform) && button.Key.interactable)))
        {
            Console.WriteLine("cannot click: " + line);
            return false;
        }
        if (words[0] == "SetPlayers")
        {
            // A missing name gives an empty field. The words are then cut to the handler name
            // alone, so SetPlayers is invoked with no arguments.
            game.playerNameInput1.text = words.Length > 1 ? words[1] : "";
            game.playerNameInput2.text = words.Length > 2 ? words[2] : "";
            words = new[] { words[0] };
        }
        // The handler is the public Game method named by the first word. Each later word is
        // converted to the type of its first parameter, so "ChooseInitialMonster 2" passes 2 as
        // that type.
        var handler = typeof(Game).GetMethod(words[0]);
        handler.Invoke(game, words.Skip(1).Select(word => Convert.ChangeType(word, handler.GetParameters()[0].ParameterType)).ToArray());
        // Prints the state right after the handler runs. Run(2) then lets 2 s of game time pass
        // and prints any level loaded in that time.
        Show();
        Run(2);
        return true;
    }

    /// <summary>
    /// Checks only this object, not its parents: it must be active, and a Canvas on it, if any,
    /// must be enabled.
    /// </summary>
    private static bool Shown(Transform transform)
    {
        var canvas = transform.GetComponent<Canvas>();
        return transform.gameObject.active && (canvas == null || canvas.enabled);
    }

    /// <summary>
    /// Visible only if this object and all its ancestors up to the root pass Shown.
    /// </summary>
    private static bool Visible(Transform transform)
    {
        return Shown(transform) && (transform.parent == null || Visible(transform.parent));
    }

    // the level's name, then each active Text's text and Image's sprite, with a fill amount below 1
    private static void Show()
    {
        // Set before printing, so the Run loop does not print the same level again.
        shown = Application.loadedLevelName;
        Console.WriteLine("== " + shown);
        // Engine.roots also holds objects that Instantiate added, so spawned objects are printed
        // too.
        foreach (var root in Engine.roots)
        {
            Show(root.transform);
        }
    }

    private static void Show(Transform transform)
    {
        // A hidden object hides its whole subtree; its children are not visited.
        if (!Shown(transform))
        {
            return;
        }
        var text = transform.GetComponent<Text>();
        var image = transform.GetComponent<Image>();
        if (text != null)
        {
            Console.WriteLine(transform.gameObject.name + ": " + text.text);
        }
        if (image != null)
        {
            // An image without a sprite prints an empty name. Fill is added only below 1, so a
            // fillAmount of 0.5 prints " fill 0.50".
            Console.WriteLine(transform.gameObject.name + ": " + (image.sprite == null ? "" : image.sprite.name) + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : ""));
        }
        foreach (Transform child in transform)
        {
            Show(child);
        }
    }

    // a level's objects, with the components and field values its scene gives; prefabs are not in it
    private static List<GameObject> Build(string levelName)
    {
        level = new List<GameObject>();
        // Old buttons are dropped, so a click line can never reach a level that has been unloaded.
        clicks.Clear();
        var skripte = Make("Skripte");
        // Every level gets this object, and its Game becomes the target of Click.
        game = skripte.AddComponent<Game>();
        switch (levelName)
        {
            case "menu":
                AddButton("start", null, "StartButton");
                AddButton("exit", null, "ExitButton");
                break;
            case "playerScreen":
                game.playerNameInput1 = Make("name1").AddComponent<InputField>();
                game.playerNameInput2 = Make("name2").AddComponent<InputField>();
                AddButton("ok", null, "SetPlayers");
                break;
            case "coinToss":
                game.coin = Make("coin");
                game.coin.AddComponent<Animation>();
                game.coin.AddComponent<AudioSource>();
                AddButton("toss", null, "SetActivePlayer");
                break;
            case "createDemon":
                game.knobIcon = new Sprite { name = "knob" };
                for (int i = 0; i < 3; i++)
                {
                    // All three element images start with the knob sprite.
                    Make("element" + i).AddComponent<Image>().sprite = game.knobIcon;
                }
                for (int p = 1; p <= 2; p++)
                {
                    // One root per player holding the name Text, seven empty slots named slot1 to
                    // slot7 and a turn marker image.
                    var xplayer = Make("xplayer" + p);
                    var playerName = Make("player" + p, xplayer);
                    playerName.AddComponent<Text>();
                    playerName.AddComponent<PlayerNames>();
                    for (int i = 1; i < 8; i++)
                    {
                        Make("slot" + i, xplayer);
                    }
                    Make("turn", xplayer).AddComponent<Image>().sprite = new Sprite { name = "marker" };
                }
                foreach (var element in new[] { "fire", "earth", "air", "water" })
                {
                    AddButton(element, null, "ElementClick " + element);
                }
                break;
            case "selectDemon":
                // pd4..pd6 show the second player's demons 2, 1, 0
                for (int p = 0; p < 2; p++)
                {
                    var panel = Make("selectDemon" + p);
                    Make("Titel", panel).AddComponent<Text>();
                    for (int i = 0; i < 3; i++)
                    {
                        // The Image on each button is where a portrait can be set.
                        AddButton("pd" + (3 * p + i + 1), panel, "ChooseInitialMonster " + (p == 0 ? i : 2 - i)).AddComponent<Image>();
                    }
                }
                Make("portraits").AddComponent<LoadPortraits>();
                break;
            case "battleScreen":
                skripte.AddComponent<AudioSource>();
                skripte.AddComponent<Battle>();
                var creation = skripte.AddComponent<PokaemonCreation>();
                var canvas = skripte.AddComponent<BattleCanvasScript>();
                foreach (var clip in new[] { "hit", "miss", "death" })
                {
                    game.clips.Add(new AudioClip { name = clip });
                }
                Make("full1").AddComponent<Image>();
                Make("full2").AddComponent<Image>();
                canvas.pn1 = Make("pn1").AddComponent<Text>();
                canvas.pn2 = Make("pn2").AddComponent<Text>();
                for (int p = 0; p < 2; p++)
                {
                    Make("MonsterContainer" + p).AddComponent<DemonControl>();
                    var overlay = Make("selectOverlay" + p);
                    // The overlay starts hidden, so Click keeps waiting on its buttons until the
                    // game enables the canvas.
                    overlay.AddComponent<Canvas>().enabled = false;
                    for (int i = 0; i < 3; i++)
                    {
                        // Both players' overlays carry the same click strings. Click takes
                        // whichever one is visible, and the handler runs on game either way.
                        AddButton("demon" + p + (i + 1), overlay, "BattleChangeClick " + i);
                    }
                }
                // part i of element e at e + 4 * i
                for (int i = 0; i < 3; i++)
                {
                    foreach (Elements element in Enum.GetValues(typeof(Elements)))
                    {
                        // Made without Make, so these templates are not roots of the level and are
                        // never updated or printed.
                        var part = new GameObject(element.ToString() + i);
                        part.AddComponent<Animator>();
                        creation.prefabs.Add(part);
                    }
                }
                // The bird and airworld templates also stay outside the level. The map's
                // LoadRandomMap gets airworld as its only entry.
                var bird = new GameObject("bird");
                bird.AddComponent<Airworld_BirdBrain>();
                var airworld = new GameObject("airworld");
                airworld.AddComponent<Airworld_BirdControl>().birdPrefab = bird;
                Make("map").AddComponent<LoadRandomMap>().levels.Add(airworld);
                break;
            case "endScreen":
                Make("Titel", Make("Canvas")).AddComponent<Text>();
                AddButton("exit", null, "ExitButton");
                break;
        }
        return level;
    }

    /// <summary>
    /// Only parentless objects enter the level list. A child is reached through its parent's
    /// transform.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent == null)
        {
            level.Add(gameObject);
        }
        else
        {
            gameObject.transform.parent = parent.transform;
        }
        return gameObject;
    }

    /// <summary>
    /// Returns the object so the caller can add further components, such as an Image.
    /// </summary>
    private static GameObject AddButton(string name, GameObject parent, string click)
    {
        var gameObject = Make(name, parent);
        clicks[gameObject.AddComponent<Button>()] = click;
        return gameObject;
    }
}
