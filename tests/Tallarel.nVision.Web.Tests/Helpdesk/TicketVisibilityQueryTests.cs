/*
 * Checks the visibility query handler and the substitute-agent filter builder against users and
 * defaults that the test class holds itself. The class acts as ILocalUserContext, supplying
 * in-memory UserGroups and Users, and as IDefaultTicketVisibilitySettingsRepository, returning
 * _defaults. A LocalUserRepository built over this therefore reads the users each test adds, and
 * the handler reads the defaults the test sets. xUnit creates a new instance for each test, so
 * each starts with no users and no defaults.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.HelpDesk.App.Service.Users;
using Tallarel.HelpDesk.CQHandle.Query.TicketVisibilitySettings;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Whether an agent sees tickets of a category: by the agent's own visibility settings, else
    /// by the default ones; and the ticket filter of an agent standing in for an absent one.
    /// </summary>
    public class TicketVisibilityQueryTests : ILocalUserContext, IDefaultTicketVisibilitySettingsRepository
    {
        /// <summary>
        /// Agent 1's condition names only _hardware, so _software is the category it must not see.
        /// </summary>
        private readonly Category _hardware = new Category("Hardware");
        private readonly Category _software = new Category("Software");
        /// <summary>
        /// The test edits entries in place, and GetAll wraps the list again on every call, so a
        /// later query sees the edit.
        /// </summary>
        private readonly List<DefaultTicketVisibilitySettings> _defaults = new List<DefaultTicketVisibilitySettings>();

        public IDbSet<UserGroup> UserGroups { get; } = new InMemoryDbSet<UserGroup>();
        public IDbSet<User> Users { get; } = new InMemoryDbSet<User>();
        public IQueryable<DefaultTicketVisibilitySettings> GetAll() => _defaults.AsQueryable();

        [Fact]
        public void AgentSeesTicketsOfTheCategoriesItsConditionNames_OthersFollowTheDefaults()
        {
            // User 1 has Specified mode with one Contains condition on _hardware.
            Users.Add(new User
            {
                Id = 1, UserRoleHd = UserRoleHd.Agent,
                TicketVisibilitySettings = new UserTicketVisibilitySettings
                {
                    Mode = TicketVisibilityMode.Specified,
                    Conditions = new List<TicketVisibilityCondition>
                    {
                        new TicketCategoryVisibilityCondition { Operator = Operator.Contains, Categories = new List<Category> { _hardware } }
                    }
                }
            });
            // User 2 has no settings of its own, so its answers come from the defaults.
            Users.Add(new User { Id = 2, UserRoleHd = UserRoleHd.Agent });
            // Under a Basic default, user 2 is expected not to see the Hardware category.
            _defaults.Add(new DefaultTicketVisibilitySettings { Mode = TicketVisibilityMode.Basic });

            Assert.True(Sees(1, _hardware));
            Assert.False(Sees(1, _software));
            Assert.False(Sees(2, _hardware));

            // Switching the stored default to All makes user 2 see any category, here Software.
            _defaults[0].Mode = TicketVisibilityMode.All;
            Assert.True(Sees(2, _software));
        }

        [Fact]
        public void SubstituteAgentsFilterIsBuilt_WhenTheAbsentAgentHasNoSettings()
        {
            // Users.Add returns the added user; the substitute has its own Basic settings.
            var substitute = Users.Add(new User { Id = 1, UserRoleHd = UserRoleHd.Agent, TicketVisibilitySettings = new UserTicketVisibilitySettings { Mode = TicketVisibilityMode.Basic } });
            // Runs from a day before now to a day after, so it covers now; user 2 is absent, with
            // no settings, and the substitute stands in.
            var absence = (OngoingAbsence)new Absence(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(1), "red", Users.Add(new User { Id = 2, UserRoleHd = UserRoleHd.Agent }), substitute, true);
            // The fake returns this absence only when asked about user 1 and an empty array
            // otherwise.
            var absences = HandlerTests.Fake.Of<IOngoingAbsenceService>(("GetDirectlyReplacedUsersByUser", i => ((User)i.Arguments[0]).Id == 1 ? new[] { absence } : new OngoingAbsence[0]));
            // The substitute fills every user argument of this ticket, so the built filter must
            // keep it.
            var own = new Ticket(substitute, substitute, "s", "d", _hardware, new Priority(), substitute);

            // UserService reads users through a LocalUserRepository over this class's sets; the
            // builder's third dependency is null.
            var filter = new TicketVisibilityLimitationFilterBuilder(new UserService(null, new LocalUserRepository(this, null, null)), absences, null).BuildFilter(substitute);
            Assert.Equal(new[] { own }, new[] { own }.AsQueryable().Where(filter.Filter));
        }

        private bool Sees(int userId, Category category)
        {
            // A new handler per call reads users through this class and defaults through GetAll,
            // so an edit to _defaults between calls changes the next answer.
            var handler = new DoUserSeeTicketsWithConditionsQueryHandler(new LocalUserRepository(this, null, null), this);
            return handler.HandleQuery(new DoUserSeeTicketsWithConditionsQuery { UserId = userId, CategoryId = category.Id }).Result.Result;
        }
    }
}
