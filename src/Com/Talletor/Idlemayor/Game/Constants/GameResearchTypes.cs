/*
 * Names the two research types, which get the values 0 and 1 from their declaration order.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum GameResearchTypes
    {
        ProfessionalBookkeeping,
        ManifestDestiny
    }
}
