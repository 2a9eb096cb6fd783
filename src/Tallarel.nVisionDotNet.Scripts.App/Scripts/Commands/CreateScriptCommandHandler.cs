/*
 * Creates a user-owned script in an existing category and returns the update response for the new
 * script and its first version. Handle looks up the category, then builds the script and version
 * through Script.CreateOwn with the caller as creator. It adds the script to the repository and
 * then commits through the database context. The repository and the context are injected
 * separately, so the added script only becomes durable at the SaveChangesAsync call.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using MediatR;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Commands;

public sealed class CreateScriptCommandHandler
    : ICommandHandler<CreateScriptCommand, ScriptUpdateResponse>,
      IRequestHandler<CreateScriptCommand, ScriptUpdateResponse>
{
    #region Public constructor(s)

    public CreateScriptCommandHandler(
        IScriptRepository repository,
        IScriptCategoryRepository categoryRepository,
        IScriptDbContext dbContext,
        CallContext callContext)
    {
        _repository = repository;
        _categoryRepository = categoryRepository;
        _dbContext = dbContext;
        _callContext = callContext;
    }

    #endregion

    #region IRequestHandler<CreateScriptCommand, ScriptUpdateResponse> implementation

    public async Task<ScriptUpdateResponse> Handle(CreateScriptCommand request, CancellationToken cancellationToken)
    {
        // The category is checked before anything is built, so a missing category ends the request
        // with NotFoundException and no script is added.
        var category = await _categoryRepository.GetByIdAsync(request.CategoryId, cancellationToken);
        if (category is null)
        {
            throw new NotFoundException<ErrorCode>(
                request.CategoryId,
                ErrorCode.NotFound,
                $"Category with id {request.CategoryId} was not found.");
        }

        // The OrDefault form is used, so a call without a resolved user still creates the script,
        // with that default recorded as creator.
        var userId = _callContext.GetUserIdOrDefault();

        // Content is the only argument with a fallback: a null Content becomes an empty string,
        // and the validator puts no rule on content, so null can reach this point.
        var (script, scriptVersion) = Script.CreateOwn(
            category,
            request.Name,
            request.Content ?? string.Empty,
            request.Description,
            createdBy: userId);

        await _repository.AddAsync(script, cancellationToken);

        // The save comes after AddAsync so the new script is committed before the response is
        // mapped from it.
        await _dbContext.SaveChangesAsync(cancellationToken);

        return script.MapToUpdateResponse(scriptVersion);
    }

    #endregion

    #region Private fields

    private readonly IScriptRepository _repository;
    private readonly IScriptCategoryRepository _categoryRepository;
    private readonly IScriptDbContext _dbContext;
    private readonly CallContext _callContext;

    #endregion
}
