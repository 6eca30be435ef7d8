// The console host: does Unity's part for the game's scripts. It loads the scenes built in Scenes.cs,
// runs the frames and turns typed lines into a player's taps, swipes and control changes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the host starts in scene 0; an argument is a scene index such as 2 or a
        // scene name such as Game.
        Start(args.Length > 0 ? args[0] : "0");
        string line;
        // The loop ends at the end of input, at a line that trims to quit, or once a script has
        // set Engine.Quitting.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line);
        }
    }

    // Scene 0 always loads first, so its kept objects (ButtonSound, PurchaseManager) exist in any scene started.
    public static void Start(string scene)
    {
        // Reset empties the scene list as well as the last run's objects, so Register has to
        // follow it before any scene is loaded.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        if (scene != "0")
        {
            // A number selects a scene by index and anything else by name; Engine.LoadScene throws
            // when no scene matches.
            Engine.LoadScene(int.TryParse(scene, out int index) ? index : scene);
        }
    }

    public static void Execute(string line)
    {
        // Runs of spaces count as one, so a line reads like "tap Type.Method arg" or "wait 0.5"; a
        // command missing a word throws IndexOutOfRangeException here.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "tap": Tap(words[1], words.Length > 2 ? words[2] : null); break;
            case "set": Set(words[1], words[2]); break;
            case "swipe": Swipe(words[1] == "up" ? 50 : -50); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static void Wait(float seconds)
    {
        // Seconds become a rounded count of 0.02-second frames, and the loop stops early if the
        // game quits: wait 1 runs 50 steps.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameStep) && !Engine.Quitting; i++)
        {
            Engine.Step();
        }
    }

    static Component Find(string type)
    {
        // The first match in object order wins, compared by bare class name without namespace.
        Component found = Engine.ActiveComponents<Component>().FirstOrDefault(c => c.GetType().Name == type);
        if (found == null)
        {
            Console.WriteLine("nothing active is a " + type);
        }
        return found;
    }

    static void Tap(string target, string arg)
    {
        string[] parts = target.Split('.');
        Component component = Find(parts[0]);
        // Only public methods are found; an unknown method name leaves method null, and the tap
        // then does nothing and prints nothing.
        MethodInfo method = component?.GetType().GetMethod(parts[1]);
        try
        {
            // Each parameter gets the same argument converted to its type, so a one-parameter
            // method needs the third word; converting a missing argument to a value type throws
            // InvalidCastException, which the catch below does not take.
            method?.Invoke(component, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }

    static void Set(string target, string value)
    {
        string[] parts = target.Split('.');
        Component component = Find(parts[0]);
        PropertyInfo property = component?.GetType().GetProperty(parts[1]);
        // As with Tap, only a public property is found, and the value is converted with invariant
        // culture, so decimals use a dot.
        property?.SetValue(component, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
    }

    static void Swipe(float deltaY)
    {
        // Each active begin-drag handler gets an event carrying only the vertical delta; the list
        // is copied first so that a handler can change objects while this runs.
        foreach (IBeginDragHandler handler in Engine.ActiveComponents<IBeginDragHandler>().ToList())
        {
            handler.OnBeginDrag(new PointerEventData { delta = new Vector2(0, deltaY) });
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName + ", timeScale " + Time.timeScale + ", skybox " + RenderSettings.skybox?.name);
        foreach (GameObject go in Engine.ActiveObjects)
        {
            Vector3 p = go.transform.position;
            Console.WriteLine(FormattableString.Invariant($"  {go.name} ({p.x:0.##}, {p.y:0.##})") + string.Concat(go.GetComponents<Component>().Select(Describe)));
        }
        if (File.Exists(PlayerPrefs.FileName))
        {
            Console.Write("PlayerPrefs:\n" + File.ReadAllText(PlayerPrefs.FileName));
        }
    }

    /// <summary>
    /// Only these UI types add a value to the show line; every other component adds nothing.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text text => " text \"" + text.text + "\"",
        TextMeshPro text => " text \"" + text.text + "\"",
        TextMesh text => " text \"" + text.text + "\"",
        Slider slider => " value " + slider.value,
        Dropdown dropdown => " value " + dropdown.value,
        Image image => " fillAmount " + image.fillAmount,
        _ => ""
    };
}
