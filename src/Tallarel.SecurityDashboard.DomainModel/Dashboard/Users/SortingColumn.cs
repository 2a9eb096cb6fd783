/*
 * LanIn is 0, then LanOut 1, InternetIn 2 and InternetOut 3.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public enum SortingColumn
	{
		LanIn = 0,
		LanOut,
		InternetIn,
		InternetOut												
	}
}
