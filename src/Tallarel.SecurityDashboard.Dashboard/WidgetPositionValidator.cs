/*
 * Checks whether a rectangle of grid cells is inside the grid and free. The constructor marks each
 * cell covered by the given widgets, and IsEmpty tests a candidate area against those marks.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    using System.Collections.Generic;

    using Tallarel.SecurityDashboard.DomainModel.Dashboard;

    public class WidgetPositionValidator
    {
        private readonly bool[,] _cells;
        private readonly int _columns;
        private readonly int _rows;

        public WidgetPositionValidator(int columns, int rows, IEnumerable<Widget> widgets)
        {
            _columns = columns;
            _rows = rows;

            _cells = new bool[columns, rows];
            // Overlapping widgets just mark shared cells again. A widget reaching past the grid
            // indexes outside the array and throws IndexOutOfRangeException.
            foreach (var widget in widgets)
            {
                for (var x = widget.Column; x < widget.Column + widget.Width; x++)
                {
                    for (var y = widget.Row; y < widget.Row + widget.Height; y++)
                    {
                        _cells[x, y] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Example: a 4x3 grid holds one 2x2 widget at column 1, row 0. IsEmpty(3,0,2,1) fails the
        /// bounds check because 3+2&gt;4, and IsEmpty(2,0,2,1) passes it but hits the occupied cell
        /// (2,0). A zero width or height skips the scan and returns true if the area is within
        /// bounds.
        /// </summary>
        public bool IsEmpty(int column, int row, int width, int height)
        {
            if (column + width > _columns)
            {
                return false;
            }

            if (row + height > _rows)
            {
                return false;
            }

            for (var x = column; x < column + width; x++)
            {
                for (var y = row; y < row + height; y++)
                {
                    if (_cells[x, y])
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
