namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Allocator that creates new nodes and edges and leaves freed ones to the garbage collector.
	/// </summary>
	public class GridGraphDefaultAllocator<TNodeData, TNode> : IGraphAllocator<TNodeData, TNode>
		where TNodeData : new()
		where TNode : GridGraphNode<TNodeData>, new()
	{
		public TNode CreateNode()
		{
			return new TNode();
		}

		public GraphEdge CreateEdge()
		{
			return new GraphEdge();
		}

		public void FreeNode(TNode node)
		{
		}

		public void FreeEdge(GraphEdge edge)
		{
		}
	}
}
