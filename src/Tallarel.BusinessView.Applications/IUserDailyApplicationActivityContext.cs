/*
 * Context contract exposing Entity Framework DbSets for applications and the daily user
 * application activity rows.
 */
using System.Data.Entity;

namespace Tallarel.BusinessView.Applications
{
    public interface IUserDailyApplicationActivityContext 
    {
        DbSet<DomainModel.Applications.Application> Applications { get; set; }
        DbSet<DomainModel.Applications.UserDailyApplicationActivity> UserDailyApplicationActivity { get; set; }
    }
}
