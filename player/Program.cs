// Stand-in for the Unity player: it loads the menu scene as the editor would have laid it out,
// then runs one command a line from standard input, one frame after each, and prints what the
// menu shows. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const string MenuScene = "MainMenu";

    // The screens of the menu, each one GameObject; all start inactive.
    internal static readonly string[] Screens = { "MenuUI", "LevelSelectionUI", "LoadingUi", "ExitUi", "LbUi", "InformUI",
        "SettingsUI", "CharacterUI", "weaponryUI", "CoinShopUI", "NoMoney" };

    // The array lengths that MainMenu's comments give; any other array is empty.
    static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
    {
        { "cBuyButton", 5 }, { "cTryButton", 5 }, { "cPriceTag", 5 }, { "cSelectButton", 6 }, { "cSelectedState", 6 },
        { "BuyButton", 9 }, { "TryButton", 9 }, { "PriceTag", 9 }, { "SelectButton", 10 }, { "SelectedWeapon", 10 },
        { "WeaponItem", 10 }, { "toggleSprites", 2 }, { "visual", 2 }, { "TotalCoins", 3 }
    };

    // The objects whose components a command may call; Adunion4Unity is reached through its Instance.
    static readonly string[] Callable = { "MainMenu", "AdVedioCallBack" };

    static bool quit;

    static Program()
    {
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        LoadMenu();
        PrintState();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>
    /// Clears the last scene, then lays out the menu: each scene field of MainMenu wired to a new
    /// object named after it, every screen inactive, and MainMenu woken last.
    /// </summary>
    public static void LoadMenu()
    {
        SceneManager.LoadScene(MenuScene);
        quit = false;
        GameObject menuObject = new GameObject("MainMenu");
        menuObject.SetActive(false);
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        foreach (FieldInfo field in typeof(MainMenu).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
            if (field.FieldType.IsArray)
            {
                int length;
                ArrayLengths.TryGetValue(field.Name, out length);
                Type itemType = field.FieldType.GetElementType();
                Array items = Array.CreateInstance(itemType, length);
                for (int i = 0; i < length; i++) items.SetValue(NewSceneObject(field.Name + "[" + i + "]", itemType), i);
                field.SetValue(menu, items);
            }
            else if (NewSceneObject(field.Name, field.FieldType) is object value)
            {
                field.SetValue(menu, value);
            }
        }
        GameObject.Find("Coins").transform.parent = GameObject.Find("CoinContainer").transform;
        GameObject.Find("GetFreeCoins").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        foreach (string screen in Screens) GameObject.Find(screen).SetActive(false);
        menuObject.SetActive(true);
    }

    static object NewSceneObject(string name, Type type)
    {
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(GameObject)) return new GameObject(name);
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        return null;
    }

    /// <summary>Runs one command and its frames, then prints the state; false once the run has ended.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        int frames = 1;
        switch (words[0])
        {
            case "key":
                Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                break;
            case "touch":
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) });
                break;
            case "wait":
                frames = Engine.FramesFor(double.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                Call(words);
                break;
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
        if (quit)
        {
            Console.WriteLine("The player quits.");
            return false;
        }
        string scene = SceneManager.GetActiveScene().name;
        if (scene != MenuScene)
        {
            Console.WriteLine("Scene " + scene + " is not part of this project; the run ends.");
            return false;
        }
        PrintState();
        return true;
    }

    static void Call(string[] words)
    {
        object target = words[0] == "Adunion4Unity" ? (object)Adunion4Unity.Instance
            : Callable.Contains(words[0]) ? GameObject.Find(words[0]) : null;
        if (target == null)
        {
            Console.WriteLine("Unknown object: " + words[0]);
            return;
        }
        string methodName = words.Length > 1 ? words[1] : "";
        int count = words.Length - 2;
        IEnumerable<object> targets = target is GameObject go ? go.GetComponents<MonoBehaviour>() : new[] { target };
        foreach (object candidate in targets)
        {
            MethodInfo method = candidate.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null) continue;
            object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                object result = method.Invoke(candidate, args);
                if (method.ReturnType != typeof(void)) Console.WriteLine(words[0] + "." + methodName + " returned " + result);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + words[0] + "." + methodName + ": " + e.InnerException);
            }
            return;
        }
        Console.WriteLine("Unknown method: " + words[0] + "." + methodName + " with " + Math.Max(count, 0) + " arguments");
    }

    static void PrintState()
    {
        Console.WriteLine("open: " + string.Join(" ", Screens.Where(s => GameObject.Find(s).activeSelf))
            + " | coins: " + GameObject.Find("TotalCoins[0]").GetComponent<Text>().text);
        if (GameObject.Find("CharacterUI").activeSelf) Console.WriteLine("characters: " + Items("cSelectedState", "cBuyButton", 6));
        if (GameObject.Find("weaponryUI").activeSelf) Console.WriteLine("weapons: " + Items("SelectedWeapon", "BuyButton", 10));
    }

    // Item 0 is the free default; item i is bought through the buy button at i - 1.
    static string Items(string selectedName, string buyName, int count)
    {
        return string.Join(", ", Enumerable.Range(0, count).Select(i => i + " "
            + (GameObject.Find(selectedName + "[" + i + "]").activeSelf ? "selected"
            : i > 0 && GameObject.Find(buyName + "[" + (i - 1) + "]").activeSelf ? "locked" : "owned")));
    }
}
