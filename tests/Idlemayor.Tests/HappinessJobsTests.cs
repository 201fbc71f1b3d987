/*
 * Plays a new town through the real buttons and taps to the end of the Happiness tutorial. It then
 * checks the problems that time away leaves behind and the donations placed when happiness passes
 * a donation level. PlayToHappiness is the shared setup: it grants experience directly but takes
 * every level-up and building through the tutorial pointers, so each test starts with City Hall,
 * one more building and 50% happiness. Time away is made by pausing through StandInHost while real
 * time passes. Models are read from the session, and texts are read from the screen by path
 * suffix.
 */
using System.Linq;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Game.Views;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Jobs 8 and 9: happiness and problems, donations. A town is played to level 3 through the
    /// Intro, TownLevel, NewBuilding and Happiness tutorials; only the experience is given.
    /// </summary>
    public class HappinessJobsTests
    {
        private static GameSession PlayToHappiness()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            // The Intro ends with City Hall's upgrade popup open, so the popup is closed before
            // the next tutorial step.
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");

            // Experience is the only value granted directly; the level-up that follows goes
            // through the tutorial's pointed buttons.
            game.Get<GameExperienceModel>().ExperienceGained(59);
            game.ClickWhenPointed("_LevelUpReadyButton");
            game.ClickWhenPointed("_LevelUpButton");
            game.Until(() => game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.TownLevel));
            game.WaitForPointer();
            // The NewBuilding step uses the first empty slot at column 3 or more and row below 3.
            game.Tap(game.Active("EmptyBuildingNode(Clone)").First(slot => slot.GetComponent<NodeViewScript>().Column >= 3 && slot.GetComponent<NodeViewScript>().Row < 3));
            game.ClickWhenPointed("ConstructionItem(Clone)");
            game.ClickWhenPointed("_BuildButton");
            game.Until(() => game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.NewBuilding));
            // These clicks close the upgrade popup, take the next level-up and step through the
            // three Continue screens.
            game.ClickWhenShown("UpgradeBuilding_PopupView(Clone)/_CloseButton", "_LevelUpReadyButton", "_LevelUpButton", "_ContinueButton", "_ContinueButton", "_ContinueButton");
            game.Until(() => game.Get<TutorialModel>().GetIsTutorialCompleted(TutorialTypes.Happiness));
            Assert.Equal("50%", game.Text("_HappinessLabel"));
            return game;
        }

        [Fact]
        public void TimeAwayLowersHappinessAndPlacesProblemsThatShowMeAndClearRemoveOneByOne()
        {
            GameSession game = PlayToHappiness();
            GameHappinessModel happiness = game.Get<GameHappinessModel>();
            StringUtils strings = game.Get<StringUtils>();

            // 25 to 48 seconds away lose 10 to 20 of the 50 happiness: two problems.
            StandInHost.SendApplicationPause(true);
            // About 25 seconds away is expected to cost 10 to 20 of the 50 happiness, which leaves
            // two problems.
            game.Wait(25);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            // Resuming shows the offline-earnings popup, which is redeemed before the problems
            // popup is read.
            game.Click("OfflineEarnings_PopupView(Clone)/_RedeemButton");
            double dropped = happiness.Happiness;
            Assert.InRange(dropped, 30, 40);
            Assert.Equal(2, game.Active("Problem(Clone)").Count());
            Assert.Equal("THERE ARE 2 PROBLEMS IN YOUR TOWN", game.Text("Problems_PopupView(Clone)/_TitleLabel"));
            Assert.Equal(strings.GetPercentageString(dropped), game.Text("_PercentageLabel"));

            game.Click("_ShowProblemsButton");
            // Showing problems starts cleaning the first of the two problems.
            Assert.Equal("1/2", game.Text("_ProgressLabel"));
            Assert.Contains("\nIN\n", game.Text("ProblemCleaning_OverlayView(Clone)/_Container/_InfoLabel"));

            game.Click("_Container/_ContinueButton");
            // The next problem is shown once the removal animation has played.
            Assert.Equal("2/2", game.Text("_ProgressLabel"));
            Assert.Single(game.Active("Problem(Clone)"));
            // Clearing one problem gives back 10 happiness.
            Assert.Equal(dropped + 10, happiness.Happiness, 6);

            // Leaving mid-way cancels the cleaning and takes its overlay and its camera lock away;
            // back, a new problem.
            StandInHost.SendApplicationPause(true);
            // Pausing mid-cleaning is expected to cancel the cleaning and remove its Continue
            // button from the screen.
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Empty(game.Active("_Container/_ContinueButton"));
            // The world drags again, one way or back, as the camera may stand at a limit.
            float cameraX = Camera.main.transform.position.x;
            game.Drag(300);
            float draggedX = Camera.main.transform.position.x;
            game.Drag(-300);
            // The camera may stand at a limit in one direction, so the check passes if either drag
            // moved it by more than 0.1.
            Assert.True(draggedX < cameraX - 0.1f || Camera.main.transform.position.x > draggedX + 0.1f);
            game.Click("OfflineEarnings_PopupView(Clone)/_RedeemButton");
            Assert.Equal("THERE ARE 1 PROBLEMS IN YOUR TOWN", game.Text("Problems_PopupView(Clone)/_TitleLabel"));
            game.Click("_ShowProblemsButton");
            Assert.Equal("1/1", game.Text("_ProgressLabel"));

            game.Click("_Container/_ContinueButton");
            Assert.Empty(game.Active("Problem(Clone)"));
            Assert.Empty(game.Active("_Container/_ContinueButton"));
            // Clearing both problems gives back between 19 and 20 happiness.
            Assert.InRange(happiness.Happiness, dropped + 19, dropped + 20);
            Assert.Equal(strings.GetPercentageString(happiness.Happiness), game.Text("_HappinessLabel"));

            // The program has unlocked the world: a building can be tapped again.
            game.Tap(game.Active("CityHall(Clone)").Single());
            // The City Hall tap opens its upgrade popup again, which shows that input reaches the
            // world once more.
            Assert.Equal("CITY HALL", game.Text("UpgradeBuilding_PopupView(Clone)/_TitleLabel"));
        }

        [Fact]
        public void PassingADonationLevelPlacesADonationThatIsTappedAndRedeemedAndUnloadDropsIt()
        {
            GameSession game = PlayToHappiness();
            GameDonationModel donations = game.Get<GameDonationModel>();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();

            // Each upgrade gives 2 happiness: the 15th reaches 80.
            game.Tap(game.Active("CityHall(Clone)").Single());
            // No donation may show before the 15th upgrade; 50 + 15 × 2 = 80 crosses the level-2
            // threshold.
            for (int i = 0; i < 15; i++)
            {
                Assert.Empty(game.Active("Donation(Clone)"));
                game.Click("_UpgradeButton");
            }
            Assert.Equal("80%", game.Text("_HappinessLabel"));
            // The donation for level 2 must sit on a block that has houses.
            DonationVO donation = donations.GetDonation(1);
            Assert.True(game.Get<GameWorldModel>().GetNode(donation.Column, donation.Row).Data.HouseCount > 0);
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");

            game.Tap(game.Active("Donation(Clone)").Single());
            Assert.Equal("A CITIZEN IS HAPPY WITH YOU AND WANTS TO DONATE!", game.Text("Donation_PopupView(Clone)/_TitleLabel"));
            Assert.Equal(game.Get<StringUtils>().GetMoneyString(donation.Amount), game.Text("_RedeemAmountLabel"));
            double money = simulation.Money;
            game.Click("Donation_PopupView(Clone)/_RedeemButton");
            // The money gained must be at least the donation; up to 200 more is allowed, because
            // frames run after the click.
            Assert.InRange(simulation.Money - money, donation.Amount, donation.Amount + 200);
            Assert.False(donations.DoBlockHasDonations(donation.Column, donation.Row));
            Assert.Empty(game.Active("Donation(Clone)"));

            // 100 is the next level; a donation left there is dropped with its view on unload.
            game.Tap(game.Active("CityHall(Clone)").Single());
            // Ten more upgrades add 20 happiness, from 80 to 100, which places the level-3
            // donation.
            for (int i = 0; i < 10; i++)
            {
                game.Click("_UpgradeButton");
            }
            donation = donations.GetDonation(2);
            // Here the pause and resume act as the unload, after which the donation must be gone
            // from both the model and the screen.
            StandInHost.SendApplicationPause(true);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Empty(game.Active("Donation(Clone)"));
            Assert.False(donations.DoBlockHasDonations(donation.Column, donation.Row));
        }
    }
}
