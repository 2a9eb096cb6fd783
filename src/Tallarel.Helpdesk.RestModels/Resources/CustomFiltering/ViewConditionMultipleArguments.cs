/*
 * Condition whose argument is a sequence of typed values.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class ViewConditionMultipleArguments<TOperator, TArgument>: ViewCondition<TOperator>
    {
        [Required]
        public IEnumerable<TArgument> Argument { get; set; }

        public override string ToString()
        {
            // For a Subject condition with arguments "x" and "y", arg is "x or y". A null or empty
            // Argument leaves a trailing space, and a null element makes ToString throw.
            var arg = Argument != null ? string.Join(" or ", Argument.Select(s => s.ToString())) : null;
            return $"{Subject} {Operator} {arg}";
        }
    }
}
