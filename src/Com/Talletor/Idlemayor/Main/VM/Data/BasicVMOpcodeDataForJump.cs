/*
 * Conditional jump opcode. The executer runs Query and moves to Label's index when the result
 * equals ExpectedResult; otherwise it steps to the next opcode.
 */
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Main.VM.Constants;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class BasicVMOpcodeDataForJump : BasicVMOpcodeData
    {
        public readonly bool ExpectedResult;
        public readonly GameQueryData Query;
        public readonly string Label;

        public BasicVMOpcodeDataForJump( bool expectedResult, GameQueryData query, string label ) : base( BasicVMOpcodeTypes.Jump )
        {
            ExpectedResult = expectedResult;
            Query = query;
            Label = label;
        }
    }
}
