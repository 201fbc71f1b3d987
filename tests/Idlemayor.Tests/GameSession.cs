using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Com.Talletor.Idlemayor.Main.Context;
using Minic.DI;
using Ralviria.Unity.MVC.Context;
using UnityEngine;
using UnityEngine.UI;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Plays the game as the example host does: the engine stand-in reset, the project's scene
    /// built, frames run, and the player's clicks and taps; models are read from the context.
    /// </summary>
    internal sealed class GameSession
    {
        public const float FRAME = 1f / 30f;

        public readonly string DataPath;
        public readonly GameObject ContextObject;

        /// <summary>Starts the game over the given save folder (a new one when null).</summary>
        public GameSession(string dataPath = null)
        {
            DataPath = dataPath ?? Directory.CreateTempSubdirectory("idlemayor").FullName;
            Environment.SetEnvironmentVariable("IDLEMAYOR_DATA_PATH", DataPath);
            StandInHost.Reset();
            ContextObject = IdlemayorScene.Build();
            Frames(30);
        }

        public T Get<T>()
        {
            MVCContext context = ContextObject.GetComponent<IdlemayorContextView>().Context;
            IInjector injector = (IInjector)typeof(MVCContext).GetField("_Injector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(context);
            return injector.GetInstance<T>();
        }

        /// <summary>Runs frames of game time (tweens, input, updates).</summary>
        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                StandInHost.RunFrame(FRAME);
            }
        }

        /// <summary>Runs frames while real time passes (the simulation and VM waits use the clock).</summary>
        public void Wait(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                StandInHost.RunFrame(FRAME);
                Thread.Sleep(5);
            }
        }

        public static string PathOf(GameObject gameObject)
        {
            var names = new List<string>();
            for (Transform transform = gameObject.transform; transform != null; transform = transform.parent)
            {
                names.Insert(0, transform.gameObject.name);
            }
            return string.Join("/", names);
        }

        public IEnumerable<GameObject> Active(string pathSuffix)
        {
            return StandInHost.GameObjects.Where(gameObject => gameObject.activeInHierarchy && PathOf(gameObject).EndsWith(pathSuffix)).ToList();
        }

        /// <summary>The texts on the screen, one "path: text" a line.</summary>
        public string Screen()
        {
            return string.Join("\n", Active("").Select(gameObject => gameObject.GetComponent<Text>())
                .Where(text => text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                .Select(text => PathOf(text.gameObject) + ": " + text.text));
        }

        public string Text(string pathSuffix)
        {
            return Active(pathSuffix).Select(gameObject => gameObject.GetComponent<Text>()).First(text => text != null).text;
        }

        /// <summary>Clicks the active, interactable button whose path ends with the suffix.</summary>
        public void Click(string pathSuffix)
        {
            Button button = Active(pathSuffix).Select(gameObject => gameObject.GetComponent<Button>())
                .FirstOrDefault(candidate => candidate != null && candidate.enabled && candidate.interactable);
            if (button == null)
            {
                throw new InvalidOperationException("No active button at " + pathSuffix + "\n" + Screen());
            }
            button.onClick.Invoke();
            Frames(30);
        }

        /// <summary>Taps the screen where the world object is seen.</summary>
        public void Tap(GameObject target)
        {
            Vector2 position = Camera.main.WorldToScreenPoint(target.transform.position);
            StandInHost.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Began });
            StandInHost.RunFrame(FRAME);
            StandInHost.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended });
            StandInHost.RunFrame(FRAME);
            Frames(30);
        }
    }
}
