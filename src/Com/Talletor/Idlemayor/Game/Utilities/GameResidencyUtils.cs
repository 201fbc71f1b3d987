using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using static Com.Talletor.Idlemayor.Game.Signals.GameResidencySignals.Response;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// Rates the resident blocks for new residents and builds houses for the population.
    /// </summary>
    public class GameResidencyUtils
    {
        [Inject] private GameResidencyModel _ResidencyModel;
        [Inject] private GameBuildingModel  _BuildingModel;
        [Inject] private GameResourceModel  _ResourceModel;
        [Inject] private NewResidencies     _NewResidenciesSignal;

        public GameResidencyUtils()
        {
        }

        /// <summary>
        /// Locked and full blocks get 0. Others start at 1 and double for each of: next to a
        /// building, next to the last constructed one, next to the last upgraded one, and the same
        /// three for the block's region. The blocks are then sorted, best last.
        /// </summary>
        public void UpdateResidencyRates()
        {
            List<GameNode> buildingNodes = _BuildingModel.GetActiveBuildingNodes();
            GameNode lastConstructedNode = GetBuildingNode( _BuildingModel.LastConstructedBuilding );
            GameNode lastUpgradedNode    = GetBuildingNode( _BuildingModel.LastUpgradedBuilding );

            List<GameNode> residentBlocks = _ResidencyModel.GetResidentBlocks();
            for( int i = 0; i < residentBlocks.Count; ++i )
            {
                GameNode block = residentBlocks[ i ];
                if( !block.Data.IsUnlocked || block.Data.HouseCount >= GameConstants.MaxResidentBlockHouse )
                {
                    block.Data.NewResidencyRate = 0f;
                    continue;
                }

                bool isNextToBuilding = false;
                bool isRegionIncludingBuilding = false;
                for( int j = 0; j < buildingNodes.Count; ++j )
                {
                    isNextToBuilding          |= IsNextTo( block, buildingNodes[ j ] );
                    isRegionIncludingBuilding |= IsInSameRegion( block, buildingNodes[ j ] );
                }

                float rate = 1f;
                if( isNextToBuilding )
                    rate *= GameConstants.ResidentMultiplier_NextToBuilding;
                if( lastConstructedNode != null && IsNextTo( block, lastConstructedNode ) )
                    rate *= GameConstants.ResidentMultiplier_LastConstructedBuilding;
                if( lastUpgradedNode != null && IsNextTo( block, lastUpgradedNode ) )
                    rate *= GameConstants.ResidentMultiplier_LastUpgradedBuilding;
                if( isRegionIncludingBuilding )
                    rate *= GameConstants.ResidentMultiplier_RegionIncludingAnyBuilding;
                if( lastConstructedNode != null && IsInSameRegion( block, lastConstructedNode ) )
                    rate *= GameConstants.ResidentMultiplier_RegionIncludingLastConstructedBuilding;
                if( lastUpgradedNode != null && IsInSameRegion( block, lastUpgradedNode ) )
                    rate *= GameConstants.ResidentMultiplier_RegionIncludingLastUpgradedBuilding;
                block.Data.NewResidencyRate = rate;
            }

            _ResidencyModel.SortResidentBlocks();
        }

        /// <summary>
        /// One house per citizen, up to four per unlocked block. New houses fill the best rated
        /// blocks first, slot by slot, and are announced together.
        /// </summary>
        public void UpdateHouses()
        {
            List<GameNode> residentBlocks = _ResidencyModel.GetResidentBlocks();
            int capacity = 0;
            for( int i = 0; i < residentBlocks.Count; ++i )
            {
                if( residentBlocks[ i ].Data.IsUnlocked )
                {
                    capacity += GameConstants.MaxResidentBlockHouse;
                }
            }

            int houseCount       = _ResidencyModel.HouseCount;
            int targetHouseCount = Math.Min( capacity, (int)Math.Floor( _ResidencyModel.Population ) );
            List<ResidencyChangeVO> changes = new List<ResidencyChangeVO>();

            // Sorted by rate ascending, so the best blocks are at the end.
            for( int i = residentBlocks.Count - 1; i >= 0 && houseCount < targetHouseCount; --i )
            {
                GameNode block = residentBlocks[ i ];
                while( block.Data.IsUnlocked && block.Data.HouseCount < GameConstants.MaxResidentBlockHouse && houseCount < targetHouseCount )
                {
                    int slot  = block.Data.HouseCount;
                    int house = UnityEngine.Random.Range( 0, _ResourceModel.HouseSpriteCount );
                    block.Data.HouseSlots[ slot ] = house;
                    block.Data.HouseCount++;
                    houseCount++;
                    changes.Add( new ResidencyChangeVO( block.Column, block.Row, slot, house ) );
                }
            }

            _ResidencyModel.UpdateHouseCount( houseCount );
            if( changes.Count > 0 )
            {
                _NewResidenciesSignal.Dispatch( changes.ToArray() );
            }
        }

        /// <summary>
        /// GetBuildingNode(None) would find the first empty slot, so None has no node here.
        /// </summary>
        private GameNode GetBuildingNode( BuildingTypes building )
        {
            return building == BuildingTypes.None ? null : _BuildingModel.GetBuildingNode( building );
        }

        private static bool IsNextTo( GameNode a, GameNode b )
        {
            return Math.Abs( a.Column - b.Column ) <= 1 && Math.Abs( a.Row - b.Row ) <= 1;
        }

        private static bool IsInSameRegion( GameNode a, GameNode b )
        {
            return a.Column / GameConstants.RegionSize == b.Column / GameConstants.RegionSize &&
                   a.Row    / GameConstants.RegionSize == b.Row    / GameConstants.RegionSize;
        }
    }
}
