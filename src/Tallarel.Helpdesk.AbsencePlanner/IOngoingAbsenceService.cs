using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.AbsencePlanner
{
    public interface IOngoingAbsenceService
    {
        /// <summary>
        /// Returns a chain of ongoing Absences for the Users linked together.
        /// </summary>
        /// <param name="user">Root User to be linked with other absences</param>
        IEnumerable<OngoingAbsence> GetAbsentUserRepalacemntChain(User user);

        /// <summary>
        /// Returns all Absences for Users that this User replaces now for someone else
        /// </summary>
        IEnumerable<OngoingAbsence> GetAbsentUsersReplacedByMe();

        /// <summary>
        /// Returns all Absences for Users that are replaced somwhere in the chain after this user
        /// </summary>
        IEnumerable<OngoingAbsence> GetAbsentUsersReplacedByUser(User user);

        /// <summary>
        /// Returns all OngoingAbsences this User is replacing right now.
        /// </summary>
        IEnumerable<OngoingAbsence> GetDirectlyReplacedUsersByUser(User user);
    }
}
