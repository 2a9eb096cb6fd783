namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;

using System;

/// <summary>
/// Represents the request for the statistics class querying optimization used to group the unclosed tickets, numbered by categories.
/// </summary>
public class UnclosedTicketStatisticsByCategoryModel : IRequest
{
    /// <summary>
    /// List with the category ids.
    /// </summary>
    public Guid[] IncludedCategories { get; set; }
}
