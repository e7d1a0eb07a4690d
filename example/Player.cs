// The Unity player's part: it loads the scene, runs its frames at 60 a second of game time and turns
// the player's actions into the pointer, the keys and the taps of the scene's buttons and triggers.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    const int FramesPerSecond = 60;
    /// <summary>
    /// This is the object of the last press, cleared by release; a release with no press before it
    /// calls no Up.
    /// </summary>
    GameObject pressed;

    public Player()
    {
        // With a fixed step, each Step adds 1/60 second to game time, however long it really
        // takes.
        Time.deltaTime = 1f / FramesPerSecond;
        Input.SetMouseButton(false);
        SceneManager.AddScene(DentistScene.Name, DentistScene.Build);
        // LoadScene only queues the scene; the Step after it builds the scene and runs the first
        // Awake, Start and Update.
        SceneManager.LoadScene(DentistScene.Name);
        PlayerLoop.Step();
    }

    /// <summary>Plays one action; each takes a frame, a wait as many as its seconds hold.</summary>
    public void Do(string action)
    {
        // Empty entries are dropped, so extra spaces do no harm, but an object name that holds a
        // space cannot be given.
        string[] words = action.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                GameObject clicked = PointAt(argument);
                // The button goes down and up before Click is called, and Click runs only on an
                // object that took the tap.
                Input.SetMouseButton(true);
                Input.SetMouseButton(false);
                clicked?.GetComponent<Tap>()?.Click?.Invoke(clicked);
                break;
            case "press":
                pressed = PointAt(argument);
                Input.SetMouseButton(true);
                pressed?.GetComponent<Tap>()?.Down?.Invoke(pressed);
                break;
            case "move":
                // Two numbers are read as world x and y; float.Parse throws on text that is not a
                // number.
                if (words.Length > 2)
                    MovePointer(new Vector3(Number(words[1]), Number(words[2]), 0));
                else if (Find(argument) is GameObject target)
                    MovePointer(target.transform.position);
                else
                    Console.WriteLine("no object named " + argument);
                break;
            case "release":
                Input.SetMouseButton(false);
                pressed?.GetComponent<Tap>()?.Up?.Invoke(pressed);
                pressed = null;
                break;
            case "key":
                // Key names match without regard to case, so space and Space name the same key.
                if (Enum.TryParse(argument, true, out KeyCode key))
                    Input.PressKey(key);
                else
                    Console.WriteLine("no key " + argument);
                break;
            case "wait":
                // The loop starts at 1 because the Step after the switch makes the last frame.
                // wait 0.5 rounds to 30 frames, 29 here and one after; wait 0 still takes that one
                // frame.
                for (int frame = 1; frame < Math.Round(Number(argument) * FramesPerSecond); frame++)
                    PlayerLoop.Step();
                break;
            case "look":
                Console.WriteLine(Describe(argument));
                break;
            case "":
                // A blank line returns before the Step, so it costs no frame.
                return;
            default:
                Console.WriteLine("unknown action: " + action);
                break;
        }
        PlayerLoop.Step();
    }

    /// <summary>The scene's objects of that name, in hierarchy order.</summary>
    public static List<GameObject> FindAll(string name)
    {
        List<GameObject> found = new List<GameObject>();
        // Roots come in creation order, and Collect walks depth first with parents before their
        // children, so matches follow creation order within each parent.
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            Collect(root.transform, name, found);
        return found;
    }

    public static GameObject Find(string name)
    {
        List<GameObject> found = FindAll(name);
        return found.Count == 0 ? null : found[0];
    }

    static void Collect(Transform transform, string name, List<GameObject> found)
    {
        if (transform.gameObject.name == name)
            found.Add(transform.gameObject);
        for (int i = 0; i < transform.childCount; i++)
            Collect(transform.GetChild(i), name, found);
    }

    /// <summary>Moves the pointer onto the first object of that name that takes a tap, as Unity's event
    /// system would: active in the hierarchy, its Image a raycast target and its Button enabled.</summary>
    static GameObject PointAt(string name)
    {
        List<GameObject> named = FindAll(name);
        // A missing component does not block the tap: an object with no Image and no Button takes
        // it whenever it is active in the hierarchy.
        GameObject taker = named.Find(obj => obj.activeInHierarchy
            && (obj.GetComponent<Image>() == null || obj.GetComponent<Image>().raycastTarget)
            && (obj.GetComponent<Button>() == null || obj.GetComponent<Button>().enabled));
        if (named.Count == 0)
            Console.WriteLine("no object named " + name);
        else if (taker == null)
            Console.WriteLine("nothing took the tap on " + name);
        // The pointer still moves onto the first named object when none takes the tap, but null is
        // returned, so no Tap action runs.
        if (named.Count > 0)
            MovePointer((taker ?? named[0]).transform.position);
        return taker;
    }

    static void MovePointer(Vector3 world)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>
    /// The invariant culture reads 1.5 with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static string Describe(string name)
    {
        // Only the first object of that name is described.
        GameObject obj = Find(name);
        if (obj == null)
            return "no object named " + name;
        string state = $"{name}: active {obj.activeInHierarchy}, position {obj.transform.position}";
        if (obj.GetComponent<Animator>() is Animator animator)
            state += ", animator " + (animator.state ?? "none");
        if (obj.GetComponent<Image>() is Image image)
            state += FormattableString.Invariant($", alpha {image.color.a:F2}, fill {image.fillAmount:F2}, sprite {image.sprite?.name ?? "none"}, raycastTarget {image.raycastTarget}");
        if (obj.GetComponent<ParticleSystem>() is ParticleSystem particles)
            state += ", particle playing " + particles.isPlaying;
        return state;
    }
}
