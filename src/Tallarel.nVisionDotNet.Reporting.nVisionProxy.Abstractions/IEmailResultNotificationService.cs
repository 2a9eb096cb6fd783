/*
 * Defines the payload and the contract for reporting an email's send outcome to a listener.
 */
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

public struct EmailResultNotificationArgument
{
    public required string EmailId { get; set; }
    /// <summary>
    /// Result is nullable, so a missing outcome stays distinct from true or false.
    /// </summary>
    public bool? Result { get; set; }
    public string? ErrorCode { get; set; }
    public string? Error { get; set; }
}

public interface IEmailResultNotificationService
{
    public Task NotifyEmailResult(EmailResultNotificationArgument argument);
}
