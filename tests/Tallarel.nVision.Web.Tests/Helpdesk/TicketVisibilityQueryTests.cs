using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.HelpDesk.App.Service.Users;
using Tallarel.HelpDesk.CQHandle.Query.TicketVisibilitySettings;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Whether an agent sees tickets of a category: by the agent's own visibility settings, else
    /// by the default ones.
    /// </summary>
    public class TicketVisibilityQueryTests : ILocalUserContext, IDefaultTicketVisibilitySettingsRepository
    {
        private readonly Category _hardware = new Category("Hardware");
        private readonly Category _software = new Category("Software");
        private readonly List<DefaultTicketVisibilitySettings> _defaults = new List<DefaultTicketVisibilitySettings>();

        public IDbSet<UserGroup> UserGroups { get; } = new InMemoryDbSet<UserGroup>();
        public IDbSet<User> Users { get; } = new InMemoryDbSet<User>();
        public IQueryable<DefaultTicketVisibilitySettings> GetAll() => _defaults.AsQueryable();

        [Fact]
        public void AgentSeesTicketsOfTheCategoriesItsConditionNames_OthersFollowTheDefaults()
        {
            // User 1 has its own settings: Specified mode with one Contains condition that names
            // only Hardware.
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
            // User 2 has no settings of its own, so it follows the defaults.
            Users.Add(new User { Id = 2, UserRoleHd = UserRoleHd.Agent });
            // Under Basic defaults, user 2 does not see Hardware tickets.
            _defaults.Add(new DefaultTicketVisibilitySettings { Mode = TicketVisibilityMode.Basic });

            Assert.True(Sees(1, _hardware));
            Assert.False(Sees(1, _software));
            Assert.False(Sees(2, _hardware));

            // Each call builds a new handler that reads this same list, so changing the mode here
            // takes effect on the next call.
            _defaults[0].Mode = TicketVisibilityMode.All;
            Assert.True(Sees(2, _software));
        }

        private bool Sees(int userId, Category category)
        {
            // The test class itself serves as the user context and the defaults repository, so the
            // handler sees only the in-memory sets.
            var handler = new DoUserSeeTicketsWithConditionsQueryHandler(new LocalUserRepository(this, null, null), this);
            return handler.HandleQuery(new DoUserSeeTicketsWithConditionsQuery { UserId = userId, CategoryId = category.Id }).Result.Result;
        }
    }
}
