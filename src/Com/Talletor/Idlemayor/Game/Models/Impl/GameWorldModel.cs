/*
 * Wraps the grid for node lookups by location or by id, and remembers the selected node. Init must
 * supply a grid before ColumnCount, RowCount or the lookups are used. Uninit clears both the grid
 * and the selection.
 */
using Com.Talletor.Idlemayor.Game.Grid;

namespace Com.Talletor.Idlemayor.Game.Models.Impl
{
    public class GameWorldModel
	{
        public GameWorldModel()
		{
		}

		// **** PROPERTIES **** //
		public int ColumnCount { get { return _Grid.ColumnCount; } }
		public int RowCount { get { return _Grid.RowCount; } }
		public GameNode SelectedNode { get; private set; }
		public GameGrid _Grid { get; private set; }

		// **** PUBLIC METHODS **** //
		public void Init(GameGrid grid)
		{
			_Grid = grid;
		}

		public void Uninit()
		{
			_Grid = null;
			SelectedNode = null;
		}

		public void SelectNode(GameNode node)
		{
			// Passing null clears the selection.
			SelectedNode = node;
		}

		public GameNode GetNode(int column, int row)
		{
			return _Grid.GetNodeByLocation(column, row);
		}

		public GameNode GetNodeById(int id)
		{
			return _Grid.GetNodeById(id);
		}
	}
}
