/*
 * Returns the evaluator registered for a condition type; an unregistered exact type throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Automations.Base
{
    public abstract class BaseAllConditionExtends
    {
        protected IDictionary<Type, IConditionExtend> extendedConditions;

        public IConditionExtend GetExtendCondition(Type conditionType)
        {
            return extendedConditions[conditionType];
        }
    }
}
