using Com.Talletor.Idlemayor.Game.Models.Impl;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    /// <summary>
    /// Experience is cumulative and the level table gives, per level, the total experience that
    /// ends it; level 1 runs from table[0] to table[1].
    /// </summary>
    public class GameExperienceUtils
    {
        [Inject] private GameDataModel       _DataModel;
        [Inject] private GameExperienceModel _ExperienceModel;

        public GameExperienceUtils()
        {
        }

        /// <summary>
        /// A level past the end of the table (the last level, reached from the table's last entry)
        /// has no maximum, so it never becomes ready to level up.
        /// </summary>
        public long GetLevelMaxExperience( int level )
        {
            if( level > _DataModel.MaxExperienceForLevelCount )
            {
                return long.MaxValue;
            }
            return _DataModel.GetLevelMaxExperience( level );
        }

        /// <summary>
        /// The share of the current level already earned, from 0 at its start; it can pass 1 while
        /// the level-up waits, and stays 1 at the last level.
        /// </summary>
        public float GetLevelProgress()
        {
            int level = _ExperienceModel.Level;
            if( level > _DataModel.MaxExperienceForLevelCount )
            {
                return 1f;
            }
            long levelStart = _DataModel.GetLevelMaxExperience( level - 1 );
            long levelEnd   = _DataModel.GetLevelMaxExperience( level );
            return (float)( _ExperienceModel.Experience - levelStart ) / ( levelEnd - levelStart );
        }
    }
}
