/*
 * Deletes a script category by Id unless it is the default category or still holds scripts that
 * are not soft-deleted. Handle loads the category together with its Scripts and returns quietly
 * when none has that Id. It then checks the two rules in turn, throwing an application-rule error
 * for each. If both pass, it calls the entity's Delete with the calling user's id.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

/// <summary>
/// Handler for <see cref="DeleteScriptCategoryCommand"/>
/// </summary>
public sealed class DeleteScriptCategoryCommandHandler : ICommandHandler<DeleteScriptCategoryCommand>
{
    private readonly IScriptCategoryRepository _repository;
    private readonly CallContext _callContext;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="repository">Repository of a script category</param>
    /// <param name="callContext">Call context</param>
    public DeleteScriptCategoryCommandHandler(IScriptCategoryRepository repository, CallContext callContext)
    {
        _repository = repository;
        _callContext = callContext;
    }

    /// <summary>
    /// Handles the deletion of a script category
    /// </summary>
    /// <param name="request">Request command containing script category ID to delete</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task Handle(DeleteScriptCategoryCommand request, CancellationToken cancellationToken)
    {
        // Scripts must be included in this load because the active-script check below reads
        // category.Scripts.
        var category = await _repository.GetByIdAsync(request.Id,
            [new IncludeMany<ScriptCategory, Domain.Models.Script>(c => c.Scripts)],
            cancellationToken: cancellationToken);

        // An unknown Id is not an error, so deleting the same category twice ends without an
        // exception.
        if (category is null)
        {
            return;
        }

        // The default check runs first, so a default category that also has active scripts reports
        // CannotDeleteDefaultCategory.
        if (category.IsDefault)
        {
            throw new ApplicationRuleException<ErrorCode>(
                errorCode: ErrorCode.CannotDeleteDefaultCategory,
                "Cannot delete a default category. Set another category as default instead.");
        }

        // Soft-deleted scripts do not block deletion; a category whose two scripts both have
        // SoftDeleted true passes this check.
        if (category.Scripts.Any(s => s.SoftDeleted is false))
        {
            throw new ApplicationRuleException<ErrorCode>(
                errorCode: ErrorCode.CategoryHasActiveScripts,
                "Cannot delete a category that contains active scripts.");
        }

        // The user id from the call context is handed to the entity's Delete.
        category.Delete(_callContext.GetUserId());
    }
}
