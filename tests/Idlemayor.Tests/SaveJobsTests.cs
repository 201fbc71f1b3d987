/*
 * Tests offline earnings, settings, saving and data upgrades across restarts. A restart is a new
 * GameSession on the same DataPath, which loads whatever the previous session wrote there. Pause
 * and quit are sent through StandInHost. Each sequence of events is followed by frames or a wait
 * so that its handlers can run before files and models are checked. Popups that appear after
 * loading, such as offline earnings, are closed with _RedeemButton before the test continues.
 */
using System.IO;
using System.Linq;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Main.Settings.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Ralviria.Unity.UI.Models.Impl;
using Ralviria.Unity.UI.Models.VO;
using Ralviria.Unity.UI.Services.Api;
using Ralviria.Unity.UserData.Models.Impl;
using Ralviria.Unity.UserData.Models.VO;
using Ralviria.Unity.UserData.Services.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Jobs 10 to 12: offline earnings, settings, and save, pause, resume and quit.
    /// </summary>
    public class SaveJobsTests
    {
        [Fact]
        public void OfflineEarningsAfterARestartOrAPauseAreShownAndClaimedOnce()
        {
            // Saves are blocked until the Intro ends.
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            // The quit writes the save, and the 2.2 s wait sets how long the game is away, which
            // the restart shows as offline time.
            StandInHost.SendApplicationQuit();
            game.Wait(2.2);

            game = new GameSession(game.DataPath);
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            Assert.True(simulation.OfflineEarnings > 6);
            // 2.2 s away is shown as 2 or 3 seconds, depending on rounding and the frames in
            // between.
            Assert.Matches("0m [23]s", game.Text("_DurationLabel"));
            Assert.Equal("$" + simulation.OfflineEarnings.ToString("N2"), game.Text("_EarningsLabel"));
            double money = simulation.Money, earnings = simulation.OfflineEarnings;
            long cycles = simulation.StepCounter;
            game.Click("_RedeemButton");
            // The simulation keeps earning 3 per step while the redeem click runs. If StepCounter
            // advanced by 2, Money must equal money + earnings + 6.
            Assert.Equal(money + earnings + 3 * (simulation.StepCounter - cycles), simulation.Money, 6);
            Assert.Equal(0, simulation.OfflineEarnings);
            // The earnings are claimed once: they are reset to 0 and the popup's redeem button is
            // gone.
            Assert.Empty(game.Active("OfflineEarnings_PopupView(Clone)/_RedeemButton"));

            StandInHost.SendApplicationPause(true);
            game.Wait(2.2);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Matches("0m [23]s", game.Text("_DurationLabel"));
            // A pause of the same length also yields offline earnings when the game resumes,
            // without any restart.
            Assert.True(simulation.OfflineEarnings > 6);
        }

        [Fact]
        public void SettingsTogglesAreStoredAtOnceKeptAfterARestartAndSoundOffPlaysNoEffect()
        {
            GameSession game = new GameSession();
            // PlayedClips on the context's AudioSource records every clip played, so sound can be
            // checked by counting.
            AudioSource audio = game.ContextObject.GetComponent<AudioSource>();
            // Opened while the Intro waits on its first page, the settings leave the page waiting.
            game.Until(() => game.Active("_ContinueButton").Any());
            game.Click("_SettingsButton");
            Assert.Equal("SETTINGS", game.Text("Settings_PopupView(Clone)/_Title"));
            Assert.Equal("_UISelectSound", audio.PlayedClips.Last().name);
            // The cheat panel exists but is not active, so it is never listed by Active.
            Assert.False(game.Active("_CheatContainer").Any());

            Toggle(game, "Music").onClick.Invoke();
            Toggle(game, "Sound").onClick.Invoke();
            game.Click("Settings_PopupView(Clone)/_CloseButton");
            int played = audio.PlayedClips.Count;
            game.Click("_SettingsButton");
            game.Get<IUISoundService>().PlayEffectOnObject("UISelect_SoundFX", game.ContextObject);
            // With sound effects off, neither opening settings nor an explicit effect call adds a
            // played clip.
            Assert.Equal(played, audio.PlayedClips.Count);
            // The Intro is still on its first page, so the settings popup did not move it on.
            Assert.Contains("Welcome to your city", game.Text("_TextContainer/_Text"));
            // A pause destroys the open popup, and its blocker does not stay after the resume.
            StandInHost.SendApplicationPause(true);
            game.Frames(30);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Empty(game.Active("PopupBlocker"));

            // No quit: the toggles were written when pressed.
            game = new GameSession(game.DataPath);
            IdlemayorSettingsModel settings = game.Get<IdlemayorSettingsModel>();
            Assert.False(settings.UIBackgroundMusicEnabled);
            Assert.False(settings.UISoundEffectsEnabled);
            game.Click("_SettingsButton");
            // Each toggle now shows _EnableButton, the button that turns the disabled setting back
            // on.
            Assert.Equal("_EnableButton", Toggle(game, "Sound").name);
            Assert.Equal("_EnableButton", Toggle(game, "Music").name);
        }

        /// <summary>The shown button (enable or disable) of the toggle with this label.</summary>
        private static Button Toggle(GameSession game, string label)
        {
            // Single throws unless exactly one active label has this text. Its parent is the
            // toggle item.
            Transform item = game.Active("SettingsToggleItem(Clone)/_Label").Single(text => text.GetComponent<Text>().text == label).transform.parent;
            // Of the active objects named "Button", picks the one that sits directly under that
            // item.
            return game.Active("Button").Single(gameObject => gameObject.transform.parent == item).GetComponent<Button>();
        }

        [Fact]
        public void PauseSavesAndUnloadsResumeAndRestartRestoreTheGameAndResetStartsOver()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            string save = Path.Combine(game.DataPath, "SaveData.sbr");
            game.Get<GameResearchModel>().UpgradeResearch(GameResearchTypes.ProfessionalBookkeeping);
            game.Get<GameRegionModel>().RegionTierPurchased(1);
            // The save is deleted so that its presence after the pause proves the pause wrote it.
            File.Delete(save);

            StandInHost.SendApplicationPause(true);
            game.Frames(2);
            Assert.True(File.Exists(save));
            // While paused, the world is unloaded, including the City Hall node.
            Assert.Empty(game.Active("_NodeContainer/CityHall(Clone)"));
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Single(game.Active("_NodeContainer/CityHall(Clone)"));
            // Resuming shows the offline earnings popup, which is closed here.
            game.Click("_RedeemButton");

            // Quit saves what changed since the last save.
            game.Get<GameResearchModel>().UpgradeResearch(GameResearchTypes.ProfessionalBookkeeping);
            double money = game.Get<GameSimulationModel>().Money;
            StandInHost.SendApplicationQuit();

            game = new GameSession(game.DataPath);
            Assert.Equal(money, game.Get<GameSaveModel>().Money);
            GameBuildingModel buildings = game.Get<GameBuildingModel>();
            // The Intro built and upgraded City Hall once, so the only active building is at level
            // 2.
            Assert.Equal(2, buildings.GetActiveBuildingNodes().Single().Data.BuildingLevel);
            Assert.Equal(BuildingTypes.CityHall, buildings.LastUpgradedBuilding);
            Assert.Equal(6, game.Get<GameExperienceModel>().Experience);
            // 6 experience is not enough for level 2, so the label still shows level 1.
            Assert.Equal("1", game.Text("_CurrentLevelLabel"));
            // Level 2 shows that the quit saved the research upgrade made after the pause save.
            Assert.Equal(2, game.Get<GameResearchModel>().GetResearchLevel(GameResearchTypes.ProfessionalBookkeeping));
            Assert.True(game.Get<GameRegionModel>().GetIsRegionTierPurchased(1));
            Assert.True(game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.Intro));
            game.Click("_RedeemButton");

            // Reset progress sits in the hidden cheat panel: its button is pressed directly.
            game.Click("_SettingsButton");
            // The hidden button is not listed by Active, so it is found among all GameObjects by
            // the end of its path.
            StandInHost.GameObjects.Single(gameObject => GameSession.PathOf(gameObject).EndsWith("Settings_PopupView(Clone)/_CheatContainer/_ResetProgressButton"))
                .GetComponent<Button>().onClick.Invoke();
            game.Frames(30);
            Assert.False(File.Exists(save));
            Assert.Equal(0, game.Get<GameBuildingModel>().ActiveBuildingCount);
            Assert.False(game.Get<GameRegionModel>().GetIsRegionTierPurchased(1));
            // After the reset, the save is gone and the start money and Intro text are the same as
            // in a new game.
            Assert.Equal("$21.50", game.Text("_MoneyLabel"));
            Assert.Contains("Welcome to your city", game.Text("_TextContainer/_Text"));
        }

        [Fact]
        public void AnOlderSaveIsLoadedThroughItsRegisteredUpgraderAndFailsWithoutOne()
        {
            GameSession game = new GameSession();
            IUserDataService service = game.Get<IUserDataService>();
            // Stores settings at version 0 under the file name "Upgrade.test".
            UISettingsModel<UISettingsVO_V0> older = new UISettingsModel<UISettingsVO_V0>("Upgrade.test", 0);
            older.Reset();
            older.SetLanguage("tr");
            service.StoreToFile(older);

            UISettingsModel<UISettingsVO_V0> newer = new UISettingsModel<UISettingsVO_V0>("Upgrade.test", 1);
            // Loading stored version 0 into a version 1 model fails while no upgrader is
            // registered.
            Assert.False(service.LoadFromFile(newer));
            // Starts at 9 so that reading 0 afterwards proves the upgrader ran and received the
            // stored version.
            uint upgradedFrom = 9;
            // The upgrader keeps the stored data and labels it version 1, so the language set at
            // version 0 survives.
            game.Get<UserDataUpgradersModel>().AddUpgrader(newer.GetType(), 0, data => { upgradedFrom = data.Version; return new UserDataVO(1, data.Data); });
            Assert.True(service.LoadFromFile(newer));
            Assert.Equal(0u, upgradedFrom);
            Assert.Equal("tr", newer.Language);
        }
    }
}
