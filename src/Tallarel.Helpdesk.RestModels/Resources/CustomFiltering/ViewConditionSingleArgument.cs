/*
 * Condition with one typed argument, used only by DisplayId with an int. ToString prints the
 * subject, operator and argument separated by spaces.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class ViewConditionSingleArgument<TOperator, TArgument> : ViewCondition<TOperator>
    {
        [Required]
        public TArgument Argument { get; set; }

        public override string ToString()
        {
            return $"{Subject} {Operator} {Argument}";
        }
    }
}
