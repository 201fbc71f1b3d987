/*
 * Names game animations. None is first, so it has the value 0 and is the default.
 */
namespace Com.Talletor.Idlemayor.Game.Constants
{
	public enum GameAnimations
	{
		None,
		
		BuildingBuilt,
		ProblemRemoved
	}
}
