/*
 * Exposes the Entity Framework set of private activity units that the repository reads and
 * changes.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel;


namespace Tallarel.BusinessView.PrivateActivities
{
    public interface IPrivateActivityContext
    {
        DbSet<PrivateActivityUnit> PrivateActivityUnits { get; set; }
    }
}
