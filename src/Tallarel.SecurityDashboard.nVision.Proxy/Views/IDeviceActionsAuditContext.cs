/*
 * Exposes device action audit rows as an Entity Framework DbSet named NVisionDgDeviceActions.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IDeviceActionsAuditContext
    {
        DbSet<DgDeviceAudit> NVisionDgDeviceActions { get; set; }
    }
}
