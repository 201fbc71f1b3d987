/*
 * Runs a VMProgramData against a VMStateData. Basic opcodes (Delay, Label, Jump) are handled here;
 * every other category goes to a handler registered with AddHandler. Start and Resume return true
 * when the program reaches its end within the call, which fires the state's completion callback,
 * and false when it suspends. A Delay resumes itself later, while a handler that returns false
 * needs the caller to call Resume, which steps past that opcode.
 */
using System;
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Game.Query.Utilities;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;

namespace Com.Talletor.Idlemayor.Main.VM.Utilities
{
    public class VMProgramExecuter
    {
        [Inject]
        private GameQueryUtils _GameQueryUtils;

        public delegate bool HandleOpcode( VMOpcodeData opcode );
        /// <summary>
        /// One handler per category: Add throws on a second registration for the same category, and
        /// a non-Basic opcode with no handler throws KeyNotFoundException in Execute.
        /// </summary>
        private Dictionary<VMOpcodeCategoryTypes, HandleOpcode> _OpcodeHandlers;
        /// <summary>
        /// Each executer has its own owner key, so Cancel removes only this executer's delays.
        /// </summary>
        private object _DelayMethodOwner;

        public VMProgramExecuter()
        {
            _OpcodeHandlers = new Dictionary<VMOpcodeCategoryTypes, HandleOpcode>();
            _DelayMethodOwner = new object();
        }

        public void AddHandler( VMOpcodeCategoryTypes category, HandleOpcode handler )
        {
            _OpcodeHandlers.Add( category, handler );
        }

        public bool Start( VMProgramData program, VMStateData state, Action onCompleteCallback )
        {
            state.Start( program, onCompleteCallback );

            return Execute( state );
        }

        public bool Resume( VMStateData state )
        {
            state.Proceed();

            return Execute( state );
        }

        /// <summary>
        /// Clears the state and drops this executer's scheduled delayed steps, so a pending Delay
        /// cannot resume the cancelled program.
        /// </summary>
        public void Cancel( VMStateData state )
        {
            state.Stop();
            
            Ralviria.Unity.Update.UpdateManager.Remove( _DelayMethodOwner );
        }

        /// <summary>
        /// Runs opcodes from the current index until one suspends or the index reaches the count.
        /// Trace for Label "loop" (index 0), Delay 1 (1), JumpIfTrue q "loop" (2): index 0 steps to
        /// 1, and the Delay schedules its continuation and returns false. A second later the
        /// continuation proceeds to 2. If q is true the index goes back to 0; otherwise it goes to
        /// 3, which equals the count and completes.
        /// </summary>
        private bool Execute( VMStateData state )
        {
            var program = state.ActiveProgram;

            while( state.OpcodeIndex < program.OpcodeCount )
            {
                var opcode = program.GetOpcode( state.OpcodeIndex );

                if( opcode.Category == VMOpcodeCategoryTypes.Basic )
                {
                    var basicOpcode = (BasicVMOpcodeData)opcode;

                    switch( basicOpcode.Opcode )
                    {
                        case BasicVMOpcodeTypes.Delay:
                            var delayOpcode = (BasicVMOpcodeDataWithFloat)basicOpcode;
                            Ralviria.Unity.Update.UpdateManager.AddDelayed( () =>
                                {
                                    state.Proceed();
                                    // Its return value is dropped; completion is reported only
                                    // through the state's callback.
                                    Execute( state );
                                },
                                TimeSpan.FromSeconds( delayOpcode.Value ),
                                _DelayMethodOwner );

                            return false;
                        case BasicVMOpcodeTypes.Label:
                            state.Proceed();
                            break;
                        case BasicVMOpcodeTypes.Jump:
                            var jumpOpcode = (BasicVMOpcodeDataForJump)basicOpcode;

                            if( _GameQueryUtils.ExecuteQuery( jumpOpcode.Query ) == jumpOpcode.ExpectedResult )
                            {
                                // Lands on the Label opcode itself, which the next pass of the
                                // loop steps over.
                                state.JumpToLabel( jumpOpcode.Label );
                            }
                            else
                            {
                                state.Proceed();
                            }
                            break;
                    }
                }
                else
                {
                    var continueExecution = _OpcodeHandlers[opcode.Category].Invoke( opcode );

                    if( continueExecution )
                    {
                        state.Proceed();
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            state.Completed();

            return true;
        }
    }
}
