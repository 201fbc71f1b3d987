using Com.Talletor.Idlemayor.Main.VM.Data;

namespace Com.Talletor.Idlemayor.Main.VM.Interfaces
{
    /// <summary>
    /// Handles the opcodes of one category for VMProgramExecuter; returns true to let the program
    /// continue, false to pause it until Resume.
    /// </summary>
    public interface IVMOpcodeHandler
    {
        bool HandleVMOpcode( VMOpcodeData opcode );
    }
}
