/*
 * Declares a public class that has no members.
 */
namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard {
	public class BaseNewDataGuardWidgetConverter {
	}
}
