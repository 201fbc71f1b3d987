/*
 * Each test starts its own GameSession and plays the Intro tutorial through it. It then drives the
 * game by clicking named buttons, collecting tax and waiting simulated seconds. Finally it checks
 * the model values against the labels the UI shows for the same quantity.
 */
using System.Linq;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Jobs 2 to 4: tax income, build and upgrade, played through the Intro tutorial on a new game.
    /// </summary>
    public class BuildJobsTests
    {
        [Fact]
        public void BuildPaysThePricePlacesTheBuildingGrantsTheRewardAndOpensTheUpgradePopup()
        {
            GameSession game = new GameSession();
            game.PlayIntroToTheNewBuildingPopup();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            Assert.Equal("CITY HALL", game.Text("NewBuilding_PopupView(Clone)/_Title"));
            Assert.Equal("$10.00", game.Text("_BuildCostLabel"));
            Assert.Equal("+3", game.Text("_GoldRewardLabel"));

            // Unaffordable: the button shakes and nothing is built.
            simulation.Spend(new Price(simulation.Money, 0));
            simulation.CollectTax(9.5);
            game.Click("_BuildButton");
            // The failed purchase is seen only through the shake component attached to the button,
            // together with the building count staying at zero.
            Assert.NotNull(game.Active("_BuildButton").Single().GetComponent<UIShakeEffectScript>());
            Assert.Equal(0, game.Get<GameBuildingModel>().ActiveBuildingCount);

            // With 9.5 + 12 = 21.5 collected, paying $10.00 leaves the $11.50 checked below.
            simulation.CollectTax(12);
            game.Click("_BuildButton");
            // The wait lets the build finish before the HUD labels and the opened upgrade popup
            // are read.
            game.Wait(3);
            Assert.Equal("$11.50", game.Text("_MoneyLabel"));
            Assert.Equal("5", game.Text("_PopulationLabel"));
            // A reward of +3 gold brings the total to 13.
            Assert.Equal("13", game.Text("_GoldLabel"));
            Assert.Equal(5, game.Get<GameExperienceModel>().Experience);
            Assert.True(game.Get<GameResidencyModel>().HouseCount > 0);
            Assert.Single(game.Active("_NodeContainer/CityHall(Clone)"));
            Assert.Equal("LVL\n1", game.Text("UpgradeBuilding_PopupView(Clone)/_LevelLabel"));
            // The first upgrade costs the same $11.50 that remains after building.
            Assert.Equal("$11.50", game.Text("_UpgradeCostLabel"));
        }

        [Fact]
        public void UpgradePaysTheNextLevelRaisesItGrantsTheRewardAndShowsTheNextLevel()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            GameBuildingModel buildings = game.Get<GameBuildingModel>();

            // PlayIntro goes past the build, so the City Hall is already at level 2.
            Assert.Equal(2, buildings.GetActiveBuildingNodes()[0].Data.BuildingLevel);
            Assert.Equal(6, game.Get<GameExperienceModel>().Experience);
            Assert.Equal("LVL\n2", game.Text("_LevelLabel"));
            Assert.Equal("7 Citizens", game.Text("_NextLevelPopulationAddLabel"));
            Assert.Equal("$13.22", game.Text("_UpgradeCostLabel"));

            // Level 25 is a milestone: 2 gold on top of the experience.
            simulation.CollectTax(3000);
            double money = simulation.Money;
            // This makes 22 clicks, raising the level from 2 to 24, so the popup now offers level
            // 25 and its milestone gold reward.
            for (int level = 3; level <= 24; level++)
            {
                game.Click("_UpgradeButton");
            }
            Assert.Equal("+2", game.Text("UpgradeBuilding_PopupView(Clone)/_GoldRewardContainer/_GoldRewardLabel"));
            game.Click("_UpgradeButton");
            // The level is read both from the TextMesh above the building in the world and from
            // the popup label.
            Assert.Equal("25", game.Active("CityHall(Clone)/BuildingUI(Clone)/_Level").Single().GetComponent<TextMesh>().text);
            Assert.Equal(25, buildings.GetActiveBuildingNodes()[0].Data.BuildingLevel);
            Assert.Equal(15, simulation.Gold);
            Assert.Equal("LVL\n25", game.Text("_LevelLabel"));
            // The 23 upgrades cost more than 2000 of the 3000 collected.
            Assert.True(simulation.Money < money - 2000);
        }

        [Fact]
        public void TaxIncomeAddsTheIncomeShownInTheHudEveryCycle()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            // Closing the popup leaves only the HUD for the wait.
            game.Click("_CloseButton");
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            double money = simulation.Money;
            long cycles = simulation.StepCounter;

            game.Wait(3.5);
            // The 3.5 seconds must cover at least two tax steps, so the check below tests more
            // than a single step.
            Assert.True(simulation.StepCounter - cycles >= 2);
            // The check allows 6 decimal places and expects exactly 3 per step, matching the
            // $3.00/sec income label.
            Assert.Equal(money + 3 * (simulation.StepCounter - cycles), simulation.Money, 6);
            Assert.Equal("$3.00/sec", game.Text("_IncomeRateLabel"));
            Assert.Equal(game.Get<StringUtils>().GetMoneyString(simulation.Money), game.Text("_MoneyLabel"));
        }
    }
}
