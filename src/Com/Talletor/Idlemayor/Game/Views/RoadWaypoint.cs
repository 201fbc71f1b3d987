/*
 * Immutable column and row of a region in the grid, used as a road waypoint.
 */
namespace Com.Talletor.Idlemayor.Game.Views
{
  public class RoadWaypoint
  {
    public readonly int RegionColumn,RegionRow;

    public RoadWaypoint(int regionColumn,int regionRow)
    {
      RegionColumn = regionColumn;
      RegionRow = regionRow;
    }
  }
}
