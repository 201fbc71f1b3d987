/*
 * Execution cursor for one running VM program: the active program, the index of the current
 * opcode, and the callback to run when the program finishes. VMProgramExecuter moves it with
 * Start, Proceed, JumpToLabel and Completed. Stop resets it the same way Completed does, but
 * without calling the callback.
 */
using System;

namespace Com.Talletor.Idlemayor.Main.VM.Data
{
    public class VMStateData
    {
        private Action _OnCompleteCallback;

        public VMProgramData ActiveProgram { get; private set; }
        public int OpcodeIndex { get; private set; }

        public VMStateData()
        {

        }

        public void Start( VMProgramData program, Action onCompleteCallback )
        {
            ActiveProgram = program;
            OpcodeIndex = 0;

            _OnCompleteCallback = onCompleteCallback;
        }

        public void Stop()
        {
            ActiveProgram = null;
            OpcodeIndex = 0;

            _OnCompleteCallback = null;
        }

        public void Proceed()
        {
            OpcodeIndex++;
        }

        public void JumpToLabel( string label )
        {
            OpcodeIndex = ActiveProgram.GetLabelIndex( label );
        }

        public void Completed()
        {
            ActiveProgram = null;
            OpcodeIndex = 0;

            // The callback is taken into a local and the field cleared before it runs. A callback
            // that starts a new program on this same state therefore keeps its new callback
            // instead of having it wiped.
            var onCompleteCallback = _OnCompleteCallback;
            _OnCompleteCallback = null;
            onCompleteCallback();
        }

        public VMOpcodeData GetOpcode()
        {
            return ActiveProgram?.GetOpcode( OpcodeIndex );
        }

        /// <summary>
        /// Returns null both when no program is active and when the current opcode is not a T.
        /// </summary>
        public T GetOpcodeAs<T>() where T : VMOpcodeData
        {
            if( ActiveProgram != null )
            {
                var opcode = ActiveProgram.GetOpcode( OpcodeIndex );

                if( opcode is T )
                {
                    return (T)opcode;
                }
            }

            return null;
        }
    }
}
