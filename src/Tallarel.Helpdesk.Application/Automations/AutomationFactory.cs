/*
 * Builds an Automation from a NewAutomation request. It rejects duplicate action types and parses
 * the trigger and quantifier names into enums. Each condition goes to IConditionFactory together
 * with the parsed trigger, and each action goes to IActionFactory. The condition and action
 * sequences are lazy and only run in the ToList calls inside the initializer, so errors from
 * either factory surface there.
 */
using System;
using System.Linq;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.Application.Automations
{
    public class AutomationFactory : IAutomationFactory
    {
        private readonly IConditionFactory _conditionFactory;
        private readonly IActionFactory _actionFactory;

        public AutomationFactory(IConditionFactory conditionFactory, IActionFactory actionFactory)
        {
            _conditionFactory = conditionFactory;
            _actionFactory = actionFactory;
        }

        public Automation CreateAutomation(NewAutomation newAutomation)
        {
            // Duplicates are counted by Type text with SendEmailNotification left out, so two
            // email actions pass but two SetStatus actions throw; a null or empty action list
            // skips the check.
            Require.IsFalse<ArgumentException<Automation>>((newAutomation.Actions != null &&
                 newAutomation.Actions.Any()) &&
                (newAutomation.Actions
                    .Where(a => a.Type != "SendEmailNotification")
                    .Select(x => x.Type)
                    .GroupBy(x => x)
                    .Any(g => g.Count() > 1)),
                () => new ArgumentException<Automation>("Cannot add automation with duplicated action"));

            // The trigger is parsed first because every condition is built for it.
            var automationTrigger = (AutomationTrigger)Enum.Parse(typeof(AutomationTrigger), newAutomation.AutomationTrigger);
            var conditions = (newAutomation.Conditions ?? Enumerable.Empty<BaseNewCondition>()).
                Select(x => _conditionFactory.CreateCondition(x, automationTrigger));

            var actions = (newAutomation.Actions ?? Enumerable.Empty<BaseNewAction>()).
                Select(_actionFactory.CreateAction);

            // Initializer assignments run in order, so a bad Quantifier name throws before any
            // condition or action factory is called.
            return new Automation
                       {
                           Subject = newAutomation.Subject,
                           Description = newAutomation.Description,
                           IsActive = newAutomation.IsActive,
                           Quantifier = (Quantifier) Enum.Parse(typeof (Quantifier), newAutomation.Quantifier),
                           AutomationTrigger = automationTrigger,
                           Conditions = conditions.ToList(),
                           Actions = actions.ToList()
                       };
        }
    }
}
