namespace Tallarel.nVisionDotNet.Common.Domain.License;

[Flags]
public enum NVisionModules
{
    None = 0,

    /// <summary>
    /// Each module takes one bit from 0 to 12; All must be extended when a module is added.
    /// </summary>
    Network = 1 << 0,
    Inventory = 1 << 1,
    Users = 1 << 2,
    DataGuard = 1 << 3,
    Helpdesk = 1 << 4,
    SmartTime = 1 << 5,
    CounterControl = 1 << 6,
    NVision = 1 << 7,
    NetworkMonitoring = 1 << 8,
    UserMonitoring = 1 << 9,
    ServiceDesk = 1 << 10,
    AssetLifecycleManagement = 1 << 11,
    SoftwareTickets = 1 << 12,
    HelpDesk = Helpdesk,

    All = Network | Inventory | Users | DataGuard | Helpdesk | SmartTime | CounterControl | NVision | NetworkMonitoring
        | UserMonitoring | ServiceDesk | AssetLifecycleManagement | SoftwareTickets,
}
