/*
 * Handles the level-up request. It compares the player's current experience with the experience
 * cap for the current level, which GameExperienceUtils computes, and asks GameExperienceModel to
 * level up once the cap is reached.
 */
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Utilities;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameExperienceCommands
    {
        public class LevelUp : Signals.GameExperienceSignals.Request.LevelUp.Command
        {
            [Inject]
            private GameExperienceModel _ExperienceModel;

            [Inject]
            private GameExperienceUtils _ExperienceUtils;

            protected override void ExecuteMethod()
            {
                // The check uses "<=", so experience exactly equal to the cap already triggers a
                // level-up. Each dispatch calls LevelUp at most once, even when experience is far
                // above the cap.
                if (_ExperienceUtils.GetLevelMaxExperience(_ExperienceModel.Level) <= _ExperienceModel.Experience)
                {
                    _ExperienceModel.LevelUp();
                }
            }
        }
    }
}
