/*
 * Declares a public class that has no members at all.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy
{
	public class WidgetConfigurationService
	{
	}
}
