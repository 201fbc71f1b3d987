/*
 * Names the single tutorial world target, a building node.
 */
namespace Com.Talletor.Idlemayor.Tutorial.Constants
{
    public enum TutorialWorldTargets
    {
        BuildingNode
    }
}
