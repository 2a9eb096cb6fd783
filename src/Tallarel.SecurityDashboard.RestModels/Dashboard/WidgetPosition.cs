using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Widget position model
    /// </summary>
    public class WidgetPosition
    {
        /// <summary>
        /// x position in grid
        /// </summary>
        [Required]
        public int Column { get; set; }

        /// <summary>
        /// y position in grid
        /// </summary>
        [Required]
        public int Row { get; set; }

        /// <summary>
        /// Widget Id
        /// </summary>
        [Required]
        public Guid WidgetId { get; set; }
    }
}
