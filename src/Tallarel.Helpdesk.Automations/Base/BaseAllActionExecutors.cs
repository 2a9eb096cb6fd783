/*
 * Base for a table of action executors, keyed first by target type and then by action type.
 * Subclasses fill the table.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Automations.Base
{
  public abstract class BaseAllActionExecutors
  {
    protected IDictionary<Type, IDictionary<Type, IActionExecutor>> executors;

    public IActionExecutor<T, TPKey> GetActionExecutor<T, TPKey>(Type actionType)
    {
      // An unknown key throws KeyNotFoundException, and an executor of a different generic type
      // throws InvalidCastException.
      return (IActionExecutor<T, TPKey>) executors[typeof (T)][actionType];
    }
  }
}
