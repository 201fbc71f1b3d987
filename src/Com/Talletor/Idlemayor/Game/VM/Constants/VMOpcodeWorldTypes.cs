/*
 * Names world opcodes: lock and unlock pairs for camera controls and world interaction, plus waits
 * for interaction and for a game animation.
 */
namespace Com.Talletor.Idlemayor.Game.VM.Constants
{
    public enum VMOpcodeWorldTypes
    {
        LockCameraControls,
        UnlockCameraControls,
        
        LockWorldInteraction,
        UnlockWorldInteraction,
        WaitForWorldInteraction,
        
        WaitForGameAnimation
    }
}
