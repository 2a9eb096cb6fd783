/*
 * Makes random strings for dashboard sharing from the injected config. GenerateLink uses the
 * share-link maximum length and GenerateToken uses the share-password maximum length, and both
 * pass InvalidCharacterForShareLink to StringExtension.GenerateRandomString.
 */
namespace Tallarel.SecurityDashboard.Dashboard.Helpers
{
    public class DashboardHelper
    {
        private readonly IDashboardConfig _dashboardConfig;

        public DashboardHelper(IDashboardConfig dashboardConfig)
        {
            _dashboardConfig = dashboardConfig;
        }

        public string GenerateLink()
        {
            return StringExtension.GenerateRandomString(_dashboardConfig.InvalidCharacterForShareLink, _dashboardConfig.MaxLengthShareLink);
        }
        
        public string GenerateToken()
        {
            return StringExtension.GenerateRandomString(_dashboardConfig.InvalidCharacterForShareLink, _dashboardConfig.MaxLengthSharePassword);
        }
    }
}
