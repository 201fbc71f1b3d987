/*
 * Checks the game's pricing, unlock, reward, experience, research, donation, housing and VM-delay
 * rules on a new game; xUnit builds a new instance for each test, so each test gets its own
 * GameSession. Models and utilities come from the session's injector through Get. Rules are driven
 * either by dispatching request signals such as BuildBuilding and UpgradeBuilding or by calling
 * model methods directly, and the results are read back from models and utilities. The asserted
 * numbers are those of a fresh game: 21.5 starting money, level 1, and City Hall built at column
 * 1, row 1.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Signals;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Xunit;

namespace Idlemayor.Tests
{
    /// <summary>
    /// The game rules on a new game as the program joins it: the scene built, the context
    /// launched, and the models and utilities read from its injector.
    /// </summary>
    public class GameRulesTests
    {
        /// <summary>
        /// GameSession builds the scene, points the save path at a new temp folder and runs 30
        /// frames, so every test starts from a new game.
        /// </summary>
        private readonly GameSession _Game = new GameSession();
        private readonly List<ResidencyChangeVO> _NewHouses = new List<ResidencyChangeVO>();

        public GameRulesTests()
        {
            // Collects every house that the NewResidencies response reports, so the housing test
            // can check where houses were placed.
            Get<GameResidencySignals.Response.NewResidencies>().AddListener(houses => _NewHouses.AddRange(houses));
        }

        private T Get<T>()
        {
            return _Game.Get<T>();
        }

        /// <summary>
        /// The first building slot of a new game is fixed at the centre of region (0,0).
        /// </summary>
        private void BuildCityHall()
        {
            // The arguments are the building type, then column 1 and row 1.
            Get<GameBuildingSignals.Request.BuildBuilding>().Dispatch(BuildingTypes.CityHall, 1, 1);
        }

        [Fact]
        public void BuildAndUpgradeChargeThePriceOfTheLevelReached()
        {
            GameBuildingUtils buildingUtils = Get<GameBuildingUtils>();
            GameSimulationModel simulation = Get<GameSimulationModel>();
            // Each level costs 15% more than the one before: 10, then 10 × 1.15 = 11.5, then 11.5
            // × 1.15 = 13.225.
            Assert.Equal(10d, buildingUtils.CalculateBuildingPrice(BuildingTypes.CityHall, 1).Money, 6);
            Assert.Equal(11.5d, buildingUtils.CalculateBuildingPrice(BuildingTypes.CityHall, 2).Money, 6);
            Assert.Equal(13.225d, buildingUtils.CalculateBuildingPrice(BuildingTypes.CityHall, 3).Money, 6);
            Assert.Equal(7d, buildingUtils.CalculateBuildingPopulationAdd(BuildingTypes.CityHall, 3));
            // Water Works adds 1.5 tax.
            Assert.Equal(1.5d, buildingUtils.CalculateBuildingTaxAdd(BuildingTypes.WaterWorks));

            // The starting money is exactly the build plus the first upgrade.
            Assert.Equal(21.5d, simulation.Money, 6);
            // The starting 21.5 is 10 for the build plus 11.5 for the level-2 upgrade, so money
            // lands at exactly 0 after both.
            BuildCityHall();
            // Building City Hall brings the population to 5; the level-2 upgrade raises it to 6.
            Assert.Equal(5d, Get<GameResidencyModel>().Population);

            Get<GameBuildingSignals.Request.UpgradeBuilding>().Dispatch(1, 1);
            // The building level is read from the node data of the slot at column 1, row 1.
            Assert.Equal(2, Get<GameWorldModel>().GetNode(1, 1).Data.BuildingLevel);
            Assert.Equal(0d, simulation.Money, 6);
            Assert.Equal(6d, Get<GameResidencyModel>().Population);
            // Tax per citizen times population: 0.5 * 6.
            Assert.Equal(3d, Get<GameSimulationUtils>().CalculateEarningPerCycle(), 6);
        }

        [Fact]
        public void PrerequisitesAndUnlockLevelGateConstruction()
        {
            GameBuildingUtils buildingUtils = Get<GameBuildingUtils>();
            Assert.True(buildingUtils.AreBuildingPrerequisitesBuilt(BuildingTypes.CityHall));
            Assert.True(buildingUtils.IsBuildingUnlockLevelReached(BuildingTypes.CityHall));
            // Water Works is gated both by a prerequisite building and by an unlock level;
            // building City Hall meets the first, and one LevelUp meets the second.
            Assert.False(buildingUtils.AreBuildingPrerequisitesBuilt(BuildingTypes.WaterWorks));
            Assert.False(buildingUtils.IsBuildingUnlockLevelReached(BuildingTypes.WaterWorks));

            BuildCityHall();
            Get<GameExperienceModel>().LevelUp();
            Assert.True(buildingUtils.AreBuildingPrerequisitesBuilt(BuildingTypes.WaterWorks));
            Assert.True(buildingUtils.IsBuildingUnlockLevelReached(BuildingTypes.WaterWorks));
            // Power Plant needs Water Works too, and level 3.
            Assert.False(buildingUtils.AreBuildingPrerequisitesBuilt(BuildingTypes.PowerPlant));
            // Power Plant still fails both checks after these steps.
            Assert.False(buildingUtils.IsBuildingUnlockLevelReached(BuildingTypes.PowerPlant));
        }

        [Fact]
        public void RewardsMilestonesAndLevelUpGift()
        {
            GameRewardUtils rewardUtils = Get<GameRewardUtils>();
            Reward newBuilding = rewardUtils.GetNewBuildingReward(BuildingTypes.CityHall);
            Assert.Equal(new Reward(3, 3d, 5), newBuilding);
            // An upgrade reaching level 24 gives no gold.
            Assert.Equal(0, rewardUtils.GetBuildingUpgrade(BuildingTypes.CityHall, 24).Gold);

            // Happiness is granted only once unlocked.
            BuildCityHall();
            // After building, happiness sits at 50; an upgrade adds to it only once
            // UnlockHappiness has run, 50 + 2 = 52.
            Assert.Equal(50d, Get<GameHappinessModel>().Happiness);
            Get<GameHappinessModel>().UnlockHappiness();
            Get<GameBuildingSignals.Request.UpgradeBuilding>().Dispatch(1, 1);
            Assert.Equal(52d, Get<GameHappinessModel>().Happiness);
            // Experience is 6 after the build and one upgrade.
            Assert.Equal(6, Get<GameExperienceModel>().Experience);

            // The level-up gift pays for the building the new level unlocks.
            Assert.Equal(5760d, rewardUtils.GetLevelUp(3));
        }

        [Fact]
        public void LevelProgressAtTheFirstAndLastLevel()
        {
            GameExperienceUtils experienceUtils = Get<GameExperienceUtils>();
            GameExperienceModel experience = Get<GameExperienceModel>();
            // Level 1 needs 25 experience, so gaining 10 gives a progress of 10 / 25 = 0.4.
            Assert.Equal(25L, experienceUtils.GetLevelMaxExperience(1));
            Assert.Equal(0f, experienceUtils.GetLevelProgress());
            experience.ExperienceGained(10);
            Assert.Equal(0.4f, experienceUtils.GetLevelProgress(), 4);

            // Level 16 (Airport) is past the end of the table: never ready again, bar full.
            experience.Init(2250, 15);
            // Init(2250, 15) is expected to leave the level-15 bar full.
            Assert.Equal(1f, experienceUtils.GetLevelProgress(), 4);
            experience.LevelUp();
            // Past the last level the required experience stays above what is held, yet progress
            // still reads 1.
            Assert.True(experienceUtils.GetLevelMaxExperience(16) > experience.Experience);
            Assert.Equal(1f, experienceUtils.GetLevelProgress());
        }

        [Fact]
        public void RegionPriceDropsWithTheRegionResearch()
        {
            GameRegionUtils regionUtils = Get<GameRegionUtils>();
            GameResearchModel research = Get<GameResearchModel>();
            // The first region costs 1,000,000 before any research.
            Assert.Equal(1000000d, regionUtils.CalculateRegionPrice(1).Money, 3);

            research.UpgradeResearch(GameResearchTypes.ProfessionalBookkeeping);
            research.UpgradeResearch(GameResearchTypes.ManifestDestiny);
            research.UpgradeResearch(GameResearchTypes.ManifestDestiny);
            // After one ProfessionalBookkeeping step and two ManifestDestiny steps, region 1 costs
            // 10% less, 900,000, and region 2 costs 100 times that, 90,000,000.
            Assert.Equal(900000d, regionUtils.CalculateRegionPrice(1).Money, 3);
            Assert.Equal(90000000d, regionUtils.CalculateRegionPrice(2).Money, 3);
        }

        [Fact]
        public void ResearchPriceAndAvailability()
        {
            GameResearchUtils researchUtils = Get<GameResearchUtils>();
            GameResearchModel research = Get<GameResearchModel>();
            GameSimulationModel simulation = Get<GameSimulationModel>();
            // Research prices are in gold: 10 for the first ProfessionalBookkeeping step and 45
            // for the third ManifestDestiny step.
            Assert.Equal(10L, researchUtils.CalculateResearchPrice(GameResearchTypes.ProfessionalBookkeeping, 1).Gold);
            Assert.Equal(45L, researchUtils.CalculateResearchPrice(GameResearchTypes.ManifestDestiny, 3).Gold);

            // The starting 10 gold buys the first Professional Bookkeeping step once unlocked.
            Assert.False(researchUtils.IsThereAnAvailableResearch());
            // Research counts as available only after UnlockResearch and only while affordable;
            // spending 1 gold of the starting 10 leaves too little for the first step.
            research.UnlockResearch();
            Assert.True(researchUtils.IsThereAnAvailableResearch());
            simulation.Spend(new Price(0, 1));
            Assert.False(researchUtils.IsThereAnAvailableResearch());

            // Nothing is available once every research is at the maximum level.
            simulation.GoldEarned(100000);
            for (int i = 0; i < GameConstants.Research.MaxLevel; i++)
            {
                research.UpgradeResearch(GameResearchTypes.ProfessionalBookkeeping);
                research.UpgradeResearch(GameResearchTypes.ManifestDestiny);
            }
            Assert.False(researchUtils.IsThereAnAvailableResearch());
        }

        [Fact]
        public void DonationLevelFollowsHappinessAndDonationsGoToInhabitedBlocks()
        {
            GameDonationUtils donationUtils = Get<GameDonationUtils>();
            // Donation levels start at happiness 50, 80 and 100: 49.9 gives level 0, 50 gives 1,
            // 80 and 99.9 give 2, and 100 gives 3.
            Assert.Equal(0, donationUtils.GetDonationLevel(49.9));
            Assert.Equal(1, donationUtils.GetDonationLevel(50));
            Assert.Equal(2, donationUtils.GetDonationLevel(80));
            Assert.Equal(2, donationUtils.GetDonationLevel(99.9));
            Assert.Equal(3, donationUtils.GetDonationLevel(100));

            BuildCityHall();
            // One donation at level 1 is expected to land on a block that already has houses.
            donationUtils.AddDonations(1);
            DonationVO donation = Get<GameDonationModel>().GetDonation(1);
            Assert.True(Get<GameWorldModel>().GetNode(donation.Column, donation.Row).Data.HouseCount > 0);
            // 45 to 90 seconds of an income of 2.5 per second.
            Assert.InRange(donation.Amount, 112.5, 225);
        }

        [Fact]
        public void HousesFollowThePopulationUpToTheCapacity()
        {
            BuildCityHall();
            // One house per citizen, in blocks next to the new building, slot by slot.
            Assert.Equal(5, _NewHouses.Count);
            Assert.Equal(5, Get<GameResidencyModel>().HouseCount);
            foreach (ResidencyChangeVO house in _NewHouses)
            {
                // With City Hall at (1,1), the new houses are expected only in columns and rows 0
                // to 2.
                Assert.True(house.Column < 3 && house.Row < 3);
                GameNodeData block = Get<GameWorldModel>().GetNode(house.Column, house.Row).Data;
                Assert.True(house.Slot < block.HouseCount);
                // Each reported house must sit in its block's HouseSlots at the reported slot,
                // below that block's house count.
                Assert.Equal(house.House, block.HouseSlots[house.Slot]);
            }

            // Only the 32 blocks of the four unlocked regions take houses, four each.
            GameResidencyUtils residencyUtils = Get<GameResidencyUtils>();
            // A population of 1000 is more than the blocks can hold, so houses stop at 32 blocks ×
            // 4 = 128.
            Get<GameResidencyModel>().UpdatePopulation(1000, 1000);
            residencyUtils.UpdateResidencyRates();
            residencyUtils.UpdateHouses();
            Assert.Equal(128, Get<GameResidencyModel>().HouseCount);
            foreach (GameNode block in Get<GameResidencyModel>().GetResidentBlocks())
            {
                // Every block in GetResidentBlocks is checked: unlocked blocks are full at 4
                // houses, and locked blocks have none.
                Assert.Equal(block.Data.IsUnlocked ? 4 : 0, block.Data.HouseCount);
            }
        }

        [Fact]
        public void CancelDropsTheDelayOfItsOwnExecuterOnly()
        {
            // One program with a 0.1-second delay runs on two executers; cancelling the state on
            // the injected executer must leave the separately built executer's run free to finish.
            VMProgramData program = new VMProgramBuilder().Delay(0.1f).CreateProgram();
            bool cancelledCompleted = false, keptCompleted = false;
            VMProgramExecuter executer = Get<VMProgramExecuter>();
            VMStateData cancelled = new VMStateData();
            executer.Start(program, cancelled, () => cancelledCompleted = true);
            VMProgramExecuter other = new VMProgramExecuter();
            other.Start(program, new VMStateData(), () => keptCompleted = true);

            executer.Cancel(cancelled);
            // Wait runs frames on real time because VM delays use the clock; 0.3 seconds is well
            // past the 0.1-second delay.
            _Game.Wait(0.3);
            Assert.False(cancelledCompleted);
            Assert.True(keptCompleted);
        }
    }
}
