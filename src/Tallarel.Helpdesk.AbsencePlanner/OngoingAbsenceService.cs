/*
 * Answers who replaces whom among ongoing absences, reading them from the absence context and, for
 * the current user, from the origin context. Two methods walk replacement chains depth-first with
 * a stack and yield lazily, so nothing is queried until enumeration starts, and each visited
 * absence issues one more query. The other two return a single level and run at once.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.AbsencePlanner
{
    internal class OngoingAbsenceService : IOngoingAbsenceService
    {
        private readonly IAbsenceContext _absenceContext;
        private readonly IOriginContext _originContext;

        public OngoingAbsenceService(IAbsenceContext absenceContext, IOriginContext originContext)
        {
            _absenceContext = absenceContext;
            _originContext = originContext;
        }

        /// <summary>
        /// Walks forward: starts with the user's own ongoing absences, then for each yielded
        /// absence pushes the absences of its replacement user. Example: A replaced by B, and B
        /// replaced by C, yields A's absence, then B's.
        /// </summary>
        public IEnumerable<OngoingAbsence> GetAbsentUserRepalacemntChain(User user)
        {
            var ongoingAbsences = _absenceContext.OngoingAbsences.Where(oa => oa.AbsentUserId == user.Id).ToList();
            var ongoingAbsencesForUser = new Stack<OngoingAbsence>(ongoingAbsences);
            while (ongoingAbsencesForUser.Any())
            {
                var node = ongoingAbsencesForUser.Pop();
                yield return node;
                
                foreach (var by in _absenceContext.OngoingAbsences.Where(oa => oa.AbsentUserId == node.ReplacementUser.Id))
                {
                    ongoingAbsencesForUser.Push(by);
                }
            }
        }

        public IEnumerable<OngoingAbsence> GetAbsentUsersReplacedByMe()
        {
            return _absenceContext.OngoingAbsences.Where(oa => oa.ReplacementUser.Id == _originContext.Origin.User.Id).ToList();
        }

        /// <summary>
        /// Walks backward: starts with absences the user covers, then pushes absences in which each
        /// absent user is the replacement. If C covers B, who covers A, it yields B's absence, then
        /// A's.
        /// </summary>
        public IEnumerable<OngoingAbsence> GetAbsentUsersReplacedByUser(User user)
        {
            var ongoingAbsences = _absenceContext.OngoingAbsences.Where(oa => oa.ReplacementUser.Id == user.Id).ToList();
            var ongoingAbsencesForUser = new Stack<OngoingAbsence>(ongoingAbsences);
            while (ongoingAbsencesForUser.Any())
            {
                var node = ongoingAbsencesForUser.Pop();
                yield return node;

                foreach (var by in _absenceContext.OngoingAbsences.Where(oa => oa.ReplacementUser.Id == node.AbsentUserId))
                {
                    ongoingAbsencesForUser.Push(by);
                }
            }
        }

        public IEnumerable<OngoingAbsence> GetDirectlyReplacedUsersByUser(User user)
        {
            return _absenceContext.OngoingAbsences.Where(oa => oa.ReplacementUser.Id == user.Id).ToList();
        }
    }
}
