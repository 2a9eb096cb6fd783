/*
 * Exposes the stored alerts as an Entity Framework set, which the alert repository reads from and
 * adds to.
 */
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using System.Data.Entity;

namespace Tallarel.BusinessView.ProductivityAlerts.Context
{
    public interface IUserProductivityAlertsContext
    {
        DbSet<UserProductivityAlert> UserProductivityAlerts { get; set; }
    }
}
