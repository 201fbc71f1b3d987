/*
 * Base of every VM opcode. Category decides whether the executer handles the opcode itself or
 * passes it to a registered handler.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class VMOpcodeData
    {
        public readonly VMOpcodeCategoryTypes Category;

        public VMOpcodeData( VMOpcodeCategoryTypes category )
        {
            Category = category;
        }
    }
}
