/*
 * Names three problem types, block, street and road, with the values 0 to 2.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
    public enum ProblemTypes
    {
        Block,
        Street,
        Road
    }
}
