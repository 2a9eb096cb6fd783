/*
 * Retires a draft script version together with the older drafts of the same script. Handle
 * confirms the script exists, loads the requested version and checks that it belongs to that
 * script. It then branches on the version's status: a published version is left alone, any other
 * non-draft status raises a conflict, and a draft is marked obsolete. Finally it asks the
 * repository for this script's drafts numbered below the obsoleted one and marks each of them
 * obsolete as well.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using MediatR;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class ObsoleteDraftScriptVersionCommandHandler
    : ICommandHandler<ObsoleteDraftScriptVersionCommand>,
        IRequestHandler<ObsoleteDraftScriptVersionCommand>
{
    #region Public constructor(s)

    public ObsoleteDraftScriptVersionCommandHandler(IScriptRepository scriptRepository)
    {
        _scriptRepository = scriptRepository;
    }

    #endregion

    #region IRequestHandler<ObsoleteDraftScriptVersionCommand> implementation

    public async Task Handle(ObsoleteDraftScriptVersionCommand request, CancellationToken cancellationToken)
    {
        // Verify the script exists (throws 404 if not)
        var script = await _scriptRepository.GetByIdAsync(request.Id, cancellationToken);
        if (script is null)
        {
            throw new NotFoundException<ErrorCode>(
                request.Id,
                ErrorCode.ScriptNotFound,
                $"Script {request.Id} not found");
        }

        // Verify the version exists and belongs to this script
        var scriptVersion = await _scriptRepository.GetVersionAsync(
            request.Id,
            request.VersionNumber,
            cancellationToken);

        // A version owned by a different script is treated like a missing one. Both cases surface
        // as ScriptVersionNotFound, keyed by the version number.
        if (scriptVersion is null || scriptVersion.OwnerScriptId != request.Id)
        {
            throw new NotFoundException<ErrorCode>(
                request.VersionNumber,
                ErrorCode.ScriptVersionNotFound,
                $"Version {request.VersionNumber} not found or does not belong to script {request.Id}");
        }

        // Published versions are left unchanged
        if (scriptVersion.Status == ScriptVersionStatus.Published)
        {
            return;
        }

        // Reaching this check means the status is neither Published nor Draft, and the request
        // ends in ConflictException carrying the script id and the version number.
        if (scriptVersion.Status != ScriptVersionStatus.Draft)
        {
            throw new ConflictException<ErrorCode>(
                ErrorCode.ScriptVersionIsNotDraft,
                new
                {
                    Id = request.Id,
                    VersionNumber = request.VersionNumber
                },
                $"Only draft versions can be obsoleted. Current status: {scriptVersion.Status}");
        }

        // Obsolete the draft version
        scriptVersion.MarkAsObsolete();

        // Obsolete all older draft versions
        var olderVersionSpecification = new ScriptVersionSpecification
        {
            ScriptId = request.Id,
            OnlyDraft = true,
            VersionOlderThanNumber = scriptVersion.Number
        };
        // Example: obsoleting draft 5 builds a specification with this ScriptId, OnlyDraft set and
        // VersionOlderThanNumber 5. Drafts 3 and 4 of the script are then returned and marked
        // obsolete too, while a published version 2 is not requested.
        var olderDraftVersions = await _scriptRepository.GetVersionsAsync(
            olderVersionSpecification,
            cancellationToken);

        foreach (var olderVersion in olderDraftVersions)
        {
            olderVersion.MarkAsObsolete();
        }
    }

    #endregion

    #region Private fields

    private readonly IScriptRepository _scriptRepository;

    #endregion
}
