/*
 * Builds a columnCount by rowCount grid of nodes from the allocator and looks them up by position
 * or id. Each node sits in one flat array at index row * columnCount + column, which is also its
 * id, so both lookups read the same array.
 */
namespace Ralviria.Unity.Graph.Grid
{
	/// <summary>
	/// Graph of columnCount x rowCount nodes made by the allocator. Ids run row by row from 0.
	/// </summary>
	public class RectangleGraph<TNodeData, TNode, TPath>
		where TNodeData : new()
		where TNode : GridGraphNode<TNodeData>, new()
		where TPath : GridGraphPath<TNodeData, TNode>, new()
	{
		#region Fields

		private TNode[] _Nodes;

		#endregion

		#region Properties

		public int ColumnCount { get; private set; }

		public int RowCount { get; private set; }

		#endregion

		#region Constructors

		public RectangleGraph(int columnCount, int rowCount, RectangleGraphConfig config, IGraphAllocator<TNodeData, TNode> allocator)
		{
			ColumnCount = columnCount;
			RowCount = rowCount;
			_Nodes = new TNode[columnCount * rowCount];

			for (int row = 0; row < rowCount; row++)
			{
				for (int column = 0; column < columnCount; column++)
				{
					TNode node = allocator.CreateNode();
					// With 4 columns, column 2 of row 1 gets id 1*4+2 = 6.
					node.Id = (row * columnCount) + column;
					node.Column = column;
					node.Row = row;

					_Nodes[node.Id] = node;
				}
			}
		}

		#endregion

		#region Methods

		public TNode GetNodeByLocation(int column, int row)
		{
			// A column past the last wraps onto the next row.
			return _Nodes[(row * ColumnCount) + column];
		}

		public TNode GetNodeById(int id)
		{
			return _Nodes[id];
		}

		#endregion
	}
}
