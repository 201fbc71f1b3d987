/*
 * Fluent extensions that each append one tutorial opcode to a VMProgramBuilder and return the same
 * builder, so a tutorial program is written as one chain of calls. Show and hide steps come in
 * pairs for text, image and pointer. The operands are stored unchanged in the opcode data objects,
 * and the views read them when the handler broadcasts each opcode.
 */
using UnityEngine;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.VM.Constants;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.VM.Data;

namespace Com.Talletor.Idlemayor.Tutorial.VM.Utilities
{
    public static class TutorialVMProgramBuilderExtensions
    {
        /// <summary>
        /// The handler returns false for this opcode alone, and the program then continues through
        /// TutorialUtils.ResumeTutorial.
        /// </summary>
        public static VMProgramBuilder WaitForContinueButton(this VMProgramBuilder builder)
        {
            builder.AddOpcode(new TutorialVMOpcodeData(TutorialVMOpcodeTypes.WaitForContinueButton));
            return builder;
        }

        public static VMProgramBuilder ShowText(this VMProgramBuilder builder, string textKey)
        {
            builder.AddOpcode(new TutorialVMOpcodeDataWithName(TutorialVMOpcodeTypes.ShowText, textKey));
            return builder;
        }
        public static VMProgramBuilder HideText(this VMProgramBuilder builder)
        {
            builder.AddOpcode(new TutorialVMOpcodeData(TutorialVMOpcodeTypes.HideText));
            return builder;
        }
        public static VMProgramBuilder ShowTutorialImage(this VMProgramBuilder builder, string localizationKey)
        {
            builder.AddOpcode(new TutorialVMOpcodeDataWithName(TutorialVMOpcodeTypes.ShowTutorialImage, localizationKey));
            return builder;
        }
        public static VMProgramBuilder HideTutorialImage(this VMProgramBuilder builder)
        {
            builder.AddOpcode(new TutorialVMOpcodeData(TutorialVMOpcodeTypes.HideTutorialImage));
            return builder;
        }
        /// <summary>
        /// The target is an enum, not a position; TutorialUtils.GetMaskWorldTargetPosition turns it
        /// into world coordinates when they are needed.
        /// </summary>
        public static VMProgramBuilder ShowWorldPointer(this VMProgramBuilder builder, TutorialMaskWorldTargets target, bool flip, float distance, float angle, bool animate)
        {
            builder.AddOpcode(new TutorialVMOpcodeDataForWorldPointer(TutorialVMOpcodeTypes.ShowWorldPointer, target, flip, distance, angle, animate));
            return builder;
        }
        /// <summary>
        /// UI targets resolve through GetMaskUITargetPosition, which needs the matching popup or
        /// screen to be open at that moment.
        /// </summary>
        public static VMProgramBuilder ShowUIPointer(this VMProgramBuilder builder, TutorialUITargets target, bool flip, float distance, float angle, bool animate)
        {
            builder.AddOpcode(new TutorialVMOpcodeDataForUIPointer(TutorialVMOpcodeTypes.ShowUIPointer, target, flip, distance, angle, animate));
            return builder;
        }
        /// <summary>
        /// One hide opcode serves both the world pointer and the UI pointer.
        /// </summary>
        public static VMProgramBuilder HidePointer(this VMProgramBuilder builder)
        {
            builder.AddOpcode(new TutorialVMOpcodeData(TutorialVMOpcodeTypes.HidePointer));
            return builder;
        }
    }
}
