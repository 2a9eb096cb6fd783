/*
 * Turns a REST automation update into a TicketAutomationUpdater that carries only the fields the
 * caller flagged for change. Scalar fields are copied, and enum names are parsed, one by one. The
 * trigger is resolved before the conditions are converted, because each condition is built by
 * ConditionConverter for a specific trigger. When the update does not change the trigger, the
 * stored automation is read from the repository to get it. Actions go through an ActionConverter
 * that the constructor builds from the injected services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.RestModelConverters.Automations
{
    class AutomationUpdaterConverter : IRestModelConverter<AutomationUpdate, TicketAutomationUpdater>
    {
        private readonly ActionConverter _actionFactory;
        private readonly IAutomationRepository _automationRepository;
        private readonly ConditionConverter _conditionConverter;

        public AutomationUpdaterConverter(
            IAutomationRepository automationRepository,
            IUserService userService,
            IDeviceRepository deviceRepository,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            ConditionConverter conditionConverter,
            IFileRepository fileRepository,
            IArticleRepository articleRepository,
            IWithFormattingSanitizer sanitizer)
        {
            _automationRepository = automationRepository;
            _conditionConverter = conditionConverter;
            // ActionConverter is created here from the injected services rather than injected
            // itself. Any new dependency it needs must therefore be added to this constructor's
            // parameters.
            _actionFactory = new ActionConverter(userService, deviceRepository, categoryRepository, priorityRepository, fileRepository, articleRepository, sanitizer);
        }

        public TicketAutomationUpdater Convert(AutomationUpdate update)
        {
            // Id is set unconditionally. new Guid throws FormatException when update.Id is not
            // Guid text, before any field is examined.
            TicketAutomationUpdater automationUpdater = new TicketAutomationUpdater { Id = new Guid(update.Id) };
            if (update.Subject.NeedsUpdate)
            {
                automationUpdater.Subject = update.Subject;
            }

            if (update.Description.NeedsUpdate)
            {
                automationUpdater.Description = update.Description;
            }

            if (update.IsActive.NeedsUpdate)
            {
                automationUpdater.IsActive = update.IsActive;
            }

            if (update.Quantifier.NeedsUpdate)
            {
                // Enum.Parse is called without the ignoreCase flag, so the quantifier name must
                // match the enum member's casing exactly.
                automationUpdater.Quantifier = (PropertyUpdater<Quantifier>)(Quantifier)Enum.Parse(typeof(Quantifier), update.Quantifier.NewValue);
            }
            if(update.AutomationTrigger.NeedsUpdate)
            {
                automationUpdater.AutomationTrigger = (PropertyUpdater<AutomationTrigger>)(AutomationTrigger)Enum.Parse(typeof(AutomationTrigger), update.AutomationTrigger.NewValue);
            }
            // A null Conditions list leaves the stored conditions untouched. An empty but non-null
            // list still goes through Update and so replaces them with none.
            if (update.Conditions != null)
            {
                // This must run after the trigger block above, so that a trigger changed in the
                // same request is the one used. For example, if the update sets the trigger to
                // AfterUpdate, conditions are built as AfterUpdate conditions and the repository
                // is not read. Otherwise Get(Id) supplies the saved trigger.
                AutomationTrigger automationTrigger = 
                    automationUpdater.AutomationTrigger.NeedsUpdate ? 
                        automationUpdater.AutomationTrigger.NewValue : 
                        _automationRepository.Get(automationUpdater.Id).AutomationTrigger;
                automationUpdater.Conditions = PropertyUpdater<IEnumerable<AutomationCondition>>.Update(
                    update.Conditions.Select(c => _conditionConverter.CreateCondition(c, automationTrigger)));
            }
            // Unlike conditions, both a null and an empty actions list leave the stored actions
            // unchanged.
            if (update.Actions != null && update.Actions.Any())
            {
                automationUpdater.Actions = PropertyUpdater<IEnumerable<AutomationAction>>
                    .Update(update.Actions.Select(_actionFactory.CreateAction));
            }

            return automationUpdater;
        }
    }
}
