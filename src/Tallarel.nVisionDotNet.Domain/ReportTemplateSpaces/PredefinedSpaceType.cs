/*
 * Lists the built-in categories of report template spaces. Members are numbered implicitly from
 * zero, so Network is 0 and HeadersAndFooters is 12.
 */
namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

public enum PredefinedSpaceType
{
    Network,
    Inventory,
    Users,
    DataGuard,
    Helpdesk,
    SmartTime,
    Alerts,
    UsersMonitoring,
    DevicesMonitoring,
    Customization,
    Other,
    EventLog,
    HeadersAndFooters
}
