/*
 * Creates a script category only if a lookup by name finds no existing one, and returns the new
 * category's Id. Handle first asks the repository for a category matching the requested name. If
 * one is found, it throws a conflict error that carries that name. Otherwise it builds the entity
 * from the trimmed name and the calling user's id, then adds it through the repository.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Ordering;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

/// <summary>
/// Handler for <see cref="CreateScriptCategoryCommand"/>
/// </summary>
public sealed class CreateScriptCategoryCommandHandler : ICommandHandler<CreateScriptCategoryCommand, Guid>
{
    /// <summary>
    /// Used both for the duplicate-name lookup and for adding the new category.
    /// </summary>
    private readonly IScriptCategoryRepository _repository;
    /// <summary>
    /// Supplies the user id recorded as the category's creator.
    /// </summary>
    private readonly CallContext _callContext;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="repository">Script category repository</param>
    /// <param name="callContext">Call context</param>
    public CreateScriptCategoryCommandHandler(IScriptCategoryRepository repository, CallContext callContext)
    {
        _repository = repository;
        _callContext = callContext;
    }

    /// <summary>
    /// Handles the creation of a new script category
    /// </summary>
    /// <param name="request">Request command containing script category details</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task<Guid> Handle(
        CreateScriptCategoryCommand request, CancellationToken cancellationToken)
    {
        // Only whether a match exists matters here; the newest-first ordering just decides which
        // one comes back when several share the name.
        var existingScriptCategory = await _repository.GetFirstOrDefaultAsync([
            new NameCategoryFilter(request.Name),
        ], new CreatedDateCategoryOrder(asc: false), cancellationToken);
        
        if (existingScriptCategory is not null)
        {
            // The error code lets callers tell this case apart from other failures, and the name
            // is attached as additional data.
            throw new ConflictException<ErrorCode>(
                errorCode: ErrorCode.CategoryAlreadyExists,
                additionalData: new { Name = request.Name },
                message: $"Category with name {request.Name} already exists.");
        }

        // Leading and trailing whitespace is removed before the entity is built, so "  Tools "
        // becomes "Tools".
        var category = ScriptCategory.Create(request.Name.Trim(), _callContext.GetUserId());
        
        await _repository.AddAsync(category, cancellationToken);

        // The Id comes from the entity built by ScriptCategory.Create, not from the repository
        // call.
        return category.Id;
    }
}
