using System;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Model for shared dashboard record
    /// </summary>
    public class DashboardSharedModel
    {
        /// <summary>
        /// Flag indicating whether shared access should be active
        /// </summary>
        public bool? Activate { get; set; }

        /// <summary>
        /// Dashboard Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Token used for authentication
        /// </summary>
        public string Token { get; set; }
    }
}
