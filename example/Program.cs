// The host's part: loads the scene (one object carrying the start component), then reads standard
// input line by line: "wait SECONDS" (frames of 1/60 s), "key NAME" (S, W, DownArrow or UpArrow
// pressed for one frame), "click PATH" (a tap on the Button at that object path, as "StartWindow/Button").
// After each line it prints the text of every active Text.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

new GameObject("Scene").AddComponent<GameStart>();
Host.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    if (words[0] == "wait")
    {
        for (int frame = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frame > 0; frame--)
        {
            Host.Frame();
        }
    }
    else if (words[0] == "key")
    {
        Host.Frame(Enum.Parse<KeyCode>(words[1]));
    }
    else if (words[0] == "click")
    {
        Button button = GameObject.Find(words[1])?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("No button at " + words[1]);
        }
        else
        {
            button.onClick.Invoke();
        }
    }
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
    {
        Console.WriteLine("[" + text.name + "] " + text.text);
    }
}
