/*
 * Tests the game's world life, flying rewards, sounds and text labels by driving a GameSession
 * frame by frame. Each test builds its own session, often plays the intro, then clicks UI paths,
 * steps frames or waits, and checks object positions, played clip names or label text. The helpers
 * count drawn houses and follow a flying object until it disappears.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Jobs 15 to 17: world life, effects and sound, labels. Logging (18) is checked by StartTests,
    /// web (19) by FrameworkTests.
    /// </summary>
    public class WorldEffectsJobsTests
    {
        /// <summary>
        /// Counts houses that are visible: objects whose parent is named ResidentBlockNode(Clone)
        /// and that carry a SpriteRenderer with a sprite set.
        /// </summary>
        private static int DrawnHouses(GameSession game)
        {
            return game.Active("").Count(house => house.transform.parent != null && house.transform.parent.gameObject.name == "ResidentBlockNode(Clone)"
                && house.GetComponent<SpriteRenderer>() != null && house.GetComponent<SpriteRenderer>().sprite != null);
        }

        /// <summary>Runs frames while the flying object is in the air; gives its last position.</summary>
        private static Vector3 Flight(GameSession game, string name)
        {
            // An x of NaN means the object has not been seen yet, so the loop keeps waiting
            // instead of stopping at once.
            Vector3 last = new Vector3(float.NaN, 0f, 0f);
            for (int frame = 0; frame < 60; frame++)
            {
                GameObject flying = game.Active(name).FirstOrDefault();
                // Stops only after the object was seen and has since gone, so last holds its final
                // position. If it never appears, NaN is returned after 60 frames, and the distance
                // checks that use it then fail.
                if (flying == null && !float.IsNaN(last.x))
                {
                    break;
                }
                if (flying != null)
                {
                    last = flying.transform.position;
                }
                game.Frames(1);
            }
            return last;
        }

        [Fact]
        public void CarsDriveTheRoadsAndNewHousesFlyToTheirBlocksOnceThePopupsClose()
        {
            GameSession game = new GameSession();
            // Start positions are taken before any frame runs, so each car's distance is measured
            // from where it began.
            GameObject[] cars = game.Active("Car(Clone)").ToArray();
            Vector3[] start = cars.Select(car => car.transform.position).ToArray();
            game.Frames(15);
            Assert.Equal(10, cars.Length);
            for (int i = 0; i < cars.Length; i++)
            {
                // Half a second at one world unit a second; a corner on the way shortens the straight line.
                Assert.InRange((cars[i].transform.position - start[i]).magnitude, 0.15f, 0.55f);
            }

            game = new GameSession();
            game.PlayIntro();
            GameResidencyModel residency = game.Get<GameResidencyModel>();
            int drawn = DrawnHouses(game);
            // After the intro, some houses are counted by the model but not yet drawn; they wait
            // for the popup to close.
            Assert.True(residency.HouseCount > drawn);

            // With no frames stepped by the click, the loop below can catch the first frame in
            // which the effect exists.
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton", frames: 0);
            for (int frame = 0; frame < 60 && !game.Active("NewHouseEffect(Clone)").Any(); frame++)
            {
                game.Frames(1);
            }
            Assert.NotEmpty(game.Active("NewHouseEffect(Clone)"));
            // While the effect is flying, no new house is drawn yet; 20 frames later the effect is
            // gone and every counted house is drawn.
            Assert.Equal(drawn, DrawnHouses(game));
            game.Frames(20);
            Assert.Empty(game.Active("NewHouseEffect(Clone)"));
            Assert.Equal(residency.HouseCount, DrawnHouses(game));
        }

        [Fact]
        public void MoneyAndGoldFlyToTheirOwnCountersWithTheirSounds()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            Vector3 money = game.Active("_MoneyLabel").Single().transform.position;
            Vector3 gold = game.Active("_GoldLabel").Single().transform.position;
            // The played clip names are checked in order, so the first four are fixed and the
            // fifth is any of the four upgrade sounds.
            var clips = game.ContextObject.GetComponent<AudioSource>().PlayedClips;
            Assert.Equal(new[] { "_UISelectSound", "_UISelectSound", "_NewBuildingSound", "_GoldRewardSound" }, clips.Take(4).Select(clip => clip.name));
            Assert.Matches("_BuildingUpgrade[1-4]Sound", clips[4].name);

            // Level 25 is a milestone: its gold flies from the button to the gold counter.
            simulation.CollectTax(3000);
            // The 22 clicks here and the one below, from level 2 after the intro, reach the level
            // 25 milestone.
            for (int level = 3; level < 25; level++)
            {
                game.Click("_UpgradeButton");
            }
            // No frames are stepped, so Flight sees the gold from its first frame.
            game.Click("_UpgradeButton", frames: 0);
            Vector3 landed = Flight(game, "FlyingGold(Clone)");
            // Landing closer to the gold counter than to the money counter is enough; the exact
            // position is not checked.
            Assert.True((landed - gold).magnitude < (landed - money).magnitude, "gold landed at " + landed);
            Assert.Equal("_GoldRewardSound", clips.Last().name);

            // Money claimed after time away flies to the money counter and is added as it lands.
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            // Pausing and resuming more than a second apart creates time away, which gives money
            // to redeem.
            StandInHost.SendApplicationPause(true);
            Thread.Sleep(1100);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            string before = game.Text("_MoneyLabel");
            game.Click("_RedeemButton", frames: 0);
            game.Frames(2);
            // Two frames after the click the label still shows the old amount, because the money
            // is added only when it lands.
            Assert.Equal(before, game.Text("_MoneyLabel"));
            landed = Flight(game, "FlyingMoney(Clone)");
            Assert.True((landed - money).magnitude < (landed - gold).magnitude, "money landed at " + landed);
            Assert.NotEqual(before, game.Text("_MoneyLabel"));
            Assert.Equal("_RedeemMoneySound", clips.Last().name);
        }

        [Fact]
        public void LabelsAreFilledFromTheEnglishStringsWithTheirArguments()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            // Fails on any enabled Text under the UI that is empty, still holds a {0}-style
            // placeholder, or looks like a raw key such as "settings_title".
            void NoRawLabel()
            {
                foreach (Text label in game.Active("IdlemayorContext/UI/").Select(gameObject => gameObject.GetComponent<Text>()).Where(text => text != null && text.enabled))
                {
                    Assert.False(Regex.IsMatch(label.text, @"^$|\{\d\}|^[a-z]+(_[a-zA-Z]+)+$"), GameSession.PathOf(label.gameObject) + ": " + label.text);
                }
            }
            // The level argument is filled into the string, giving "LVL", a line break, then 2.
            Assert.Equal("LVL\n2", game.Text("UpgradeBuilding_PopupView(Clone)/_LevelLabel"));
            Assert.Equal("UPGRADE", game.Text("_UpgradeButtonLabel"));
            NoRawLabel();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");

            game.Click("_SettingsButton");
            Assert.Equal("SETTINGS", game.Text("Settings_PopupView(Clone)/_Title"));
            Assert.Equal(new[] { "Music", "Sound" }, game.Active("SettingsToggleItem(Clone)/_Label").Select(label => label.GetComponent<Text>().text));
            NoRawLabel();
            game.Click("Settings_PopupView(Clone)/_CloseButton");

            // 59 experience is enough to make a level-up ready. Each wait lets the button and then
            // the popup appear before their labels are read.
            game.Get<GameExperienceModel>().ExperienceGained(59);
            game.Wait(1.8);
            Assert.Equal("LEVEL UP READY!", game.Text("_LevelUpReadyButtonLabel"));
            game.Click("_LevelUpReadyButton");
            game.Wait(1.8);
            Assert.Equal("YOUR TOWN HAS LEVELLED UP!", game.Text("levelUp_PopupView(Clone)/_TitleLabel"));
            Assert.Equal("2", game.Text("levelUp_PopupView(Clone)/_LevelLabel"));
            Assert.Equal("GET", game.Text("_LevelUpButtonLabel"));
            NoRawLabel();
        }
    }
}
