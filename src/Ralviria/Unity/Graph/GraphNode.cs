namespace Ralviria.Unity.Graph
{
	/// <summary>
	/// Graph node: an id unique in its graph and its own data object.
	/// </summary>
	public class GraphNode<TNodeData> where TNodeData : new()
	{
		public int Id { get; internal set; }

		public TNodeData Data { get; private set; }

		public GraphNode()
		{
			Data = new TNodeData();
		}
	}
}
