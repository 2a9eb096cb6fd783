namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary>
    /// Values are explicit, so members may be reordered without changing stored numbers.
    /// </summary>
    public enum UnclosedTicketsStatisticType
    {
        /// <summary> Priority </summary>
        Priority = 0,
        /// <summary> Status </summary>
        Status = 1,
        /// <summary> Category </summary>
        Category = 2
    }
}
