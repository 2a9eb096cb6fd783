/*
 * Keeps tickets that have at least one TicketAssets entry pointing at one of the given fixed asset
 * ids. A single id becomes a direct equality inside Any, and several ids become a Contains test.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class FixedAssetFilter : IFilter<Ticket>
    {
        private readonly int[] _assetIds;

        public FixedAssetFilter(int[] assetIds)
        {
            _assetIds = assetIds;
        }
        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // With ids [7], the result is Any(x => x.FixedAssetId == 7). An empty array
                // reaches the second branch and matches nothing.
                if (_assetIds.Length == 1)
                {
                    int id = _assetIds[0];
                    return ticket => ticket.TicketAssets.Any(x => x.FixedAssetId == id);
                }
                return ticket => ticket.TicketAssets.Any(x => _assetIds.Contains(x.FixedAssetId));
            }
        }
    }
}
