// The start: plays the engine's part. Registers the build's scenes, loads the menu, then runs one
// frame per line of input until the input ends or the game quits, and saves PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(1);
    }

    public static void Run(TextReader input)
    {
        for (string line; !Host.quit && (line = input.ReadLine()) != null;)
            Line(line);
        PlayerPrefs.Save();
    }

    // "[N] KEY…" holds the keys for N frames (one by default); "click NAME" clicks that button and
    // runs a frame; "select NAME N" sets a dropdown; "show" prints the screen.
    public static void Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(" ", words.Skip(1));
        if (words.FirstOrDefault() == "click")
        {
            Host.Click(name);
            Frames(1);
        }
        else if (words.FirstOrDefault() == "select" && words.Length > 2 && int.TryParse(words[^1], out int value))
        {
            if (Host.Active.FirstOrDefault(o => o.name == string.Join(" ", words[1..^1]))?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
                dropdown.value = value;
        }
        else if (line.Trim() == "show")
            Show();
        else
        {
            bool counted = words.Length > 0 && words[0].All(char.IsDigit);
            int frames = counted ? int.Parse(words[0]) : 1;
            var keys = words.Skip(counted ? 1 : 0).Select(w => Enum.TryParse(w, out KeyCode k) ? k : (KeyCode?)null).ToArray();
            if (keys.Contains(null))
                Console.WriteLine("unknown key in: " + line);
            else
                Frames(frames, keys.Select(k => k.Value).ToArray());
        }
    }

    // A frame that loads a scene is followed by that scene's first frame, so that it is on screen.
    static void Frames(int count, params KeyCode[] keys)
    {
        bool loaded = false;
        for (int i = 0; i < count; i++)
            loaded = Host.Frame(keys);
        if (loaded) Host.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var o in Host.Active)
        {
            var p = o.transform.position;
            string screen = $"  {o.name} ({p.x:0.##}, {p.y:0.##})";
            if (o.transform.eulerAngles.z != 0) screen += $" turned {o.transform.eulerAngles.z}";
            if (o.GetComponent<Button>() is Button b && !b.interactable) screen += " locked";
            if (o.GetComponent<Image>() is Image image) screen += $" fill {image.fillAmount}";
            if (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) screen += $" \"{text.text}\"";
            if (o.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) screen += $" value {dropdown.value}";
            Console.WriteLine(screen);
        }
    }
}
