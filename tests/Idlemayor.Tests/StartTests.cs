/*
 * Starts a new game with console output captured, and checks the launch log line, the opening
 * labels, the first two Intro pages, and that quitting writes the settings file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLaunchesANewGameWithTheIntroTutorialAndQuitWritesTheSettings()
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            GameSession game;
            try
            {
                game = new GameSession();
            }
            finally
            {
                // Restored in finally, so a failing start does not leave Console writing to the
                // capture.
                Console.SetOut(console);
            }

            Assert.Contains("[Info] Launching", log.ToString());
            Assert.Equal("$21.50", game.Text("_MoneyLabel"));
            Assert.Equal("$0.00/sec", game.Text("_IncomeRateLabel"));
            Assert.Equal("0", game.Text("_PopulationLabel"));
            Assert.Equal("1", game.Text("_CurrentLevelLabel"));
            Assert.Contains("Welcome to your city", game.Text("_TextContainer/_Text"));

            // The first Intro page waits before its Continue button takes effect.
            game.Wait(2);
            game.Click("_ContinueButton");
            Assert.Contains("Service Slot", game.Text("_TextContainer/_Text"));

            StandInHost.SendApplicationQuit();
            Assert.True(File.Exists(Path.Combine(game.DataPath, "SettingsData.ost")));
        }
    }
}
