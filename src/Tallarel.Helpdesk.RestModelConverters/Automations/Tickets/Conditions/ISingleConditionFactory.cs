namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using DomainModel.Automations;

    /// <summary>
    /// Any condition factory, whatever its argument; the converter looks one up by condition type
    /// and casts it to the argument form it needs.
    /// </summary>
    internal interface ISingleConditionFactory
    {
    }

    /// <summary>
    /// Creates one automation condition for a trigger kind, from a textual operator and a typed
    /// argument.
    /// </summary>
    internal interface ISingleConditionFactory<in TArgument> : ISingleConditionFactory
    {
        /// <param name="argument">Can be null/empty if trigger is AutomationTrigger.AfterUpdate</param>
        AutomationCondition Create(AutomationTrigger trigger, string @operator, TArgument argument);
    }
}
