using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Does the engine's part: builds the scene that the scripts expect, runs frames on the stand-in
/// and takes typed commands on standard input. No game logic lives here.
/// </summary>
public static class Program
{
    /// <summary>
    /// Reads one command per line until standard input ends. The first argument names the scene,
    /// and Gameplay is used when none is given.
    /// </summary>
    static void Main(string[] args)
    {
        BuildScene(args.Length > 0 ? args[0] : "Gameplay");
        // One frame runs before the first command is read, so every command acts on a scene that
        // has already had a frame.
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            // A bad number or a missing word throws one of these two. Any other exception still
            // ends the program.
            try
            {
                Command(word);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("not understood: " + line);
            }
        }
    }

    /// <summary>
    /// The scene as the scripts look it up by name, tag and place: the HUD, the cheetah, its home,
    /// its family and the waypoints, two prey and the arctic wolf.
    /// </summary>
    public static void BuildScene(string sceneName)
    {
        // The scene is named and the random numbers are seeded before any script is added, because
        // AddComponent wakes scripts on active objects at once. Seed 1 makes every run draw the
        // same numbers.
        SceneManager.LoadScene(sceneName);
        UnityEngine.Random.InitState(1);
        // This is saved before any script wakes, so a script that reads it on waking finds it.
        PlayerPrefs.SetInt("Family", 1);

        GameObject hub = Add("GameManager", null);
        // Awake and OnEnable have already run inside AddComponent, so the fields below are filled
        // only after them.
        GameManager game = hub.AddComponent<GameManager>();
        game.PlayerHealthBar = Add("PlayerHealthBar", hub).AddComponent<Slider>();
        game.StaminaBar = Add("StaminaBar", hub).AddComponent<Slider>();
        game.Healthtxt = Add("Healthtxt", hub).AddComponent<TextMeshProUGUI>();
        game.Staminatxt = Add("Staminatxt", hub).AddComponent<TextMeshProUGUI>();
        game.BeefTxt = Add("BeefTxt", hub).AddComponent<TextMeshProUGUI>();
        game.BloodPanel = Add("BloodPanel", hub);
        game.GameplayPanel = Add("GameplayPanel", hub);
        game.RunButton = Button("RunButton", game.GameplayPanel, true);
        game.RunButton.sprite = new Sprite { name = "RunSprite" };
        game.RunButtonSprite = new Sprite { name = "RunningSprite" };
        game.BeefSprite = new Sprite { name = "BeefSprite" };
        game.JumpButton = Button("JumpButton", game.GameplayPanel, true);
        // Call, Eat and PickUp start hidden, and touching an animal shows them, as the tests
        // check. The other buttons start shown.
        game.CallButton = Button("CallButton", game.GameplayPanel, false);
        game.Eatbutton = Button("EatButton", game.GameplayPanel, false);
        game.DrinkButton = Button("DrinkButton", game.GameplayPanel, true);
        game.PickUpButton = Button("PickUpButton", game.GameplayPanel, false);
        game.EatPos = Add("EatPos", null, 0, 3).transform;
        game.FamilyCall = Add("FamilyCall", null, 0, -5).transform;
        game.RespawnPoint = Add("RespawnPoint", null, 0, -2).transform;
        game.Animals = Add("Animals", null).transform;

        GameObject tutorial = Add("TutorialManager", null);
        GameObject complete = Add("CompletePanel", tutorial);
        // The panel is hidden before TutorialManager is added, so the script wakes with it already
        // inactive.
        complete.SetActive(false);
        tutorial.AddComponent<TutorialManager>().CompletePanel = complete;

        GameObject cheetah = Add("Cheetah", null, 0, 0, "Player");
        cheetah.AddComponent<Rigidbody>();
        cheetah.AddComponent<Animator>();
        cheetah.AddComponent<AudioSource>();
        cheetah.AddComponent<Collider>();
        CheetahController player = cheetah.AddComponent<CheetahController>();
        player.WalkSpeed = 3;
        player.RunSpeed = 10;
        player.Claw = Add("Claw", cheetah).AddComponent<ParticleSystem>();
        player.Blood = Add("Blood", cheetah).AddComponent<ParticleSystem>();
        player.AttackSound = player.Idle = player.Howling = player.Walking = player.Runinig = player.InWaterSound = new AudioClip();
        player.StaminaColor = Color.green;
        player.HealthColor = Color.white;
        player.DamageColor = Color.red;
        cheetah.AddComponent<ThirdPersonCheetahCharacter>();
        game.CheetahMouth = Add("CheetahMouth", cheetah, 0, 1).transform;
        // Add places offsets on x and z only, so these points sit 0.9 to 1.5 ahead of the cheetah,
        // not above it.
        game.CatPointGaezelle = Add("CatchPointGazelle", cheetah, 0, 1.2f).transform;
        game.CatchPointWolf = Add("CatchPointWolf", cheetah, 0, 1.4f).transform;
        game.CatchPointBoar = Add("CatchPointBoar", cheetah, 0, 1.3f).transform;
        game.CatchPointRabbit = Add("CatchPointRabbit", cheetah, 0, 0.9f).transform;
        game.CatchPointStag = Add("CatchPointStag", cheetah, 0, 1.5f).transform;
        Add("CheetahBite", cheetah, 0, 1).AddComponent<Collider>().gameObject.AddComponent<AttackCheetah>();

        GameObject rig = Add("CameraRig", null, 0, -6);
        rig.AddComponent<AutoCam>();
        GameObject camera = Add("MainCamera", rig, 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<LookAtTarget>().target = cheetah.transform;

        Add("Home", null, 0, 0, "IsHome").AddComponent<Collider>();
        GameObject path = Add("FamilyAIWayoints", null);
        // Five waypoints at x = -8, -4, 0, 4 and 8, all at z = 8.
        for (int i = 1; i <= 5; i++)
        {
            Add("Waypoint" + i, path, i * 4 - 12, 8);
        }

        GameObject agent = Add("MotherAgent", null, 3, -3);
        agent.AddComponent<NavMeshAgent>();
        GameObject mother = Add("Mother", agent, 0, 0, "Family");
        mother.AddComponent<Animator>();
        mother.AddComponent<AudioSource>();
        mother.AddComponent<Collider>();
        FamilyAI family = mother.AddComponent<FamilyAI>();
        family.Blood = Add("MotherBlood", mother).AddComponent<ParticleSystem>();
        family.AnimalSound = new AudioClip();
        Add("MotherBite", mother, 0, 1).AddComponent<Collider>().gameObject.AddComponent<FamilyAttack>().Animal = mother;

        // Prey hang under GameManager.Instance.Animals, so they must come after the hub above.
        // Only the gazelle can be picked up.
        Prey("Gazelle", 20, true);
        Prey("Boar", -20, false);

        GameObject wolf = Add("ArcticWolf", null, 30, -30);
        wolf.AddComponent<Arcticwolf>().arcticwolf = wolf.AddComponent<Animator>();
    }

    static void Prey(string species, float x, bool pickAble)
    {
        // The agent stands at (x, 0, 20) under Animals, and the animal, its sense and its body
        // share that place below it.
        GameObject agent = Add(species + "Agent", GameManager.Instance.Animals.gameObject, x, 20);
        agent.AddComponent<NavMeshAgent>();
        GameObject animal = Add(species, agent, 0, 0, "AI");
        animal.AddComponent<Animator>();
        animal.AddComponent<Collider>();
        AnimalsAI prey = animal.AddComponent<AnimalsAI>();
        prey.PickAble = pickAble;
        prey.Blood = Add(species + "Blood", animal).AddComponent<ParticleSystem>();
        Add(species + "Sense", animal).AddComponent<Collider>().gameObject.AddComponent<ChasePlayer>();
        Add(species + "Body", animal, 0, 0, "FamilyAITarget").AddComponent<Collider>();
    }

    /// <summary>
    /// The world position is set first, and the parent setter keeps it, so a child ends at its
    /// parent's place plus the offset. For example, CheetahMouth lands at (0, 0, 1) under a cheetah
    /// at the origin. y is always 0.
    /// </summary>
    static GameObject Add(string name, GameObject parent, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        Vector3 offset = new Vector3(x, 0, z);
        made.transform.position = parent == null ? offset : parent.transform.position + offset;
        made.transform.parent = parent?.transform;
        return made;
    }

    static Image Button(string name, GameObject parent, bool active)
    {
        GameObject button = Add(name, parent);
        button.AddComponent<Button>();
        button.SetActive(active);
        // Returns the Image. The Button is reached through GetComponent<Button>().
        return button.AddComponent<Image>();
    }

    /// <summary>
    /// Commands are: wait s, hold keys s, axis name value, press button, call object method [arg],
    /// enter|stay|exit receiver other, and show name. Any other first word is not understood.
    /// </summary>
    static void Command(string[] word)
    {
        switch (word[0])
        {
            case "wait":
                Host.Run(Number(word[1]));
                break;
            case "hold":
                // Keys joined by + are held together for the given seconds and released
                // afterwards, so a hold never outlasts its command.
                string[] keys = word[1].Split('+');
                Host.Keys.UnionWith(keys);
                Host.Run(Number(word[2]));
                Host.Keys.ExceptWith(keys);
                break;
            case "axis":
                // An axis keeps its value until it is set again.
                Host.Axes[word[1]] = Number(word[2]);
                break;
            case "press":
                Host.Buttons.Add(word[1]);
                Host.Frame();
                break;
            case "call":
                Call(Find(word[1]), word[2], word.Length > 3 ? word[3] : null);
                break;
            case "enter":
            case "stay":
            case "exit":
                GameObject other = Find(word[2]);
                if (other != null)
                {
                    // Builds OnTriggerEnter, OnTriggerStay or OnTriggerExit. The receiver gets the
                    // other object's first Collider, or null when it has none.
                    Find(word[1])?.SendMessage("OnTrigger" + char.ToUpper(word[0][0]) + word[0].Substring(1), other.GetComponent<Collider>());
                }
                break;
            case "show":
                Show(word[1]);
                break;
            default:
                throw new FormatException();
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so 0.5 reads the same under any locale. Bad text throws
    /// FormatException, which is reported as not understood.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no active object named " + name);
        }
        return found;
    }

    /// <summary>A public method of a script on the object, as a button's click or a scene event calls it.</summary>
    static void Call(GameObject target, string methodName, string arg)
    {
        if (target == null)
        {
            return;
        }
        int count = arg == null ? 0 : 1;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Only public methods count, inherited ones included. The first script, in component
            // order, that has a method of that name and argument count is the one called.
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null)
            {
                continue;
            }
            try
            {
                // An exception inside the method arrives wrapped. It is logged and the command
                // loop goes on.
                method.Invoke(script, count == 0 ? null : new[] { Argument(method.GetParameters()[0].ParameterType, arg) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return;
        }
        Console.WriteLine("no public method " + methodName + " taking " + count + " argument(s) on " + target.name);
    }

    static object Argument(Type type, string arg)
    {
        // Objects are looked up by name among active ones only, and an unknown name passes null.
        if (type == typeof(GameObject))
        {
            return Find(arg);
        }
        if (type == typeof(Transform))
        {
            return Find(arg)?.transform;
        }
        // Other parameter types are converted from the text, such as "3" to int or "true" to bool.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Every object of that name: its place, its scripts' public fields and the engine pieces' values.</summary>
    static void Show(string name)
    {
        // Searches inactive objects too, unlike Find, so hidden buttons and panels can still be
        // shown.
        GameObject[] found = Host.Objects.Where(g => g.name == name).ToArray();
        if (found.Length == 0)
        {
            Console.WriteLine("no object named " + name);
        }
        foreach (GameObject g in found)
        {
            Console.WriteLine(g.name + " at " + g.transform.position + (g.activeInHierarchy ? "" : " (inactive)"));
            foreach (Component c in g.GetComponents<Component>())
            {
                string values = Values(c);
                if (values != null)
                {
                    Console.WriteLine("  " + c.GetType().Name + ": " + values);
                }
            }
        }
    }

    static string Values(Component c)
    {
        switch (c)
        {
            case MonoBehaviour script:
                // Shows public instance fields only. Properties are left out.
                return string.Join(", ", script.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Value(f.GetValue(script))));
            case Animator animator:
                return "state " + animator.state + ", true: " + string.Join(" ", animator.trueBools);
            case Slider slider:
                return slider.value.ToString("f1", CultureInfo.InvariantCulture) + "/" + slider.maxValue;
            case Image image:
                return "fill " + image.fillAmount.ToString("f3", CultureInfo.InvariantCulture) + ", sprite " + image.sprite?.name;
            case Button button:
                return "interactable " + button.interactable;
            case TextMeshProUGUI text:
                return "\"" + text.text + "\"";
            default:
                // Components with nothing to show, such as Transform, are skipped.
                return null;
        }
    }

    static string Value(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case UnityEngine.Object named:
                return named.name;
            // Lists and arrays show as a count.
            case ICollection items:
                return items.Count + " items";
            default:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
