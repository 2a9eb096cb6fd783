/*
 * Turns a request for a new absence into an Absence domain object. The shared fields (dates,
 * replacement user id, color) are checked first, then the calling user's helpdesk role picks how
 * the absence is built: end users are refused, agents record an absence for themselves, and admins
 * name the absent user and may grant extended access to tickets. Users are resolved through the
 * user service, and the caller comes from the origin context.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Absences
{
    using System;
    using global::Tallarel.HelpDesk.Domain;
    using Core.Domain;
    using Core.Domain.Model.Users.Helpdesk;
    using DomainModel.Absences;
    using global::Tallarel.Helpdesk.DomainModel.Users;
    using global::Tallarel.Helpdesk.RestModels.New;
    using global::Tallarel.Helpdesk.Users;
    using nVision.Web.Exceptions;

    internal class AbsenceConverter : IRestModelConverter<NewAbsence, Absence>
    {
        private readonly IOriginContext _originContext;
        private readonly IUserService _userService;

        public AbsenceConverter(IUserService userService, IOriginContext originContext)
        {
            _userService = userService;
            _originContext = originContext;
        }

        public Absence Convert(NewAbsence restModel)
        {
            // These checks come before the role switch, so a request with a missing field is
            // rejected with an argument error whatever the caller's role.
            Require.NotEmpty(restModel.StartDate, () => new ArgumentException<Absence>("absence start date cannot be null or empty"));
            Require.NotEmpty(restModel.EndDate, () => new ArgumentException<Absence>("absence end date cannot be null or empty"));
            Require.GreaterThenZero(restModel.ReplacementUserId, () => new ArgumentException<Absence>("absence replacement user cannot be null or empty"));
            Require.NotEmpty(restModel.Color, () => new ArgumentException<Absence>("absence color cannot be null"));

            switch (_originContext.CurrentUser().UserRoleHd)
            {
                case UserRoleHd.EndUser:
                    throw new ForbiddenException();

                case UserRoleHd.Agent:
                    return CreateAbsenceAsAgent(restModel);

                case UserRoleHd.Admin:
                    // Admins are expected to send the NewAbsenceByAdmin form, which adds the
                    // absent user id; the as-cast gives null for any other NewAbsence.
                    return CreateAbsenceAsAdmin(restModel as NewAbsenceByAdmin);

                default:
                    throw new ArgumentOutOfRangeException($"{_originContext.CurrentUser().UserRoleHd}");
            }
        }

        /// <summary>
        /// Only the admin path checks and looks up an absent user other than the caller, and only
        /// it passes the request's ExtendedAccessToTickets through.
        /// </summary>
        Absence CreateAbsenceAsAdmin(NewAbsenceByAdmin restModel)
        {
            Require.GreaterThenZero(restModel.AbsentUserId, () => new ArgumentException<Absence>("absence absent user cannot be null or empty"));

            var absentUser = _userService.Get(restModel.AbsentUserId);
            var replacementUser = _userService.Get(restModel.ReplacementUserId);

            var newAbsence = new Absence(restModel.StartDate,
                                         restModel.EndDate,
                                         restModel.Color,
                                         absentUser,
                                         replacementUser,
                                         restModel.ExtendedAccessToTickets);

            return newAbsence;
        }

        Absence CreateAbsenceAsAgent(NewAbsence restModel)
        {
            var replacementUser = _userService.Get(restModel.ReplacementUserId);

            // On this path the caller is always the absent user, and extended access to tickets is
            // fixed at false.
            var newAbsence = new Absence(restModel.StartDate, restModel.EndDate, restModel.Color, _originContext.CurrentUser(), replacementUser, false);

            return newAbsence;
        }
    }
}
