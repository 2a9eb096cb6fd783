using Tallarel.SecurityDashboard.RestModels.Widget;
using System;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Dashboard grid update model
    /// </summary>
    public class DashboardGridUpdate
    {
        /// <summary>
        /// Number of columns in grid
        /// </summary>
        public int Columns { get; set; }

        /// <summary>
        /// Dashboard Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Number of rows in grid
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// List of widget postions
        /// </summary>
        public WidgetPositionUpdate[] WidgetPositions { get; set; }
    }
}
