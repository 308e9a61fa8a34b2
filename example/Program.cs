/*
 * Reads commands from standard input one line at a time and turns them into engine calls. "frames
 * N" steps N frames and "press NAME" presses a button, while send, move and show act on a scene
 * object named by the words that follow. Send reaches public methods through reflection on the
 * object's behaviours and converts one text argument to each parameter's type. Show prints the
 * object's state and that of its text, image, sprite and audio components.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host: it does Unity's part, starting at scene 0 and stepping frames as the commands on standard input say.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.Boot(Scenes.Build, 0);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A line with fewer than two words is skipped, so a bare "frames" or "show" does nothing.
    if (words.Length < 2)
    {
        continue;
    }
    if (words[0] == "frames")
    {
        for (int i = int.Parse(words[1]); i > 0; i--)
        {
            Engine.Frame();
        }
        continue;
    }
    if (words[0] == "press")
    {
        Engine.Press(words[1]);
        continue;
    }
    // The object's name may have spaces ("Main Camera"): the longest run of words that names one.
    GameObject target = null;
    int end = words.Length;
    // For "send Main Camera StartShake" it first tries "Main Camera StartShake", then "Main
    // Camera", which matches; end is left at 3 and rest holds StartShake. Since end never drops
    // below 2, the name always has at least one word.
    while (end > 1 && (target = Scenes.Get(string.Join(" ", words[1..end]))) == null)
    {
        end--;
    }
    if (target == null)
    {
        Console.WriteLine("No object in the scene for: " + line);
        continue;
    }
    string[] rest = words[end..];
    switch (words[0])
    {
        case "send":
            Send(target, rest[0], rest.Length > 1 ? string.Join(" ", rest[1..]) : null);
            break;
        case "move":
            // Only x and y change, and z is kept.
            target.transform.position = new Vector3(float.Parse(rest[0]), float.Parse(rest[1]), target.transform.position.z);
            break;
        case "show":
            Show(target);
            break;
        default:
            Console.WriteLine("Unknown command: " + line);
            break;
    }
}

// Calls the method on each of the object's behaviours that has it, as a UI button or another script would,
// and prints what it gives back.
static void Send(GameObject target, string methodName, string arg)
{
    foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        if (method == null)
        {
            continue;
        }
        // Every parameter gets the same argument. A Transform or Vector2 parameter reads it as the
        // name of another scene object and takes that object's transform, or its x and y. Any
        // other type converts the text, so "2" becomes 2 for an int, with the invariant culture
        // set at start deciding the decimal point.
        object[] args = method.GetParameters().Select(p =>
            p.ParameterType == typeof(Transform) ? Scenes.Get(arg).transform
            : p.ParameterType == typeof(Vector2) ? (Vector2)Scenes.Get(arg).transform.position
            : Convert.ChangeType(arg, p.ParameterType)).ToArray();
        object result = method.Invoke(behaviour, args);
        // Void methods print nothing, and a method found on two behaviours runs and prints once
        // for each.
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine(target.name + "." + methodName + ": " + result);
        }
    }
}

static void Show(GameObject target)
{
    Console.WriteLine(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position + ", timeScale " + Time.timeScale);
    Text text = target.GetComponent<Text>();
    Image image = target.GetComponent<Image>();
    SpriteRenderer spriteRenderer = target.GetComponent<SpriteRenderer>();
    AudioSource audio = target.GetComponent<AudioSource>();
    if (text != null)
    {
        Console.WriteLine("  text: " + text.text);
    }
    if (image != null)
    {
        Console.WriteLine("  color: " + image.color);
    }
    if (spriteRenderer != null)
    {
        Console.WriteLine("  sprite: " + spriteRenderer.sprite?.name + ", color: " + spriteRenderer.color);
    }
    if (audio != null)
    {
        Console.WriteLine("  clip: " + audio.clip?.name + ", pitch: " + audio.pitch + ", volume: " + audio.volume);
    }
}
