/*
 * Fluent shortcuts that append basic opcodes to a VMProgramBuilder and return the same builder for
 * chaining. For example, builder.Label("loop").Delay(1f).JumpIfTrue(query, "loop") waits one
 * second per pass and repeats while the query stays true.
 */
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;

namespace Com.Talletor.Idlemayor.Main.VM.Utilities
{
    public static class BasicVMProgramBuilderExtensions
    {
        /// <summary>
        /// duration is in seconds, because the executer passes it to TimeSpan.FromSeconds.
        /// </summary>
        public static VMProgramBuilder Delay( this VMProgramBuilder builder, float duration )
        {
            builder.AddOpcode( new BasicVMOpcodeDataWithFloat( BasicVMOpcodeTypes.Delay, duration ) );

            return builder;
        }

        public static VMProgramBuilder Label( this VMProgramBuilder builder, string label )
        {
            builder.AddOpcode( new BasicVMOpcodeDataWithName( BasicVMOpcodeTypes.Label, label ) );

            return builder;
        }

        public static VMProgramBuilder JumpIfTrue( this VMProgramBuilder builder, Game.Query.Data.GameQueryData query, string label )
        {
            builder.AddOpcode( new BasicVMOpcodeDataForJump( true, query, label ) );

            return builder;
        }

        public static VMProgramBuilder JumpIfFalse( this VMProgramBuilder builder, Game.Query.Data.GameQueryData query, string label )
        {
            builder.AddOpcode( new BasicVMOpcodeDataForJump( false, query, label ) );

            return builder;
        }
    }
}
