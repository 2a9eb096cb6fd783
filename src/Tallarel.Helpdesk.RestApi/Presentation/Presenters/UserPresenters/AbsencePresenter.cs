/*
 * Maps an absence to its REST resource: id, dates, colour, the absent and replacement users, and
 * the ticket access flag.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Absence_REST = Tallarel.Helpdesk.RestModels.Resources.Users.Absence;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    [ExcludeFromCodeCoverage]
    public class AbsencePresenter : IPresenter<Absence, Absence_REST>
    {
        public Absence_REST Present(Absence presentable)
        {
            // Both users go through ToRest and then AsUserExtended. The domain flag
            // AccessToAbsentUserTickets is exposed under the REST name ExtendedAccessToTickets.
            return new Absence_REST
            {
                Id = presentable.Id.ToString(),
                StartDate = presentable.StartDate,
                EndDate = presentable.EndDate,
                Color = presentable.Color,
                AbsentUser = presentable.AbsentUser.ToRest().AsUserExtended(),
                ReplacementUser = presentable.ReplacementUser.ToRest().AsUserExtended(),
                ExtendedAccessToTickets = presentable.AccessToAbsentUserTickets
            };
        }
    }
}
