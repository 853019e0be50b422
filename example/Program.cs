/*
 * Plays the game as a text console. After Game.New, each line read from standard input is split on
 * spaces and passed to Run, which turns it into input frames, timed runs, clicks, slider or toggle
 * changes, a readout of the scene, or a quit. Blank lines and lines starting with # are skipped.
 * Reading stops at the end of input or once Host.Quitting is true, and ending on end of input
 * still calls Application.Quit.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

// Starts the game at the menu and plays it from the player's typed input, one command a line
public static class Program
{
    public static void Main()
    {
        Game.New();
        Console.WriteLine("Wonderland Confectionery. Commands: press KEY, hold KEY SECONDS, wait SECONDS, click NAME, slide NAME VALUE, toggle NAME on|off, look, quit");
        string line;
        // The Quitting test comes before the read, so no further line is read once quitting has
        // begun; ReadLine gives null at the end of input.
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && !words[0].StartsWith("#"))
            {
                Run(words);
            }
        }
        if (!Host.Quitting)
        {
            Application.Quit(); // the window closes
        }
    }

    private static void Run(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : "";
        // wait takes its seconds from the second word, while hold and slide take theirs from the
        // third: "hold W 2" gives "2" and "wait 0.5" gives "0.5". A missing word gives "", which
        // then fails to parse.
        string numberText = words[0] == "wait" ? arg : words.Length > 2 ? words[2] : "";
        float number = 0;
        // Only wait, hold and slide need a number, and a bad one skips the command. The invariant
        // culture reads "0.5" as a half whatever the machine's locale.
        if ((words[0] == "wait" || words[0] == "hold" || words[0] == "slide") && !float.TryParse(numberText, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            Console.WriteLine("Not a number in: " + string.Join(" ", words));
            return;
        }
        switch (words[0])
        {
            case "press":
            case "hold":
                // A single digit becomes the top-row key name, so "press 1" looks up Alpha1. The
                // match ignores case, so "space" finds Space. KeyCode.None is refused like an
                // unknown name.
                if (!Enum.TryParse(arg.Length == 1 && char.IsDigit(arg[0]) ? "Alpha" + arg : arg, true, out KeyCode key) || key == KeyCode.None)
                {
                    Console.WriteLine("No key " + arg);
                }
                else if (words[0] == "press")
                {
                    Host.Frame(key);
                    Host.Frame(); // let go, so that the next press is a new one
                }
                else
                {
                    Host.Run(number, key);
                }
                break;
            case "wait":
                Host.Run(number);
                break;
            case "click":
                if (!Host.Click(arg))
                {
                    Console.WriteLine("No button to click named " + arg);
                }
                // One frame runs whether or not a button was found.
                Host.Frame();
                break;
            case "slide":
                Report(Host.Slide(arg, number), "slider", arg);
                break;
            case "toggle":
                // Only a third word of exactly "on" switches the toggle on; "On", "off" or no
                // third word all mean off.
                Report(Host.Toggle(arg, words.Length > 2 && words[2] == "on"), "toggle", arg);
                break;
            case "look":
                Look();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Unknown command " + words[0]);
                break;
        }
    }

    private static void Report(bool found, string what, string name)
    {
        if (!found)
        {
            Console.WriteLine("No " + what + " named " + name);
        }
    }

    // What is on screen and heard: texts, images, buttons, sliders, toggles and playing sounds of the active
    // objects, the music's snapshot, and where the player and the creatures are
    private static void Look()
    {
        Console.WriteLine("Scene " + Host.SceneIndex);
        // The music snapshot is printed only in scene 1, and only once the mixer has been sent to
        // a snapshot.
        if (Host.SceneIndex == 1 && Game.Assets.mixer.currentSnapshot != null)
        {
            Console.WriteLine("  Music snapshot: " + Game.Assets.mixer.currentSnapshot.name);
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Console.WriteLine("  Player at " + player.transform.position + ", scale " + player.transform.localScale);
        }
        foreach (GameObject creature in GameObject.FindGameObjectsWithTag("Creature"))
        {
            Console.WriteLine("  " + creature.name + " at " + creature.transform.position + ", scale " + creature.transform.localScale);
        }
        // Inactive objects, including those under an inactive parent, print nothing, not even
        // their sounds.
        foreach (GameObject g in Host.Objects)
        {
            if (!g.activeInHierarchy)
            {
                continue;
            }
            foreach (AudioSource source in g.GetComponents<AudioSource>().Where(s => s.enabled && s.isPlaying))
            {
                Console.WriteLine("  " + g.name + " plays " + source.clip.name + ", volume " + source.volume.ToString(CultureInfo.InvariantCulture));
            }
            // A Text component's text is taken first. TextMeshPro's visibleText is used only when
            // there is no Text component or its text is null.
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.visibleText;
            if (!string.IsNullOrEmpty(text))
            {
                Console.WriteLine("  " + g.name + ": " + text);
            }
            Button button = g.GetComponent<Button>();
            Sprite sprite = g.GetComponent<Image>()?.sprite;
            // An object with a button reports only whether it is clickable, even if it also has an
            // image. It counts as clickable only when the button is both enabled and interactable.
            if (button != null)
            {
                Console.WriteLine("  [" + g.name + "] " + (button.enabled && button.interactable ? "clickable" : "not clickable"));
            }
            else if (sprite != null)
            {
                Console.WriteLine("  " + g.name + " shows " + sprite.name);
            }
            if (g.GetComponent<Slider>() != null)
            {
                Console.WriteLine("  " + g.name + " slider at " + g.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
            }
            if (g.GetComponent<Toggle>() != null)
            {
                Console.WriteLine("  " + g.name + " toggle " + (g.GetComponent<Toggle>().isOn ? "on" : "off"));
            }
        }
    }
}
