namespace Tallarel.Helpdesk.DomainModel.Automations
{
    /// <summary>
    /// The trigger type which indicates when an <see cref="Automation"/> should run.
    /// </summary>
    public enum AutomationTrigger
    {
        /// <summary>
        /// The order of these values fixes the numbers they store.
        /// </summary>
        AfterCreation,
        AfterUpdate,
        OnSchedule
    }
}
