/*
 * Passes animation start and completion events from the view signals to GameViewModel, which
 * receives the animation that started or finished.
 */
using Com.Talletor.Idlemayor.Game.Models.Impl;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameViewCommands
    {
        public class GameAnimationStarted : Signals.GameViewSignals.GameAnimationStarted.Command
        {
            [Inject]
            private GameViewModel _ViewModel;

            protected override void ExecuteMethod(Constants.GameAnimations animation)
            {
                _ViewModel.AnimationStarted(animation);
            }
        }

        public class GameAnimationCompleted : Signals.GameViewSignals.GameAnimationCompleted.Command
        {
            [Inject]
            private GameViewModel _ViewModel;

            protected override void ExecuteMethod(Constants.GameAnimations animation)
            {
                _ViewModel.AnimationCompleted(animation);
            }
        }
    }
}
