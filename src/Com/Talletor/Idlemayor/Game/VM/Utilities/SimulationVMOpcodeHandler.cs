/*
 * Executes simulation opcodes for the VM and provides builder extensions that append them to a
 * program. The handler casts the incoming data to SimulationVMOpcodeData. It then dispatches the
 * pause or resume signal that matches the opcode. Last, it broadcasts the opcode itself on a
 * general simulation signal.
 */
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.Request;
using static Com.Talletor.Idlemayor.Game.Signals.GameSimulationSignals.VM;
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Game.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Interfaces;
using Com.Talletor.Idlemayor.Main.VM.Utilities;

namespace Com.Talletor.Idlemayor.Game.VM.Utilities
{
  public class SimulationVMOpcodeHandler : IVMOpcodeHandler
  {
    [Inject] private SimulationOpcode _SimulationOpcodeSignal;

    [Inject] private PauseSimulation _PauseSimulationSignal;

    [Inject] private ResumeSimulation   _ResumeSimulationSignal;

    public bool HandleVMOpcode(VMOpcodeData opcode)
    {
      // The cast throws InvalidCastException for any data that is not SimulationVMOpcodeData, so
      // only Simulation-category opcodes may reach this handler.
      var op=(SimulationVMOpcodeData)opcode;
      
      switch(op.Opcode)
      {
        case SimulationVMOpcodeTypes.PauseSimulation:
        {
          _PauseSimulationSignal.Dispatch();
          
          break;
        }
        case SimulationVMOpcodeTypes.ResumeSimulation:
        {
          _ResumeSimulationSignal.Dispatch();
          
          break;
        }
      }

      // This runs for every opcode, including values the switch does not match, and only after any
      // pause or resume signal has gone out.
      _SimulationOpcodeSignal.Dispatch(op);

      // Always returns true, unlike the world handler, which returns false for its two wait
      // opcodes.
      return true;
    }
  }

  public static class SimulationVMProgramBuilderExtensions
  {
    /// <summary>
    /// Each extension appends one opcode and returns the same builder, so calls can be chained.
    /// </summary>
    public static VMProgramBuilder PauseSimulation(this VMProgramBuilder builder)
    {
      builder.AddOpcode(new SimulationVMOpcodeData(SimulationVMOpcodeTypes.PauseSimulation));

      return builder;
    }
    
    public static VMProgramBuilder ResumeSimulation(this VMProgramBuilder builder)
    {
      builder.AddOpcode(new SimulationVMOpcodeData(SimulationVMOpcodeTypes.ResumeSimulation));

      return builder;
    }
  }
}
