/*
 * Immutable opcode records for the tutorial part of the VM. The base class tags every instance
 * with the Tutorial category and holds the tutorial opcode, and each subclass adds the operands
 * that one kind of opcode needs. TutorialVMProgramBuilderExtensions creates these objects when a
 * program is built. At run time the handler casts each incoming VMOpcodeData to
 * TutorialVMOpcodeData and broadcasts it, so listeners downcast to the subclass that matches the
 * opcode.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.VM.Constants;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Tutorial.VM.Data
{
    public class TutorialVMOpcodeData : VMOpcodeData
    {
        public readonly TutorialVMOpcodeTypes Opcode;

        /// <summary>
        /// The category is fixed here, so no tutorial opcode can be built with any category other
        /// than Tutorial.
        /// </summary>
        public TutorialVMOpcodeData(TutorialVMOpcodeTypes opcode) : base(VMOpcodeCategoryTypes.Tutorial)
        {
            Opcode = opcode;
        }
    }

    public class TutorialVMOpcodeDataForUIPointer : TutorialVMOpcodeData
    {
        /// <summary>
        /// The UI and world pointer classes carry the same operands and differ only in the target
        /// enum, which TutorialUtils resolves through different lookups.
        /// </summary>
        public readonly Tutorial.Constants.TutorialUITargets Target;
        public readonly bool Flip;
        public readonly float Distance;
        public readonly float Angle;
        public readonly bool Animate;

        public TutorialVMOpcodeDataForUIPointer(TutorialVMOpcodeTypes opcode, Tutorial.Constants.TutorialUITargets target, bool flip, float distance, float angle, bool animate) : base(opcode)
        {
            Target = target;
            Flip = flip;
            Distance = distance;
            Angle = angle;
            Animate = animate;
        }
    }
    public class TutorialVMOpcodeDataForWorldPointer : TutorialVMOpcodeData
    {
        public readonly Tutorial.Constants.TutorialMaskWorldTargets Target;
        public readonly bool Flip;
        public readonly float Distance;
        public readonly float Angle;
        public readonly bool Animate;

        public TutorialVMOpcodeDataForWorldPointer(TutorialVMOpcodeTypes opcode, Tutorial.Constants.TutorialMaskWorldTargets target, bool flip, float distance, float angle, bool animate) : base(opcode)
        {
            Target = target;
            Flip = flip;
            Distance = distance;
            Angle = angle;
            Animate = animate;
        }
    }
    public class TutorialVMOpcodeDataWithName : TutorialVMOpcodeData
    {
        /// <summary>
        /// Holds a text key for ShowText and a localization key for ShowTutorialImage, as the
        /// builder extensions pass them.
        /// </summary>
        public readonly string Name;

        public TutorialVMOpcodeDataWithName(TutorialVMOpcodeTypes opcode, string name) : base(opcode)
        {
            Name = name;
        }
    }	
    public class TutorialVMOpcodeDataWithSprite : TutorialVMOpcodeData
    {
        public readonly Sprite Sprite;

        public TutorialVMOpcodeDataWithSprite(TutorialVMOpcodeTypes opcode, Sprite sprite) : base(opcode)
        {
            Sprite = sprite;
        }
    }

    public class TutorialVMOpcodeDataWithState : TutorialVMOpcodeData
    {
        public readonly bool State;

        public TutorialVMOpcodeDataWithState(TutorialVMOpcodeTypes opcode, bool state) : base(opcode)
        {
            State = state;
        }
    }
}
