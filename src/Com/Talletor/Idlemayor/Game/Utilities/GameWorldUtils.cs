/*
 * Converts grid coordinates into world space: node positions, and the rectangle a grid plus its
 * border occupies, both scaled down by PIXEL_PER_UNIT.
 */
using UnityEngine;
using Com.Talletor.Idlemayor.Game.Constants;

namespace Com.Talletor.Idlemayor.Game.Utilities
{
    public class GameWorldUtils
    {
        public GameWorldUtils()
        {
        }

        public static Vector3 GetNodePosition( int column, int row )
        {
            Vector3 pos;
            pos  = new Vector3( 0, 0, 0 );
            // A region starts at its region index times RegionSize, and cells within a region are
            // spaced 1.05 apart. Because column / RegionSize is integer division, Mathf.Floor does
            // not change the result. With RegionSize 3, column 5 gives 3 + 2 × 1.05 = 5.1 along
            // COLUMN_AXIS.
            pos += ( Mathf.Floor ( column / GameConstants.RegionSize ) * GameConstants.RegionSize + ( column % GameConstants.RegionSize ) * 1.05f )  * GameWorldConstants.COLUMN_AXIS;
            pos += ( Mathf.Floor ( row    / GameConstants.RegionSize ) * GameConstants.RegionSize + ( row    % GameConstants.RegionSize ) * 1.05f )  * GameWorldConstants.ROW_AXIS;
            pos /= GameWorldConstants.PIXEL_PER_UNIT;
            return pos;
        }

        public static Rect GetGridWorldSize( int columnCount, int rowCount, int borderNodes )
        {
            // The rectangle is centred horizontally. Vertically it starts borderNodes node heights
            // below zero, and both width and height add borderNodes once.
            float width  = GameWorldConstants.NODE_WIDTH * ( columnCount + borderNodes ) / GameWorldConstants.PIXEL_PER_UNIT;
            float height = GameWorldConstants.NODE_HEIGHT * (    rowCount + borderNodes ) / GameWorldConstants.PIXEL_PER_UNIT;
            float top    = GameWorldConstants.NODE_HEIGHT * (              borderNodes ) / GameWorldConstants.PIXEL_PER_UNIT;

            return new Rect
            {
                xMin = -width  * 0.5f,
                xMax =  width  * 0.5f,
                yMin = -(top),
                yMax =  height - (top),
            };
        }
    }
}
