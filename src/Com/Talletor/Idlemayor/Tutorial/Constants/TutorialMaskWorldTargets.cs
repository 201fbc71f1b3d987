/*
 * Names three mask targets: the first empty node, the second empty node and the last available
 * problem.
 */
namespace Com.Talletor.Idlemayor.Tutorial.Constants
{
    public enum TutorialMaskWorldTargets
    {
        FirstEmptyNode,
        SecondEmptyNode,
        LastAvailableProblem
    }
}
