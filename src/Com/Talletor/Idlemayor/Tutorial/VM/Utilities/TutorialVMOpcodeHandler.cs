using Ralviria.Unity.Logging;
using Com.Talletor.Idlemayor.Game.Models.Impl;
using Com.Talletor.Idlemayor.Game.Resource.Models.Impl;
using Com.Talletor.Idlemayor.Main.VM.Constants;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Main.VM.Utilities;
using Com.Talletor.Idlemayor.Tutorial.Models.Impl;
using Com.Talletor.Idlemayor.Tutorial.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.VM.Signals;
using Com.Talletor.Idlemayor.UI.Building.Views;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Tutorial.VM.Utilities
{
    public class TutorialVMOpcodeHandler
    {
        #region Injects
        [Inject]
        private TutorialVMSignals.TutorialOpcode _TutorialOpcodeSignal;
        #endregion

        #region Public
        /// <summary>
        /// Every opcode is broadcast first so views can react. The return value tells the executer
        /// whether to wait: WaitForContinueButton returns false, all others true.
        /// </summary>
        public bool HandleVMOpcode(VMOpcodeData opcode)
        {
            // Direct cast, so an opcode from another category throws InvalidCastException here.
            TutorialVMOpcodeData tutorialVMOpcodeData = (TutorialVMOpcodeData)opcode;
            _TutorialOpcodeSignal.Dispatch(tutorialVMOpcodeData);

            switch (tutorialVMOpcodeData.Opcode)
            {
                case Constants.TutorialVMOpcodeTypes.WaitForContinueButton:
                    return false;
            }
            return true;
        }
        #endregion
    }
}
