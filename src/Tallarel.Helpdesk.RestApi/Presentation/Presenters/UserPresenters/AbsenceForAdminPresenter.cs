/*
 * Builds the admin view of an absence: the id as a string, the dates, the color, both users as
 * extended REST users, and two flags about access to tickets. Explicit access sets both flags
 * true. Without it, ExtendedAccessToTickets is false, and the replacement's access is worked out
 * from whether either user is deleted and from the visibility comparison service.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Absence = Tallarel.Helpdesk.DomainModel.Absences.Absence;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    public class AbsenceForAdminPresenter : IPresenter<Absence, AbsenceForAdmin>
    {
        /// <summary>
        /// Used only in the branch without explicit access, and only when neither user is deleted.
        /// </summary>
        private readonly IUserTicketVisibilitySettingsCompareService _ticketVisibilitySettingsCompareService;

        public AbsenceForAdminPresenter(IUserTicketVisibilitySettingsCompareService ticketVisibilitySettingsCompareService)
        {
            _ticketVisibilitySettingsCompareService = ticketVisibilitySettingsCompareService;
        }

        /// <summary>
        /// The absence and both users are assumed non-null, since each branch dereferences them.
        /// </summary>
        public AbsenceForAdmin Present(Absence presentable)
        {
            // Explicit access decides the result alone: neither user's Deleted flag nor the
            // compare service is consulted.
            if (presentable.AccessToAbsentUserTickets)
            {
                // Both flags are hard-coded true in this branch.
                return new AbsenceForAdmin
                {
                    Id = presentable.Id.ToString(),
                    StartDate = presentable.StartDate,
                    EndDate = presentable.EndDate,
                    Color = presentable.Color,
                    AbsentUser = presentable.AbsentUser.ToRest().AsUserExtended(),
                    ReplacementUser = presentable.ReplacementUser.ToRest().AsUserExtended(),
                    ExtendedAccessToTickets = true,
                    ReplacementUserHasAccessToTickets = true
                };
            }
            else
            {
                // Without explicit access, the substitute has access only if both users are
                // active and the substitute's visibility settings equal or exceed the absent
                // user's.
                return new AbsenceForAdmin
                {
                    Id = presentable.Id.ToString(),
                    StartDate = presentable.StartDate,
                    EndDate = presentable.EndDate,
                    Color = presentable.Color,
                    AbsentUser = presentable.AbsentUser.ToRest().AsUserExtended(),
                    ReplacementUser = presentable.ReplacementUser.ToRest().AsUserExtended(),
                    ExtendedAccessToTickets = presentable.AccessToAbsentUserTickets,
                    ReplacementUserHasAccessToTickets = presentable.ReplacementUser.Deleted || presentable.AbsentUser.Deleted ? 
                                                        false : _ticketVisibilitySettingsCompareService.AreEqualOrHigher(presentable.AbsentUser.Id, presentable.ReplacementUser.Id),
                };
            }
        }
    }
}
