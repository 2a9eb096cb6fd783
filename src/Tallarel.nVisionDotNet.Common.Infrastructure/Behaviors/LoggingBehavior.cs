/*
 * A MediatR pipeline step that passes each request on to the rest of the pipeline and logs any
 * exception that comes back before rethrowing it. Concurrency conflicts, as matched by the
 * IsConcurrencyConflict extension, get a short information entry. Every other exception is logged
 * as an error, and only outside production does the entry include the request object. The
 * exception is rethrown in every case, so callers still see the failure.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Behaviors;

internal class LoggingBehavior<TRequest, TResponse>
    : IPipelineBehavior<TRequest, TResponse> where TRequest : IBaseRequest
{
    private readonly IWebHostEnvironment _environment;
    private readonly ILogger<LoggingBehavior<TRequest, TResponse>> _logger;

    public LoggingBehavior(ILogger<LoggingBehavior<TRequest, TResponse>> logger,
        IWebHostEnvironment environment)
    {
        _logger = logger;
        _environment = environment;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        try
        {
            return await next(cancellationToken);
        }
        catch (Exception exception) when (exception.IsConcurrencyConflict())
        {
            // A concurrency conflict is expected; it is logged as information without a stack trace.
            _logger.LogInformation(
                "Request {Name} lost a race with a concurrent change: {Message}",
                typeof(TRequest).Name,
                exception.GetBaseException().Message);
            // A bare throw keeps the original stack trace, so the conflict still reaches the
            // caller after being logged.
            throw;
        }
        catch (Exception exception)
        {
            // Production entries carry only the request type name. In other environments the
            // request itself is attached through the {@request} template placeholder.
            if (_environment.IsProduction())
            {
                _logger.LogError(
                    exception,
                    "An exception occurred in request {Name}",
                    typeof(TRequest).Name);
            }
            else
            {
                _logger.LogError(
                    exception,
                    "An exception occurred in request {Name} {@request}",
                    typeof(TRequest).Name,
                    request);
            }

            throw;
        }
    }
}
