namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Rectangle graph cell edges.
	/// </summary>
	public enum RectangleGraphEdges
	{
		/// <summary>
		/// Values run clockwise from RIGHT, so opposite directions differ by 4.
		/// </summary>
		RIGHT		= 0,
		RIGHT_DOWN	= 1,
		DOWN		= 2,
		LEFT_DOWN	= 3,
		LEFT		= 4,
		LEFT_UP		= 5,
		UP			= 6,
		RIGHT_UP	= 7
	}
}
