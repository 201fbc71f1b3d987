/*
 * Sets up a new game, writes game state into a GameSaveVO_V0, and rebuilds that state from
 * GameSaveModel, one area of the game at a time. Most areas have three methods. An Init method
 * prepares a fresh game, a Save method copies model values into the save object, and a Load method
 * passes saved values back into the model's Init. A fresh grid comes from CreateEmptyGrid, which
 * sets each node's tier, followed by InitGrid, which randomly marks each region's cells as
 * building or resident-block nodes. Per-cell node types are shared between areas: SaveGrid
 * allocates the NodeType array that SaveBuilding and SaveResidency then fill, so SaveGrid has to
 * run first. InitSimulation reads the building, residency and research models, so those are set up
 * before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Game.Models.VO;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class GameSaveUtils
    {
        /// <summary>
        /// All dependencies are filled by [Inject] and none are assigned in the constructor, so the
        /// methods only work once injection has happened.
        /// </summary>
        [Inject] private GameDataModel               _DataModel;
        [Inject] private GameSaveModel               _SaveModel;
        [Inject] private GameBuildingModel           _BuildingModel;
        [Inject] private GameExperienceModel         _ExperienceModel;
        [Inject] private GameHappinessModel          _HappinessModel;
        [Inject] private GameRegionModel             _RegionModel;
        [Inject] private GameResearchModel           _ResearchModel;
        [Inject] private GameResidencyModel          _ResidencyModel;
        [Inject] private TutorialModel               _TutorialModel;
        [Inject] private GameSimulationModel         _SimulationModel;
        [Inject] private GameWorldModel              _WorldModel;
        [Inject] private GameBuildingUtils           _BuildingUtils;
        [Inject] private GameResidencyUtils          _ResidencyUtils;
        [Inject] private GameResearchUtils           _ResearchUtils;
        [Inject] private GameSimulationUtils         _SimulationUtils;

        public GameSaveUtils()
        {
        }

        /// <summary>
        /// Builds a fixed 12 by 12 grid and gives every node the tier of the region it lies in. The
        /// region coordinate is the node coordinate divided by RegionSize using integer division,
        /// so with a RegionSize of 3, node (7, 4) belongs to region (2, 1).
        /// </summary>
        public GameGrid CreateEmptyGrid()
        {
            int columnCount = 12;
            int rowCount    = 12;
            // 4x4 Regions
            // 3x3 Nodes

            GameGrid grid = new GameGrid( columnCount, rowCount );
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    int regionColumn = column / GameConstants.RegionSize;
                    int regionRow    = row    / GameConstants.RegionSize;
                    int tier = _DataModel.GetRegionTier( regionColumn, regionRow );
                    node.Data.Init( tier );
                }
            }
            return grid;
        }

        /// <summary>
        /// Walks every region slot up to MaxRegionColumns by MaxRegionRows and lets CreateRegion
        /// split that region's cells, taking from the data model how many of them become building
        /// nodes.
        /// </summary>
        public void InitGrid( GameGrid grid )
        {
            for( int column = 0; column < GameConstants.MaxRegionColumns; ++column )
            {
                for( int row = 0; row < GameConstants.MaxRegionRows; ++row )
                {
                    CreateRegion( grid, column, row, _DataModel.GetRegionUserNode( column, row ) );
                }
            }
        }

        /// <summary>
        /// Only allocates the per-cell NodeType array, sized from the world model, with every entry
        /// at the enum's default value. Cells that are neither buildings nor resident blocks keep
        /// that default; SaveBuilding and SaveResidency write into this array afterwards.
        /// </summary>
        public void SaveGrid( GameSaveVO_V0 save )
        {
            int columnCount = _WorldModel.ColumnCount;
            int rowCount    = _WorldModel.RowCount;
            save.NodeType   = new NodeTypes[ columnCount, rowCount ];
        }

        /// <summary>
        /// New-game setup of the building model. It unlocks every tier-0 node, then collects all
        /// building nodes and, separately, those that already hold a building, with no last
        /// constructed or last upgraded building recorded.
        /// </summary>
        public void InitBuildings( GameGrid grid )
        {
            List<GameNode> buildingNodes = new List<GameNode>();
            List<GameNode> activeBuildingNodes = new List<GameNode>();

            int columnCount = grid.ColumnCount;
            int rowCount    = grid.RowCount;
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    if( node.Data.Tier == 0 )
                    {
                        node.Data.Unlock( );
                    }
                    if( node.Data.NodeType == NodeTypes.Building )
                    {
                        buildingNodes.Add( node );
                        if( node.Data.Building != BuildingTypes.None )
                        {
                            activeBuildingNodes.Add( node );
                        }
                    }
                }
            }
            _BuildingModel.Init( grid, buildingNodes, activeBuildingNodes, BuildingTypes.None, BuildingTypes.None );
        }

        /// <summary>
        /// Stores type and level only for the nodes the building model lists; every other cell
        /// keeps BuildingTypes' default and level 0. It writes into save.NodeType, so SaveGrid must
        /// have allocated that array first.
        /// </summary>
        public void SaveBuilding( GameSaveVO_V0 save )
        {
            int columnCount = _WorldModel.ColumnCount;
            int rowCount    = _WorldModel.RowCount;
            save.NodeBuildingType   = new BuildingTypes[ columnCount, rowCount ];
            save.NodeBuildingLevel  = new int[ columnCount, rowCount ];
            save.LastConstructedBuilding = _BuildingModel.LastConstructedBuilding;
            save.LastUpgradedBuilding    = _BuildingModel.LastUpgradedBuilding;

            IEnumerator<GameNode> buildingNodesEnumerator = _BuildingModel.GetBuildingNodesEnumerator();
            while( buildingNodesEnumerator.MoveNext() )
            {
                GameNode node = buildingNodesEnumerator.Current;
                save.NodeType      [ node.Column, node.Row ] = NodeTypes.Building;
                save.NodeBuildingType [ node.Column, node.Row ] = node.Data.Building;
                save.NodeBuildingLevel[ node.Column, node.Row ] = node.Data.BuildingLevel;
            }
        }

        /// <summary>
        /// Rebuilds building nodes from the saved per-cell type. Nodes saved as Building get their
        /// building type and level back, and only those whose building is not None count as active.
        /// No unlocking happens here; LoadRegion does that.
        /// </summary>
        public void LoadBuildings( GameGrid grid )
        {
            List<GameNode> buildingNodes = new List<GameNode>();
            List<GameNode> activeBuildingNodes = new List<GameNode>();

            int columnCount = grid.ColumnCount;
            int rowCount    = grid.RowCount;
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    NodeTypes nodeType = _SaveModel.GetNodeType( column, row );
                    if( nodeType == NodeTypes.Building )
                    {
                        BuildingTypes buildingType = _SaveModel.GetNodeBuildingType( column, row );
                        int           buildingLevel = _SaveModel.GetNodeBuildingLevel( column, row );
                        node.Data.LoadBuilding( buildingType, buildingLevel );
                        buildingNodes.Add( node );
                        if( node.Data.Building != BuildingTypes.None )
                        {
                            activeBuildingNodes.Add( node );
                        }
                    }
                }
            }

            _BuildingModel.Init( grid, buildingNodes, activeBuildingNodes, _SaveModel.GetLastConstructedBuilding( ), _SaveModel.GetLastUpgradedBuilding( ) );
        }

        public void InitExperience( )
        {
            // A new game starts with experience 0 and level 1, in the same argument order that
            // LoadExperience uses.
            _ExperienceModel.Init( 0, 1 );
        }

        public void SaveExperience( GameSaveVO_V0 save )
        {
            save.Experience = _ExperienceModel.Experience;
            save.Level      = _ExperienceModel.Level;
        }

        public void LoadExperience( )
        {
            _ExperienceModel.Init( _SaveModel.Experience, _SaveModel.Level );
        }

        public void InitHappiness( )
        {
            // A new game starts with happiness locked and set to the Average value.
            _HappinessModel.Init( false, GameConstants.Happiness.Average );
        }

        public void SaveHappiness( GameSaveVO_V0 save )
        {
            save.IsHappinessUnlocked = _HappinessModel.IsHappinessUnlocked;
            save.Happiness           = _HappinessModel.Happiness;
        }

        public void LoadHappiness( )
        {
            _HappinessModel.Init( _SaveModel.IsHappinessUnlocked, _SaveModel.Happiness );
        }

        public void InitRegion( )
        {
            // Only the first tier starts out purchased. The array length comes from the data
            // model, so it must hold at least one tier.
            bool[] isRegionTierPurchased = new bool[ _DataModel.RegionTierCount ];
            isRegionTierPurchased[ 0 ] = true;

            _RegionModel.Init( GameConstants.MaxRegionColumns, GameConstants.MaxRegionRows, isRegionTierPurchased, 0 );
        }

        public void SaveRegion( GameSaveVO_V0 save )
        {
            save.LastPurchasedRegionTier = _RegionModel.LastPurchasedRegionTier;
            // Saved as one flag per tier, read back from the region model by tier index.
            save.IsRegionTierPurchased   = new bool[ _DataModel.RegionTierCount ];
            for( int i = 0; i < _DataModel.RegionTierCount; ++i )
            {
                save.IsRegionTierPurchased[ i ] = _RegionModel.GetIsRegionTierPurchased( i );
            }
        }

        /// <summary>
        /// Restores which tiers are purchased, then unlocks every node whose region's tier is
        /// purchased, using the same node-to-region lookup as CreateEmptyGrid.
        /// </summary>
        public void LoadRegion( GameGrid grid )
        {
            _RegionModel.Init( GameConstants.MaxRegionColumns, GameConstants.MaxRegionRows, _SaveModel.GetIsRegionTierPurchased( ), _SaveModel.LastPurchasedRegionTier );

            int columnCount = grid.ColumnCount;
            int rowCount    = grid.RowCount;
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    int regionColumn = column / GameConstants.RegionSize;
                    int regionRow    = row    / GameConstants.RegionSize;
                    int tier = _DataModel.GetRegionTier( regionColumn, regionRow );
                    if( _RegionModel.GetIsRegionTierPurchased( tier ) )
                    {
                        node.Data.Unlock( );
                    }
                }
            }
        }

        public void InitResearch( )
        {
            _ResearchModel.Init( false, CreateInitialResearchLevels( ) );
        }

        public void SaveResearch( GameSaveVO_V0 save )
        {
            save.IsResearchUnlocked = _ResearchModel.IsResearchUnlocked;

            // Levels are stored in an array indexed by each research type's integer value, so
            // those values must lie between 0 and the number of types minus 1.
            Array allGameResearchTypes = Enum.GetValues( typeof( GameResearchTypes ) );
            save.ResearchLevels  = new int[ allGameResearchTypes.Length ];
            foreach( GameResearchTypes gameResearchType in allGameResearchTypes )
            {
                save.ResearchLevels[ (int)gameResearchType ] = _ResearchModel.GetResearchLevel( gameResearchType );
            }
        }

        public void LoadResearch( )
        {
            // Starts from level 0 for every research type and overwrites only positive saved
            // levels. A saved array shorter than the current enum therefore leaves the extra types
            // at 0.
            Dictionary<GameResearchTypes, int> researchLevels = CreateInitialResearchLevels( );
            int[] saveResearchLevels = _SaveModel.GetResearchLevels( );
            for( int i = 0; i < saveResearchLevels.Length; ++i )
            {
                if( saveResearchLevels[ i ] > 0 )
                {
                    researchLevels[ (GameResearchTypes)i ] = saveResearchLevels[ i ];
                }
            }
            _ResearchModel.Init( _SaveModel.IsResearchUnlocked, researchLevels );
        }

        /// <summary>
        /// Unlocks tier-0 nodes the same way InitBuildings does, then hands every resident-block
        /// node to the residency model with population limit, population and house count all at 0.
        /// </summary>
        public void InitResidency( GameGrid grid )
        {
            List<GameNode> residentBlockNodes = new List<GameNode>();

            int columnCount = grid.ColumnCount;
            int rowCount    = grid.RowCount;
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    if( node.Data.Tier == 0 )
                    {
                        node.Data.Unlock( );
                    }
                    if( node.Data.NodeType == NodeTypes.ResidentBlock )
                    {
                        residentBlockNodes.Add( node );
                    }
                }
            }
            _ResidencyModel.Init( residentBlockNodes, 0, 0, 0 );
        }

        public void SaveResidency( GameSaveVO_V0 save )
        {
            int columnCount = _WorldModel.ColumnCount;
            int rowCount    = _WorldModel.RowCount;
            save.PopulationLimit = _ResidencyModel.PopulationLimit;
            save.Population      = _ResidencyModel.Population;
            save.HouseCount      = _ResidencyModel.HouseCount;
            save.NodeHouseCount  = new int[ columnCount, rowCount ];
            // A jagged array in which each cell holds its own int array. Entries stay null except
            // for resident blocks whose HouseSlots is not null; those receive a copy of
            // MaxResidentBlockHouse entries.
            save.NodeHouseSlots  = new int[ columnCount, rowCount ][];
            IEnumerator<GameNode> residentBlockNodesEnumerator = _ResidencyModel.GetResidentBlockNodesEnumerator( );
            while( residentBlockNodesEnumerator.MoveNext( ) )
            {
                GameNode node = residentBlockNodesEnumerator.Current;
                // Also fills save.NodeType, which SaveGrid must already have allocated.
                save.NodeType     [ node.Column, node.Row ] = NodeTypes.ResidentBlock;
                save.NodeHouseCount [ node.Column, node.Row ] = node.Data.HouseCount;
                if( node.Data.HouseSlots != null )
                {
                    save.NodeHouseSlots[ node.Column, node.Row ] = new int[ GameConstants.MaxResidentBlockHouse ];
                    Array.Copy( node.Data.HouseSlots, save.NodeHouseSlots[ node.Column, node.Row ], GameConstants.MaxResidentBlockHouse );
                }
            }
        }

        public void LoadResidency( GameGrid grid )
        {
            List<GameNode> residentBlockNodes = new List<GameNode>();

            int columnCount = grid.ColumnCount;
            int rowCount    = grid.RowCount;
            for( int column = 0; column < columnCount; ++column )
            {
                for( int row = 0; row < rowCount; ++row )
                {
                    GameNode node = grid.GetNodeByLocation( column, row );
                    NodeTypes nodeType = _SaveModel.GetNodeType( column, row );
                    if( nodeType == NodeTypes.ResidentBlock )
                    {
                        // The node is marked as a resident block before its house data is set.
                        // MaxResidentBlockHouse entries of the saved slot array are then copied
                        // into the node's HouseSlots.
                        node.Data.SetAsResidentBlockNode( );
                        node.Data.HouseCount = _SaveModel.GetNodeHouseCount( column, row );
                        Array.Copy( _SaveModel.GetNodeHouseSlots( column, row ), node.Data.HouseSlots, GameConstants.MaxResidentBlockHouse );
                        residentBlockNodes.Add( node );
                    }
                }
            }
            _ResidencyModel.Init( residentBlockNodes, _SaveModel.PopulationLimit, _SaveModel.Population, _SaveModel.HouseCount );
            // Rates are recalculated only after the model holds the restored nodes and counts.
            _ResidencyUtils.UpdateResidencyRates( );
        }

        public void InitSimulation( )
        {
            // Starting money is the combined price of City Hall levels 1 and 2, and starting gold
            // is the price of the first level of ProfessionalBookkeeping.
            TimeSpan step      = TimeSpan.FromSeconds( GameConstants.InitialCycleDuration ); 
            double   money     = _BuildingUtils.CalculateBuildingPrice( BuildingTypes.CityHall, 1 ).Money
                               + _BuildingUtils.CalculateBuildingPrice( BuildingTypes.CityHall, 2 ).Money;
            long     gold      = _ResearchUtils.CalculateResearchPrice( GameResearchTypes.ProfessionalBookkeeping, 1 ).Gold;

            _SimulationModel.Init( step, 0, DateTime.UtcNow, money, gold );
            // UpdateStats sets the population that CalculateEarningPerCycle multiplies by, so it
            // must run before the income per step is computed.
            _SimulationUtils.UpdateStats( );
            _SimulationModel.UpdateIncomePerStep( _SimulationUtils.CalculateEarningPerCycle( ) );
        }

        public void SaveSimulation( GameSaveVO_V0 save )
        {
            save.SimulationStep        = _SimulationModel.Step;
            save.SimulationStepCounter = _SimulationModel.StepCounter;
            save.SimulationLastUpdate  = _SimulationModel.LastUpdate;
            save.Money                 = _SimulationModel.Money;
            save.Gold                  = _SimulationModel.Gold;
        }

        public void LoadSimulation( )
        {
            // The step is rebuilt from InitialCycleDuration rather than read from the saved
            // SimulationStep, so a changed constant also applies to loaded games.
            TimeSpan step = TimeSpan.FromSeconds( GameConstants.InitialCycleDuration ); 
            _SimulationModel.Init( step, _SaveModel.SimulationStepCounter, _SaveModel.SimulationLastUpdate, 
                                   _SaveModel.Money, _SaveModel.Gold );
        }

        public void InitTutorial( )
        {
            // Every tutorial type except None starts as not completed.
            Dictionary<TutorialTypes, bool> isTutorialCompleted = new Dictionary<TutorialTypes, bool>( );
            Array allTutorialTypes = Enum.GetValues( typeof( TutorialTypes ) );
            foreach( TutorialTypes tutorialType in allTutorialTypes )
            {
                if( tutorialType != TutorialTypes.None )
                {
                    isTutorialCompleted[ tutorialType ] = false;
                }
            }

            _TutorialModel.Init( isTutorialCompleted );
        }

        public void SaveTutorial( GameSaveVO_V0 save )
        {
            Array allTutorialTypes = Enum.GetValues( typeof( TutorialTypes ) );
            // Each entry is indexed by the tutorial type's integer value, so the non-None values
            // must fall within 0 to Length - 2.
            save.IsTutorialCompleted = new bool[ allTutorialTypes.Length - 1 ]; // minus None
            foreach( TutorialTypes tutorialType in allTutorialTypes )
            {
                if( tutorialType != TutorialTypes.None )
                {
                    save.IsTutorialCompleted[ (int)tutorialType ] = _TutorialModel.GetIsTutorialCompleted( tutorialType );
                }
            }
        }

        public void LoadTutorial( )
        {
            Dictionary<TutorialTypes, bool> isTutorialCompleted = new Dictionary<TutorialTypes, bool>( );
            Array allTutorialTypes = Enum.GetValues( typeof( TutorialTypes ) );
            foreach( TutorialTypes tutorialType in allTutorialTypes )
            {
                if( tutorialType != TutorialTypes.None )
                {
                    isTutorialCompleted[ tutorialType ] = _SaveModel.GetIsTutorialCompleted( tutorialType );
                }
            }

            _TutorialModel.Init( isTutorialCompleted );
        }

        /// <summary>
        /// Picks nodeCount distinct cells out of the region's 9 as building nodes, using a partial
        /// Fisher-Yates draw, and turns the remaining cells into resident blocks. nodeCount must
        /// not exceed 9. A cell value v maps to column offset v / RegionSize and row offset v %
        /// RegionSize.
        /// </summary>
        private void CreateRegion( GameGrid grid, int regionColumn, int regionRow, int nodeCount )
        {
            int startColumn = regionColumn * GameConstants.RegionSize;
            int startRow    = regionRow    * GameConstants.RegionSize;
            int remaining = 9;
            int[] buildingNodes = new int[ remaining ];
            for( int i = 0; i < remaining; ++i )
            {
                buildingNodes[ i ] = i;
            }

            for( int node = 0; node < nodeCount; ++node )
            {
                int nodeIndex;
                // The very first pick in region (0, 0) is fixed at index 4. Since nothing has been
                // removed yet, it takes cell 4, which with a RegionSize of 3 is the middle cell at
                // offset (1, 1).
                if( regionColumn == 0 && regionRow == 0 && node == 0 )
                {
                    nodeIndex = 4;
                }
                else
                {
                    nodeIndex = UnityEngine.Random.Range( 0, remaining );
                }
                // Swap-remove: the chosen value is replaced by the last live entry and the live
                // range shrinks, so no cell is picked twice. For example, picking index 4 from
                // 0..8 takes 4, moves 8 into slot 4, and leaves 0,1,2,3,8,5,6,7 live.
                int nodeValue = buildingNodes[ nodeIndex ];
                buildingNodes[ nodeIndex ] = buildingNodes[ remaining - 1 ];
                remaining--;

                int column = startColumn + nodeValue / GameConstants.RegionSize;
                int row    = startRow    + nodeValue % GameConstants.RegionSize;
                GameNode gameNode = _WorldModel.GetNode( column, row );
                gameNode.Data.SetAsBuildingNode( );
            }

            // Whatever is still in the live range after the draws becomes a resident-block node.
            for( int i = 0; i < remaining; ++i )
            {
                int nodeValue = buildingNodes[ i ];
                int column = startColumn + nodeValue / GameConstants.RegionSize;
                int row    = startRow    + nodeValue % GameConstants.RegionSize;
                GameNode gameNode = grid.GetNodeByLocation( column, row );
                gameNode.Data.SetAsResidentBlockNode( );
            }
        }

        /// <summary>
        /// Maps every research type to level 0; InitResearch uses this map as is, and LoadResearch
        /// overwrites its entries.
        /// </summary>
        private Dictionary<GameResearchTypes, int> CreateInitialResearchLevels( )
        {
            Dictionary<GameResearchTypes, int> researchLevels = new Dictionary<GameResearchTypes, int>( );
            Array allGameResearchTypes = Enum.GetValues( typeof( GameResearchTypes ) );
            foreach( GameResearchTypes gameResearchType in allGameResearchTypes )
            {
                researchLevels.Add( gameResearchType, 0 );
            }
            return researchLevels;
        }
    }
}
