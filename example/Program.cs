/*
 * Drives the game from the console. Main hooks every scene build to record a baseline of each
 * visible state, loads Splash and runs two frames: the load happens at the end of the first frame,
 * and the new objects get Start in the second. Each input line then goes through Run, which either
 * plays game time or calls one member by reflection, then advances the engine and calls Report.
 * Report prints only states that differ from the seen dictionary, and a command that throws prints
 * just its message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the splash, then runs one typed command a line. After each it
/// prints what changed that a player would see; sounds, ads and loads print as they happen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Used only by the method lookup in Call, so non-public instance methods can be typed as
    /// commands; GetProperty and GetField use their defaults and reach only public members.
    /// </summary>
    const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    public static void Main()
    {
        // TryAdd keeps keys already seen, and the hook runs before anything wakes, so an object
        // built hidden that is still hidden after waking is never printed.
        Scenes.Register(() => { foreach (var state in States()) seen.TryAdd(state.Key, state.Value); });
        SceneManager.LoadScene("Splash");
        Engine.Run(2 * Engine.frameTime);
        Report();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Invoke uses DoNotWrapExceptions, so this is the script's own message; a failed
                // command skips Engine.Run and Report, so no frame runs for it.
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// "OBJECT METHOD [ARGS]" calls the method, or sets the field or property, of that name on one
    /// of the object's components; "wait SECONDS" runs that much game time. Each runs a frame or
    /// more.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        float seconds = 0;
        if (words[0] == "wait" && words.Length == 2)
        {
            // Invariant culture, so '.' is the decimal point; 'wait 1' runs 30 frames of 1/30 s,
            // and 'wait 0' still runs one.
            seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
        }
        else if (words.Length > 1)
        {
            Call(Find(words[0]), words[1], words.Skip(2).ToArray());
        }
        else
        {
            // Even an unknown command reaches Engine.Run(0), which runs one frame, as every call
            // does.
            Console.WriteLine("unknown command " + line);
        }
        Engine.Run(seconds);
        Report();
    }

    static void Call(GameObject target, string member, string[] args)
    {
        if (!target.activeInHierarchy)
        {
            Console.WriteLine(target.name + " is hidden: it can't be tapped");
            return;
        }
        // Components are tried in the order they were added, Transform first, and the first with a
        // match takes the command; e.g. 'myPlayer ApplyDamage 30' passes InputControl and Collider
        // and reaches FPSPlayer.ApplyDamage(float).
        foreach (Component component in target.GetComponents<Component>())
        {
            Type type = component.GetType();
            // A method matches by name and argument count only, and on one component it wins over
            // a property or field of the same name.
            MethodInfo method = type.GetMethods(members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length);
            PropertyInfo property = type.GetProperty(member);
            FieldInfo field = type.GetField(member);
            if (method != null)
            {
                object[] values = method.GetParameters().Select((p, i) => Value(p.ParameterType, args[i])).ToArray();
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
                return;
            }
            if (args.Length == 1 && property != null && property.CanWrite)
            {
                property.SetValue(component, Value(property.PropertyType, args[0]));
                return;
            }
            if (args.Length == 1 && field != null)
            {
                field.SetValue(component, Value(field.FieldType, args[0]));
                return;
            }
        }
        Console.WriteLine(target.name + " has no " + member + " for " + args.Length + " arguments");
    }

    /// <summary>
    /// A number, true or false, text, or the name of an object, which gives that object or its
    /// component of the parameter's type.
    /// </summary>
    static object Value(Type type, string arg)
    {
        if (type == typeof(GameObject))
        {
            return Find(arg);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // The first component that is an instance of the parameter type, or null when the
            // named object has none.
            return Find(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public static GameObject Find(string name)
    {
        // A scene load clears Engine.objects, so only the current scene's objects are found; among
        // duplicate names the first one made wins.
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static void Report()
    {
        foreach (var state in States())
        {
            string before;
            if (!seen.TryGetValue(state.Key, out before) || before != state.Value)
            {
                Console.WriteLine(state.Key + " " + state.Value);
            }
            seen[state.Key] = state.Value;
        }
    }

    static IEnumerable<KeyValuePair<string, string>> States()
    {
        foreach (GameObject o in Engine.objects)
        {
            yield return new KeyValuePair<string, string>(o.name, o.activeSelf ? "shown" : "hidden");
            foreach (Text text in o.GetComponents<Text>())
            {
                yield return new KeyValuePair<string, string>(o.name + " text", text.text);
            }
            foreach (Image image in o.GetComponents<Image>())
            {
                yield return new KeyValuePair<string, string>(o.name + " fill", image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                yield return new KeyValuePair<string, string>(o.name + " sprite", image.sprite?.name);
            }
            foreach (Button button in o.GetComponents<Button>())
            {
                yield return new KeyValuePair<string, string>(o.name + " interactable", button.interactable ? "yes" : "no");
            }
            foreach (Slider slider in o.GetComponents<Slider>())
            {
                yield return new KeyValuePair<string, string>(o.name + " value", slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
    }
}
