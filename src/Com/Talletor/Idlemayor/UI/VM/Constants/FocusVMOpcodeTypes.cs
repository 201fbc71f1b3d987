/*
 * Names focus opcodes: show a world or UI mask, hide the mask, and show or hide a blocker.
 */
namespace Com.Talletor.Idlemayor.UI.VM.Constants
{
    public enum FocusVMOpcodeTypes
    {
        ShowWorldMask,
        ShowUIMask,
        HideMask,
        
        ShowBlocker,
        HideBlocker,
    }
}
