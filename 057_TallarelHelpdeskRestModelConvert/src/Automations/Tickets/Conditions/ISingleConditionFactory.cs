namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using DomainModel.Automations;

    /// <summary>
    /// Creates one automation condition for a trigger kind, from a textual operator and a typed
    /// argument.
    /// </summary>
    internal interface ISingleConditionFactory<in TArgument> : ISingleConditionFactory
    {
        /// <param name="argument">Can be null/empty if trigger is AutomationTrigger.OnUpdate</param>
        AutomationCondition Create(AutomationTrigger trigger, string @operator, TArgument argument);
    }
}
