/*
 * Program produced by VMProgramBuilder: an opcode array in execution order, plus a map from each
 * label name to the index of its Label opcode.
 */
using System.Collections.Generic;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class VMProgramData
    {
        private VMOpcodeData[] _OpcodeList;
        private Dictionary<string, int> _LabelIndexes;

        public VMProgramData( VMOpcodeData[] opcodeList, Dictionary<string, int> labelIndexes )
        {
            _OpcodeList = opcodeList;
            _LabelIndexes = labelIndexes;

        }

        public int OpcodeCount { get { return _OpcodeList.Length; } }

        public VMOpcodeData GetOpcode( int index )
        {
            return _OpcodeList[index];
        }

        /// <summary>
        /// Throws KeyNotFoundException for a label that was never added, so a jump to an undefined
        /// label fails only when that jump is taken.
        /// </summary>
        public int GetLabelIndex( string label )
        {
            return _LabelIndexes[label];
        }
    }
}
