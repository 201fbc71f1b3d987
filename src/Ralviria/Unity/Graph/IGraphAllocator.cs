namespace Ralviria.Unity.Graph
{
	/// <summary>
	/// Graph object allocator interface.
	/// </summary>
	public interface IGraphAllocator<TNodeData, TNode> 
		where TNodeData : new()
		where TNode : GraphNode<TNodeData>, new()
	{
		/// <summary>
		/// Creates graph node.
		/// </summary>
		/// <returns>The node.</returns>
		TNode CreateNode();

		/// <summary>
		/// Creates the edge.
		/// </summary>
		/// <returns>The edge.</returns>
		GraphEdge CreateEdge();

		/// <summary>
		/// Frees the node.
		/// </summary>
		/// <param name="node">Node.</param>
		void FreeNode(TNode node);

		/// <summary>
		/// Frees the edge.
		/// </summary>
		/// <param name="edge">Edge.</param>
		void FreeEdge(GraphEdge edge);
	}
}
