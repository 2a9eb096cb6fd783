namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;

using System;
using System.ComponentModel.DataAnnotations;

using Helpdesk;

/// <summary>
/// Represents a ticket with an exceed metric response model which indicates that the specified time has exceeded the metrics limits.
/// </summary>
public class TicketWithExceedMetricResponseModel : TicketResponseModel
{
    [Required]
    public DateTime OverRunDate { get; set; }

    [Required]
    public TimeSpan TimeOfMetricExceed { get; set; }

    [Required]
    public string ServiceLevelAgreement { get; set; }

    [Required]
    public int MetricLimit { get; set; }

    [Required]
    public int MetricTimeResolveType { get; set; }

    /// <summary>
    /// Null when no archive date is set; this is the only optional member here.
    /// </summary>
    public DateTime? MetricArchiveDate { get; set; }
}
