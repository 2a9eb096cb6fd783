using System.Data.Entity;

namespace Tallarel.BusinessView.Websites
{
    public interface IWebsiteContext
    {
        /// <summary>
        /// Exposes only the websites set, to keep website data access narrow.
        /// </summary>
        DbSet<DomainModel.Websites.Website> Websites { get; set; }
    }
}
