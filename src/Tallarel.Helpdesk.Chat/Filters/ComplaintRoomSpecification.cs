/*
 * Turns optional complaint-room criteria into filters. Each property left null adds nothing, so a
 * fresh instance yields an empty sequence.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.Filters.RoomFilters;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class ComplaintRoomSpecification : ISpecification<ComplaintRoom>
    {
        public int? Complainant { get; set; }

        public bool? IssueOpen { get; set; }

        public IEnumerable<IFilter<ComplaintRoom>> AsEnumerableFilters()
        {
            // Complainant holds a user id, and the filter it adds matches rooms whose complainant
            // has that id.
            if (Complainant.HasValue)
                yield return new MyComplaintRoomFilter(Complainant.Value);

            // False selects every room not in the IssueOpen status, not only closed ones.
            if (IssueOpen.HasValue)
                yield return new ComplaintRoomStatusFilter(IssueOpen.Value);
        }
    }
}
