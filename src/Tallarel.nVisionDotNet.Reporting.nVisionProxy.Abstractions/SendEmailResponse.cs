/*
 * Models a send attempt's outcome: a success flag, error details, whether the email was queued,
 * and its email id.
 */
namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

public enum EmailDeliveryStatus
{
    Queued,
    Sent,
    Failed,
    Unknown
}

public class SendEmailResponse
{
    public bool? Result { get; init; }
    public string? Error { get; init; }
    public string? ErrorCode { get; init; }

    public bool? Queued { get; init; }
    public string? EmailId { get; init; }
}
