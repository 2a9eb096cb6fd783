using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Common.App.Queries;

/// <summary>
/// A query answered differently by the nVision and the ConnectPro product; the program mode picks
/// the branch.
/// </summary>
public abstract class MultiModeQueryHandler<TQuery, TResponse> : IQueryHandler<TQuery, TResponse>
    where TQuery : IQuery<TResponse>
{
    public Task<TResponse> Handle(TQuery request, CancellationToken cancellationToken) =>
        ApplicationContext.CreateNew().ProgramMode == ProgramMode.ConnectPro
            ? HandleConnectPro(request, cancellationToken)
            : HandleNVision(request, cancellationToken);

    protected abstract Task<TResponse> HandleNVision(TQuery request, CancellationToken cancellationToken);

    protected abstract Task<TResponse> HandleConnectPro(TQuery request, CancellationToken cancellationToken);
}
