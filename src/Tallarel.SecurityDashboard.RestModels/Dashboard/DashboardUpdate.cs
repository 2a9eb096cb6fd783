using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Dashboard
{
	/// <summary>
	/// Model for updating dashboard (only name)
	/// </summary>
	public class DashboardUpdate
	{
		/// <summary>
		/// New name of dashboard
		/// </summary>
		[Required]
		public string Name { get; set; }
	}
}
