// The host's part at run time: the current scene's objects and buttons (what each button's onClick or EventTrigger
// calls), a press as a player's tap, and the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The current scene's objects by name, prefabs included.</summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, (GameObject target, Action press)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>Loads the scene at the end of one frame; the next frame runs its Start.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    internal static void Clear()
    {
        objects.Clear();
        buttons.Clear();
    }

    internal static void Button(string command, GameObject target, Action press) => buttons[command] = (target, press);

    /// <summary>
    /// Presses a button as a tap would, then runs the game for the fifth of a second that a tap takes; a hidden or not
    /// interactable button refuses.
    /// </summary>
    public static bool Press(string command)
    {
        string refused = !buttons.TryGetValue(command, out var button) ? "there is no button '" + command + "' here"
            : !button.target.activeInHierarchy ? "'" + command + "' is hidden"
            : Locked(button.target) ? "'" + command + "' is not interactable"
            : null;
        if (refused != null)
        {
            Console.WriteLine("Refused: " + refused + ".");
            return false;
        }
        button.press();
        Engine.Run(0.2f);
        return true;
    }

    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            var shown = UnityEngine.Object.FindObjectsOfType<Component>().Where(c => CanvasOf(c.transform) == canvas.transform)
                .Select(c => c is Text t ? c.gameObject.name + " \"" + t.text + "\"" : c is Image i ? c.gameObject.name + " [" + i.sprite + "]" : null)
                .Where(s => s != null)
                .Concat(buttons.Where(b => b.Value.target.activeInHierarchy && CanvasOf(b.Value.target.transform) == canvas.transform)
                    .Select(b => "<" + b.Key + (Locked(b.Value.target) ? " (locked)>" : ">")));
            screen.AppendLine(canvas.gameObject.name + ": " + string.Join(" | ", shown));
        }
        var road = UnityEngine.Object.FindObjectsOfType<Renderer>().Select(r => "" + r.material.mainTexture).ToList();
        var sprites = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => Math.Abs(s.transform.position.y) <= 10)
            .Select(s => s.gameObject.name + " " + s.transform.position + Tilt(s.transform.parent ?? s.transform) + " [" + s.sprite + "]");
        var world = (road.Any() ? new[] { "road " + string.Join("/", road) } : new string[0]).Concat(sprites);
        if (world.Any()) screen.AppendLine("world: " + string.Join(" | ", world));
        return screen.ToString();
    }

    static bool Locked(GameObject target) => target.GetComponent<Button>()?.interactable == false;

    static string Tilt(Transform t) =>
        Math.Abs(t.rotation.eulerAngles.z) < 0.5f ? "" : " tilted " + t.rotation.eulerAngles.z.ToString("0");

    static Transform CanvasOf(Transform t)
    {
        while (t != null && t.GetComponent<Canvas>() == null) t = t.parent;
        return t;
    }
}
