// Starts the game in "loading", then reads one command a line until input ends: `wait SECONDS` runs the game that
// long, any other word presses that button of the current scene. The screen is printed after each command.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        PlayerPrefs.file = "playerprefs.txt";
        Host.Start("loading");
        Console.WriteLine(Host.Screen());
        while (SceneManager.GetActiveScene().name == "loading") Engine.Frame();
        Engine.Frame();
        Console.WriteLine(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                Engine.Run(seconds);
            else
                Host.Press(words[0]);
            Console.WriteLine(Host.Screen());
        }
    }
}
