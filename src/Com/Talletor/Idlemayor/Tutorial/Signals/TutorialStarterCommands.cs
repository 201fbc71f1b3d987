/*
 * Commands that run on game signals to start tutorials through TutorialUtils or to retry postponed
 * ones. Load completion, level and experience changes, and the research and happiness unlock
 * responses each request specific tutorial types. Money earned, all popups closing and an
 * animation finishing each call LateStartPostponedTutorials, but only when TutorialModel reports a
 * postponed count above zero. Each nested class overrides ExecuteMethod with the parameters of the
 * signal command it derives from.
 */
using Ralviria.Unity.Logging;

using Com.Talletor.Idlemayor.Game.Query.Utilities;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.UI.Tutorial.Utilities;
using Ralviria.Unity.UI.Signals;

namespace Com.Talletor.Idlemayor.Tutorial.Signals
{
    public class TutorialStarterCommands
    {
        // GameViewSignals.GameLoadCompleted
        public class GameLoadCompleted : Idlemayor.Game.Signals.GameViewSignals.GameLoadCompleted.Command
        {
            [Inject]
            private TutorialDataModel _TutorialDataModel;
            [Inject]
            private TutorialModel _TutorialModel;
            [Inject]
            private GameResearchModel _ResearchModel;
            [Inject]
            private GameQueryUtils _GameQueryUtils;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod()
            {
                // Requests Intro, Research, TownLevel, NewBuilding and Happiness in that order.
                // Only Research is gated here, needing research unlocked and its tutorial not yet
                // completed; the others are passed to StartTutorial unconditionally.
                _TutorialUtils.StartTutorial( TutorialTypes.Intro );

                if( _ResearchModel.IsResearchUnlocked && _TutorialModel.GetIsTutorialCompleted( TutorialTypes.Research ) == false )
                {
                    _TutorialUtils.StartTutorial( TutorialTypes.Research );
                }

                _TutorialUtils.StartTutorial( TutorialTypes.TownLevel );
                _TutorialUtils.StartTutorial( TutorialTypes.NewBuilding );
                _TutorialUtils.StartTutorial( TutorialTypes.Happiness );
            }
        }

        // GameExperienceSignals.Response.LevelledUp
        public class LevelledUp : Idlemayor.Game.Signals.GameExperienceSignals.Response.LevelledUp.Command
        {
            [Inject]
            private GameSimulationModel _GameStateModel;
            [Inject]
            private GameResearchModel _GameResearchModel;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod( int newLevel )
            {
                // Only reaching level 2 starts NewBuilding; reaching level 3, for example, does
                // nothing here.
                if( newLevel == 2 )
                {
                    _TutorialUtils.StartTutorial( TutorialTypes.NewBuilding );
                }
            }
        }

        // GameExperienceSignals.Response.ExperienceGained
        public class ExperienceGained : Idlemayor.Game.Signals.GameExperienceSignals.Response.ExperienceGained.Command
        {
            [Inject]
            private GameExperienceModel _ExperienceModel;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod( long newValue, long gained )
            {
                // Checks the model's current level rather than the gained amount, so every
                // experience gain while at level 1 requests TownLevel again.
                if( _ExperienceModel.Level == 1 )
                {
                    _TutorialUtils.StartTutorial( TutorialTypes.TownLevel );
                }
            }
        }

        // GameSimulationSignals.Response.MoneyEarned
        public class MoneyEarned : Idlemayor.Game.Signals.GameSimulationSignals.Response.MoneyEarned.Command
        {
            [Inject]
            private TutorialDataModel _TutorialDataModel;
            [Inject]
            private TutorialModel _TutorialModel;
            [Inject]
            private InfoLogger _InfoLogger;
            [Inject]
            private GameQueryUtils _GameQueryUtils;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod( Game.Constants.IncomeSource source, double newAmount, double earned )
            {
                // Runs on every money earned event; the count check keeps the retry and its log
                // line from running when nothing is postponed.
                if( _TutorialModel.PostponedCount > 0 )
                {
                    _InfoLogger.Log( $"Tutorial late start:After Money Earned" );

                    _TutorialUtils.LateStartPostponedTutorials();
                }
            }
        }

        // UISystemSignals.AllPopupsClosed
        public class AllPopupsClosed : UISystemSignals.AllPopupsClosed.Command
        {
            [Inject]
            private Ralviria.Unity.UI.Models.Api.IUISystemModel _UISystemModel;
            [Inject]
            private TutorialDataModel _TutorialDataModel;
            [Inject]
            private TutorialModel _TutorialModel;
            [Inject]
            private InfoLogger _InfoLogger;
            [Inject]
            private GameQueryUtils _GameQueryUtils;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod()
            {
                // Closing the last popup is a retry point; nothing happens if no tutorial is
                // postponed.
                if( _TutorialModel.PostponedCount > 0 )
                {
                    _InfoLogger.Log( $"Tutorial late start:After all popups closed" );

                    _TutorialUtils.LateStartPostponedTutorials();
                }
            }
        }

        // GameResearchSignals.Response.ResearchUnlocked
        public class ResearchUnlocked : Idlemayor.Game.Signals.GameResearchSignals.Response.ResearchUnlocked.Command
        {
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod()
            {
                // Started on every unlock response without the completion check that the load path
                // applies.
                _TutorialUtils.StartTutorial( TutorialTypes.Research );
            }
        }

        // GameHappinessSignals.Response.HappinessUnlocked
        public class HappinessUnlocked : Idlemayor.Game.Signals.GameHappinessSignals.Response.HappinessUnlocked.Command
        {
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod()
            {
                // Like Research, requested on every HappinessUnlocked response with no check here.
                _TutorialUtils.StartTutorial( TutorialTypes.Happiness );
            }
        }

        // GameViewSignals.GameAnimationCompleted
        public class GameAnimationCompleted : Idlemayor.Game.Signals.GameViewSignals.GameAnimationCompleted.Command
        {
            [Inject]
            private Game.Models.Impl.GameViewModel _GameViewModel;
            [Inject]
            private TutorialModel _TutorialModel;
            [Inject]
            private InfoLogger _InfoLogger;
            [Inject]
            private TutorialUtils _TutorialUtils;

            protected override void ExecuteMethod( Idlemayor.Game.Constants.GameAnimations animation )
            {
                // Retries only once the view model no longer reports this animation as active. A
                // completion while it still does is skipped, leaving the tutorials postponed for a
                // later trigger.
                if( _TutorialModel.PostponedCount > 0 && _GameViewModel.IsAnimationActive( animation ) == false )
                {
                    _InfoLogger.Log( $"Tutorial late start:After all animations of {animation} completed" );

                    _TutorialUtils.LateStartPostponedTutorials();
                }
            }
        }
    }
}
