/*
 * Defines the repository contract for raw website activity keyed by int. It combines single, all
 * and bulk reads, adding and single or range removal, and adds two members of its own.
 */
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Collections.Generic;



namespace Tallarel.BusinessView.Domain.Interface.RawActivity
{
    /// <summary>
    /// Repository for raw website activity entries
    /// </summary>
    public interface IRawWebsiteActivityRepository
        : IReadingRepository<int, RawWebsiteActivity>,
            IReadingAllRepository<int, RawWebsiteActivity>,
            IBulkReadingRepository<int, RawWebsiteActivity>,
            IAddingRepository<int, RawWebsiteActivity>,
            IRemovingRepository<int>,
            IRemovingRangeRepository<int, RawWebsiteActivity>
    {
        /// <summary>
        /// Finds the linked application activity matching a file name, product name and company.
        /// </summary>
        LinkedApplicationActivity GetLinkedRawActivity(string originalFileName, string productName, string company);

        /// <summary>
        /// Adds a list of raw website activity entries at once.
        /// </summary>
        void AddRange(IList<RawWebsiteActivity> list);
    }
}
