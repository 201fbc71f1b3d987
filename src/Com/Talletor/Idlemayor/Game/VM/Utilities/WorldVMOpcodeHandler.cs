/*
 * Executes world opcodes and provides builder extensions for camera locks, interaction locks and
 * waits. The handler broadcasts every world opcode on a single signal before inspecting it. It
 * returns false for the two wait opcodes and true for all others. Each extension appends one
 * opcode and returns the builder for chaining.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using static Com.Talletor.Idlemayor.Game.Signals.GameWorldSignals.VM;
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Game.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Interfaces;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Constants;

namespace Com.Talletor.Idlemayor.Game.VM.Utilities
{
  public class WorldVMOpcodeHandler : IVMOpcodeHandler
  {
    [Inject] private WorldOpcode _WorldOpcodeSignal;
    
    public bool HandleVMOpcode(VMOpcodeData opcode)
    {
      // The cast throws for data that is not WorldVMOpcodeData, so only World-category opcodes may
      // be passed in.
      var op=(WorldVMOpcodeData)opcode;

      // The dispatch comes before the switch, so listeners also receive the wait opcodes,
      // including their target or animation.
      _WorldOpcodeSignal.Dispatch(op);

      switch(op.Opcode)
      {
        // Both wait opcodes report false, while every other world opcode falls through to true.
        case VMOpcodeWorldTypes.WaitForWorldInteraction:
        case VMOpcodeWorldTypes.WaitForGameAnimation:
          return false;
      }
      
      return true;
    }
  }

  public static class WorldVMProgramBuilderExtensions
  {
    /// <summary>
    /// A single flag selects one of two opcodes: true appends LockCameraControls, and false appends
    /// UnlockCameraControls.
    /// </summary>
    public static VMProgramBuilder SetCameraControlLock(this VMProgramBuilder builder, bool state)
    {
      if(state)
      {
        builder.AddOpcode(new WorldVMOpcodeData(VMOpcodeWorldTypes.LockCameraControls));
      }else
      {
        builder.AddOpcode(new WorldVMOpcodeData(VMOpcodeWorldTypes.UnlockCameraControls));
      }

      return builder;
    }

    public static VMProgramBuilder SetWorldInteractionLock(this VMProgramBuilder builder, bool state)
    {
      if(state)
      {
        builder.AddOpcode(new WorldVMOpcodeData(VMOpcodeWorldTypes.LockWorldInteraction));
      }else
      {
        builder.AddOpcode(new WorldVMOpcodeData(VMOpcodeWorldTypes.UnlockWorldInteraction));
      }

      return builder;
    }
		
    /// <summary>
    /// The target travels inside WorldVMOpcodeDataWithWorldTarget, so signal listeners can read
    /// which world target is awaited.
    /// </summary>
    public static VMProgramBuilder WaitForWorldInteraction(this VMProgramBuilder builder, TutorialWorldTargets target)
    {
      builder.AddOpcode(new WorldVMOpcodeDataWithWorldTarget(VMOpcodeWorldTypes.WaitForWorldInteraction,target));
		
      return builder;
    }
    
    public static VMProgramBuilder WaitForGameAnimation(this VMProgramBuilder builder, GameAnimations animation)
    {
      builder.AddOpcode(new WorldVMOpcodeDataWithGameAnimation(VMOpcodeWorldTypes.WaitForGameAnimation,animation));
		
      return builder;
    }
  }
}
