/*
 * Turns a partial automation update request into a TicketAutomationUpdater and passes it to the
 * repository. Subject, description and active flag are copied only when flagged NeedsUpdate, enum
 * fields are parsed from their names, and condition and action lists are rebuilt through the
 * factories when present. Conditions are built against the automation's effective trigger, so the
 * trigger is resolved before them.
 */
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.PropertyUpdater;
using Tallarel.Helpdesk.RestModels.Update;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Application.Automations
{
    public class AutomationUpdateService : IAutomationUpdateService
    {
        private readonly IAutomationRepository _automationRepository;
        private readonly IConditionFactory _conditionFactory;
        private readonly IActionFactory _actionFactory;

        public AutomationUpdateService(IAutomationRepository automationRepository,
            IConditionFactory conditionFactory, IActionFactory actionFactory)
        {
            _automationRepository = automationRepository;
            _conditionFactory = conditionFactory;
            _actionFactory = actionFactory;
        }

        public void Update(AutomationUpdate ticketAutomationUpdate)
        {
            var ticketAutomationUpdater = CreateUpdater(ticketAutomationUpdate);
            _automationRepository.Update(ticketAutomationUpdater);
        }

        private TicketAutomationUpdater CreateUpdater(AutomationUpdate update)
        {
            // new Guid throws a FormatException when the id is not in a GUID format, before the
            // repository is touched.
            var updater = new TicketAutomationUpdater {Id = new Guid(update.Id)};

            if (update.Subject.NeedsUpdate) updater.Subject = update.Subject;
            if (update.Description.NeedsUpdate) updater.Description = update.Description;
            if (update.IsActive.NeedsUpdate) updater.IsActive = update.IsActive;

            // Enum.Parse here is case-sensitive and throws ArgumentException for a name outside
            // the enum; it also accepts numeric strings such as "1".
            if (update.Quantifier.NeedsUpdate)
                updater.Quantifier = (Quantifier) Enum.Parse(typeof(Quantifier), update.Quantifier.NewValue);

            if (update.AutomationTrigger.NeedsUpdate)
                updater.AutomationTrigger =
                    (AutomationTrigger) Enum.Parse(typeof(AutomationTrigger), update.AutomationTrigger.NewValue);

            // A null list leaves conditions unchanged, while an empty one replaces them with none.
            if (update.Conditions != null)
            {
                // A trigger changed in this same request wins; otherwise the stored automation is
                // read. This is why the trigger is parsed above before this block.
                var automationTrigger = updater.AutomationTrigger.NeedsUpdate
                    ? updater.AutomationTrigger.NewValue
                    : _automationRepository.Get(updater.Id).AutomationTrigger;
                // Select is deferred, so CreateCondition runs only when the wrapped sequence is
                // enumerated.
                updater.Conditions =
                    PropertyUpdater<IEnumerable<Condition>>.Update(
                        update.Conditions.Select(c => _conditionFactory.CreateCondition(c, automationTrigger)));
            }

            if (update.Actions != null)
                updater.Actions =
                    PropertyUpdater<IEnumerable<Tallarel.Helpdesk.DomainModel.Automations.Action>>.Update(update.Actions.Select(_actionFactory.CreateAction));
            return updater;
        }
    }
}
