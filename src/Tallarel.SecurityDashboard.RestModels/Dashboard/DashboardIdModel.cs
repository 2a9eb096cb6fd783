using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Basic dashboard model (containing only id)
    /// </summary>
    public class DashboardIdModel
    {
        /// <summary>
        /// Dashboard Id
        /// </summary>
        [Required]
        public Guid DashboardId { get; set; }
    }
}
