/*
 * Context contract exposing the Entity Framework DbSet of applications.
 */
using System.Data.Entity;

namespace Tallarel.BusinessView.Applications
{
    public interface IApplicationContext
    {
        DbSet<DomainModel.Applications.Application> Applications { get; set; }
    }
}
