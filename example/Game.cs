/*
 * The host's part that Unity would play: builds the five levels as scenes in code (one plain layout
 * each, the level's script with its fields set by name, placeholder texts, clips and sprites),
 * loads L0 and runs frames on typed commands, one a line:
 * wait SECONDS, press KEY, release KEY, click NAME, look.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Febucci.UI;
using GGJ;
using MoreMountains.CorgiEngine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Levels drives the build: Build takes a level's script and toggle lists, makes the shared objects
/// in a fixed order, adds one toggle for each ToggleController field of the script, and makes and
/// fills the LevelScript last so its fields can match, by name, objects already made. Load
/// registers a builder for every level name in Engine.Scenes before loading one, so a later load of
/// any level name can call its builder. Run turns each command into a key change on the Keyboard, a
/// click, a printout, or a number of Engine.Step calls at 60 per second of waiting.
/// </summary>
public static class Game
{
    // Each level: its script, the toggles on at the start, and the toggles that its script shows.
    static readonly Dictionary<string, (Type script, string[] on, string[] hidden)> Levels = new Dictionary<string, (Type, string[], string[])>
    {
        // A name in the third array is built inactive, not absent, and only names that are
        // ToggleController fields of the script become toggles at all; so L02's MovePlatformBug
        // starts off and inactive, and L0's two toggles start on but inactive.
        ["L0"] = (typeof(LevelScript_L0), new[] { "PlayerCantMove", "PlayerCantJump" }, new[] { "PlayerCantMove", "PlayerCantJump" }),
        ["L01"] = (typeof(LevelScript_L01), new[] { "PlayerCantMove", "PlayerCantJump" }, new string[0]),
        ["L02"] = (typeof(LevelScript_L02), new[] { "PlayerCantMove", "PlayerCantJump", "BlackScreenBug" }, new[] { "BlackScreenBug", "MovePlatformBug" }),
        ["L03"] = (typeof(LevelScript_L03), new string[0], new string[0]),
        ["L04"] = (typeof(LevelScript_L04), new string[0], new string[0]),
    };

    public static void Main()
    {
        // Reads commands until standard input ends, when ReadLine returns null.
        Load("L0");
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Load(string level)
    {
        // Each foreach iteration captures its own name, so every lambda builds its own level
        // rather than the last key.
        foreach (var name in Levels.Keys) Engine.Scenes[name] = () => Build(name);
        SceneManager.LoadScene(level);
        Engine.Step();
    }

    public static void Run(string line)
    {
        // Splitting into at most two parts keeps everything after the first space as the argument,
        // so "click My Toggle" passes "My Toggle"; a blank line leaves an empty first word and
        // does nothing.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // An unparsable number fails the guard and falls to the usage text. Steps round to the
            // nearest frame: 0.05 s gives 3 steps (3, 2, 1), 0.01 s gives 1 step (0.6), 0.008 s
            // gives none (0.48), and a negative time gives none.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (var frames = seconds * 60; frames > 0.5f; frames--) Engine.Step();
                break;
            case "press":
                // The key is a binding-path name such as space, a, leftArrow or leftShift; the
                // Keyboard lowercases it.
                Keyboard.Press(arg);
                break;
            case "release":
                Keyboard.Release(arg);
                break;
            case "click":
                Click(arg);
                break;
            case "look":
                Look();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, press KEY, release KEY, click NAME, look");
                break;
        }
    }

    // A click reaches every click handler on the named active object, as Unity's event system does.
    public static void Click(string name, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
    {
        // Only the first active object with that name is used; inactive ones, such as hidden
        // toggles, print the miss message instead.
        var target = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (target == null) Console.WriteLine("nothing active is named " + name);
        else foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData { button = button });
    }

    static void Look()
    {
        // Black screen here is the UI's UIBlackScreen image, not the BlackScreen object that Build
        // makes separately.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}, camera {Camera.main.transform.position}, black screen {(UIManager.BlackScreenImage ? "up" : "down")}");
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var toggle = go.GetComponent<ToggleController>();
            // A SpriteRenderer's sprite wins; an Image's sprite is used only when there is no
            // renderer or it has none.
            var sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
            Console.WriteLine($"  {go.name} {go.transform.position}" + (toggle ? $" isOn={toggle.toggle.isOn} \"{toggle.textMeshPro.text}\"" : "") + (sprite ? " sprite " + sprite.name : ""));
        }
    }

    static void Build(string level)
    {
        var (script, on, hidden) = Levels[level];
        Make("Main Camera", 0, 0, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        // The list order gives the level order L0, L01, L02, L03, L04.
        Make("LevelManager", 0, 0, typeof(LevelManager)).GetComponent<LevelManager>().AllLevel = new List<string> { "L0", "L01", "L02", "L03", "L04" };
        // Filled this early, the AudioManager can only match the camera and LevelManager by name,
        // besides its placeholder clips and texts.
        Fill(Make("AudioManager", 0, 0, typeof(AudioManager)).GetComponent<AudioManager>(), level);
        var ui = Make("UI", 0, 0, typeof(UIManager)).GetComponent<UIManager>();
        // The UI black screen starts active and fully opaque, so each level opens black;
        // WaitForBlackScreen fades from this current alpha.
        ui.BlackScreen = Child(ui, Make("UIBlackScreen", 0, 0, typeof(Image))).GetComponent<Image>();
        ui.BlackScreen.color = new Color(0, 0, 0, 1);
        // As a child of the black screen, the full-screen text is inactive in the hierarchy
        // whenever the black screen is.
        ui.FullScreenText = Child(ui.BlackScreen, Make("FullScreenText", 0, 0, typeof(TextMeshProUGUI), typeof(TypewriterByCharacter))).GetComponent<TypewriterByCharacter>();
        ui.DialogText = Child(ui, Make("DialogText", 0, -4, typeof(TextMeshProUGUI), typeof(TypewriterByCharacter))).GetComponent<TypewriterByCharacter>();
        Box(Make("Ground", 0, -1, typeof(GroundTypeComponent)), 40, 1, false);
        Box(Make("Platform", 3, 2, typeof(PlatformTypeComponent)), 3, 0.5f, false);
        Box(Make("OneWay", -3, 2, typeof(OneWayTypeComponent)), 3, 0.5f, false);
        // Spike and Flag are the only triggers, which PlayerController's OnTriggerEnter2D checks
        // for game over and victory.
        Box(Make("Spike", -9, 0, typeof(SpikeTypeComponent)), 1, 1, true);
        Box(Make("Flag", 8, 0, typeof(FlagTypeComponent), typeof(SpriteRenderer)), 1, 1, true).AddComponent<SpriteChange>().sprites = Sprites("Flag");
        var player = Box(Make("Player", -4, 0, typeof(PlayerTypeComponent), typeof(Rigidbody2D), typeof(PlayerController)), 1, 1, false);
        // Only Gravity is set; PlayerController copies this config onto the body every Update, so
        // it must be set before the first frame.
        player.GetComponent<PlayerController>().MoveConfig = new PhysicsConfig { Gravity = 3 };
        // In L0 the player has neither ability component.
        if (level != "L0")
        {
            player.AddComponent<PlayerAbility_Move>();
            player.AddComponent<PlayerAbility_Jump>();
        }
        // Added after the abilities so that, when the Character caches its object's behaviours,
        // the abilities are among them.
        player.AddComponent<Character>();
        var blackScreen = Make("BlackScreen", 0, 0, typeof(BlackScreenTypeComponent), typeof(Image));
        blackScreen.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        // Starts inactive, unlike the UI's black screen.
        blackScreen.SetActive(false);
        // Fields covers inherited and private fields of the script; a SpriteRenderer field gets a
        // half-transparent renderer at (0, -2) named after it.
        foreach (var f in Fields(script))
        {
            if (f.FieldType == typeof(ToggleController)) MakeToggle(f.Name, Config(f.Name), on.Contains(f.Name), !hidden.Contains(f.Name));
            if (f.FieldType == typeof(SpriteRenderer)) Make(f.Name, 0, -2, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        }
        // Hint starts inactive with the placeholders Hint0 and Hint1.
        var hint = Make("Hint", 0, 3, typeof(Image));
        hint.AddComponent<ImageChange>().sprites = Sprites("Hint");
        hint.SetActive(false);
        // Must come last: Fill finds objects by name, so anything made after this would stay
        // unassigned.
        Fill(Make("LevelScript", 0, 0, script).GetComponent(script), level);
    }

    // A bug toggle: the Toggle that a click flips, its warning animation, and a typed label below it.
    public static ToggleController MakeToggle(string name, ToggleConfig config, bool on, bool shown)
    {
        var go = Make(name, 0, 4, typeof(Toggle), typeof(Animator), typeof(ToggleController));
        var toggle = go.GetComponent<ToggleController>();
        toggle.config = config;
        toggle.ToggleID = name;
        toggle.InitState = on;
        toggle.toggle = go.GetComponent<Toggle>();
        toggle.Warning = go.GetComponent<Animator>();
        // The label is a child named after the toggle plus Text, so its changes print as [text]
        // NameText.
        toggle.textMeshPro = Child(toggle, Make(name + "Text", 0, 0, typeof(TextMeshProUGUI), typeof(TypewriterByCharacter))).GetComponent<TextMeshProUGUI>();
        // A hidden toggle cannot be clicked, since Click skips inactive objects and Toggle flips
        // only while active.
        go.SetActive(shown);
        return toggle;
    }

    // PlayerCantMove and PlayerCantJump take the ability from the player when on and give it back
    // when off; MovePlatformBug gives the platform PlayerAbility_Move; BlackScreenBug shows the black screen.
    public static ToggleConfig Config(string name)
    {
        var config = ScriptableObject.CreateInstance<ToggleConfig>();
        config.TextOnOpen = name + ": ON";
        config.TextOnClose = name + ": OFF";
        var platform = name == "MovePlatformBug";
        // Fills ActionOnOpen, then ActionOnClose. Enable is open == platform: PlayerCantJump on
        // gives Enable false on PlayerAbility_Jump of the PlayerTypeComponent, off gives true;
        // MovePlatformBug on gives true. Any other name gets only its texts.
        foreach (var open in new[] { true, false })
        {
            var actions = open ? config.ActionOnOpen : config.ActionOnClose;
            if (name == "BlackScreenBug") actions.Add(new TypeObjectAction.BlackFullScreenAction { Enable = open });
            else if (platform || name.StartsWith("PlayerCant"))
                actions.Add(new TypeObjectAction.ComponentAction
                {
                    TypeOfObject = platform ? typeof(PlatformTypeComponent) : typeof(PlayerTypeComponent),
                    TypeOfAbility = name == "PlayerCantJump" ? typeof(PlayerAbility_Jump) : typeof(PlayerAbility_Move),
                    Enable = open == platform
                });
        }
        return config;
    }

    // Sets each field as Unity's scene loader would: clips and texts are placeholders named after the
    // field, and a field named after an object in the scene gets that object or its component.
    static void Fill(Component target, string level)
    {
        foreach (var f in Fields(target.GetType()))
        {
            // Matches active and inactive objects alike, taking the first by name.
            var named = Engine.Objects.FirstOrDefault(g => g.name == f.Name);
            // Every List<string> field gets one line, such as "L02 Intro" for a field named Intro
            // in L02; BeginDialogueText in L0 becomes "<shakecamera=0.5,2>L0 BeginDialogueText",
            // which shakes the camera when typed.
            object value = f.FieldType == typeof(AudioClip) ? new AudioClip { name = f.Name }
                : f.FieldType == typeof(List<string>) ? new List<string> { (f.Name == "BeginDialogueText" ? "<shakecamera=0.5,2>" : "") + level + " " + f.Name }
                : named == null ? null
                : f.FieldType == typeof(GameObject) ? named : named.GetComponent(f.FieldType);
            // A field with no match or no such component keeps its own value.
            if (value != null) f.SetValue(target, value);
        }
    }

    /// <summary>
    /// The type must derive from MonoBehaviour, where the recursion stops; DeclaredOnly keeps each
    /// field from appearing once per level of inheritance.
    /// </summary>
    static IEnumerable<FieldInfo> Fields(Type type) => type == typeof(MonoBehaviour)
        ? Enumerable.Empty<FieldInfo>()
        : type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Concat(Fields(type.BaseType));

    static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static GameObject Child(Component parent, GameObject child)
    {
        // With false, the position given to Make becomes the local offset from the parent, so
        // DialogText sits 4 below the UI.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Two placeholders per name, such as Flag0 and Flag1.
    /// </summary>
    static Sprite[] Sprites(string name) => new[] { new Sprite { name = name + "0" }, new Sprite { name = name + "1" } };
}
