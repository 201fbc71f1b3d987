namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Grid graph node: a graph node at a column and row.
	/// </summary>
	public class GridGraphNode<TNodeData> : GraphNode<TNodeData> where TNodeData : new()
	{
		public int Column { get; internal set; }

		public int Row { get; internal set; }
	}
}
