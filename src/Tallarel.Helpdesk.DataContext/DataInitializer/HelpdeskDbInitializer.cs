/*
 * Seeds a helpdesk database with baseline reference data and default automation rules, each part
 * switched on by its own configuration flag. Initialize first runs Seed, which adds a default
 * category and five priorities. It then runs SeedAutomationData, which ensures an admin user, a
 * ticket assignment rule for that admin and three status automations. Every block first checks
 * whether its data is already there, so a repeated run skips blocks that find it. Tracked changes
 * are saved after each phase.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
    public class HelpdeskDbInitializer : IDataInitializer
    {
        private readonly Core.Domain.Model.IRdbmsConfig _config;
        private readonly RdbmsDataContext _dataContext;
        private readonly ILogger _logger;

        public HelpdeskDbInitializer(RdbmsDataContext dataContext, ILoggerFactory loggerFactory,
            Core.Domain.Model.IRdbmsConfig config)
        {
            _dataContext = dataContext;
            _config = config;
            _logger = loggerFactory.Get();
        }

        /// <summary>
        /// Each phase ends with its own SaveChanges, so seeded categories and priorities are
        /// already stored if the automation phase later throws.
        /// </summary>
        public void Initialize(IList<string> migrations)
        {
            if (_config.SeedInitialData)
            {
                Seed();
                _dataContext.SaveChanges();
            }
            if (_config.SeedAutomationData)
            {
                SeedAutomationData();
                _dataContext.SaveChanges();
            }
        }

        public void Seed()
        {
            // Only an existing default category counts. Non-default categories do not stop the
            // default one from being added.
            if (!_dataContext.Categories.Any(category => category.Default))
            {
                _logger.Info("Adding default category");
                _dataContext.Categories.Add(new Category("Default Category", customFieldForm: null, categoryFolder: null, isDefault: true));
            }

            // The check looks only for a priority flagged Default, so a database with priorities
            // but none marked default receives five more.
            if (!_dataContext.Priorities.Any(priority => priority.Default))
            {
                _logger.Info("Adding priorities");

                _dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = "Critical", Order = 1, Default = false });
                _dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = "Major", Order = 2, Default = false });
                // Normal is the single default among the five, which makes the check above false
                // on the next run.
                _dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = "Normal", Order = 3, Default = true });
                _dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = "Minor", Order = 4, Default = false });
                _dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = "Trivial", Order = 5, Default = false });
            }
        }

        private void SeedAutomationData()
        {
            if (!_dataContext.Users.Any(user => user.UserRoleHd == UserRoleHd.Admin))
            {
                _logger.Info("Adding user with Admin roleHd");

                // The admin row is written with raw SQL straight to the database, bypassing change
                // tracking. It therefore exists at once for the query below, without waiting for
                // SaveChanges. It uses a fixed Id of 1.
                _dataContext.Database.ExecuteSqlCommand(@"INSERT INTO interoperability.""Users""(""Id"", ""UserName"", ""Email"", ""FullName"", ""UserRoleHd"", ""UserRoleBv"", ""HasAccessToSmartTime"", ""Enabled"", ""Activated"",""IsImportedFromActiveDirectory"" ,""AccessDeniedToOthersUsers"" ,""ChatPermission"" , ""Deleted"",""Merged"",""Modules"")
                    VALUES (1,'admin', 'admin@helpdesk.example', 'Test Admin', 2, 1, true, true,true,false,false,0,false,false,127)"
                );
            }

            if (!_dataContext.TicketAssignments.Any())
            {
                _logger.Info("Adding default ticket assignment rule");

                // First would throw with no admin user; the block above ensures one exists in the
                // database.
                var user = _dataContext.Users.First(u => u.UserRoleHd == UserRoleHd.Admin);
                _dataContext.TicketAssignments
                    .Add(new TicketAssignment(user, true, QuantifierTicketAssignment.All, null));
            }

            // Automations are seeded only into an empty table. Any existing automation, default or
            // not, suppresses all three.
            if (!_dataContext.Automations.Any())
            {
                _logger.Info("Adding default automations");
                // This rule and the next form a pair. Public comments by staff move Open tickets
                // to WaitingForResponse, and public comments by end users move them back to Open.
                _dataContext.Automations.Add(new Automation
                {
                    Subject = "[DEFAULT][onUpdate] Set status to WAITING FOR RESPONSE",
                    Description =
                        "When public comment was added by Admin or Agent and ticket status is Open then change ticket status to Waiting for response",
                    IsActive = true,
                    Quantifier = Quantifier.All,
                    AutomationTrigger = AutomationTrigger.AfterUpdate,
                    Conditions = new List<AutomationCondition>
                    {
                        new PublicCommentAddedCondition(AddedOperator.NotAddedBy, UserRoleHd.EndUser),
                        new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.Open)
                    },
                    Actions = new List<AutomationAction>
                    {
                        new SetTicketStatusAction(TicketStatus.WaitingForResponse)
                    }
                });

                _dataContext.Automations.Add(new Automation
                {
                    Subject = "[DEFAULT][onUpdate] Set status to OPEN",
                    Description =
                        "When public comment was added by EndUser and ticket status is Waiting for response then change ticket status to Open",
                    IsActive = true,
                    Quantifier = Quantifier.All,
                    AutomationTrigger = AutomationTrigger.AfterUpdate,
                    Conditions = new List<AutomationCondition>
                    {
                        new PublicCommentAddedCondition(AddedOperator.AddedBy, UserRoleHd.EndUser),
                        new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.WaitingForResponse)
                    },
                    Actions = new List<AutomationAction>
                    {
                        new SetTicketStatusAction(TicketStatus.Open)
                    }
                });

                // Same subject as the previous rule but different conditions: an update by a
                // non-end-user without an internal comment moves a New ticket to Open.
                _dataContext.Automations.Add(new Automation
                {
                    Subject = "[DEFAULT][onUpdate] Set status to OPEN",
                    Description =
                        "When admin or agent edited ticket and ticket status is New then change status to Open",
                    IsActive = true,
                    Quantifier = Quantifier.All,
                    AutomationTrigger = AutomationTrigger.AfterUpdate,
                    Conditions = new List<AutomationCondition>
                    {
                        new UserRoleOnUpdateCondition(OperatorIs.IsNot, UserRoleHd.EndUser),
                        new InternalCommentAddedCondition(AddedOperator.NotAdded, null),
                        new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.New)
                    },
                    Actions = new List<AutomationAction>
                    {
                        new SetTicketStatusAction(TicketStatus.Open)
                    }
                });
            }
        }
    }
}
