using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part. It loads "Main Menu", then plays each line of standard
/// input: `click method [argument]` presses a UI button; any other line is one frame of held
/// names and Axis=value pairs, repeated when it begins with a number.
/// </summary>
public static class Program {

    static bool quit;
    static string shownBoxes = "";

    public static void Main() {
        Application.quitting += () => quit = true;
        Scenes.Load("Main Menu");
        Show();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            Play(line);
            Show();
        }
    }

    public static void Play(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.FirstOrDefault() == "click") {
            // The press takes one frame with nothing held.
            Click(words[1], words.Skip(2).ToArray());
            Play("");
            return;
        }
        int frames = words.Length > 0 && int.TryParse(words[0], out var count) ? count : 0;
        if (frames > 0) words = words[1..];
        else frames = 1;
        Input.Set(words.Where(w => !w.Contains('=')),
            words.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0].Replace('_', ' '), w => float.Parse(w.Split('=')[1], CultureInfo.InvariantCulture)));
        for (int i = 0; i < frames && !quit; i++) Engine.RunFrame();
    }

    // Calls the public method on the first component of the scene that has it, as a UI button does.
    static void Click(string method, object[] arguments) {
        foreach (var component in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
            var found = component.GetType().GetMethod(method, arguments.Select(a => a.GetType()).ToArray());
            if (found != null) {
                found.Invoke(component, arguments);
                return;
            }
        }
        Console.WriteLine("No component has " + method);
    }

    static void Show() {
        var boxes = string.Join("\n", GUI.boxes);
        if (boxes != shownBoxes && boxes != "") Console.WriteLine(boxes);
        shownBoxes = boxes;
        var player = GameObject.FindGameObjectWithTag("player");
        var view = "[" + SceneManager.GetActiveScene().name + "]";
        if (player != null) {
            var camera = UnityEngine.Object.FindObjectsOfType<Camera>()[0];
            double pitch = Math.Asin(Math.Clamp(-camera.transform.forward.y, -1, 1)) * 180 / Math.PI + 0.0;
            view += " player " + player.transform.position + " facing " + player.transform.forward + " pitch " + pitch.ToString("F1", CultureInfo.InvariantCulture)
                + " weapon " + player.GetComponent<WeaponManager>().getCurrentWeapon()?.weaponName;
        }
        Console.WriteLine(view + " cursor " + (Cursor.visible ? "shown " : "hidden ") + Cursor.lockState + " time " + Time.timeScale
            + " enemies " + GameObject.FindGameObjectsWithTag("enemy").Length + " tanks " + GameObject.FindGameObjectsWithTag("tank").Length);
    }
}
