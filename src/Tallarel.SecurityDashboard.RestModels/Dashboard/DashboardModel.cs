using System.ComponentModel.DataAnnotations;
using Tallarel.SecurityDashboard.RestModels.Widget;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Basic dashboard model
    /// </summary>
    public class DashboardModel : DashboardSimpleModel
    {
        /// <summary>
        /// Number of columns in grid
        /// </summary>
        [Required]
        public int GridColumns { get; set; }

        /// <summary>
        /// Number of rows in grid
        /// </summary>
        [Required]
        public int GridRows { get; set; }

        /// <summary>
        /// List of widgets
        /// </summary>
        [Required]
        public WidgetSimpleModel[] Widgets { get; set; }
    }
}
