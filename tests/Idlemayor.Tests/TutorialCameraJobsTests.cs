/*
 * Plays the five tutorials page by page and tests the camera. AssertTutorial checks the active
 * tutorial, its overlay text, and whether a mask and a pointer are shown. Waits between clicks let
 * each page appear before it is checked. Some tests mark earlier tutorials as completed through
 * TutorialModel, so that later ones start at their own level. Restarts on the same DataPath check
 * that completed tutorials do not run again. The camera test measures drag and zoom in world units
 * derived from orthographicSize.
 */
using System.Linq;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Jobs 13 and 14: the five tutorials played through their texts, masks, pointers and waits,
    /// and the camera's drag, pinch, limits and focus.
    /// </summary>
    public class TutorialCameraJobsTests
    {
        private static void AssertTutorial(GameSession game, TutorialTypes tutorial, string text, bool masked, bool pointed)
        {
            Assert.Equal(tutorial, game.Get<TutorialModel>().ActiveTutorial);
            Assert.Contains(text, game.Text("Tutorial_OverlayView(Clone)/_TextContainer/_Text"));
            Assert.Equal(masked, game.Active("_MaskContainer").Any());
            Assert.Equal(pointed, game.Active("_PointerContainer").Any());
        }

        private static GameObject NodeAtCentre(GameSession game, string name)
        {
            // Picks the node whose screen position is nearest to the point (540, 960).
            return game.Active(name).OrderBy(node => (Camera.main.WorldToScreenPoint(node.transform.position) - new Vector3(540, 960, 0)).magnitude).First();
        }

        /// <summary>
        /// Adds experience, then waits 5 frames for the ready button and half a second for the
        /// level-up popup, so each click hits its target.
        /// </summary>
        private static void LevelUp(GameSession game, long experience)
        {
            game.Get<GameExperienceModel>().ExperienceGained(experience);
            game.Frames(5);
            game.Click("_LevelUpReadyButton");
            game.Wait(0.5);
            game.Click("_LevelUpButton");
        }

        [Fact]
        public void IntroLocksTheCameraOnItsMaskedSlotAndNoTutorialRunsAgainAfterARestart()
        {
            GameSession game = new GameSession();
            game.ClickWhenShown("_ContinueButton");
            game.WaitForPointer();
            // Masked and pointed slot in the middle of a zoomed camera that a drag cannot move.
            AssertTutorial(game, TutorialTypes.Intro, "Service Slot", true, true);
            Vector3 focus = Camera.main.transform.position;
            game.Drag(300);
            // The drag leaves x unchanged to 2 decimal places, because the Intro locks the camera
            // on its slot.
            Assert.Equal(focus.x, Camera.main.transform.position.x, 2);
            // Float precision 1 means the zoom must round to 4.0 at one decimal place.
            Assert.Equal(4f, Camera.main.orthographicSize, 1);
            game.Tap(NodeAtCentre(game, "EmptyBuildingNode(Clone)"));
            game.ClickWhenPointed("ConstructionItem(Clone)");
            game.ClickWhenPointed("_BuildButton");
            game.WaitForPointer();
            AssertTutorial(game, TutorialTypes.Intro, "upgrade", true, true);
            game.Click("_UpgradeButton");
            game.Until(() => game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.Intro));

            game = new GameSession(game.DataPath);
            Assert.Equal(TutorialTypes.None, game.Get<TutorialModel>().ActiveTutorial);
            // After the restart, no tutorial overlay text is shown.
            Assert.Empty(game.Active("Tutorial_OverlayView(Clone)/_TextContainer"));
        }

        [Fact]
        public void TownLevelWaitsForTheOpenPopupLeadsTheLevelUpAndNewBuildingFollowsOnTheSecondSlot()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            game.Tap(NodeAtCentre(game, "CityHall(Clone)"));
            game.Get<GameExperienceModel>().ExperienceGained(20);
            Assert.Equal(TutorialTypes.None, game.Get<TutorialModel>().ActiveTutorial);
            // Experience gained while City Hall's popup is open does not start TownLevel. It is
            // counted as postponed instead.
            Assert.Equal(1, game.Get<TutorialModel>().PostponedCount);

            game.Click("_CloseButton");
            // Closing the popup lets the postponed tutorial start within 2.5 s.
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.TownLevel, "next level", true, true);
            game.Click("_LevelUpReadyButton");
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.TownLevel, "additional funds", true, true);
            game.Click("_LevelUpButton");
            Assert.Equal(2, game.Get<GameExperienceModel>().Level);
            game.Wait(1.5);
            // The last TownLevel page has neither a mask nor a pointer. After a further 5.5 s,
            // TownLevel ends and NewBuilding begins.
            AssertTutorial(game, TutorialTypes.TownLevel, "unlock", false, false);

            game.Wait(5.5);
            Assert.True(game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.TownLevel));
            AssertTutorial(game, TutorialTypes.NewBuilding, "new service", true, true);
            game.Tap(NodeAtCentre(game, "EmptyBuildingNode(Clone)"));
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.NewBuilding, "Waterworks", true, true);
            game.Click("ConstructionItem(Clone)");
            game.Wait(2.5);
            game.Click("_BuildButton");
            game.Wait(5);
            Assert.True(game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.NewBuilding));
            Assert.Equal(TutorialTypes.None, game.Get<TutorialModel>().ActiveTutorial);
            Assert.Equal("WATERWORKS", game.Text("UpgradeBuilding_PopupView(Clone)/_TitleLabel"));
        }

        [Fact]
        public void HappinessAndResearchRunWhenTheyUnlockAndAreKeptDoneAfterARestart()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            // Marks TownLevel and NewBuilding as completed, so the level-ups below lead straight
            // to Happiness and then Research.
            game.Get<TutorialModel>().SetTutorialAsCompleted(TutorialTypes.TownLevel);
            game.Get<TutorialModel>().SetTutorialAsCompleted(TutorialTypes.NewBuilding);
            LevelUp(game, 20);
            LevelUp(game, 40);
            game.Wait(3);
            AssertTutorial(game, TutorialTypes.Happiness, "unlocked", true, false);
            game.Click("_ContinueButton");
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.Happiness, "Problems", false, false);
            // The second Happiness page shows exactly one image.
            Assert.Single(game.Active("_ImageContainer"));
            game.Click("_ContinueButton");
            game.Wait(2.5);
            game.Click("_ContinueButton");
            game.Wait(4);
            Assert.True(game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.Happiness));

            LevelUp(game, 60);
            game.Wait(2);
            // Research is active before the policies popup opens, and its pointer is already
            // shown.
            Assert.Equal(TutorialTypes.Research, game.Get<TutorialModel>().ActiveTutorial);
            Assert.True(game.Active("_PointerContainer").Any());
            game.Click("_ResearchesButton");
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.Research, "policies", true, true);
            game.Click("ResearchItem(Clone)");
            game.Wait(2.5);
            AssertTutorial(game, TutorialTypes.Research, "increase your income", true, true);
            long gold = game.Get<GameSimulationModel>().Gold;
            game.Click("_ResearchButton");
            game.Wait(4);
            // The tutorial's purchase costs 10 gold and ends the Research tutorial.
            Assert.Equal(gold - 10, game.Get<GameSimulationModel>().Gold);
            Assert.Equal(TutorialTypes.None, game.Get<TutorialModel>().ActiveTutorial);

            game = new GameSession(game.DataPath);
            foreach (TutorialTypes tutorial in new[] { TutorialTypes.Intro, TutorialTypes.TownLevel, TutorialTypes.NewBuilding, TutorialTypes.Happiness, TutorialTypes.Research })
            {
                Assert.True(game.Get<TutorialModel>().GetIsTutorialCompleted(tutorial));
            }
            Assert.Equal(TutorialTypes.None, game.Get<TutorialModel>().ActiveTutorial);
        }

        [Fact]
        public void DragMovesAndPinchZoomsWithinTheLimitsAndASelectionIsFocusedUntilUnselected()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            Vector3 start = Camera.main.transform.position;
            float minSize = Camera.main.orthographicSize;

            game.Drag(300);
            // orthographicSize is half the view height, so each of the 1920 screen pixels covers 2
            // × size / 1920 world units. For example, at size 8 a 300 px drag moves the camera by
            // 2.5 units.
            Assert.Equal(start.x - 300 * 2 * minSize / 1920, Camera.main.transform.position.x, 1);
            game.Drag(-6000);
            float limit = Camera.main.transform.position.x;
            // A 6000 px drag is clamped: the camera stops more than 5 units short of where it
            // would go without the limit.
            Assert.True(limit < start.x + 6000 * 2 * minSize / 1920 - 5);
            // At the limit the view's right edge meets the world's.
            Assert.Equal(GameWorldUtils.GetGridWorldSize(12, 12, 3).xMax, limit + minSize * Camera.main.aspect, 1);
            game.Drag(-300);
            Assert.Equal(limit, Camera.main.transform.position.x, 3);

            // In these drags, the second argument changes the zoom. Here it cannot go below the
            // starting size.
            game.Drag(0, 200);
            Assert.Equal(minSize, Camera.main.orthographicSize, 3);
            game.Drag(0, -90);
            Assert.Equal(2 * minSize, Camera.main.orthographicSize, 1);
            // The zoom tops out at twice the starting size, so a further pinch changes nothing.
            game.Drag(0, -90);
            Assert.Equal(2 * minSize, Camera.main.orthographicSize, 1);

            GameObject cityHall = NodeAtCentre(game, "CityHall(Clone)");
            game.Tap(cityHall);
            game.Frames(30);
            // Selecting City Hall zooms to size 4 and centres it on x. Closing its popup restores
            // the starting size.
            Assert.Equal(4f, Camera.main.orthographicSize, 1);
            Assert.Equal(cityHall.transform.position.x, Camera.main.transform.position.x, 1);
            game.Click("_CloseButton");
            Assert.Equal(minSize, Camera.main.orthographicSize, 1);
        }
    }
}
