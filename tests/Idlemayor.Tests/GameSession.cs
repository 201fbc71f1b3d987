using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Com.Talletor.Idlemayor.Game.Views;
using Com.Talletor.Idlemayor.Main.Context;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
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

        /// <summary>Runs the game until the condition holds (tutorial steps wait on real time).</summary>
        public void Until(Func<bool> condition, double seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Timed out\n" + Screen());
                }
                Wait(0.1);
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

        /// <summary>
        /// Clicks the active, interactable button whose path ends with the suffix, then runs the
        /// frames (none to watch what follows the click).
        /// </summary>
        public void Click(string pathSuffix, int frames = 30)
        {
            Button button = Active(pathSuffix).Select(gameObject => gameObject.GetComponent<Button>())
                .FirstOrDefault(candidate => candidate != null && candidate.enabled && candidate.interactable);
            if (button == null)
            {
                throw new InvalidOperationException("No active button at " + pathSuffix + "\n" + Screen());
            }
            button.onClick.Invoke();
            Frames(frames);
        }

        /// <summary>Clicks each button in turn once it shows.</summary>
        public void ClickWhenShown(params string[] pathSuffixes)
        {
            foreach (string pathSuffix in pathSuffixes)
            {
                Until(() => Active(pathSuffix).Any());
                Click(pathSuffix);
            }
        }

        /// <summary>Waits for the tutorial's pointer (shown once its step waits for the player).</summary>
        public void WaitForPointer()
        {
            Until(() => Active("Tutorial_OverlayView(Clone)/_PointerContainer").Any());
        }

        public void ClickWhenPointed(string pathSuffix)
        {
            WaitForPointer();
            Click(pathSuffix);
        }

        /// <summary>
        /// Plays the Intro on a new game through the real buttons up to City Hall's new-building
        /// popup: continue, tap the first service slot (column 1, row 1), pick City Hall.
        /// </summary>
        public void PlayIntroToTheNewBuildingPopup()
        {
            ClickWhenShown("_ContinueButton");
            WaitForPointer();
            Tap(Active("EmptyBuildingNode(Clone)").First(node => node.GetComponent<NodeViewScript>().Column == 1 && node.GetComponent<NodeViewScript>().Row == 1));
            ClickWhenPointed("ConstructionItem(Clone)");
            WaitForPointer();
        }

        /// <summary>
        /// Plays the Intro to its end: City Hall built and upgraded once; the upgrade popup stays open.
        /// </summary>
        public void PlayIntro()
        {
            PlayIntroToTheNewBuildingPopup();
            ClickWhenPointed("_BuildButton");
            ClickWhenPointed("_UpgradeButton");
            Until(() => Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.Intro));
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

        private static Touch Finger(int id, float x, TouchPhase phase)
        {
            return new Touch { fingerId = id, position = new Vector2(x, 960), phase = phase };
        }

        /// <summary>
        /// One finger dragged by dx from the centre, or (spread set) two fingers each moved
        /// outward by spread, in ten steps, then lifted.
        /// </summary>
        public void Drag(float dx, float spread = 0)
        {
            for (int step = 0; step <= 11; step++)
            {
                TouchPhase phase = step == 0 ? TouchPhase.Began : step == 11 ? TouchPhase.Ended : TouchPhase.Moved;
                float part = Math.Min(step, 10) / 10f;
                StandInHost.SetTouches(spread == 0
                    ? new[] { Finger(0, 540 + dx * part, phase) }
                    : new[] { Finger(0, 440 - spread * part, phase), Finger(1, 640 + spread * part, phase) });
                StandInHost.RunFrame(FRAME);
            }
            Frames(30);
        }
    }
}
