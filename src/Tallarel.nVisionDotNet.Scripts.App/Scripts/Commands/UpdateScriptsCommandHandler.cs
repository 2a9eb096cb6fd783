/*
 * Moves a batch of scripts to one category, or passes a null category when none is given, for the
 * current user. The category is looked up and touched once before the loop. Each script id is then
 * resolved through its first matching version, with the owning script and that script's published
 * version included. Each script is updated with no name, description or content, and republished
 * when its loaded version was published and the update produced a new number.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class UpdateScriptsCommandHandler(
    IScriptRepository repository,

    IScriptCategoryRepository categoryRepository,

    CallContext callContext)

    : ICommandHandler<UpdateScriptsCommand>
{
    private readonly IScriptRepository _repository = repository;

    private readonly IScriptCategoryRepository _categoryRepository = categoryRepository;

    private readonly CallContext _callContext = callContext;

    public async Task Handle(UpdateScriptsCommand request, CancellationToken cancellationToken)
    {
        ScriptCategory? category = null;

        if (request.CategoryId is not null)
        {
            category = await _categoryRepository.GetByIdAsync(request.CategoryId.Value, cancellationToken);

            if (category is null)
            {
                throw new NotFoundException<ErrorCode>(
                    request.CategoryId.Value,
                    ErrorCode.CategoryNotFound,
                    $"Category with id {request.CategoryId} was not found.");
            }

            // Touched once for the whole batch, however many ids follow.
            category.Touch(_callContext.GetUserId());
        }

        int userId = _callContext.GetUserId();

        foreach (Guid id in request.Ids)
        {
            ScriptVersion? version = await _repository.GetVersionFirstOrDefaultAsync(
                new ScriptVersionSpecification {ScriptId = id},
                [new IncludeSingle<ScriptVersion, Script>(x => x.OwnerScript)
                    .ThenInclude(x => x.PublishedVersion)],
                cancellationToken);

            // A missing id stops the loop with ScriptNotFound, and scripts earlier in Ids have
            // already been updated in memory.
            if (version is null)
            {
                throw new NotFoundException<ErrorCode>(
                    id,
                    ErrorCode.ScriptNotFound,
                    $"Script with id {id} was not found."
                );
            }

            Script script = version.OwnerScript;

            ScriptVersion newVersion = script.Update(version, category, null, null, null, userId);

            // Example: if loaded version 2 is Published and Update returns version 3, version 3 is
            // published. If Update returns number 2 again, nothing is republished.
            if (version.Status == ScriptVersionStatus.Published && newVersion.Number != version.Number)
            {
                script.PublishVersion(newVersion, userId);
            }
        }
    }
}
