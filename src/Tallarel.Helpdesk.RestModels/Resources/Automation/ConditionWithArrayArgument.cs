/*
 * Condition subclass whose argument is a sequence of T rather than one string value.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    public class ConditionWithArrayArgument<T> : Condition
    {
        public IEnumerable<T> Argument { get; set; }
    }
}
