using System.Data.Entity;

namespace Tallarel.BusinessView.Websites
{
    public interface IUserWebsiteActivityUnitContext
    {
        DbSet<DomainModel.Websites.Website> Websites { get; set; }
        /// <summary>
        /// Gives unit-level website activity together with the websites it refers to.
        /// </summary>
        DbSet<DomainModel.Websites.UserWebsiteActivityUnit> UserWebsiteActivityUnits { get; set; }
    }
}
