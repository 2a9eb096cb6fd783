using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

using System.Data.Entity;



namespace Tallarel.BusinessView.Domain.Interface.RawActivity
{
    /// <summary>
    /// Database context interface for raw activity
    /// </summary>
    public interface IRawActivityContext
    {
        /// <summary>
        /// DbSet of <see cref="RawApplicationActivity"/>
        /// </summary>
        DbSet<RawApplicationActivity> RawApplicationActivity { get; set; }

        /// <summary>
        /// DbSet of <see cref="RawWebsiteActivity"/>
        /// </summary>
        DbSet<RawWebsiteActivity> RawWebsiteActivities { get; set; }

        /// <summary>
        /// DbSet of <see cref="RawWebsiteActivitySuspended"/>
        /// </summary>
        DbSet<RawWebsiteActivitySuspended> RawWebsiteActivitySuspended { get; set; }
        
        /// <summary>
        /// DbSet of <see cref="LinkedApplicationActivity"/>
        /// </summary>
        DbSet<LinkedApplicationActivity> LinkedApplicationActivities { get; set; }
    }
}
