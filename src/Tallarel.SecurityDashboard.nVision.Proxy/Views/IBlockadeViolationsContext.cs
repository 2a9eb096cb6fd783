/*
 * Exposes blockade violation rows as an Entity Framework DbSet for querying and change tracking.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IBlockadeViolationsContext
    {
        DbSet<BlockadeViolation> BlockadeViolations { get; set; }
    }
}
