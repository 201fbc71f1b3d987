/*
 * Collects opcodes in order and records each label's position as its Label opcode arrives, so
 * CreateProgram can hand the executer a ready index lookup alongside the opcode array.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;

namespace Com.Talletor.Idlemayor.Main.VM.Utilities
{
    public class VMProgramBuilder
    {
        private List<VMOpcodeData> _Opcodes;
        private Dictionary<string, int> _LabelIndexes;

        public VMProgramBuilder()
        {
            _Opcodes = new List<VMOpcodeData>();
            _LabelIndexes = new Dictionary<string, int>();
        }

        public void AddOpcode( VMOpcodeData opcode )
        {
            // A Basic opcode must be a BasicVMOpcodeData, and a Label one a
            // BasicVMOpcodeDataWithName, or these casts throw. The stored index is the count
            // before adding, which is the Label's own position; a repeated name overwrites the
            // earlier index.
            if( opcode.Category == VMOpcodeCategoryTypes.Basic && ((BasicVMOpcodeData)opcode).Opcode == BasicVMOpcodeTypes.Label )
            {
                var opcodeWithLabel = (BasicVMOpcodeDataWithName)opcode;
                _LabelIndexes[opcodeWithLabel.Name] = _Opcodes.Count;
            }

            _Opcodes.Add( opcode );
        }

        public VMProgramData CreateProgram()
        {
            // The label dictionary is copied, so labels added after this call leave programs
            // already created unchanged.
            return new VMProgramData( _Opcodes.ToArray(), new Dictionary<string, int>( _LabelIndexes ) );
        }
    }
}
