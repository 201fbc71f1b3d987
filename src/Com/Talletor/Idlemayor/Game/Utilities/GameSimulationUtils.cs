/*
 * Computes tax income and population from the building, residency and research models, and
 * advances the simulation model. Income per cycle is the summed tax add of the active buildings,
 * raised by research tax multipliers, multiplied by population. UpdateStats sets that population
 * from the active buildings, so it runs before income is computed. UpdateSimulation processes a
 * cycle once a step has passed since the last update, and ApplyOfflineEarnings turns time spent
 * away into earnings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class GameSimulationUtils
    {
        [Inject] private GameDataModel       _DataModel;
        [Inject] private GameBuildingModel   _BuildingModel;
        [Inject] private GameResidencyModel  _ResidencyModel;
        [Inject] private GameResearchModel   _ResearchModel;
        [Inject] private GameSimulationModel _SimulationModel;
        [Inject] private GameBuildingUtils   _BuildingUtils;

        public GameSimulationUtils()
        {
        }

        /// <summary>
        /// True only when both money and gold cover the price; an exactly equal amount counts as
        /// affordable.
        /// </summary>
        public bool CanAfford( Price price )
        {
            return _SimulationModel.Money >= price.Money && 
                   _SimulationModel.Gold  >= price.Gold;
        }

        /// <summary>
        /// Per-citizen tax is the sum of the active buildings' tax adds, increased by the research
        /// multiplier as a fraction. Example: tax adds of 2.0 with a multiplier of 0.5 give 3.0 per
        /// citizen, and a population of 100 gives 300 per cycle.
        /// </summary>
        public double CalculateEarningPerCycle( )
        {
            double earningsPerHouse = CalculateTotalBuildingTaxAdds();
            double taxFlatBonus     = CalculateResearchTaxMultiplier();
            earningsPerHouse += earningsPerHouse * taxFlatBonus;
            return earningsPerHouse * _ResidencyModel.Population;
        }

        /// <summary>
        /// Uses the same per-citizen rate as CalculateEarningPerCycle, but multiplies it by the
        /// population the given building adds at the given level instead of the current population.
        /// </summary>
        public double CalculateEarningPerCycleForBuilding( BuildingTypes building, int buildingLevel )
        {
            double earningsPerHouse  = CalculateTotalBuildingTaxAdds();
            double taxFlatBonus      = CalculateResearchTaxMultiplier();
            double populationPerHouse = _BuildingUtils.CalculateBuildingPopulationAdd( building, buildingLevel );
            earningsPerHouse += earningsPerHouse * taxFlatBonus;
            return earningsPerHouse * populationPerHouse;
        }

        public void ApplyOfflineEarnings( DateTime now, TimeSpan offlineDuration )
        {
            TimeSpan calculateMin = TimeSpan.FromSeconds( GameConstants.OfflineEarningShortDuration );

            double   earningsPerCycle = CalculateEarningPerCycle();
            double   earnings;

            // Short absences earn the plain per-second rate; longer ones use the elapsed seconds
            // raised to 0.9, times 1.5. Example: 10 per cycle with a 5-second step is 2 per
            // second, so 10000 s earns about 2 × 3981 × 1.5 ≈ 11943 instead of 20000.
            if( offlineDuration < calculateMin )
            {
                earnings = ( earningsPerCycle / _SimulationModel.Step.TotalSeconds ) * offlineDuration.TotalSeconds;
            }
            else
            {
                earnings = ( earningsPerCycle / _SimulationModel.Step.TotalSeconds ) * Math.Pow( offlineDuration.TotalSeconds, 0.9 ) * 1.5;
            }
            _SimulationModel.SetOfflineEarnings( now, offlineDuration, earnings );
        }

        public void UpdateStats()
        {
            double populationLimit = 0;
            double population      = 0;

            List<GameNode> activeBuildingNodes = _BuildingModel.GetActiveBuildingNodes();
            for( int i = 0; i < activeBuildingNodes.Count; ++i )
            {
                GameNode buildingNode = activeBuildingNodes[ i ];
                if( buildingNode.Data.Building != BuildingTypes.None )
                {
                    populationLimit += _BuildingUtils.CalculateBuildingPopulationAdd( buildingNode.Data.Building, 
                                                                                      buildingNode.Data.BuildingLevel );
                }
            }

            // Population is set equal to the limit, so every building's capacity counts as filled.
            population = populationLimit;

            _ResidencyModel.UpdatePopulation( populationLimit, population );
        }

        public void UpdateSimulation()
        {
            DateTime now = DateTime.UtcNow;
            TimeSpan diff = now - _SimulationModel.LastUpdate;
            // At most one cycle is processed per call, however many steps have passed since
            // LastUpdate.
            if( diff >= _SimulationModel.Step )
            {
                double earningPerCycle = CalculateEarningPerCycle();
                _SimulationModel.AddCycle( earningPerCycle );
                _SimulationModel.CollectTax( earningPerCycle );
            }
        }

        /// <summary>
        /// Sums the tax add by building type only; building level plays no part here.
        /// </summary>
        private double CalculateTotalBuildingTaxAdds()
        {
            double taxAdds = 0; 
            List<GameNode> activeBuildingNodes = _BuildingModel.GetActiveBuildingNodes();
            for( int i = 0; i < activeBuildingNodes.Count; ++i )
            {
                GameNode buildingNode = activeBuildingNodes[ i ];
                taxAdds += _BuildingUtils.CalculateBuildingTaxAdd( buildingNode.Data.Building );
            }
            return taxAdds;
        }

        /// <summary>
        /// Adds EffectPerStep × level for each researched type whose effect is
        /// TotalTaxAddMultiplier; for example, 0.1 per step at level 3 adds 0.3. Types at level 0
        /// are skipped without a data lookup.
        /// </summary>
        private double CalculateResearchTaxMultiplier()
        {
            double multiplier = 0; 
            Array allGameResearchTypes = Enum.GetValues( typeof( GameResearchTypes ) );
            foreach( GameResearchTypes gameResearchType in allGameResearchTypes )
            {
                int level = _ResearchModel.GetResearchLevel( gameResearchType );
                if( level > 0 )
                {
                    ResearchDataVO researchData = _DataModel.GetResearch( gameResearchType );
                    if( researchData.Effect == ResearchEffects.TotalTaxAddMultiplier )
                    {
                        multiplier += researchData.EffectPerStep * level;
                    }
                }
            }
            return multiplier; 
        }
    }
}
