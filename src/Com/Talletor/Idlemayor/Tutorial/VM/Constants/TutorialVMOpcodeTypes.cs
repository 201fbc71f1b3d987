/*
 * Names tutorial opcodes: a wait for the continue button, plus show and hide opcodes for text,
 * images and world or UI pointers.
 */
namespace Com.Talletor.Idlemayor.Tutorial.VM.Constants
{
    public enum TutorialVMOpcodeTypes
    {
        WaitForContinueButton,
        
        ShowText,
        HideText,
        
        ShowTutorialImage,
        HideTutorialImage,
        
        ShowWorldPointer,
        ShowUIPointer,
        HidePointer
    }
}
