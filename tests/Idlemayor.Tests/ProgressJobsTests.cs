/*
 * Drives a new game through the UI to test levelling up, policies and region purchases.
 * NewTownReadyToLevelUp plays the Intro and adds experience. TownAtLevel4 then clicks through the
 * TownLevel, NewBuilding and Happiness tutorials. Each test starts from one of these helpers and
 * reads models and label texts together. When a tutorial is active, the session waits for its
 * pointer or popup before clicking. Otherwise a click might land before the tutorial allows it.
 */
using System;
using System.Linq;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Views;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.UI.Common.Utilities;
using UnityEngine;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// Level up, regions and policies from a new game, through the tutorials on the way (clicked
    /// once their pointer shows); experience and gold are given through the models.
    /// </summary>
    public class ProgressJobsTests
    {
        private static void TutorialDone(GameSession game)
        {
            // Blocks until no tutorial is active. It is used after the final page of a tutorial so
            // that the next click is not taken by its overlay.
            game.Until(() => game.Get<TutorialModel>().ActiveTutorial == TutorialTypes.None);
        }

        /// <summary>The Intro (City Hall, one upgrade), then the experience of 4 levels.</summary>
        private static GameSession NewTownReadyToLevelUp()
        {
            GameSession game = new GameSession();
            game.PlayIntro();
            game.Click("_CloseButton");
            game.Get<GameExperienceModel>().ExperienceGained(200);
            // Waits for the TownLevel tutorial's pointer, so a caller's first click is not lost to
            // the overlay.
            game.WaitForPointer();
            return game;
        }

        /// <summary>Levels up to 4 through the TownLevel, NewBuilding and Happiness tutorials.</summary>
        private static GameSession TownAtLevel4()
        {
            GameSession game = NewTownReadyToLevelUp();
            game.Click("_LevelUpReadyButton");
            game.ClickWhenPointed("_LevelUpButton");
            game.Until(() => game.Get<TutorialModel>().ActiveTutorial == TutorialTypes.NewBuilding);
            // Builds where the tutorial points.
            game.WaitForPointer();
            // Taps the empty slot whose screen x is closest to 540. Of all the slots, that is the
            // one the NewBuilding step is expected to point at.
            game.Tap(game.Active("EmptyBuildingNode(Clone)").OrderBy(slot => Math.Abs(Camera.main.WorldToScreenPoint(slot.transform.position).x - 540)).First());
            game.ClickWhenPointed("ConstructionItem(Clone)");
            game.ClickWhenPointed("_BuildButton");
            // Closes the upgrade popup that opens after building, once it is shown.
            game.ClickWhenShown("UpgradeBuilding_PopupView(Clone)/_CloseButton");
            TutorialDone(game);
            game.Click("_LevelUpReadyButton");
            game.Click("_LevelUpButton");
            Assert.True(game.Active("_HappinessBar").Any());
            // The Happiness tutorial has three pages, each closed by its own Continue button.
            game.ClickWhenShown("_ContinueButton", "_ContinueButton", "_ContinueButton");
            TutorialDone(game);
            game.Click("_LevelUpReadyButton");
            game.Click("_LevelUpButton");
            // Hands the session over with the next pointer already shown.
            game.WaitForPointer();
            return game;
        }

        [Fact]
        public void LevelUpButtonOpensTheGiftAndGetRaisesTheLevel()
        {
            GameSession game = NewTownReadyToLevelUp();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            Assert.Equal("2", game.Text("_NextLevelReadyLabel"));
            Assert.Contains("next level", game.Text("_TextContainer/_Text"));

            game.Click("_LevelUpReadyButton");
            game.WaitForPointer();
            Assert.Equal("2", game.Text("levelUp_PopupView(Clone)/_LevelLabel"));
            // The level-up gift is shown before it is collected. Clicking _LevelUpButton adds it
            // to Money.
            Assert.Equal("$240.00", game.Text("_RewardAmountLabel"));
            double money = simulation.Money;
            game.Click("_LevelUpButton");

            Assert.Equal(2, game.Get<GameExperienceModel>().Level);
            // Money must rise by the 240 gift, with at most 10 more allowed.
            Assert.InRange(simulation.Money - money, 240d, 250d);
            // The experience left over already fills level 2, so the button stays for the next one.
            Assert.Equal("3", game.Text("_NextLevelReadyLabel"));
        }

        [Fact]
        public void PoliciesActivatePaysGoldRaisesTheTaxAndMaxesAtTen()
        {
            GameSession game = TownAtLevel4();
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            long gold = simulation.Gold;
            double income = simulation.SimulationLastUpdateIncome;
            string incomeLabel = game.Text("_IncomeRateLabel");

            game.Click("_ResearchesButton");
            Assert.Equal("POLICIES", game.Text("Researchs_PopupView(Clone)/_Title"));
            game.ClickWhenPointed("ResearchItem(Clone)");
            game.WaitForPointer();
            Assert.Equal("Professional Bookkeeping", game.Text("ResearchDetail_PopupView(Clone)/_NameLabel"));
            // The first level of Professional Bookkeeping costs 10 gold, and the next costs 20.
            Assert.Equal("10", game.Text("_ResearchButtonGoldPriceLabel"));
            game.Click("_ResearchButton");

            Assert.Equal(gold - 10, simulation.Gold);
            Assert.Equal(1, game.Get<GameResearchModel>().GetResearchLevel(GameResearchTypes.ProfessionalBookkeeping));
            // Level 1 adds 50% to income, so for example an income of 2.0 becomes 3.0. The 6 is
            // the number of decimal places compared.
            Assert.Equal(income * 1.5, simulation.SimulationLastUpdateIncome, 6);
            Assert.NotEqual(incomeLabel, game.Text("_IncomeRateLabel"));
            Assert.Equal("50%", game.Text("ResearchDetail_PopupView(Clone)/_TotalEffectLabel"));
            Assert.Equal("20", game.Text("_ResearchButtonGoldPriceLabel"));

            // The 1000 gold pays for every level from 2 to 10, one click each.
            simulation.GoldEarned(1000);
            for (int level = 2; level <= 10; level++)
            {
                game.Click("_ResearchButton");
            }
            // At level 10 the total effect is 10 × 50% = 500%. The buy button is then replaced by
            // the maxed icon.
            Assert.Equal("500%", game.Text("ResearchDetail_PopupView(Clone)/_TotalEffectLabel"));
            Assert.False(game.Active("_ResearchButton").Any());
            Assert.True(game.Active("_MaxedIcon").Any());
        }

        [Fact]
        public void RegionSignAtTheLevelUnlocksTheDistrictForItsDiscountedPrice()
        {
            GameSession game = TownAtLevel4();
            game.Click("_ResearchesButton");
            game.ClickWhenPointed("ResearchItem(Clone)");
            game.ClickWhenPointed("_ResearchButton");
            // Buying the first policy while its pointer shows completes the Research tutorial
            // before the region checks begin.
            game.Click("_CloseButton");
            TutorialDone(game);
            // Finds the active region sign for a tier. It is re-queried each time because signs
            // are replaced or removed as regions change.
            GameObject Sign(int tier) => game.Active("RegionPurchase(Clone)").First(sign => sign.GetComponent<RegionPurchaseScript>().Tier == tier);

            // Greendale Park (tier 1) opens at level 5: until then its sign shakes.
            game.Tap(Sign(1));
            Assert.NotNull(Sign(1).GetComponent<UIShakeEffectScript>());
            Assert.False(game.Active("PurchaseRegion_PopupView(Clone)").Any());

            // Manifest Destiny, the second policy, takes 5% off the district prices.
            game.Get<GameSimulationModel>().GoldEarned(15);
            game.Click("_ResearchesButton");
            // Manifest Destiny is the last research item, so its button is invoked directly. The
            // 30 frames let its detail popup open before the purchase.
            game.Active("ResearchItem(Clone)").Last().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.Frames(30);
            game.Click("_ResearchButton");
            game.Click("_CloseButton");
            game.Click("_LevelUpReadyButton");
            // This level-up raises the town to level 5, which unlocks the tier 1 sign.
            game.Click("_LevelUpButton");
            Assert.True(Sign(1).GetComponent<RegionPurchaseScript>().IsUnlocked);

            game.Tap(Sign(1));
            Assert.Equal("Greendale Park", game.Text("_RegionNameLabel"));
            // The price after the 5% discount: 950,000 is 95% of 1,000,000.
            Assert.Equal("$950.00K", game.Text("_PurchaseCostLabel"));
            GameSimulationModel simulation = game.Get<GameSimulationModel>();
            double money = simulation.Money;
            game.Click("_PurchaseButton");

            Assert.InRange(money - simulation.Money, 949000d, 950000.01d);
            Assert.True(game.Get<GameRegionModel>().GetIsRegionTierPurchased(1));
            // A purchased tier no longer has an active sign.
            Assert.False(game.Active("RegionPurchase(Clone)").Any(sign => sign.GetComponent<RegionPurchaseScript>().Tier == 1));
            // Its nodes are open and new houses may come to its blocks.
            GameWorldModel world = game.Get<GameWorldModel>();
            // Walks every grid index i as column i % ColumnCount and row i / ColumnCount. With 12
            // columns, index 13 is node (1, 1). Only tier 1 nodes are kept.
            var nodes = Enumerable.Range(0, world.ColumnCount * world.RowCount).Select(i => world.GetNode(i % world.ColumnCount, i / world.ColumnCount).Data).Where(node => node.Tier == 1).ToList();
            Assert.All(nodes, node => Assert.True(node.IsUnlocked));
            Assert.Contains(nodes, node => node.NodeType == NodeTypes.ResidentBlock && node.NewResidencyRate > 0);
        }
    }
}
