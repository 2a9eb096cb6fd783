/*
 * Fills the database with the reference rows the helpdesk needs: a default category, five
 * priorities and, when configuration allows, an admin user, one ticket assignment rule and three
 * status automations. Each group is added only when its check query finds nothing of its kind, so
 * a run after a saved run adds nothing new. Rows are queued on the shared data context and written
 * by the single SaveChanges at the end of Seed. The admin user is the one exception: it is saved
 * early so that the assignment rule can query for it.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Automations.Tickets.TicketCondititions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.DataContext
{
	public class HelpdeskDbInitializer
	{
		private readonly RdbmsDataContext _dataContext;
		/// <summary>
		/// Only SeedAutomationData is read from this configuration.
		/// </summary>
		private readonly IRdbmsConfig _config;
		private readonly ILogger _logger;

		public HelpdeskDbInitializer(RdbmsDataContext dataContext, ILoggerFactory loggerFactory, IRdbmsConfig config)
		{
			_dataContext = dataContext;
			_config = config;
			_logger = loggerFactory.Get(null);
		}

		public void Seed()
		{
			// The check looks only for a category flagged Default, so other categories already
			// present do not prevent this insert.
			if (!_dataContext.Categories.Any(category => category.Default))
			{
				_logger.Info("Adding default category");
				_dataContext.Categories.Add(new Category
				{
					Name = "Default Category", 
					Default = true
				});
			}
			// The check looks only for a priority flagged Default, so a table that holds
			// priorities but none marked Default gets all five of them added.
			if (!_dataContext.Priorities.Any(priority => priority.Default))
			{
				_logger.Info("Adding priorities");
				// Order runs from 1 for Critical to 5 for Trivial. Normal is the one flagged
				// Default, and that flag is what makes later runs skip this block.
				_dataContext.Priorities.Add(new Priority
				{
					Name = "Critical",
					Order = 1,
					Default = false
				});
				_dataContext.Priorities.Add(new Priority
				{
					Name = "Major",
					Order = 2,
					Default = false
				});
				_dataContext.Priorities.Add(new Priority
				{
					Name = "Normal",
					Order = 3,
					Default = true
				});
				_dataContext.Priorities.Add(new Priority
				{
					Name = "Minor",
					Order = 4,
					Default = false
				});
				_dataContext.Priorities.Add(new Priority
				{
					Name = "Trivial",
					Order = 5,
					Default = false
				});
			}

			// Runs before the final save, so anything it queues without saving is written together
			// with the category and priorities.
			SeedAutomationData();

			_dataContext.SaveChanges();
		}

		private void SeedAutomationData()
		{
			// With automation seeding off, Seed still saves the category and priorities.
			if (!_config.SeedAutomationData)
			{
				return;
			}

			// If no user has the Admin role, a fixed admin account is added.
			if (!_dataContext.Users.Any(user => user.UserRole == UserRole.Admin))
			{
				_logger.Info("Adding user with Admin role");
				_dataContext.Users.Add(new User
				{
					Id = 1,
					Email = "admin@test.com",
					FullName = "Test Admin",
					UserName = "admin",
					UserRole = UserRole.Admin,
					Activated = true,
					Enabled = true
				});

				// Saved at once because the First query below reads the database and would not see
				// an entity that is only added. This save also writes any category and priorities
				// queued in Seed.
				_dataContext.SaveChanges();
			}

			if (!_dataContext.TicketAssignments.Any())
			{
				_logger.Info("Adding default ticket assignement rule");
				// Takes whichever admin the database returns first as the assignee of the default
				// rule.
				var admin = _dataContext.Users.First(u => u.UserRole == UserRole.Admin);
				_dataContext.TicketAssignments.Add(new TicketAssignment(
					admin, 
					true, 
					AssignmentCategoryCondition.AllCategories, 
					AssignmentDepartmentCondition.UnassignedTickets,
					Enumerable.Empty<Category>(),
					Enumerable.Empty<Department>()));
			}

			// All three automations are added only when the table is empty, so any existing
			// automation blocks the whole set.
			if (!_dataContext.Automations.Any())
			{
				_logger.Info("Adding default automations");
				_dataContext.Automations.Add(new Automation
				{
					Subject = "[DEFAULT][onUpdate] Set status to WAITING FOR RESPONSE",
					Description = "When public comment was added by Admin or Agent and ticket status is Open then " +
					              "change ticket status to Waiting for response",
					IsActive = true,
					Quantifier = Quantifier.AllConditionsMatched,
					AutomationTrigger = AutomationTrigger.OnUpdate,
					Conditions = new List<Condition>
					{
						new PublicCommentAddedCondition(AddedOperator.BySpecifiedUser, UserRole.Agent),
						new StatusChangedCondition(FullChangedWithIsOperator.AfterChangesIs, TicketStatus.Open), 
					},
					Actions = new List<Action>
					{
						new SetTicketStatusAction(TicketStatus.WaitingForResponse)
					}
				});

				// Uses the same Subject as the automation added after it; the two differ in their
				// conditions.
				_dataContext.Automations.Add(new Automation
				{
					Subject = "[DEFAULT][onUpdate] Set status to OPEN",
					Description = "When public comment was added by EndUser and ticket status is Waiting for response then " +
					              "change ticket status to Open",
					IsActive = true,
					Quantifier = Quantifier.AllConditionsMatched,
					AutomationTrigger = AutomationTrigger.OnUpdate,
					Conditions = new List<Condition>
					{
						new PublicCommentAddedCondition(AddedOperator.ByEndUser, UserRole.Agent),
						new StatusChangedCondition(FullChangedWithIsOperator.AfterChangesIs, TicketStatus.WaitingForResponse), 
					},
					Actions = new List<Action>
					{
						new SetTicketStatusAction(TicketStatus.Open)
					}
				});

                    _dataContext.Automations.Add(new Automation
                    {
                        Subject = "[DEFAULT][onUpdate] Set status to OPEN",
                        Description = "When admin or agent edited ticket and ticket status is New then change status to Open",
                        IsActive = true,
                        Quantifier = Quantifier.AllConditionsMatched,
                        AutomationTrigger = AutomationTrigger.OnUpdate,
                        Conditions = new List<Condition>
                        {
                            new UserRoleOnUpdateCondition(OperatorIs.Is, UserRole.Agent),
                            new InternalCommentAddedCondition(AddedOperator.ByAnyUser,null),
                            new StatusChangedCondition(FullChangedWithIsOperator.AfterChangesIs, TicketStatus.New),
                        },
                        Actions = new List<Action>
                        {
                            new SetTicketStatusAction(TicketStatus.Open)
                        }
                    });
			}
		}
	}
}
