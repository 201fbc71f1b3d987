/*
 * Names UI opcodes: a wait for a popup to open, a wait for UI interaction, and showing the problem
 * cleaning overlay.
 */
namespace Com.Talletor.Idlemayor.UI.VM.Constants
{
    public enum UIVMOpcodeTypes
    {
        WaitForPopupToOpen,
        WaitForUIInteraction,
        ShowProblemCleaningOverlay
    }
}
