/*
 * Publishes one existing version of a script for the calling user after three checks that run in a
 * fixed order. The script must exist, the requested version must exist and belong to it, and the
 * caller's concurrency token must match the script's current Version. Only when all three pass are
 * the version and user id handed to Script.PublishVersion. Any failed check throws before the
 * script is touched.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class PublishScriptVersionCommandHandler(IScriptRepository repository, CallContext callContext)
    : ICommandHandler<PublishScriptVersionCommand>
{
    private readonly IScriptRepository _repository = repository;

    private readonly CallContext _callContext = callContext;

    public async Task Handle(PublishScriptVersionCommand request, CancellationToken cancellationToken)
    {
        // The script's PublishedVersion navigation is requested along with the script itself, for
        // use by PublishVersion.
        Script? script = await _repository.GetByIdAsync(request.Id,
            [new IncludeSingle<Script, ScriptVersion>(e => e.PublishedVersion)], cancellationToken);

        if (script is null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptNotFound,
                $"Script with id {request.Id} was not found.");
        }

        ScriptVersion? version = await _repository.GetVersionAsync(request.Id, request.VersionNumber, cancellationToken);

        // A version found under this number but owned by another script is rejected with the same
        // not-found error as a missing one.
        if (version is null || version.OwnerScriptId != request.Id)
        {
            throw new NotFoundException<ErrorCode>(request.VersionNumber, ErrorCode.ScriptVersionNotFound,
                $"Script version with number {request.VersionNumber} was not found.");
        }

        // Existence is checked first, so a missing script or version reports not found rather than
        // a conflict. For example, token 3 against Version 4 throws with "Provided: 3, Actual: 4".
        if (script.Version != request.ConcurrencyToken)
        {
            throw new ConflictException<ErrorCode>(ErrorCode.ScriptVersionConflict,
                $"Concurrency token mismatch. Provided: {request.ConcurrencyToken}, Actual: {script.Version}");
        }

        int userId = _callContext.GetUserIdOrDefault();

        script.PublishVersion(version, userId);
    }
}
