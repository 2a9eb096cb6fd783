using System.Data.Entity;

namespace Tallarel.BusinessView.Websites
{
    public interface IUserDailyWebsiteActivityContext
    {
        DbSet<DomainModel.Websites.Website> Websites { get; set; }
        /// <summary>
        /// Gives daily website activity together with the websites it refers to.
        /// </summary>
        DbSet<DomainModel.Websites.UserDailyWebsiteActivity> UserDailyWebsiteActivity { get; set; }
    }
}
