using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Response model for shared dashboard
    /// </summary>
    public class DashboardSharedResponseModel
    {
        /// <summary>
        /// Link associated with token
        /// </summary>
        [Required]
        public string Link { get; set; }

        /// <summary>
        /// New token
        /// </summary>
        [Required]
        public string Token { get; set; }
    }
}
