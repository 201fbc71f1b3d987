/*
 * Basic opcode carrying a name; for a Label opcode, the builder records that Name as a jump
 * target.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class BasicVMOpcodeDataWithName : BasicVMOpcodeData
    {
        public readonly string Name;

        public BasicVMOpcodeDataWithName( BasicVMOpcodeTypes opcode, string name ) : base( opcode )
        {
            Name = name;
        }
    }
}
