/*
 * Updates one script's name, description, content and optional category, then saves and returns a
 * response built from the script and the version the update produced. The handler loads the
 * script, then the category when an id is given, then the first version matching the script id,
 * and then checks the concurrency token. Script.Update is called, and the keyed unit of work
 * saved, only after every lookup and the token check succeed.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class UpdateScriptCommandHandler(
    IScriptRepository repository,

    IScriptCategoryRepository categoryRepository,

    [FromKeyedServices("Scripts")]
    IUnitOfWork unitOfWork,

    CallContext callContext)

    : ICommandHandler<UpdateScriptCommand, ScriptUpdateResponse>
{
    private readonly IScriptRepository _repository = repository;

    private readonly IScriptCategoryRepository _categoryRepository = categoryRepository;

    /// <summary>
    /// Resolved from the container under the "Scripts" key; its SaveChangesAsync persists what
    /// Script.Update changed.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork = unitOfWork;

    private readonly CallContext _callContext = callContext;

    public async Task<ScriptUpdateResponse> Handle(UpdateScriptCommand request, CancellationToken cancellationToken)
    {
        Script? script = await _repository.GetByIdAsync(request.Id, cancellationToken);

        if (script is null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptNotFound,
                $"Script with id {request.Id} was not found.");
        }

        // Stays null when the request carries no CategoryId, and that null is passed on to Update.
        ScriptCategory? category = null;

        if (request.CategoryId.HasValue)
        {
            category = await _categoryRepository.GetByIdAsync(request.CategoryId.Value, cancellationToken);

            if (category is null)
            {
                throw new NotFoundException<ErrorCode>(request.CategoryId.Value, ErrorCode.CategoryNotFound,
                    $"Category with id {request.CategoryId} was not found.");
            }
        }

        // Takes the first version the specification matches for this script. If none matches, the
        // request fails with ScriptVersionNotFound keyed by the script id.
        ScriptVersion? latestVersion = await _repository.GetVersionFirstOrDefaultAsync(
            new ScriptVersionSpecification {ScriptId = request.Id},
            cancellationToken);

        if (latestVersion is null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptVersionNotFound,
                $"Script version for script id {request.Id} was not found.");
        }

        if (script.Version != request.ConcurrencyToken)
        {
            throw new ConflictException<ErrorCode>(ErrorCode.ScriptVersionConflict,
                $"Concurrency token mismatch. Provided: {request.ConcurrencyToken}, Actual: {script.Version}");
        }

        int userId = _callContext.GetUserIdOrDefault();

        // A null Description or Content becomes an empty string, while Name is passed unchanged.
        // The returned version replaces latestVersion, so the response describes what Update
        // produced.
        latestVersion = script.Update(latestVersion, category, request.Name, request.Description ?? string.Empty, request.Content ?? string.Empty, userId);

        // Saving follows Update, so a check that throws earlier never reaches a save in this
        // handler.
        await _unitOfWork.SaveChangesAsync(cancellationToken);

        return ScriptMappings.MapToUpdateResponse(script, latestVersion);
    }
}
