/*
 * Names the two node kinds, building and resident block, with the values 0 and 1.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum NodeTypes
    {
        Building,
        ResidentBlock
    }
}
