/*
 * Holds one email's delivery status and optional error text, keyed by email id.
 */
namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

public class EmailStatusDto
{
    public required string EmailId { get; init; }
    public EmailDeliveryStatus Status { get; init; }
    public string? Error { get; init; }
}
