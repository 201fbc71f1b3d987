/*
 * Names two query modes, Any and All, with the values 0 and 1.
 */
namespace Com.Talletor.Idlemayor.Game.Query.Constants
{
    public enum GameQueryTypes
    {
        Any,
        All,
    }
}
