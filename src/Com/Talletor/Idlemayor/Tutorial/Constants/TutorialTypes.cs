/*
 * None is set to -1, so Intro, the first real tutorial, gets the value 0 and the rest follow from
 * 1.
 */
namespace Com.Talletor.Idlemayor.Tutorial.Constants
{
    public enum TutorialTypes
    {
        None = -1,
        
        Intro,
        NewBuilding,
        Research,
        Happiness,
        TownLevel
    }
}
