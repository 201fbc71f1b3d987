namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Path type of a grid graph.
	/// </summary>
	public class GridGraphPath<TNodeData, TNode>
		where TNodeData : new()
		where TNode : GridGraphNode<TNodeData>, new()
	{
	}
}
