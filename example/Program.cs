// The start: the host's part, which Unity plays for the scripts in src/. It builds each scene as its
// scene file would, with blank placeholder sprites, runs frames, and feeds input read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each ending's number is its index here: the Ending scene makes one sprite and one "Ending
    /// {i}: {name}" message per entry, and the tests build their expected texts from this same
    /// array.
    /// </summary>
    public static readonly string[] endings = { "LEG DAY", "BEST SELLER BOOK", "SECRET ROOM OF FACES", "DRIP FLASHLIGHT", "SO STOOPID", "TO DO" };

    public static void Main(string[] args)
    {
        // Pins the invariant culture so that float.Parse reads "0.5" with a point and Show prints
        // its numbers the same way under any machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Stops at the end of standard input, or once Application.quit is set, as a click on
        // QuitGame does.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word.FirstOrDefault())
            {
                // Only wait prints anything: "wait 1.1" runs 66 frames, then writes the screen as
                // it stands after them.
                case "wait":
                    Wait(float.Parse(word[1]));
                    Console.Write(Show());
                    break;
                // An axis keeps its value until another axis command sets it, so "axis Vertical 0"
                // is needed to stop walking.
                case "axis":
                    Input.axes[word[1]] = float.Parse(word[2]);
                    break;
                // A press lasts one frame: the next Engine.Frame moves Input.pressed into
                // Input.down and starts a new empty set.
                case "press":
                    Input.pressed.Add(word[1]);
                    break;
                case "mouse":
                    // "mouse up" releases the button and leaves the last position; any other form,
                    // such as "mouse 960 540", holds the button at that screen point in pixels.
                    Input.mouseHeld = word[1] != "up";
                    if (Input.mouseHeld) Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                    break;
                case "click":
                    // Each word after the message becomes true or false if it reads as one, else
                    // an int, so "click SetResolution 2" calls Click("SetResolution", 2); a word
                    // that is neither throws and ends the run.
                    Click(word[1], word.Skip(2).Select(a => bool.TryParse(a, out bool on) ? on : (object)int.Parse(a)).ToArray());
                    break;
                case "quit":
                    return;
                case null:
                    break;
                default:
                    Console.WriteLine($"unknown command: {line}");
                    break;
            }
        }
    }

    // Plays the game from the scene with this build index, as the editor plays the open scene.
    public static void Start(int scene)
    {
        // Build index 3 has no builder, so loading it only prints an error and keeps the current
        // scene. Engine.Frame runs a pending load before it sends Start, so the scene's scripts
        // are built and started in this one frame.
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = FirstLevel;
        Engine.scenes[2] = SpotTheDifference;
        Engine.scenes[4] = Ending;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // Frames, 60 a second of game time.
    public static void Wait(float seconds)
    {
        // The count is rounded: 0.25 s gives 15 frames and 1/6 s gives 10. While Time.timeScale is
        // 0 the frames still run, but game time stands still.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    // A menu control: sends the message to every active object, as a button wired to it would.
    public static void Click(string message, params object[] args)
    {
        // The list is a snapshot, so a message that adds or removes objects can't break the loop;
        // Send skips any script whose method is missing or takes a different number of arguments.
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>()) Engine.Send(script, message, args);
    }

    public static string Show()
    {
        // Each active object gets one line in Engine.objects order: its world position to at most
        // two decimals, then one detail for each text, image, slider, light or dropdown component
        // it holds.
        var screen = new StringBuilder($"scene {SceneManager.GetActiveScene().buildIndex}\n");
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 at = obj.transform.position;
            screen.Append($"{obj.name} ({at.x:0.##}, {at.y:0.##})");
            if (obj.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) screen.Append($" text \"{text.text}\"");
            if (obj.GetComponent<Image>() is Image image) screen.Append(image.sprite ? $" sprite {image.sprite.name}" : $" colour ({image.color.r:0.##}, {image.color.g:0.##}, {image.color.b:0.##})");
            if (obj.GetComponent<Slider>() is Slider slider) screen.Append($" slider {slider.value:0.##}");
            if (obj.GetComponent<Light2D>() is Light2D light) screen.Append($" light {(light.enabled ? "on" : "off")} {light.intensity:0.##}");
            if (obj.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) screen.Append($" dropdown [{string.Join(", ", dropdown.options)}] {dropdown.value}");
            screen.Append('\n');
        }
        return screen.ToString();
    }

    static void Menu()
    {
        CameraAndManager();
        MainMenu menu = Make("Menu").AddComponent<MainMenu>();
        menu.backgroundImage = Make("Background").AddComponent<Image>();
        menu.backgroundSprites = Sprites("background", 3);
        menu.endingMessage = Make("Endings").AddComponent<TextMeshProUGUI>();
        Make("Buttons").AddComponent<ButtonHolder>();
        Make("Settings").AddComponent<SettingsMenu>().resolutionDropdown = Make("Resolution").AddComponent<TMP_Dropdown>();
    }

    static void FirstLevel()
    {
        // The exit is the GameManager itself at (0, -4), made a trigger so that walking onto it
        // sends the manager its trigger messages.
        PlayerManager player = Level();
        GameManager exit = CameraAndManager(0, -4);
        exit.gameObject.AddComponent<Collider2D>().isTrigger = true;
        exit.player = player.gameObject;

        // The flashlight lies in a one unit square at (0, 2), and its light is a child, so the
        // light follows it once it is picked up.
        FlashlightItem flashlight = Trigger<FlashlightItem>("Flashlight", 0, 2, 1);
        flashlight.playerManager = player;
        flashlight.gameObject.AddComponent<FlashlightController>().playerManager = player;
        Make("Light", 0, 0, flashlight.transform).AddComponent<Light2D>();

        UILostness ui = Make("Canvas").AddComponent<UILostness>();
        ui.playerManager = player;
        player.lostnessBarUI = ui;
        ui.lostnessStages = Sprites("lostness", 4);
        ui.flashlightStages = Sprites("flashlight", 2);
        ui.lostnessSlider = Make("Lostness", 0, 0, ui.transform).AddComponent<Slider>();
        ui.lostnessSlider.fillRect = Make("Fill", 0, 0, ui.lostnessSlider.transform).AddComponent<Image>().transform;
        ui.lostnessStageImage = Make("LostnessStage", 0, 0, ui.transform).AddComponent<Image>();
        ui.lostnessGradient = new Gradient { colors = new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) } };
        // The battery bar starts inactive; the flashlight test expects it to show once the
        // flashlight is equipped.
        ui.batterySlider = Make("Battery", 0, 0, ui.transform, false).AddComponent<Slider>();
        ui.flashlightStageImage = Make("FlashlightStage", 0, 0, ui.transform).AddComponent<Image>();

        // These positions are the ones the tests walk to: charger (6, 0), dialog (-6, 0), secret
        // room (-6, 4), teleport (6, 4).
        Trigger<BatteryCharger>("Charger", 6, 0, 2);
        DialogManager dialog = Trigger<DialogManager>("Dialog", -6, 0, 2);
        dialog.dialogPanel = Make("DialogPanel", 0, 0, null, false);
        dialog.dialogText = Make("DialogText", 0, 0, dialog.dialogPanel.transform).AddComponent<TextMeshProUGUI>();
        dialog.dialogString = "Keep the light on, or you get lost.";
        Trigger<SpecialEnding>("SecretRoom", -6, 4, 1);
        Trigger<TeleportHolder>("Teleport", 6, 4, 1);
    }

    // Two of the three differences are hidden at the start: Fire1 beside a spot finds its own.
    static void SpotTheDifference()
    {
        Level();
        CameraAndManager();
        LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
        level.interactiveObjects = new List<GameObject>();
        // Spots sit at x -5, 0 and 5 on y 2, each a two unit trigger with its difference as a
        // child, so hiding a difference leaves its spot reachable.
        for (int i = 0; i < 3; i++)
            level.interactiveObjects.Add(Make("Difference" + i, 0, 0, Trigger<InteractObject>("Spot" + i, 5 * i - 5, 2, 2).transform));
        // The tests expect this teleport to keep scene 2, move the player back to y 0 and count a
        // guess.
        Trigger<TeleportHolder>("Teleport", 6, -3, 1).thisLevel = true;
    }

    static void Ending()
    {
        CameraAndManager();
        EndingSceneManager ending = Make("Ending").AddComponent<EndingSceneManager>();
        ending.endingImage = Make("EndingImage").AddComponent<Image>();
        ending.endingText = Make("EndingText").AddComponent<TextMeshProUGUI>();
        ending.endingImages = Sprites("ending", endings.Length);
        ending.endingMessages = endings.Select((name, i) => $"Ending {i}: {name}").ToArray();
        Make("Buttons").AddComponent<ButtonHolder>();
    }

    // What every scene holds: the main camera and a GameManager with its transition.
    static GameManager CameraAndManager(float x = 0, float y = 0)
    {
        Make("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        GameObject obj = Make("GameManager", x, y);
        GameManager manager = obj.AddComponent<GameManager>();
        // The transition Animator shares the manager's object, so the tests read its triggers
        // under the name GameManager.
        manager.transition = obj.AddComponent<Animator>();
        return manager;
    }

    // What each level holds: the player, the pause menu and the time limit.
    static PlayerManager Level()
    {
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();
        Make("PauseMenu").AddComponent<PauseMenu>().pauseMenu = Make("PausePanel", 0, 0, null, false);
        Make("Timer").AddComponent<TimeManager>();
        return player.AddComponent<PlayerManager>();
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // SetParent keeps the world position, so the local position has to be set after it for the
        // object to sit relative to its parent.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0);
        // Deactivating before any component is added means those components get no Awake, since
        // Engine.Send only calls scripts on active objects.
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// A square trigger of side size centred on the object; the script is added last, so its Awake
    /// already finds the collider.
    /// </summary>
    static T Trigger<T>(string name, float x, float y, float size) where T : MonoBehaviour, new()
    {
        GameObject obj = Make(name, x, y);
        Collider2D area = obj.AddComponent<Collider2D>();
        area.isTrigger = true;
        area.size = new Vector2(size, size);
        return obj.AddComponent<T>();
    }

    /// <summary>
    /// Blank sprites named by index: Sprites("lostness", 4) gives lostness0 to lostness3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
}
