using System;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// How a ticket's approval decision shows in the ticket views' approval filter.
    /// </summary>
    public class ApprovalPathTests
    {
        [Fact]
        public void TicketWithoutApprovalPath_ShowsNone_AndTheNoneFilterLooksForPendingDecisions()
        {
            Assert.Equal(ApprovalResultTypeFilter.None, ((ApprovalResultType?)null).ToFilter());
            Assert.Equal(ApprovalResultTypeFilter.Rejected, ((ApprovalResultType?)ApprovalResultType.Rejected).ToFilter());
            Assert.Equal(ApprovalResultType.Pending, ApprovalResultTypeFilter.None.ToEntity());
            Assert.Equal(ApprovalResultType.NoDecision, ApprovalResultTypeFilter.NoDecision.ToEntity());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ApprovalResultTypeFilter)9).ToEntity());
        }
    }
}
