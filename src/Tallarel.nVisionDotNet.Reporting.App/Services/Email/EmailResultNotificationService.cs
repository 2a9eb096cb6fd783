/*
 * Records an email delivery result by scheduling an ApplyEmailResultAsyncCommand through a
 * persisting scheduler rather than applying it here, copying the email id, result, error code and
 * error text unchanged.
 */
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.ApplyEmailResult;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email;

/// <summary>
/// nameof(Reporting) yields the key "Reporting", which selects that keyed scheduler registration.
/// </summary>
public sealed class EmailResultNotificationService(
    [FromKeyedServices(nameof(Reporting))] IPersistingCommandScheduler persistingCommandScheduler)
    : IEmailResultNotificationService
{
    public async Task NotifyEmailResult(EmailResultNotificationArgument argument)
    {
        await persistingCommandScheduler.ScheduleAsync(new ApplyEmailResultAsyncCommand
        {
            EmailId = argument.EmailId,
            Result = argument.Result,
            ErrorCode = argument.ErrorCode,
            Error = argument.Error
        });
    }
}
