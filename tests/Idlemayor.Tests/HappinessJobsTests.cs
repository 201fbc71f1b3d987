using System;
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
        /// <summary>Runs the game until the condition holds (tutorial steps wait on real time).</summary>
        private static void Until(GameSession game, Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out\n" + game.Screen());
                game.Wait(0.1);
            }
        }

        /// <summary>Waits for the tutorial's pointer, then clicks the button (or taps the node).</summary>
        private static void Step(GameSession game, string name, Func<NodeViewScript, bool> node = null)
        {
            Until(game, () => game.Active("Tutorial_OverlayView(Clone)/_PointerContainer").Any());
            if (node == null)
            {
                game.Click(name);
            }
            else
            {
                game.Tap(game.Active(name).First(gameObject => node(gameObject.GetComponent<NodeViewScript>())));
            }
        }

        private static void Done(GameSession game, TutorialTypes tutorial)
        {
            Until(game, () => game.Get<TutorialModel>().GetIsTutorialCompleted(tutorial));
        }

        private static void Press(GameSession game, params string[] buttons)
        {
            foreach (string button in buttons)
            {
                Until(game, () => game.Active(button).Any());
                game.Click(button);
            }
        }

        private static GameSession PlayToHappiness()
        {
            GameSession game = new GameSession();
            Press(game, "_ContinueButton");
            Step(game, "EmptyBuildingNode(Clone)", node => node.Column == 1 && node.Row == 1);
            Step(game, "ConstructionItem(Clone)");
            Step(game, "_BuildButton");
            Step(game, "_UpgradeButton");
            Done(game, TutorialTypes.Intro);
            Press(game, "UpgradeBuilding_PopupView(Clone)/_CloseButton");

            game.Get<GameExperienceModel>().ExperienceGained(59);
            Step(game, "_LevelUpReadyButton");
            Step(game, "_LevelUpButton");
            Done(game, TutorialTypes.TownLevel);
            Step(game, "EmptyBuildingNode(Clone)", node => node.Column >= 3 && node.Row < 3);
            Step(game, "ConstructionItem(Clone)");
            Step(game, "_BuildButton");
            Done(game, TutorialTypes.NewBuilding);
            Press(game, "UpgradeBuilding_PopupView(Clone)/_CloseButton", "_LevelUpReadyButton", "_LevelUpButton", "_ContinueButton", "_ContinueButton", "_ContinueButton");
            Done(game, TutorialTypes.Happiness);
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
            game.Wait(25);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            game.Click("OfflineEarnings_PopupView(Clone)/_RedeemButton");
            double dropped = happiness.Happiness;
            Assert.InRange(dropped, 30, 40);
            Assert.Equal(2, game.Active("Problem(Clone)").Count());
            Assert.Equal("THERE ARE 2 PROBLEMS IN YOUR TOWN", game.Text("Problems_PopupView(Clone)/_TitleLabel"));
            Assert.Equal(strings.GetPercentageString(dropped), game.Text("_PercentageLabel"));

            game.Click("_ShowProblemsButton");
            Assert.Equal("1/2", game.Text("_ProgressLabel"));
            Assert.Contains("\nIN\n", game.Text("ProblemCleaning_OverlayView(Clone)/_Container/_InfoLabel"));

            game.Click("_Container/_ContinueButton");
            // The next problem is shown once the removal animation has played.
            Assert.Equal("2/2", game.Text("_ProgressLabel"));
            Assert.Single(game.Active("Problem(Clone)"));
            Assert.Equal(dropped + 10, happiness.Happiness, 6);

            // Leaving mid-way cancels the cleaning and takes its overlay away; back, a new problem.
            StandInHost.SendApplicationPause(true);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Empty(game.Active("_Container/_ContinueButton"));
            game.Click("OfflineEarnings_PopupView(Clone)/_RedeemButton");
            Assert.Equal("THERE ARE 1 PROBLEMS IN YOUR TOWN", game.Text("Problems_PopupView(Clone)/_TitleLabel"));
            game.Click("_ShowProblemsButton");
            Assert.Equal("1/1", game.Text("_ProgressLabel"));

            game.Click("_Container/_ContinueButton");
            Assert.Empty(game.Active("Problem(Clone)"));
            Assert.Empty(game.Active("_Container/_ContinueButton"));
            Assert.InRange(happiness.Happiness, dropped + 19, dropped + 20);
            Assert.Equal(strings.GetPercentageString(happiness.Happiness), game.Text("_HappinessLabel"));

            // The program has unlocked the world: a building can be tapped again.
            game.Tap(game.Active("CityHall(Clone)").Single());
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
            for (int i = 0; i < 15; i++)
            {
                Assert.Empty(game.Active("Donation(Clone)"));
                game.Click("_UpgradeButton");
            }
            Assert.Equal("80%", game.Text("_HappinessLabel"));
            DonationVO donation = donations.GetDonation(1);
            Assert.True(game.Get<GameWorldModel>().GetNode(donation.Column, donation.Row).Data.HouseCount > 0);
            game.Click("UpgradeBuilding_PopupView(Clone)/_CloseButton");

            game.Tap(game.Active("Donation(Clone)").Single());
            Assert.Equal("A CITIZEN IS HAPPY WITH YOU AND WANTS TO DONATE!", game.Text("Donation_PopupView(Clone)/_TitleLabel"));
            Assert.Equal(game.Get<StringUtils>().GetMoneyString(donation.Amount), game.Text("_RedeemAmountLabel"));
            double money = simulation.Money;
            game.Click("Donation_PopupView(Clone)/_RedeemButton");
            Assert.InRange(simulation.Money - money, donation.Amount, donation.Amount + 200);
            Assert.False(donations.DoBlockHasDonations(donation.Column, donation.Row));
            Assert.Empty(game.Active("Donation(Clone)"));

            // 100 is the next level; a donation left there is dropped with its view on unload.
            game.Tap(game.Active("CityHall(Clone)").Single());
            for (int i = 0; i < 10; i++)
            {
                game.Click("_UpgradeButton");
            }
            donation = donations.GetDonation(2);
            StandInHost.SendApplicationPause(true);
            StandInHost.SendApplicationPause(false);
            game.Frames(30);
            Assert.Empty(game.Active("Donation(Clone)"));
            Assert.False(donations.DoBlockHasDonations(donation.Column, donation.Row));
        }
    }
}
