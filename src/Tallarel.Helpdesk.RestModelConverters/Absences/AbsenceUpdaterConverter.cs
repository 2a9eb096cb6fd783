/*
 * Builds a partial AbsenceUpdater from an AbsenceUpdate. Each field is validated and copied only
 * when its NeedsUpdate flag is set, using the same emptiness checks as for new absences, and
 * unflagged fields stay at their defaults. The absence to change is identified by the Guid parsed
 * from the update's id.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Absences
{
    using System;
    using global::Tallarel.Helpdesk.DomainModel.Absences;
    using Core.Domain;
    using global::Tallarel.Helpdesk.RestModels.Update;
    using global::Tallarel.Helpdesk.Users;
    using nVision.Web.Exceptions;

    internal class AbsenceUpdaterConverter : IRestModelConverter<AbsenceUpdate, AbsenceUpdater>
    {
        private readonly IUserService _userService;

        public AbsenceUpdaterConverter(IUserService userService)
        {
            _userService = userService;
        }

        public AbsenceUpdater Convert(AbsenceUpdate update)
        {
            // The Guid constructor throws FormatException when the id string is not a valid GUID,
            // before any field is examined.
            var absenceUpdater = new AbsenceUpdater {Id = new Guid(update.Id)};

            if (update.StartDate.NeedsUpdate)
            {
                Require.NotEmpty(update.StartDate.NewValue, () => new ArgumentException("absence start date cannot be null or empty"));
                absenceUpdater.StartDate = update.StartDate.NewValue;
            }

            if (update.EndDate.NeedsUpdate)
            {
                Require.NotEmpty(update.EndDate.NewValue, () => new ArgumentException("absence end date cannot be null or empty"));
                absenceUpdater.EndDate = update.EndDate.NewValue;
            }

            if (update.Color.NeedsUpdate)
            {
                Require.NotEmpty(update.Color.NewValue, () => new ArgumentException<Absence>("absence color cannot be null"));
                absenceUpdater.Color = update.Color.NewValue;
            }

            if (update.ReplacementUserId.NeedsUpdate)
            {
                Require.GreaterThenZero(update.ReplacementUserId, () => new ArgumentException<Absence>("absence replacement user cannot be null or empty"));
                // The replacement is stored as a user object fetched through the user service, not
                // as the raw id.
                absenceUpdater.ReplacementUser = _userService.Get(update.ReplacementUserId.NewValue);
            }

            if (update.ExtendedAccessToTickets.NeedsUpdate)
            {
                // The REST field ExtendedAccessToTickets maps to AccessToAbsentUserTickets and is
                // copied without any check.
                absenceUpdater.AccessToAbsentUserTickets = update.ExtendedAccessToTickets.NewValue;
            }

            return absenceUpdater;
        }
    }
}
