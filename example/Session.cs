// The engine's part of a run: loads scene 0, runs frames of 0.02 s of game time and carries out the
// typed commands (clicks, keys, trigger contacts, waits and shows).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Session
{
    /// <summary>
    /// One frame advances 0.02 s of game time; Wait turns seconds into a count of these frames.
    /// </summary>
    public const float FrameLength = 0.02f;

    public const string Usage = "commands: click OBJECT METHOD [ARG] | key KEY | enter A B | exit A B | wait SECONDS | show OBJECT";

    /// <summary>
    /// The scenes are registered before loading and quitRequested is reset, so a quit from an
    /// earlier run does not stop this one. One frame runs before the first command is read.
    /// </summary>
    public Session()
    {
        Scenes.Register();
        Host.quitRequested = false;
        Host.LoadScene((int)GameContants.SceneNames.GamePlay);
        Host.Frame(FrameLength);
    }

    /// <summary>The newest live object of that name, else one of the scene unloaded last.</summary>
    public static GameObject Find(string name)
    {
        // Searching unloaded objects too lets "show" still report objects of a scene that was
        // left; Show marks them destroyed. A missing name raises ArgumentException, which Run
        // catches and prints.
        GameObject found = Host.liveObjects.LastOrDefault(o => o.name == name) ?? Host.unloaded.LastOrDefault(o => o.name == name);
        if (found == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return found;
    }

    public void Wait(float seconds)
    {
        // The result is rounded to whole frames. For example, 1 s gives 50 frames, while 0.01 s
        // gives 0.5, which Math.Round takes to the even value 0, so no frame runs. Negative waits
        // run nothing, and a quit stops the loop early.
        int frames = (int)Math.Round(seconds / FrameLength);
        for (int i = 0; i < frames && !Host.quitRequested; i++)
        {
            Host.Frame(FrameLength);
        }
    }

    public void Run(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so a blank
        // line yields no words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // The guards check the word count, so a known command with the wrong number of words
            // falls to default and prints the usage.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "click" when words.Length >= 3:
                    Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key" when words.Length == 2:
                    // Key names are matched without regard to case. An unknown name throws
                    // ArgumentException, which is caught below.
                    Host.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "enter" when words.Length == 3:
                    Host.Enter(Find(words[1]).GetComponent<Collider>(), Find(words[2]).GetComponent<Collider>());
                    break;
                case "exit" when words.Length == 3:
                    Host.Exit(Find(words[1]).GetComponent<Collider>(), Find(words[2]).GetComponent<Collider>());
                    break;
                case "wait" when words.Length == 2:
                    // The invariant culture means "0.5" always parses with a dot. A malformed
                    // number throws FormatException, which is caught below.
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show" when words.Length == 2:
                    Console.WriteLine(Show(Find(words[1])));
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException)
        {
            // Only argument and format errors are printed here, and the session then reads the
            // next line.
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// A button press: the public method of that name on the object's scripts, else on the GameObject
    /// itself (such as SetActive), with the argument converted.
    /// </summary>
    private static void Click(GameObject target, string methodName, string argument)
    {
        // Only methods with exactly this many parameters match, either zero or one.
        int count = argument == null ? 0 : 1;
        // The scripts are searched first and the GameObject last, so a script method wins over a
        // same-named GameObject method. Only the first match is invoked.
        foreach (object script in target.GetComponents<MonoBehaviour>().Append<object>(target))
        {
            MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null)
            {
                continue;
            }
            object[] args = count == 0 ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the invoked method arrives wrapped. Printing the
                // inner exception shows the game's own error, and the session goes on.
                Console.WriteLine(e.InnerException);
            }
            return;
        }
        Console.WriteLine("neither " + target.name + " nor its scripts have " + methodName + " with " + count + " argument(s)");
    }

    private static object Convert(string argument, Type type)
    {
        if (type == typeof(GameObject))
        {
            // A GameObject parameter takes the object of that name. A Component parameter takes
            // the first component of a matching type on that object.
            return Find(argument);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(argument).GetComponents<Component>().First(type.IsInstanceOfType);
        }
        // Any other type goes through ChangeType, so "SetActive true" passes the bool true.
        return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    /// <summary>One line: name, state, and what the object shows or holds.</summary>
    public static string Show(GameObject target)
    {
        var line = new StringBuilder(target.name);
        // Destroyed takes precedence. Otherwise activeInHierarchy decides, so an object under an
        // inactive parent reads inactive even when it is itself active.
        line.Append(!Host.liveObjects.Contains(target) ? " destroyed" : target.activeInHierarchy ? " active" : " inactive");
        Text text = target.GetComponent<Text>();
        if (text != null)
        {
            // Newlines are escaped so each report stays on one line.
            line.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
        }
        Image image = target.GetComponent<Image>();
        if (image != null)
        {
            // A missing sprite prints as an empty name.
            line.Append(" sprite=" + image.sprite?.name + " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.enabled ? "" : " image-disabled"));
        }
        AudioSource audio = target.GetComponent<AudioSource>();
        if (audio != null)
        {
            line.Append(" clip=" + audio.clip?.name + " volume=" + audio.volume + (audio.isPlaying ? " playing" : ""));
        }
        // Only cameras, animators and colliders are listed, each marked on or off.
        foreach (Behaviour part in target.GetComponents<Behaviour>().Where(b => b is Camera || b is Animator || b is Collider))
        {
            line.Append(" " + part.GetType().Name.ToLowerInvariant() + (part.enabled ? "-on" : "-off"));
        }
        Animator animator = target.GetComponent<Animator>();
        if (animator?.runtimeAnimatorController != null)
        {
            line.Append(" controller=" + animator.runtimeAnimatorController.name);
        }
        AICharacterControl pedestrian = target.GetComponent<AICharacterControl>();
        if (pedestrian != null)
        {
            line.Append(" health=" + pedestrian.health);
        }
        VehicleController vehicle = target.GetComponent<VehicleController>();
        if (vehicle != null)
        {
            line.Append(" texture=" + vehicle.vehicleBodyMtr.mainTexture?.name);
        }
        // The position is in world coordinates and the rotation is given as Euler angles.
        line.Append(" position=" + target.transform.position + " rotation=" + target.transform.eulerAngles);
        return line.ToString();
    }
}
