/*
 * Licensed modules as bit flags; the center and clock names alias existing bits, so All is
 * 2|4|16|32 = 54.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.License;

/// <summary>
/// Modules activated by license.
/// </summary>
[Flags]
public enum NVisionActiveModules
{
    None = 0,

    BusinessView = 1 << 1,
    Helpdesk = 1 << 2,
    SecurityDashboard = 1 << 4,
    SmartTime = 1 << 5,
    AdminCenter = SecurityDashboard,
    TechnicianCenter = Helpdesk,
    DesktopTimeClock = SmartTime,
    AdministratorCenter = AdminCenter,

    All = BusinessView | Helpdesk | SecurityDashboard | SmartTime,
}
