/*
 * Defines world-category VM opcode data. The base class carries only the world opcode. Two
 * subclasses add either the game animation or the tutorial world target that an opcode refers to.
 * The builder extensions in the world handler create these subclasses for the two wait opcodes.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;

namespace Com.Talletor.Idlemayor.Game.VM.Data
{
  public class WorldVMOpcodeData:VMOpcodeData
  {
    public readonly VMOpcodeWorldTypes Opcode;

    /// <summary>
    /// Every world opcode, including both subclasses, is tagged with the World category here.
    /// </summary>
    public WorldVMOpcodeData(VMOpcodeWorldTypes opcode):base(VMOpcodeCategoryTypes.World)
    {
      Opcode = opcode;
    }
  }
  
  public class WorldVMOpcodeDataWithGameAnimation:WorldVMOpcodeData
  {
    public readonly GameAnimations Animation;

    public WorldVMOpcodeDataWithGameAnimation(VMOpcodeWorldTypes opcode,GameAnimations animation):base(opcode)
    {
      Animation = animation;
    }

  }
  
  public class WorldVMOpcodeDataWithWorldTarget:WorldVMOpcodeData
  {
    public readonly TutorialWorldTargets Target;

    public WorldVMOpcodeDataWithWorldTarget(VMOpcodeWorldTypes opcode,TutorialWorldTargets target):base(opcode)
    {
      Target = target;
    }
  }
}
