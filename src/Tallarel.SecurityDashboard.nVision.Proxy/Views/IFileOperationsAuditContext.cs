/*
 * Exposes file operation audit rows as an Entity Framework DbSet named NVisionDgFileActions.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IFileOperationsAuditContext
    {
        DbSet<DgDeviceFilesAudit> NVisionDgFileActions { get; set; }
    }
}
