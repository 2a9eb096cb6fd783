namespace Tallarel.Helpdesk.Application.Tickets
{
    /// <summary>
    /// Enum for the different types of statics.
    /// </summary>
    public enum StatsType
    {
        /// <summary>
        /// Each member selects one kind of figure that GetStats should compute.
        /// </summary>
        Statuses,
        Categories,
        Priorities,
        AssignedToMe,
        Dates,
        NumberOfTickets,
        AverageReactionTime,
        SourceOfNewTickets
    }
}
