/*
 * Condition that carries an animation value; the evaluator casts to this class for the
 * animation-active and animation-not-active checks, so those types must be built with it.
 */
#region Using Directives


using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Query.Constants;

#endregion

namespace Com.Talletor.Idlemayor.Game.Query.Data
{
    public class GameConditionDataWithGameAnimation : GameConditionData
    {
        #region Fields

        public readonly GameAnimations Animation;

        #endregion

        #region Construct & Destruct

        public GameConditionDataWithGameAnimation(
            GameConditionTypes condition,
            GameAnimations animation) : base(condition)
        {
            this.Animation = animation;
        }

        #endregion
    }
}
