/*
 * Updates an existing script category. When a name is supplied, it first rejects the request if
 * another category already has that name. It then loads the target by id and refuses to clear the
 * default flag on the default category. Finally it passes the trimmed name, the requested flag and
 * the caller's user id to the category's own Update method.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Ordering;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.Commands;

public sealed class UpdateScriptCategoryCommandHandler(IScriptCategoryRepository repository, CallContext callContext)
    : ICommandHandler<UpdateScriptCategoryCommand>
{
    private IScriptCategoryRepository _repository = repository;
    private CallContext _callContext = callContext;

    public async Task Handle(UpdateScriptCategoryCommand request, CancellationToken cancellationToken)
    {
        // Only a non-null name triggers the duplicate check, and the NotFilter on the category's
        // own id lets a category keep its current name. This check runs before the id lookup, so a
        // missing id with a taken name raises a conflict rather than not-found.
        if (request.Name is { } name)
        {
            var existing = await _repository.GetFirstOrDefaultAsync(
            [
                new NameCategoryFilter(name),
                new NotFilter<ScriptCategory>(new IdCategoryFilter(request.Id))

            ],
              new CreatedDateCategoryOrder(asc: true),
              cancellationToken
            );

            if (existing is not null)
            {
                throw new ConflictException<ErrorCode>(
                    ErrorCode.CategoryAlreadyExists,
                    new { Name = request.Name },
                    $"Category with name {request.Name} already exists."

                );
            }
        }

        var existingCategory = await _repository.GetByIdAsync(request.Id, cancellationToken)
            ?? throw new NotFoundException<ErrorCode>(
                request.Id,
                ErrorCode.CategoryNotFound,
                $"Category with id {request.Id} not found."

            );

        // The category decides whether the requested flag would clear its default status. The
        // error text says the default moves by marking another category instead.
        if (existingCategory.IsUnsettingDefault(request.IsDefault))
        {
            throw new ApplicationRuleException<ErrorCode>(
                ErrorCode.CannotUnsetDefaultFlagOnDefaultCategory,
                "Cannot unset the default flag on a default category. Set another category as default instead."
            );
        }

        // Only the name is trimmed here; a null name stays null.
        existingCategory.Update(
            request.Name?.Trim(),
            request.IsDefault,
            _callContext.GetUserId()
        );
    }
}
