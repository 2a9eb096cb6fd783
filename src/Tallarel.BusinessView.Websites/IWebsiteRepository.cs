using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Websites
{
    public interface IWebsiteRepository : IReadingRepository<int, DomainModel.Websites.Website>, IReadingAllRepository<int, DomainModel.Websites.Website>, IAddingRangeRepository<int, DomainModel.Websites.Website>
    {
        /// <summary>
        /// Sets the productivity level of the website with the given id.
        /// </summary>
        void UpdateProductivityType(int id, DomainModel.ProductivityLevel productivityType);
    }
}
