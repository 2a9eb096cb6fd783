namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Request model for shared dashboard
    /// </summary>
    public class GetDashboardSharedModel
    {
        /// <summary>
        /// Link for accessing shared dashboard
        /// </summary>
		public string Link { get; set; }

        /// <summary>
        /// Token for shared dashboard authentication
        /// </summary>
		public string Token { get; set; }
    }
}
