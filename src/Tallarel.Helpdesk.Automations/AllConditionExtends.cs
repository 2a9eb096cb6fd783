/*
 * Builds the lookup that maps each extended condition type to the object that evaluates it,
 * handing each evaluator the repository or service it needs. Callers get an evaluator through the
 * inherited GetExtendCondition, which matches on the exact condition type.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.Automations.Tickets.TicketCondititions;
using Tallarel.Helpdesk.Devices;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Automations
{
    public class AllConditionExtends : BaseAllConditionExtends
    {
        public AllConditionExtends(IDeviceRemoteModule deviceRemoteModule, IPriorityRepository priorityRepository, ICategoryRepository categoryRepository, IUserService userService)
        {
            // Six entries; without an entry here the category and priority conditions have no way
            // to be evaluated, since their own Filter throws.
            extendedConditions = new Dictionary<Type, IConditionExtend>{
                { typeof(RelatedDeviceDepartmentCondition), new RelatedDeviceDepartmentConditionExtend(deviceRemoteModule) },
                { typeof(PriorityCondition), new PriorityConditionExtend(priorityRepository) },
                { typeof(PriorityChangedCondition), new PriorityChangedConditionExtend(priorityRepository) },
                { typeof(CategoryCondition), new CategoryConditionExtend(categoryRepository) },
                { typeof(CategoryChangedCondition), new CategoryChangedConditionExtend(categoryRepository) },
				{ typeof(UserRoleOnUpdateCondition), new UserRoleOnUpdateConditionExtend(userService) }
            };
        }
    }
}
