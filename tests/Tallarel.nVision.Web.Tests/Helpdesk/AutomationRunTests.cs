using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Description;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Category;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Priority;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Status;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Subject;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// An automation picks its tickets by its conditions, runs its actions with the e-mail last,
    /// and is refused by a closed ticket.
    /// </summary>
    public class AutomationRunTests : IClassFixture<HelpdeskDatabase>
    {
        private readonly HelpdeskDatabase _database;

        public AutomationRunTests(HelpdeskDatabase database) => _database = database;

        private static Ticket Ticket(string description) => new Ticket(null, null, "subject", description, null, null);

        [Fact]
        public void Targets_MatchDescriptionConditions_AllOfThemOrAnyOfThem()
        {
            var printer = Ticket("The PRINTER on floor 2 is out of toner");
            var mail = Ticket("Mail does not arrive");
            var tickets = new[] { printer, mail }.AsQueryable();
            var provider = new AutomationTargetsProvider(new[] { new FromDescriptionConditionFilterBuilder() });
            var automation = new Automation
            {
                Quantifier = Quantifier.All,
                Conditions = new List<AutomationCondition>
                {
                    new DescriptionCondition(ContainsOperator.ContainsAny, "printer, scanner"),
                    new DescriptionCondition(ContainsOperator.ContainsAll, "toner,floor"),
                }
            };

            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(automation, tickets).ToArray());

            automation.Conditions.Add(new DescriptionCondition(ContainsOperator.ContainsAny, "mail"));
            Assert.Empty(provider.GetFilteredTargets(automation, tickets));

            automation.Quantifier = Quantifier.Any;
            Assert.Equal(new[] { printer, mail }, provider.GetFilteredTargets(automation, tickets).ToArray());
        }

        [Fact]
        public void StoredStatusCondition_LoadedAsProxy_PicksTicketsByStatus()
        {
            using (var context = _database.Open())
            {
                context.Automations.Add(new Automation
                {
                    Subject = "status", Quantifier = Quantifier.All, AutomationTrigger = AutomationTrigger.AfterCreation,
                    Conditions = new List<AutomationCondition> { new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.New) }
                });
                context.SaveChanges();
            }
            using (var context = _database.Open())
            {
                var automation = context.Automations.Single(a => a.Subject == "status");
                var ticket = context.Tickets.Single(t => t.Id == _database.Tickets.Printer.Id);
                var provider = new AutomationTargetsProvider(new IFilterBuilder[] { new FromDescriptionConditionFilterBuilder(), new FromStatusChangedConditionFilterBuilder() });
                Assert.NotEqual(typeof(StatusChangedCondition), automation.Conditions.Single().GetType());

                Assert.Equal(new[] { ticket }, provider.GetFilteredTargets(automation, new[] { ticket }.AsQueryable()).ToArray());

                ticket.Status = TicketStatus.Open;
                Assert.Empty(provider.GetFilteredTargets(automation, new[] { ticket }.AsQueryable()));
            }
        }

        [Fact]
        public void Targets_MatchSubjectCategoryAndPriorityConditions()
        {
            var hardware = new Category("Hardware");
            var urgent = new Priority { Order = 1 };
            var printer = new Ticket(null, null, "PRINTER jam", "d", hardware, urgent);
            var mail = new Ticket(null, null, "Mail", "d", new Category("Other", isDefault: true), new Priority { Order = 3 });
            var tickets = new[] { printer, mail }.AsQueryable();
            var provider = new AutomationTargetsProvider(new IFilterBuilder[] { new FromSubjectConditionFilterBuilder(), new FromCategoryConditionFilterBuilder(), new FromPriorityConditionFilterBuilder() });
            Automation Rule(AutomationCondition condition) => new Automation { Quantifier = Quantifier.All, Conditions = new List<AutomationCondition> { condition } };

            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(Rule(new SubjectCondition(ContainsOperator.ContainsAny, "printer, scanner")), tickets).ToArray());
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new SubjectCondition(ContainsOperator.NotContainsAny, "printer, scanner")), tickets).ToArray());
            Assert.Equal(new[] { printer }, provider.GetFilteredTargets(Rule(new CategoryCondition(DefaultOperatorIs.Is, hardware)), tickets).ToArray());
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new CategoryCondition(DefaultOperatorIs.IsDefault, null)), tickets).ToArray());
            Assert.Equal(new[] { mail }, provider.GetFilteredTargets(Rule(new PriorityCondition(ComparisionOperator.IsLowerThan, new Priority { Order = 2 })), tickets).ToArray());
        }

        [Fact]
        public void ClosedTicket_RefusesAChange_AndAnUnchangedStatusIsNoRun()
        {
            var executor = new SetTicketStatusExecutor<Ticket>(null, new ToTicketConverter());
            var ticket = Ticket("d");
            ticket.Status = TicketStatus.Open;

            Assert.Null(executor.Execute(new SetTicketStatusAction(TicketStatus.Open), ticket));

            ticket.Status = TicketStatus.Closed;
            Assert.ThrowsAny<ACannotExecuteActionException>(() => executor.Execute(new SetTicketStatusAction(TicketStatus.Solved), ticket));
        }

        [Fact]
        public void Actions_RunInStoredOrder_WithEmailNotificationsLast_AndDeletedOnesSkipped()
        {
            var email = new SendTicketEmailNotificationAction();
            var status = new SetTicketStatusAction(TicketStatus.Solved);
            var subject = new ExtendTicketSubjectAction("[VIP] ");
            var deleted = new ExtendTicketSubjectAction("[old] ");
            deleted.Deleted = true;
            var automation = new Automation { Actions = new List<AutomationAction> { email, status, deleted, subject } };

            Assert.Equal(new AutomationAction[] { status, subject, email }, new AutomationActionOrder().OrderActions(automation).ToArray());
        }
    }
}
