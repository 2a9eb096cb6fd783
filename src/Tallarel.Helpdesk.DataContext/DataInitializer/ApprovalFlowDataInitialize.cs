/*
 * Data upgrade for the approval-path migration, made of three independent steps that share one
 * save. First, each user's custom filtering that lacks a "needs my approval" view gets one at
 * position 3, and the later views move down. Second, a default automation is added when none with
 * its translated subject exists. Third, an ignore setting for the old approval-required
 * notification group is replaced by settings for five newer approval groups. Each step checks the
 * existing data first, so it skips itself on a rerun. A single save on the unit of work runs at
 * the end, and only if some step flagged a change.
 */
using System.Data.Entity;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
    public class ApprovalFlowDataInitialize : IDataInitializer
    {
        private readonly ICustomFilteringContext _customFilteringContext;
        private readonly IAutomationContext _automationContext;
        private readonly IIgnoreNotificationSettingsContext _ignoreNotificationContext;
        private readonly ITranslationServiceProvider _translationServiceProvider;
        private readonly IUnitOfWork _unitOfWork;

        public ApprovalFlowDataInitialize(
            ICustomFilteringContext customFilteringContext,
            IAutomationContext automationContext,
            IIgnoreNotificationSettingsContext ignoreNotificationContext,
            ITranslationServiceProvider translationServiceProvider,
            IUnitOfWork unitOfWork)
        {
            _customFilteringContext = customFilteringContext;
            _automationContext = automationContext;
            _ignoreNotificationContext = ignoreNotificationContext;
            _translationServiceProvider = translationServiceProvider;
            _unitOfWork = unitOfWork;
        }

        public void Initialize(IList<string> migrations)
        {
            if (migrations.Contains("202206011037055_ApprovalPath"))
            {
                InitializeAsync().Wait();
            }
        }

        public async Task InitializeAsync()
        {
            // Set by any of the three steps. It is the only thing deciding whether
            // SaveChangesAsync runs.
            var save = false;

            // All filterings are loaded into memory first, and then one AnyAsync query runs per
            // filtering.
            var userCustomFilterings = await _customFilteringContext.UserCustomFilterings.ToArrayAsync();
            foreach (var userCustomFiltering in userCustomFilterings)
            {
                var containsApprovalView = await _customFilteringContext.Views.AnyAsync(
                    v => v.UserCustomFiltering.Id == userCustomFiltering.Id &&
                         v.ViewType == ViewType.NeedsMyApproval);
                // A filtering that already has an approval view is left untouched, including its
                // view order.
                if (containsApprovalView) continue;
                
                // Views at Order 3 or higher each move up by one to free slot 3. For example,
                // orders 0,1,2,3,4 become 0,1,2,4,5, and the new view takes 3. With only views 0
                // and 1 nothing shifts, and the new view still gets Order 3.
                var afterApprovalCustomFiltering = await _customFilteringContext.Views
                    .Where(v => v.UserCustomFiltering.Id == userCustomFiltering.Id && v.Order >= 3)
                    .ToArrayAsync();
                foreach (var view in afterApprovalCustomFiltering)
                {
                    ++view.Order;
                }

                // The single condition limits the view to tickets that need an approver decision
                // from the owner of this filtering.
                var approvalView = new View(ViewType.NeedsMyApproval)
                {
                    UserCustomFiltering = userCustomFiltering,
                    Order = 3,
                    Conditions = new List<ViewCondition>
                    {
                        new ApprovalPathViewCondition
                        {
                            Operator = ApprovalPathOperator.NeedsApproverDecisionFrom,
                            Argument = new List<User> { userCustomFiltering.User }
                        }
                    }
                };
                _customFilteringContext.Views.Add(approvalView);

                save = true;
            }

            var translationService = _translationServiceProvider.GetTranslationService();

            // Existence is checked by the translated subject text, so the match depends on the
            // translation returned at run time.
            var automationName = await translationService.GetTranslation("InitialMigration.DefaultAutomation.ApprovalFlowOpeningTicket.Name");
            if (!await _automationContext.Automations.AnyAsync(a => a.Subject == automationName))
            {
                // The automation runs after ticket creation. When all conditions hold (status
                // InApproval and an approval path set), it sets the ticket status to New.
                _automationContext.Automations.Add(new Automation
                {
                    Subject = automationName,
                    Description = await translationService.GetTranslation("InitialMigration.DefaultAutomation.ApprovalFlowOpeningTicket.Description"),
                    IsActive = true,
                    Quantifier = Quantifier.All,
                    AutomationTrigger = AutomationTrigger.AfterCreation,
                    Conditions = new List<AutomationCondition>
                    {
                        new StatusChangedCondition(FullChangedWithIsOperator.Is, TicketStatus.InApproval),
                        new ApprovalPathChangedCondition(ApprovalPathOperator.IsSet, null),
                    },
                    Actions = new List<AutomationAction>
                    {
                        new SetTicketStatusAction(TicketStatus.New),
                    }
                });

                save = true;
            }

            // Only the first setting found for the old group is handled. After it is removed this
            // lookup finds nothing, so a rerun does not add the five replacements again.
            var ignoreSetting = await _ignoreNotificationContext.IgnoreNotificationSettings
                .FirstOrDefaultAsync(i => i.TypeGroup == NotificationTypeGroup.ApprovalOfTicketRequired);
            if (ignoreSetting != null)
            {
                // The removal and the five additions are all pending until the shared save below.
                _ignoreNotificationContext.IgnoreNotificationSettings.Remove(ignoreSetting);

                _ignoreNotificationContext.IgnoreNotificationSettings.Add(
                    new IgnoreNotificationSetting(NotificationTypeGroup.ApproveNotApproved));
                _ignoreNotificationContext.IgnoreNotificationSettings.Add(
                    new IgnoreNotificationSetting(NotificationTypeGroup.ApprovalApproved));
                _ignoreNotificationContext.IgnoreNotificationSettings.Add(
                    new IgnoreNotificationSetting(NotificationTypeGroup.ApprovalDenied));
                _ignoreNotificationContext.IgnoreNotificationSettings.Add(
                    new IgnoreNotificationSetting(NotificationTypeGroup.ApprovalCancel));
                _ignoreNotificationContext.IgnoreNotificationSettings.Add(
                    new IgnoreNotificationSetting(NotificationTypeGroup.DeniedApproval));

                save = true;
            }

            // If every step was skipped, no save is issued.
            if (save)
            {
                await _unitOfWork.SaveChangesAsync();
            }
        }
    }
}
