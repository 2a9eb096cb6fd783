/*
 * Wraps command handling so the unit of work's changes are saved once, after the handler and the
 * rest of the pipeline have returned. The generic constraint limits this step to IBaseCommand
 * requests, so queries pass through untouched.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using MediatR;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Behaviors;

internal sealed class UnitOfWorkBehavior<TRequest, TResponse>
    : IPipelineBehavior<TRequest, TResponse>
    where TRequest : IBaseCommand
{
    private readonly IServiceProvider _serviceProvider;

    public UnitOfWorkBehavior(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        // GetServiceForModule chooses the IUnitOfWork using the request type. A null result means
        // there is nothing to save for this command.
        var unitOfWork = _serviceProvider.GetServiceForModule<IUnitOfWork, TRequest>();
        if (unitOfWork is null)
        {
            return await next(cancellationToken);
        }

        try
        {
            var response = await next(cancellationToken);
            // The save happens only when next completes without throwing. If the handler fails,
            // nothing is saved.
            await unitOfWork.SaveChangesAsync(cancellationToken);
            return response;
        }
        catch
        {
            throw;
        }
    }
}
