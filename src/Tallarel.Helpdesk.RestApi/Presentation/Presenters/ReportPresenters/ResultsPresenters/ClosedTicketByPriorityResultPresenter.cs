/*
 * Closed-ticket presenter for priority items, whose identifiers are Guid keys looked up in the
 * priority repository that includes deleted priorities.
 */
using Tallarel.Helpdesk.Priorities;
using System;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using CorePriority = Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters
{
    public class ClosedTicketByPriorityResultPresenter : AClosedReportResultPresenter<Guid, CorePriority, Priority>
    {
        public ClosedTicketByPriorityResultPresenter(
            IPriorityRepositoryWithDeleted repository,
            IPresenter<CorePriority, Priority> presenter,
            IJsonObjectSerializer jsonObjectSerializer) :
                base(repository, presenter, jsonObjectSerializer) { }

        protected override Guid ConvertIdentifier(object identifier)
        {
            // The identifier is parsed from its string form, so a boxed Guid and a Guid string
            // both work. Null or malformed text throws instead of returning a key.
            return new Guid(identifier.ToString());
        }
    }
}
