using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using Com.Talletor.Idlemayor.Main.Context;
using UnityEngine;
using UnityEngine.UI;

// The host's part, as the Unity player does it: reset the engine, build the project's scene, run
// frames at about 30 a second of real time, and between frames carry out the commands typed on
// standard input, one a line. End of input quits like the quit command.
const double FRAME_SECONDS = 1.0 / 30.0;

StandInHost.Reset();
IdlemayorScene.Build();

var lines = new ConcurrentQueue<string>();
new Thread(() =>
{
    string typed;
    while ((typed = Console.ReadLine()) != null)
    {
        lines.Enqueue(typed);
    }
    lines.Enqueue(null);
}) { IsBackground = true }.Start();

var touches = new List<Touch>();
var nextTouches = new List<Touch>();
var fingers = new Dictionary<int, Vector2>();
var clock = Stopwatch.StartNew();
double lastFrame = 0, waitUntil = 0;

while (true)
{
    double frameStart = clock.Elapsed.TotalSeconds;
    StandInHost.SetTouches(touches.ToArray());
    StandInHost.RunFrame((float)(frameStart - lastFrame));
    lastFrame = frameStart;
    touches = nextTouches;
    nextTouches = new List<Touch>();

    // A touch command takes the coming frame, so the commands after it wait for the next one.
    while (touches.Count == 0 && clock.Elapsed.TotalSeconds >= waitUntil && lines.TryDequeue(out string line))
    {
        if (line == null)
        {
            StandInHost.SendApplicationQuit();
            return;
        }
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            continue;
        }
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                waitUntil = clock.Elapsed.TotalSeconds + Number(1);
                break;
            case "look":
                Look();
                break;
            case "click":
                string suffix = line.Substring(line.IndexOf("click") + 5).Trim();
                // A trailing number picks the Nth of the buttons that share the path.
                int nth = 1;
                if (words.Length > 2 && int.TryParse(words[^1], out int number))
                {
                    nth = number;
                    suffix = suffix.Substring(0, suffix.Length - words[^1].Length).TrimEnd();
                }
                Button button = Active().Where(gameObject => PathOf(gameObject).EndsWith(suffix))
                    .Select(gameObject => gameObject.GetComponent<Button>())
                    .Where(candidate => candidate != null && candidate.enabled && candidate.interactable)
                    .Skip(nth - 1).FirstOrDefault();
                if (button != null)
                {
                    button.onClick.Invoke();
                }
                else
                {
                    Console.WriteLine("no active button at " + suffix);
                }
                break;
            case "tap":
                touches.Add(Finger(0, new Vector2(Number(1), Number(2)), TouchPhase.Began));
                nextTouches.Add(Finger(0, new Vector2(Number(1), Number(2)), TouchPhase.Ended));
                break;
            case "down":
                fingers[(int)Number(1)] = new Vector2(Number(2), Number(3));
                touches.Add(Finger((int)Number(1), fingers[(int)Number(1)], TouchPhase.Began));
                break;
            case "move":
                fingers[(int)Number(1)] = new Vector2(Number(2), Number(3));
                touches.Add(Finger((int)Number(1), fingers[(int)Number(1)], TouchPhase.Moved));
                break;
            case "up":
                if (fingers.Remove((int)Number(1), out Vector2 lifted))
                {
                    touches.Add(Finger((int)Number(1), lifted, TouchPhase.Ended));
                }
                break;
            case "pause":
                StandInHost.SendApplicationPause(true);
                break;
            case "resume":
                StandInHost.SendApplicationPause(false);
                break;
            case "quit":
                StandInHost.SendApplicationQuit();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    double rest = FRAME_SECONDS - (clock.Elapsed.TotalSeconds - frameStart);
    if (rest > 0)
    {
        Thread.Sleep(TimeSpan.FromSeconds(rest));
    }
}

static Touch Finger(int id, Vector2 position, TouchPhase phase)
{
    return new Touch { fingerId = id, position = position, phase = phase };
}

static IEnumerable<GameObject> Active()
{
    return StandInHost.GameObjects.Where(gameObject => gameObject.activeInHierarchy).ToList();
}

static string PathOf(GameObject gameObject)
{
    var names = new List<string>();
    for (Transform transform = gameObject.transform; transform != null; transform = transform.parent)
    {
        names.Insert(0, transform.gameObject.name);
    }
    return string.Join("/", names);
}

// Prints what a player would see: the texts shown, the buttons to press, and where on the screen
// the world's tappable colliders are.
static void Look()
{
    foreach (GameObject gameObject in Active())
    {
        Text text = gameObject.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            Console.WriteLine("text   " + PathOf(gameObject) + ": " + text.text.Replace("\n", "\\n"));
        }
    }
    foreach (GameObject gameObject in Active())
    {
        Button button = gameObject.GetComponent<Button>();
        if (button != null && button.enabled)
        {
            Console.WriteLine("button " + PathOf(gameObject) + (button.interactable ? "" : " (not interactable)"));
        }
    }
    foreach (GameObject gameObject in Active())
    {
        Collider2D collider = gameObject.GetComponent<Collider2D>();
        if (collider != null && collider.enabled)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "tap    {0} at {1:0} {2:0}", PathOf(gameObject), screen.x, screen.y));
        }
    }
}
