namespace Tallarel.Helpdesk.ServiceLevelAgreements.Configuration
{
    /// <summary>
    /// Configuration interface for "FreeWorkDay" related settings
    /// </summary>
    public interface IFreeWorkDaysConfig
    {
        /// <summary>
        /// Gets the maximum length of the FreeWorkDay title.
        /// </summary>
        /// <value>
        /// The maximum title length.
        /// </value>
        int MaxFreeWorkDayTitleLength { get; }


    }
}
