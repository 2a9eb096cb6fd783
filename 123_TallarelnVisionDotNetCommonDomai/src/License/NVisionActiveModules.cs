namespace Tallarel.nVisionDotNet.Common.Domain.License;

/// <summary>
/// Modules activated by license.
/// </summary>
[Flags]
public enum NVisionActiveModules
{
    None = 0,

    /// <summary>
    /// Values start at bit 1 and skip bit 3, so they do not line up with NVisionModules bits.
    /// </summary>
    BusinessView = 1 << 1,
    Helpdesk = 1 << 2,
    SecurityDashboard = 1 << 4,
    TechnicianCenter = 1 << 5,
    DesktopTimeClock = 1 << 6,
    AdministratorCenter = 1 << 7,
    SmartTime = 1 << 8,
    AdminCenter = AdministratorCenter,

    All = BusinessView | Helpdesk | SecurityDashboard | TechnicianCenter | DesktopTimeClock | AdministratorCenter | SmartTime,
}
