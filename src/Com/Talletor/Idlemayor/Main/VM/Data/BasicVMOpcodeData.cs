/*
 * Opcode of the Basic category: it tags the shared base with Basic and stores which basic
 * instruction it is, and the executer handles it directly.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class BasicVMOpcodeData : VMOpcodeData
    {
        public readonly BasicVMOpcodeTypes Opcode;

        public BasicVMOpcodeData( BasicVMOpcodeTypes opcode ) : base( VMOpcodeCategoryTypes.Basic )
        {
            Opcode = opcode;
        }
    }
}
