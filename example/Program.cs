/*
 * Runs the game from standard input. It opens the Menu, prints a one-line description of the
 * screen, then reads commands until input ends or Application.Quit is seen. A line is either
 * "click NAME", which presses a button of the current scene and steps one frame, or a frame count
 * followed by inputs to hold for that many frames. Each accepted line first releases all input, so
 * nothing held carries over from the line before. A line that fits neither form is reported on
 * standard error and touches no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: plays the scenes from typed input a line at a time and prints what the screen
/// shows after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Only Player1 or Player2 with one of the four controls matches, e.g. Player2Dash; any other
    /// name makes the whole line unreadable.
    /// </summary>
    private static readonly Regex InputName = new Regex("^Player[12](Horizontal|Vertical|Attack|Dash)$");

    public static void Main()
    {
        Scenes.Open("Menu");
        Console.WriteLine(Describe());
        string line;
        // Host.Step stops early once Quit is called, so this check ends the loop before another
        // line is read.
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, float> held = new Dictionary<string, float>();
            // A button name missing from the current scene's Buttons falls through, fails to parse
            // as a frame count, and is reported.
            if (words.Length == 2 && words[0] == "click" && Scenes.Buttons.TryGetValue(words[1], out Action click))
            {
                Host.ReleaseInput();
                click();
                Step(1);
            }
            else if (words.Length > 0 && int.TryParse(words[0], out int frames) && frames > 0
                && words.Skip(1).All(word => TryRead(word, held)))
            {
                Host.ReleaseInput();
                // held is built fresh for each line and only used when every word parsed; a
                // repeated name keeps its last value.
                foreach (KeyValuePair<string, float> input in held)
                {
                    Host.SetInput(input.Key, input.Value);
                }
                Step(frames);
            }
            else
            {
                Console.Error.WriteLine("can't read: " + line);
            }
        }
        if (Host.QuitCalled)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// NAME or NAME=VALUE; a bare name is held, or 1 for an axis.
    /// </summary>
    private static bool TryRead(string word, Dictionary<string, float> held)
    {
        // Example: "Player1Horizontal=-0.5" splits into two parts and holds -0.5; "Player1Attack"
        // holds 1; "Player1Attack=1=2" has three parts and fails.
        string[] parts = word.Split('=');
        float value = 1;
        if (!InputName.IsMatch(parts[0]) || parts.Length > 2
            || (parts.Length == 2 && !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)))
        {
            return false;
        }
        held[parts[0]] = value;
        return true;
    }

    private static void Step(int frames)
    {
        Host.Step(frames);
        Console.WriteLine(Describe());
    }

    /// <summary>
    /// One line: the scene, and in the Arena the fighters, the scores, the markers lit and the
    /// camera.
    /// </summary>
    private static string Describe()
    {
        // Outside the Arena only the scene name is printed, because the Arena fields in Scenes
        // still point at the last Arena's objects after it is gone.
        if (Scenes.Current != "Arena")
        {
            return Scenes.Current;
        }
        return string.Format(CultureInfo.InvariantCulture,
            "Arena | {0} | {1} | score {2}-{3} | markers {4}-{5} | camera x={6:0.00} size={7:0.00}",
            Fighter(Scenes.Player1), Fighter(Scenes.Player2), GM.GetPlayerScore(1), GM.GetPlayerScore(2),
            Scenes.Ui.player1Score.Count(m => m.activeSelf), Scenes.Ui.player2Score.Count(m => m.activeSelf),
            Scenes.Camera.transform.position.x, Scenes.Camera.orthographicSize);
    }

    private static string Fighter(CharacterMotor fighter)
    {
        // A flag the Animator was never given reads false, so a fighter that has not moved prints
        // as still.
        bool sliding = fighter.lowerBodyAnim.GetComponent<Animator>().GetBool("isSliding");
        return string.Format(CultureInfo.InvariantCulture, "{0} x={1:0.00} guard={2} {3} {4}",
            fighter.gameObject.name, fighter.transform.position.x, fighter.GetComponent<WeaponController>().GetWeaponDirection(),
            sliding ? "sliding" : "still", fighter.gameObject.activeSelf ? "active" : "inactive");
    }
}
