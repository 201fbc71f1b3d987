using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// Happiness display level, the offline happiness drop with its problems, and the steps of the
    /// problem cleaning program.
    /// </summary>
    public class GameHappinessUtils
    {
        [Inject] private GameDataModel      _DataModel;
        [Inject] private GameHappinessModel _HappinessModel;
        [Inject] private GameRegionModel    _RegionModel;
        [Inject] private VMStateData        _VMStateData;
        [Inject] private VMProgramExecuter  _VMProgramExecuter;

        public GameHappinessUtils()
        {
        }

        public void ResumeCleaning()
        {
            _VMProgramExecuter.Resume( _VMStateData );
        }

        /// <summary>
        /// Moves the cleaning program past its wait for the clear button, then removes the last
        /// problem; the program then waits for the removal animation.
        /// </summary>
        public void ClearProblem()
        {
            _VMProgramExecuter.Resume( _VMStateData );
            _HappinessModel.RemoveLastProblem( GameConstants.Happiness.GainPerProblemSolving );
        }

        /// <summary>
        /// 0 for low (below average), 1 for middle, 2 for high (at the maximum).
        /// </summary>
        public int GetHappinessLevel()
        {
            if( _HappinessModel.Happiness < GameConstants.Happiness.Average )
            {
                return 0;
            }
            if( _HappinessModel.Happiness < GameConstants.Happiness.Maximum )
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Once happiness is unlocked, time away lowers it: the first two minutes at the short-term
        /// rate, the rest at the long-term rate, never below the minimum. One problem appears for
        /// every started GainPerProblemSolving lost, so clearing them all wins the loss back; each
        /// sits in a purchased region, no two of the same type in one region.
        /// </summary>
        public void ApplyOfflineHappinessDrop( TimeSpan offlinePeriod )
        {
            if( !_HappinessModel.IsHappinessUnlocked )
            {
                return;
            }

            double seconds   = offlinePeriod.TotalSeconds;
            double drop      = Math.Min( seconds, GameConstants.Happiness.ShortTermOfflineDropDuration ) * GameConstants.Happiness.ShortTermOfflineDropRate
                             + Math.Max( 0d, seconds - GameConstants.Happiness.ShortTermOfflineDropDuration ) * GameConstants.Happiness.LongTermOfflineDropRate;
            double happiness = Math.Max( GameConstants.Happiness.Minimum, _HappinessModel.Happiness - drop );
            int problemCount = (int)Math.Ceiling( ( _HappinessModel.Happiness - happiness ) / GameConstants.Happiness.GainPerProblemSolving );
            _HappinessModel.SetOfflineHappinessDrop( happiness );

            List<ProblemVO> problems = new List<ProblemVO>();
            for( int regionColumn = 0; regionColumn < _DataModel.RegionColumns; ++regionColumn )
            {
                for( int regionRow = 0; regionRow < _DataModel.RegionRows; ++regionRow )
                {
                    if( _RegionModel.GetIsRegionTierPurchased( _DataModel.GetRegionTier( regionColumn, regionRow ) ) )
                    {
                        foreach( ProblemTypes problem in Enum.GetValues( typeof( ProblemTypes ) ) )
                        {
                            problems.Add( new ProblemVO( regionColumn, regionRow, problem ) );
                        }
                    }
                }
            }

            for( int i = 0; i < problemCount && problems.Count > 0; ++i )
            {
                int index = UnityEngine.Random.Range( 0, problems.Count );
                _HappinessModel.AddProblem( problems[ index ] );
                problems.RemoveAt( index );
            }
        }
    }
}
