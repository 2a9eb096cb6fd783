using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.AbsencePlanner
{
    /// <summary>
    /// Provides methods for management of views related to <see cref="Absence"/>s
    /// </summary>
    public interface IAbsenceViewService
    {
        /// <summary>
        /// Returns a view into <see cref="Absence"/>s of all <see cref="User"/>s
        /// that were directly replaced by a given <see cref="User"/>.
        /// </summary>
        /// <param name="user">Replacement <see cref="User"/>.</param>
        ViewCondition GetAbsenceChainViewForUser(User user);
        
        /// <summary>
        /// removes a view into <see cref="Absence"/>s of all <see cref="User"/>s
        /// that are related in some way to the replacment user of <paramref name="absence"/>
        /// </summary>
        void RemoveAbsenceView(AbsenceSnapshot absence);
    }
}
