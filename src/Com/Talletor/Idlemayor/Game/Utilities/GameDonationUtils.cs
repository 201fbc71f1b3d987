using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Grid;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// Donation levels follow happiness; donations are placed on resident blocks where citizens
    /// live.
    /// </summary>
    public class GameDonationUtils
    {
        [Inject] private GameDonationModel   _DonationModel;
        [Inject] private GameResidencyModel  _ResidencyModel;
        [Inject] private GameSimulationModel _SimulationModel;
        [Inject] private GameSimulationUtils _SimulationUtils;

        public GameDonationUtils()
        {
        }

        /// <summary>
        /// The highest level whose happiness is reached: 0 below 50, 1 from 50, 2 from 80 and 3 at
        /// 100.
        /// </summary>
        public int GetDonationLevel( double happiness )
        {
            int level = 0;
            for( int i = 1; i < GameConstants.Donation.HappinessForLevels.Length; ++i )
            {
                if( happiness >= GameConstants.Donation.HappinessForLevels[ i ] )
                {
                    level = i;
                }
            }
            return level;
        }

        /// <summary>
        /// Each donation goes to a random unlocked resident block that has houses and no donation
        /// yet, worth 45 to 90 seconds of income. With no such block left, no more are added.
        /// </summary>
        public void AddDonations( int count )
        {
            double incomePerSecond = _SimulationUtils.CalculateEarningPerCycle() / _SimulationModel.Step.TotalSeconds;

            for( int i = 0; i < count; ++i )
            {
                List<GameNode> blocks = new List<GameNode>();
                List<GameNode> residentBlocks = _ResidencyModel.GetResidentBlocks();
                for( int j = 0; j < residentBlocks.Count; ++j )
                {
                    GameNode node = residentBlocks[ j ];
                    if( node.Data.IsUnlocked && node.Data.HouseCount > 0 && !_DonationModel.DoBlockHasDonations( node.Column, node.Row ) )
                    {
                        blocks.Add( node );
                    }
                }

                if( blocks.Count == 0 )
                {
                    return;
                }

                GameNode block = blocks[ UnityEngine.Random.Range( 0, blocks.Count ) ];
                double amount = incomePerSecond * UnityEngine.Random.Range( GameConstants.Donation.DonationToIncomeRatioMin,
                                                                            GameConstants.Donation.DonationToIncomeRatioMax );
                _DonationModel.AddDonation( new DonationVO( block.Column, block.Row, _DonationModel.GetNextDonationId(), amount ) );
            }
        }
    }
}
