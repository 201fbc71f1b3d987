/*
 * Numbers the opcode categories explicitly, from Basic at 0 to Tutorial at 5, so reordering the
 * members does not change their values.
 */
namespace Com.Talletor.Idlemayor.Main.VM.Constants
{
    public enum VMOpcodeCategoryTypes
    {
        Basic = 0,
        
        Simulation = 1,
        World = 2,
        Focus = 3,
        UI = 4,
        Tutorial = 5
    }
}
