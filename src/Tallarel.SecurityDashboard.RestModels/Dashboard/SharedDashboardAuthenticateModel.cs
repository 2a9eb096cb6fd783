namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
	/// <summary>
	/// Model for authenticating shared dashboard
	/// </summary>
	public class SharedDashboardAuthenticateModel
	{
		/// <summary>
		/// Token for shared dashboard authentication
		/// </summary>
		public string Token { get; set; }
	}
}
