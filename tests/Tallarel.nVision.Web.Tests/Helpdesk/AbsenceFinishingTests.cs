/*
 * Tests AbsenceFinishingService against absences held in memory, with the test class itself acting
 * as both the absence context and an event bus that drops every event. Finish gives the acting
 * user an origin and passes the absence's id to the service through a repository built on this
 * class. The test makes the forbidden attempt first, so the admin's later ending of the same
 * absence is what the final end-date check shows.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Application.Absences;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Ending a running absence early: an admin may end anyone's, an agent only their own.
    /// </summary>
    public class AbsenceFinishingTests : IAbsenceContext, IEventBus
    {
        /// <summary>
        /// Both sets start empty and are filled only by the test, so the repository can see only
        /// the two absences added there.
        /// </summary>
        public IDbSet<Absence> Absences { get; } = new InMemoryDbSet<Absence>();
        public IDbSet<OngoingAbsence> OngoingAbsences { get; } = new InMemoryDbSet<OngoingAbsence>();

        /// <summary>
        /// Domain events raised while finishing are discarded; the test checks only end dates and
        /// the thrown exception.
        /// </summary>
        public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents) where TDomainEvent : class, Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent { }

        public void Register<TDomainEvent>(global::Tallarel.Core.Domain.DomainScopeEvent<TDomainEvent> a) where TDomainEvent : global::Tallarel.Core.Domain.Model.EventBus.IDomainEvent { }

        /// <summary>
        /// The origin is shared by the repository and the service, so both see the same acting user
        /// and role.
        /// </summary>
        private void Finish(User by, Absence absence)
        {
            var origin = new OriginContext { Origin = new Origin(OriginType.User) { User = by } };
            new AbsenceFinishingService(new AbsenceRepository(this, this, origin), origin).Finish(absence.Id);
        }

        [Fact]
        public void RunningAbsence_IsEndedByItsAgentOrAnAdmin_NotByAnotherAgent()
        {
            var agent = new User { Id = 1, UserRoleHd = UserRoleHd.Agent };
            var otherAgent = new User { Id = 2, UserRoleHd = UserRoleHd.Agent };
            var admin = new User { Id = 3, UserRoleHd = UserRoleHd.Admin };
            // Both absences began a day ago and run three more days, so each is running and ending
            // it moves the end date to now; the first is the agent's own, with the agent passed
            // first.
            var own = Absences.Add(new Absence(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(3), "red", agent, otherAgent));
            var someoneElses = Absences.Add(new Absence(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(3), "red", otherAgent, agent));

            // The agent may not end an absence that belongs to the other agent.
            Assert.Throws<ForbiddenException>(() => Finish(agent, someoneElses));
            Finish(agent, own);
            Finish(admin, someoneElses);

            // Both end dates were three days ahead and are now at or before now, so both endings
            // took effect.
            Assert.True(own.EndDate <= DateTime.UtcNow);
            Assert.True(someoneElses.EndDate <= DateTime.UtcNow);
        }
    }
}
