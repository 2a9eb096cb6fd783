using Tallarel.nVisionDotNet.Common.App.DomainEvents;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.App.Categories.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories.Events;

namespace Tallarel.nVisionDotNet.Scripts.App.Categories.EventHandlers;

/// <summary>
/// Handles the <see cref="ScriptCategoryUpdatedEvent"/> event to unset the default status of all other categories
/// when a category is set as default.
/// </summary>
public sealed class ScriptCategoryDefaultChangedHandler : IDomainEventHandler<ScriptCategoryUpdatedEvent>
{
    private readonly IScriptCategoryRepository _repository;

    /// <summary>
    /// Initializes a new instance of the <see cref="ScriptCategoryDefaultChangedHandler"/> class.
    /// </summary>
    /// <param name="repository">The repository for accessing script categories.</param>
    public ScriptCategoryDefaultChangedHandler(IScriptCategoryRepository repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Handles the <see cref="ScriptCategoryUpdatedEvent"/> notification.
    /// </summary>
    /// <param name="notification">The event notification.</param>
    /// <param name="cancellationToken">Token to cancel the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task Handle(ScriptCategoryUpdatedEvent notification, CancellationToken cancellationToken)
    {
        // Only an event whose new default value is true triggers work; clearing the flag or
        // changing other fields leaves the other categories untouched.
        if (notification.IsDefault is not { NewValue: true })
        {
            return;
        }

        // Excludes the category that just became default, so it is never unset by its own event;
        // any number of previous defaults are cleared.
        var defaultCategories = await _repository.GetAllAsync(
        [
            new IsDefaultCategoryFilter(),
            new NotFilter<Domain.Models.Categories.ScriptCategory>(new IdCategoryFilter(notification.EntityId))
        ], cancellationToken: cancellationToken);

        foreach (var defaultCategory in defaultCategories)
        {
            // No user from the request is available here, so the change is attributed to the last
            // updater, or the creator, or an empty id when neither is set.
            defaultCategory.UnsetDefault(defaultCategory.UpdatedBy ?? defaultCategory.CreatedBy.GetValueOrDefault());
        }
    }
}
