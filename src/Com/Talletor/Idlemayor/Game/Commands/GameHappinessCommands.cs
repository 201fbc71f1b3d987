/*
 * Runs the problem-cleaning flow and the happiness unlock. StartProblemSolving starts the
 * happiness model's cleaning program on the shared VMStateData. GameAnimationCompleted resumes
 * that program when a ProblemRemoved animation finishes and the VM is waiting on an opcode for
 * that animation. LevelledUp unlocks happiness at its configured level. The VMStateData instance
 * links the two command classes: the executer runs against it, and the animation handler reads its
 * current opcode to decide whether to resume.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Ralviria.Unity.Logging;
using Com.Talletor.Idlemayor.Game.Utilities;
using Com.Talletor.Idlemayor.Game.VM.Data;

namespace Com.Talletor.Idlemayor.Game.Commands
{
    public class GameHappinessCommands
    {
        public class StartProblemSolving : Signals.GameHappinessSignals.Requests.StartProblemSolving.Command
        {
            [Inject]
            private GameHappinessModel _HappinessModel;

            [Inject]
            private VMStateData _VMStateData;

            [Inject]
            private InfoLogger _InfoLogger;

            [Inject]
            private VMProgramExecuter _VMProgramExecuter;

            protected override void ExecuteMethod()
            {
                // The callback only writes a log line. Any other reaction to the end of cleaning
                // has to be added there.
                _VMProgramExecuter.Start(_HappinessModel.CleanProblemsProgram, _VMStateData, OnCleanCompleted);
            }

            private void OnCleanCompleted()
            {
                _InfoLogger.Log("Problem cleaning completed");
            }
        }

        public class GameAnimationCompleted : Signals.GameViewSignals.GameAnimationCompleted.Command
        {
            [Inject]
            private GameViewModel _GameViewModel;

            [Inject]
            private VMStateData _VMStateData;

            [Inject]
            private GameHappinessUtils _HappinessUtils;

            protected override void ExecuteMethod(GameAnimations animation)
            {
                if (animation == GameAnimations.ProblemRemoved)
                {
                    // GetOpcodeAs returns the current opcode as the animation-opcode type. A null
                    // result is treated as "the VM is not waiting on an animation".
                    WorldVMOpcodeDataWithGameAnimation animationOpcode = _VMStateData.GetOpcodeAs<WorldVMOpcodeDataWithGameAnimation>();

                    // Both conditions are required. A ProblemRemoved completion that arrives while
                    // the VM sits on some other opcode, or on an animation opcode for a different
                    // animation, is ignored. That keeps cleaning from being resumed twice or at
                    // the wrong step.
                    if (animationOpcode != null && animationOpcode.Animation == animation)
                    {
                        _HappinessUtils.ResumeCleaning();
                    }
                }
            }
        }

        public class LevelledUp : Signals.GameExperienceSignals.Response.LevelledUp.Command
        {
            [Inject]
            private GameHappinessModel _HappinessModel;

            protected override void ExecuteMethod(int newLevel)
            {
                // The test is equality, not "at least". Happiness unlocks only when the reported
                // level is exactly GameConstants.Happiness.UnlockAtLevel (3). A LevelledUp signal
                // carrying 4 would not unlock it.
                if (newLevel == GameConstants.Happiness.UnlockAtLevel)
                {
                    _HappinessModel.UnlockHappiness();
                }
            }
        }
    }
}
