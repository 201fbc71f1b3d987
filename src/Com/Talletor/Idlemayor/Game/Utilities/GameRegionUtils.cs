using System;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Models.VO;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class GameRegionUtils
    {
        [Inject] private GameDataModel     _DataModel;
        [Inject] private GameResearchModel _ResearchModel;

        public GameRegionUtils()
        {
        }

        /// <summary>
        /// The tier's price less the region price research: each step takes EffectPerStep off, so
        /// 0.05 at level 10 halves the price. The price never goes below zero.
        /// </summary>
        public Price CalculateRegionPrice( int tier )
        {
            double priceDrop = 0;
            Array allGameResearchTypes = Enum.GetValues( typeof( GameResearchTypes ) );
            foreach( GameResearchTypes gameResearchType in allGameResearchTypes )
            {
                int level = _ResearchModel.GetResearchLevel( gameResearchType );
                if( level > 0 )
                {
                    ResearchDataVO researchData = _DataModel.GetResearch( gameResearchType );
                    if( researchData.Effect == ResearchEffects.RegionPriceDropMultiplier )
                    {
                        priceDrop += researchData.EffectPerStep * level;
                    }
                }
            }
            return _DataModel.GetRegionTierPrice( tier ) * Math.Max( 0d, 1d - priceDrop );
        }
    }
}
