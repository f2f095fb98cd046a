// The start: builds the game's scene as the Unity editor and player would (the objects, the values
// that the inspector holds, the buttons' wiring), then plays it from text commands. The tests
// build the same scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Each Mouse step and each Wait step advances the scene by one frame of this many seconds, so
    /// Wait(0.1f) runs about five frames.
    /// </summary>
    const float frame = 0.02f;
    public readonly DrawLine drawLine;
    public readonly UIManagerScript ui;
    readonly LevelReader reader;
    readonly GameObject canvas;
    /// <summary>
    /// panels feeds Show's list of open panels. points, paths and arrows gather what the point,
    /// path and arrow commands place, so that Export can hand them to LevelGenerater.
    /// </summary>
    readonly List<GameObject> panels = new List<GameObject>(), points = new List<GameObject>(), paths = new List<GameObject>(), arrows = new List<GameObject>();

    public Scene()
    {
        // Destroys every object left by an earlier Scene and drops its pending coroutines and
        // Invokes, so each new Scene in the same process starts empty.
        Host.Clear();
        canvas = new GameObject("Canvas");
        var prefabs = new GameObject("Prefabs");
        // Inactive, so the prefabs and their children are not activeInHierarchy: their behaviours
        // get no frames, and Click refuses the LevelButton prefab. Their own activeSelf stays
        // true, so the parentless copies that Instantiate makes are active.
        prefabs.SetActive(false);
        var game = new GameObject("Game");
        // No behaviour on Game runs yet, because Awake and Start come only from Host.Frame. Every
        // field set below is therefore in place before them (see the Wait at the end).
        drawLine = game.AddComponent<DrawLine>();
        ui = game.AddComponent<UIManagerScript>();
        reader = game.AddComponent<LevelReader>();
        var sound = game.AddComponent<soundManagerScript>();
        game.AddComponent<AdmobManager>();
        game.AddComponent<FirebaseManager>();
        var share = game.AddComponent<ShareSceneController>();

        sound.audioSource = game.AddComponent<AudioSource>();
        // The clip order gives the indices that playSound is called with.
        sound.sounds = new[] { "click", "path", "win", "gameover" }.Select(name => new AudioClip { name = name }).ToArray();

        reader.parent = new GameObject("Level");
        reader.pointPrefab = Child(prefabs, "Point");
        reader.pointPrefab.AddComponent<SpriteRenderer>();
        reader.pointPrefab.AddComponent<BoxCollider>();
        // The Ring must be the point's first child, since Show reads GetChild(0) as the ring. It
        // starts hidden, and copies keep that.
        Child(reader.pointPrefab, "Ring").SetActive(false);
        reader.pathPrefab = Child(prefabs, "Path");
        reader.arrowPrefab = Child(prefabs, "Arrow");
        reader.arrowPrefab.AddComponent<SpriteRenderer>().sprite = Blank("arrow");

        // One sprite serves as both defaultPathSprite and orignalSprite, and the path prefab below
        // gets the same one. Show prints "line" for any path that still has it.
        drawLine.defaultPathSprite = drawLine.orignalSprite = Blank("line");
        drawLine.dotetedLineSprite = Blank("dotted");
        reader.pathPrefab.AddComponent<SpriteRenderer>().sprite = drawLine.defaultPathSprite;
        drawLine.material = new Material();
        drawLine.possiblePathObject = new List<GameObject>();
        drawLine.detectedPointObject = new List<GameObject>();
        drawLine.point_objects = new GameObject[0];
        drawLine.HandObject = new GameObject("Hand");
        drawLine.HandObject.SetActive(false);
        // The play area's corners: top left, top right, bottom left, bottom right.
        drawLine.pos = new[] { (-5, 5), (5, 5), (-5, -5), (5, -5) }
            .Select(corner => new GameObject("Corner") { transform = { position = new Vector3(corner.Item1, corner.Item2, 0) } }.transform).ToArray();
        drawLine.lineColorsArray = new[] { new Color(1, 0, 0), new Color(0, 0.6f, 0), new Color(0, 0, 1), new Color(1, 0.5f, 0), new Color(0.6f, 0, 0.8f), new Color(0, 0.7f, 0.7f) };
        // Each dot colour is its line colour at 70 percent, with alpha kept at 1: red (1, 0, 0)
        // becomes (0.7, 0, 0).
        drawLine.pointColorsArray = drawLine.lineColorsArray.Select(color => new Color(color.r * 0.7f, color.g * 0.7f, color.b * 0.7f)).ToArray();

        ui.totallevel = 2;
        // Sized from totallevel before any Start runs, since UIManagerScript.Start indexes it for
        // each k below totallevel.
        ui.levelButtonArray = new GameObject[ui.totallevel];
        ui.buttonParent = Child(canvas, "Levels").transform;
        ui.buttonPrefab = Child(prefabs, "LevelButton");
        ui.buttonPrefab.AddComponent<Button>().interactable = false;
        // Label is added first and Star second, because UIManagerScript.Start and Show read the
        // star Image through GetChild(1). The prefab's button starts not interactable, and Start
        // opens the unlocked levels.
        Child(ui.buttonPrefab, "Label").AddComponent<Text>();
        Child(ui.buttonPrefab, "Star").AddComponent<Image>().sprite = Blank("LockedStar");
        ui.WhiteStar = Blank("WhiteStar");
        ui.GoldenStar = Blank("GoldenStar");
        ui.UnlockLevelText = Child(canvas, "Unlocked").AddComponent<Text>();
        // Share sits directly on the canvas, outside every panel, so its activeInHierarchy never
        // depends on a panel being shown.
        MakeButton(canvas, "Share", share.Share);

        // Panel adds each panel hidden, so the buttons inside fail Click's activeInHierarchy check
        // until their panel is shown.
        ui.gamePlayPanal = Panel("GamePlay");
        drawLine.HitText = Child(ui.gamePlayPanal, "Hints").AddComponent<Text>();
        ui.gamePlayPanal_HitButton = MakeButton(ui.gamePlayPanal, "Hint", drawLine.hintButtonClick);
        MakeButton(ui.gamePlayPanal, "Undo", drawLine.undoButtonClick);
        ui.gamePlayPanal_ResetButton = MakeButton(ui.gamePlayPanal, "Reset", drawLine.restartButtonClick);
        // The code gives Back no handler.
        ui.gamePlayPanal_BackButton = MakeButton(ui.gamePlayPanal, "Back", null);
        ui.RestartPanal = Panel("Restart");
        MakeButton(ui.RestartPanal, "Yes", drawLine.RestartPanal_YesClick);
        MakeButton(ui.RestartPanal, "No", drawLine.RestartPanal_NoClick);
        ui.GameoverPanal = Panel("GameOver");
        MakeButton(ui.GameoverPanal, "Next", ui.GameoverPanal_NextClick);
        ui.finalGameoverPanal = Panel("Final");
        ui.WatchVideoPanal = Panel("WatchVideo");
        // The Watch button gets two listeners: AddHint, then one that hides the WatchVideo panel.
        MakeButton(ui.WatchVideoPanal, "Watch", drawLine.AddHint).onClick.AddListener(() => ui.WatchVideoPanal.SetActive(false));

        // Runs frames so that every behaviour gets Awake, then Start, before the first command.
        // UIManagerScript.Start opens the level buttons from saved progress.
        Wait(0.1f);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    GameObject Panel(string name)
    {
        var panel = Child(canvas, name);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    /// <summary>
    /// A null onClick leaves the button with no listener, so clicking it, when it is clickable,
    /// does nothing.
    /// </summary>
    static Button MakeButton(GameObject parent, string name, UnityAction onClick)
    {
        var button = Child(parent, name).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public void Command(string line)
    {
        // Splits on spaces and drops empty words, so a blank line leaves no first word and does
        // nothing. A missing argument throws IndexOutOfRangeException, which Program's loop
        // catches and prints.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null: break;
            case "down":
            case "move": Mouse(Number(word[1]), Number(word[2]), true); break;
            // Releases at the last position that down or move set, so a drag ends where its last
            // move left the mouse.
            case "up": Mouse(Input.mousePosition.x, Input.mousePosition.y, false); break;
            case "click": Click(word[1]); break;
            case "wait": Wait(Number(word[1])); break;
            case "show": Show(); break;
            case "point": points.Add(Place(reader.pointPrefab, word[1], word[2], word[3], "0")); break;
            case "path": paths.Add(Place(reader.pathPrefab, word[1], word[2], word[3], word[4])); break;
            // Arrows take the prefab's own tag, as ReadLevel's arrows do. All three kinds stay
            // parentless, unlike ReadLevel's copies under Level.
            case "arrow": arrows.Add(Place(reader.arrowPrefab, reader.arrowPrefab.tag, word[1], word[2], word[3])); break;
            case "export": Export(word[1], word[2], word[3], word[4], word[5]); break;
            default: Console.WriteLine("commands: down X Y, move X Y, up, click NAME, wait S, show, point TAG X Y, path TAG X Y ANGLE, arrow X Y ANGLE, export NAME PATHS NOTPATHS DOUBLEPATHS HINTTAGS"); break;
        }
    }

    /// <summary>
    /// Parsed with the invariant culture, so a dot is the decimal mark in any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Mouse(float x, float y, bool held)
    {
        // Running one frame after setting the mouse lets each Update see it. A press counts as
        // button-down only in the first frame where the mouse is held after not being held.
        Host.SetMouse(x, y, held);
        Host.Frame(frame);
    }

    public static void Wait(float seconds)
    {
        // A value of zero or less runs no frame, and any positive value runs at least one.
        for (float time = 0; time < seconds; time += frame) Host.Frame(frame);
    }

    /// <summary>A press and a release outside the play area, one frame each, then the button's onClick.</summary>
    public bool Click(string name)
    {
        // Takes the first object with that name that has a Button, passing over a same-named
        // object without one. Gives null when there is none.
        Button button = Host.objects.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        Mouse(0, -8, true);
        Mouse(0, -8, false);
        // The two frames run before this check, so a name that is not clickable still advances the
        // scene by two frames.
        if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
        {
            Console.WriteLine(name + " is not clickable");
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    void Show()
    {
        // Lists panels by their own activeSelf, not by whether a parent hides them.
        Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
        Console.WriteLine("hints: " + drawLine.HitText.text + ", unlocked: " + ui.UnlockLevelText.text);
        foreach (GameObject button in ui.levelButtonArray)
            Console.WriteLine("level " + button.name + (button.GetComponent<Button>().interactable ? " open, " : " locked, ") + button.transform.GetChild(1).GetComponent<Image>().sprite.name);
        foreach (GameObject point in drawLine.point_objects)
            Console.WriteLine("dot " + point.tag + " " + point.transform.position + (point.transform.GetChild(0).gameObject.activeSelf ? " ring" : ""));
        foreach (GameObject path in drawLine.possiblePathObject)
        {
            Color color = path.GetComponent<SpriteRenderer>().color;
            // Colours are compared exactly, so a path whose colour equals neither lineColor nor
            // doubleLineColor counts as not drawn.
            string state = color == drawLine.lineColor ? "drawn" : color == drawLine.doubleLineColor ? "half" : "not drawn";
            Console.WriteLine("path " + path.tag + " " + state + ", " + path.GetComponent<SpriteRenderer>().sprite.name);
        }
        if (drawLine.HandObject.activeSelf) Console.WriteLine("hand " + drawLine.HandObject.transform.position);
        // Prints only keys that are already saved, each with its int.
        Console.WriteLine("saved: " + string.Join(", ", new[] { "level", "unlockedlevel", "hitValue", "levelfinished" }
            .Where(PlayerPrefs.HasKey).Select(key => key + " " + PlayerPrefs.GetInt(key))));
    }

    /// <summary>Lays a copy of a prefab into the scene, as a designer does in the editor.</summary>
    static GameObject Place(GameObject prefab, string tag, string x, string y, string angle)
    {
        // The copy keeps the prefab's scale and activeSelf and, unlike ReadLevel's copies, has no
        // parent.
        GameObject placed = UnityEngine.Object.Instantiate(prefab);
        placed.tag = tag;
        placed.transform.position = new Vector3(Number(x), Number(y), 0);
        placed.transform.eulerAngles = new Vector3(0, 0, Number(angle));
        return placed;
    }

    /// <summary>Runs LevelGenerater on what was laid out: its Start writes NAME.json beside the shipped levels.</summary>
    void Export(string name, string pathKeys, string notPathKeys, string doublePathKeys, string hintTags)
    {
        // A lone "-" stands for an empty list, since Command drops empty words and an argument
        // cannot be left blank.
        static string[] List(string text) => text == "-" ? new string[0] : text.Split(',');
        var generater = new GameObject("LevelGenerater").AddComponent<LevelGenerater>();
        generater.MyLevelName = name;
        generater.pointArray = points.ToArray();
        generater.PathArray = paths.ToArray();
        generater.arrowArray = arrows.ToArray();
        generater.pathstring = List(pathKeys);
        generater.notpathstring = List(notPathKeys);
        generater.doubleLinePathString = List(doublePathKeys);
        generater.pointTagString = List(hintTags);
        // One frame gives the new LevelGenerater its Awake and Start, which only Host.Frame calls.
        // Every other live behaviour gets an Update in that frame too.
        Host.Frame(frame);
    }
}
