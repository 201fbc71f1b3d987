/*
 * Names two simulation opcodes, one to pause the simulation and one to resume it.
 */
namespace Com.Talletor.Idlemayor.Game.VM.Constants
{
    public enum SimulationVMOpcodeTypes
    {
        PauseSimulation,
        ResumeSimulation,
    }
}
