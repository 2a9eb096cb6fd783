/*
 * Presents a ticket event initiator filter as an InitiatorFilter. A null initiator is treated as
 * the system: the value and label are null and IsSystem is set to true. Otherwise the value is the
 * initiator's id and the label is the initiator's name.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    public class TicketEventInitiatorFilterPresenter : AUserFilterPresenter<InitiatorFilter, TicketEventInitiatorFilter>
    {
        public TicketEventInitiatorFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        public override InitiatorFilter Present(TicketEventInitiatorFilter presentable)
        {
            var result = base.Present(presentable);

            // IsSystem is only ever set to true here. For a real initiator it keeps its default.
            if (presentable.Initiator == null)
            {
                result.IsSystem = true;
            }

            return result;
        }

        protected override string GetLabel(TicketEventInitiatorFilter filter)
        {
            if (filter.Initiator != null)
            {
                // Uses IsNullOrEmpty, so a whitespace-only FullName is still returned. This
                // differs from the assignee presenter, which skips blank names. If FullName is
                // empty, UserName is returned even when it is empty too.
                return string.IsNullOrEmpty(filter.Initiator.FullName) ? filter.Initiator.UserName : filter.Initiator.FullName;
            }

            return null;
        }

        protected override string GetValue(TicketEventInitiatorFilter filter)
        {
            // Returns null for a system initiator.
            return filter.Initiator?.Id.ToString();
        }
    }
}
