using System;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class GameResearchUtils
    {
        [Inject] private GameDataModel       _DataModel;
        [Inject] private GameResearchModel   _ResearchModel;
        [Inject] private GameSimulationUtils _SimulationUtils;

        public GameResearchUtils()
        {
        }

        /// <summary>
        /// level is the level being reached; the price grows linearly, e.g. level 3 costs
        /// PricePerStep * 3.
        /// </summary>
        public Price CalculateResearchPrice( GameResearchTypes research, int level )
        {
            return _DataModel.GetResearch( research ).PricePerStep * level;
        }

        /// <summary>
        /// True once research is unlocked and some research below the maximum level can be
        /// afforded for its next level.
        /// </summary>
        public bool IsThereAnAvailableResearch()
        {
            if( !_ResearchModel.IsResearchUnlocked )
            {
                return false;
            }

            Array allGameResearchTypes = Enum.GetValues( typeof( GameResearchTypes ) );
            foreach( GameResearchTypes gameResearchType in allGameResearchTypes )
            {
                int level = _ResearchModel.GetResearchLevel( gameResearchType );
                if( level < GameConstants.Research.MaxLevel &&
                    _SimulationUtils.CanAfford( CalculateResearchPrice( gameResearchType, level + 1 ) ) )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
