namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
    /// <summary>
    /// Model for dashboard authentication
    /// </summary>
    public class DashboardAuthenticationModel : DashboardIdModel
    {
        /// <summary>
        /// Session Id
        /// </summary>
        public string SessionId { get; set; }
    }
}
