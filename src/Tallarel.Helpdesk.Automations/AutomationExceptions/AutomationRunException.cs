/*
 * An exception that carries a set of automation run errors and lists them in ToString, using each
 * error's own text.
 */
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Automations.AutomationExceptions
{
    public class AutomationRunException : Exception
    {
        public AutomationRunException(params AutomationRunError[] errors)
        {
            // A null array is replaced with an empty one, so Errors is never null and ToString
            // prints only the prefix.
            Errors = errors ?? new AutomationRunError[0];
        }

        public AutomationRunError[] Errors { get; private set; }

        public override string ToString()
        {
            return "Automation run errors: " + string.Join(", ", Errors.Select(e => e.ToString()));
        }
    }
}
