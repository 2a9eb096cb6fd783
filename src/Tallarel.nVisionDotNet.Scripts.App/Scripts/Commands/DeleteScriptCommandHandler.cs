/*
 * Deletes a script by loading it through the repository and calling its Delete method with the
 * current user's id.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using MediatR;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class DeleteScriptCommandHandler
    : ICommandHandler<DeleteScriptCommand>,
      IRequestHandler<DeleteScriptCommand>
{
    #region Public constructor(s)

    public DeleteScriptCommandHandler(
        IScriptRepository repository,
        CallContext callContext)
    {
        _repository = repository;
        _callContext = callContext;
    }

    #endregion

    #region IRequestHandler<DeleteScriptCommand> implementation

    public async Task Handle(DeleteScriptCommand request, CancellationToken cancellationToken)
    {
        // An unknown id returns quietly instead of throwing, so deleting a script that is already
        // absent completes as a no-op.
        var script = await _repository.GetByIdAsync(request.Id, cancellationToken);
        if (script is null)
        {
            return;
        }

        // GetUserId is used here rather than the GetUserIdOrDefault call made when creating, so
        // the caller's id is read with no fallback value.
        script.Delete(_callContext.GetUserId());
    }

    #endregion

    #region Private fields

    private readonly IScriptRepository _repository;
    private readonly CallContext _callContext;

    #endregion
}
