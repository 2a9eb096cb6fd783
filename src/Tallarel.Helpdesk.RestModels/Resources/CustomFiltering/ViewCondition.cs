/*
 * Adds a typed operator to a condition. ToString prints the subject and then the operator,
 * separated by a space.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public abstract class ViewCondition<TOperator> : ViewBaseCondition
    {
        [Required]
        public TOperator Operator { get; set; }

        public override string ToString()
        {
            return $"{Subject} {Operator}";
        }
    }
}
