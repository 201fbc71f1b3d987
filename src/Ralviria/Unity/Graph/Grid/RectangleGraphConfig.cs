using UnityEngine;

namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Layout settings of a rectangle graph: the world direction of a column step and of a row
	/// step, and three flags. Nothing in the project reads them back; the graph only places its
	/// nodes by column and row.
	/// </summary>
	public class RectangleGraphConfig
	{
		public RectangleGraphConfig(Vector3 columnDirection, Vector3 rowDirection, bool flag0, bool flag1, bool flag2)
		{
		}
	}
}
