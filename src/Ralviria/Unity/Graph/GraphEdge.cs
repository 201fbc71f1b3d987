namespace Ralviria.Unity.Graph
{
	/// <summary>
	/// Graph edge, made and freed by the graph allocator.
	/// </summary>
	public class GraphEdge
	{
	}
}
