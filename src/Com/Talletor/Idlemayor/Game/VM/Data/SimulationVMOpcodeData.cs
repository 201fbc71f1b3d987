/*
 * Wraps one simulation opcode in VM opcode data, fixing its category to Simulation through the
 * base constructor.
 */
using Com.Talletor.Idlemayor.Game.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;

namespace Com.Talletor.Idlemayor.Game.VM.Data
{
  public class SimulationVMOpcodeData : VMOpcodeData
  {
    public readonly SimulationVMOpcodeTypes Opcode;
    
    public SimulationVMOpcodeData(SimulationVMOpcodeTypes opcode):base(VMOpcodeCategoryTypes.Simulation)
    {
      Opcode = opcode;
    }
  }
}
