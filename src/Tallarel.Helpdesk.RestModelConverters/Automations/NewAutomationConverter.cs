/*
 * Turns a REST NewAutomation request into a domain Automation by parsing the trigger and
 * quantifier strings into enums. Each incoming condition is converted by the injected
 * ConditionConverter together with the parsed trigger. Each incoming action is converted by an
 * ActionConverter built from the constructor's arguments.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using DomainAutomations = Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Users;
using New = Tallarel.Helpdesk.RestModels.New;
using System;
using Tallarel.nVision.Web.Exceptions;
using System.Linq;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.DomainCore.Secure;

namespace Tallarel.Helpdesk.RestModelConverters.Automations
{
  internal class NewAutomationConverter : IRestModelConverter<New.NewAutomation, Tallarel.Helpdesk.DomainModel.Automations.Automation>
  {
    private readonly ActionConverter _actionConverter;
    private readonly ConditionConverter _conditionConverter;

    public NewAutomationConverter(IUserService userService, IDeviceRepository deviceRepository, ICategoryRepository categoryRepository, IPriorityRepository priorityRepository, ConditionConverter conditionConverter, IFileRepository fileRepository, Helpdesk.KnowledgeBase.IArticleRepository articleRepository, IWithFormattingSanitizer sanitizer)
    {
      _conditionConverter = conditionConverter;
      // The action converter is built here from the constructor's services instead of being
      // resolved from the container.
      _actionConverter = new ActionConverter(userService, deviceRepository, categoryRepository, priorityRepository, fileRepository, articleRepository, sanitizer);
    }

    public DomainAutomations.Automation Convert(Tallarel.Helpdesk.RestModels.New.NewAutomation newAutomation)
    {
      // The trigger is parsed first because every condition is created against it; Enum.Parse
      // throws on null or on a name that does not match an AutomationTrigger member, and matching
      // is case-sensitive.
      var trigger = (DomainAutomations.AutomationTrigger)Enum.Parse(typeof(DomainAutomations.AutomationTrigger), newAutomation.AutomationTrigger);
      // Null condition or action collections become empty sequences, so the automation gets empty
      // lists instead of null. These Selects are lazy: the converters run only when ToList is
      // called in the initializer.
      var conditions = (newAutomation.Conditions ?? Enumerable.Empty<New.BaseNewCondition>()).Select(x => _conditionConverter.CreateCondition(x, trigger));
      var actions = (newAutomation.Actions ?? Enumerable.Empty<New.BaseNewAction>()).Select(_actionConverter.CreateAction);

      return new DomainAutomations.Automation
      {
        Subject = newAutomation.Subject,
        Description = newAutomation.Description,
        IsActive = newAutomation.IsActive,
        Quantifier = (DomainAutomations.Quantifier)Enum.Parse(typeof(DomainAutomations.Quantifier), newAutomation.Quantifier),
        AutomationTrigger = trigger,
        Conditions = conditions.ToList(),
        Actions = actions.ToList(),
      };
    }
  }
}
