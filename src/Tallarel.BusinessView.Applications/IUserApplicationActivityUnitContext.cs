/*
 * Context contract exposing Entity Framework DbSets for applications and for user application
 * activity units.
 */
using System.Data.Entity;

namespace Tallarel.BusinessView.Applications
{
    public interface IUserApplicationActivityUnitContext
    {
        DbSet<DomainModel.Applications.Application> Applications { get; set; }
        DbSet<DomainModel.Applications.UserApplicationActivityUnit> UserApplicationActivityUnits { get; set; }
    }
}
