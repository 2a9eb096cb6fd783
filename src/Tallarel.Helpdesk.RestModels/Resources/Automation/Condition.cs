/*
 * Automation condition shapes. The base holds an id and a type, and two generic variants add an
 * operator constrained to a struct implementing IConvertible, such as an enum, with either a
 * single or a sequence Argument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;

namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    public class Condition
    {
        [Required]
        public string Id { get; set; }
        [Required]
        public TicketConditionType Type { get; set; }

        /// <summary>
        /// ConditionWithArgument overrides this with Operator.ToString(), while the base and
        /// ConditionWithArrayArgument, which has no override, return an empty string.
        /// </summary>
        public virtual string OperatorStr() => String.Empty;
    }

    public class ConditionWithArgument<TOperator, T> : Condition where TOperator : struct, IConvertible
    {
        [Required]
        public TOperator Operator { get; set; }

        [Required]
        public T Argument { get; set; }

        public override string OperatorStr() => Operator.ToString();
    }

    public class ConditionWithArrayArgument<TOperator, T> : Condition where TOperator : struct, IConvertible
    {
        [Required]
        public TOperator Operator { get; set; }

        [Required]
        public IEnumerable<T> Argument { get; set; }
    }


}
