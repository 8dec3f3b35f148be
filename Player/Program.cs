// The host's part: registers the scenes, loads the intro, then reads commands from standard
// input, one a line, runs frames and hands the player's presses in, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(0);
Host.Frame();
// A scene that a command leaves shows its last screen first.
Host.leaving = PrintScreen;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float seconds = 0;
    bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
    if (timed && words[0] == "wait")
        Host.Run(seconds);
    else if (timed && words[0] == "hold")
    {
        EventTrigger trigger = Shown<EventTrigger>();
        trigger?.OnPointerDown(new BaseEventData());
        Host.Run(seconds);
        trigger?.OnPointerUp(new BaseEventData());
    }
    else if (words.Length == 1 && words[0] == "click")
    {
        Shown<Button>()?.onClick.Invoke();
        Host.leaving = null;
        Host.Frame();
        Host.leaving = PrintScreen;
    }
    else
    {
        Console.WriteLine("commands: wait S (run S seconds) | hold S (hold the button S seconds) | click (restart)");
        continue;
    }
    PrintScreen();
}

// The active objects in hierarchy order.
static IEnumerable<GameObject> Active(Transform t)
{
    if (!t.gameObject.activeSelf)
        return Enumerable.Empty<GameObject>();
    return Enumerable.Range(0, t.childCount).SelectMany(i => Active(t.GetChild(i))).Prepend(t.gameObject);
}

static T Shown<T>() where T : Component
{
    return Host.Roots().SelectMany(r => Active(r.transform)).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
}

static void PrintScreen()
{
    Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
    foreach (GameObject go in Host.Roots().SelectMany(r => Active(r.transform)))
    {
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        if (text != null && text.enabled)
            Console.WriteLine(go.name + ": " + text.text);
        if (image != null && image.enabled && image.sprite != null)
            Console.WriteLine(go.name + ": [" + image.sprite.name + "]");
    }
}
