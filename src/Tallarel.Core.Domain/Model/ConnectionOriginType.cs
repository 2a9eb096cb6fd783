namespace Tallarel.Core.Domain.Model;

/// <summary>
/// Which connection pool and set of timeouts a database connection uses. User, Courier and
/// Background pick their own pool settings; the others name where a module's connection comes
/// from, and each module's origin extension maps its own origins onto them.
/// </summary>
public enum ConnectionOriginType
{
    User,
    Courier,
    Background,
    Migration,
    System,
    Scheduler,
    External,
    Unknown,
    ConnectAgent,
    All,
    Local,
    Remote,
    Undefined,
    Datacenter,
    Web,
    None,
    WorkstationIp,
    ServerIp
}
