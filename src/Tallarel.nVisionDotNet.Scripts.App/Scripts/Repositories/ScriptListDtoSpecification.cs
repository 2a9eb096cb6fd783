/*
 * Describes the query behind a script list. The required user role picks the projection to the
 * list DTO and adds a role-based filter. Optional filtering values add more filters, and optional
 * ordering values choose exactly one sort key. Skip and Take carry paging values and can be
 * changed after construction, unlike the init-only criteria.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Queries;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Mappings;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;

public sealed class ScriptListDtoSpecification : ISpecification<Script, ScriptListDto>
{
    // Required
    // - defaults to err, should always be defined by service

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public required UserRoleScript UserRole { get; init; }

    /// <summary>
    /// When null, only the two base filters from AsEnumerableFilters apply.
    /// </summary>
    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public ScriptFiltering? Filtering { get; init; }

    /// <summary>
    /// When null, OrderBy falls back to ascending name order.
    /// </summary>
    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public ScriptOrdering? Ordering { get; init; }

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "Prefer automatic properties with object initialization.")]
    public int? Skip { get; set; }

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "Prefer automatic properties with object initialization.")]
    public int? Take { get; set; }


    // Public

    public bool Distinct => false;

    /// <summary>
    /// RunScript gets the plain list mapping, while EditScript and ManageScript share the mapping
    /// that includes draft data; any other role value throws NotSupportedException each time
    /// Selector is read.
    /// </summary>
    public Expression<Func<Script, ScriptListDto>> Selector
        => UserRole switch
        {
            UserRoleScript.RunScript => ScriptMappings.MapToListDtoExpression,
            UserRoleScript.EditScript => ScriptMappings.MapToListDtoWithDraftExpression,
            UserRoleScript.ManageScript => ScriptMappings.MapToListDtoWithDraftExpression,
            _ => throw new NotSupportedException($"The user role '{UserRole}' is not supported.")
        };

    /// <summary>
    /// Yields filters lazily, so they are rebuilt on every enumeration; the two base filters come
    /// first in every case, and each optional filter is added only when its criterion holds a
    /// value.
    /// </summary>
    public IEnumerable<IFilter<Script>> AsEnumerableFilters()
    {
        yield return new NonOneTimeScriptFilter();
        yield return new UserRoleScriptFilter(this.UserRole);

        // Without filtering values, nothing beyond the base filters is yielded.
        if (this.Filtering == null)
        {
            yield break;
        }

        // A null or empty name adds no filter rather than a filter that matches an empty phrase.
        if (!string.IsNullOrEmpty(this.Filtering.Name))
        {
            yield return new NamePhraseScriptFilter(this.Filtering.Name);
        }

        // Null and empty arrays are treated alike and add no filter; a non-empty array is passed
        // through whole. The same holds for Source below.
        if (this.Filtering.CategoryId is { Length: > 0 })
        {
            yield return new CategoryIdScriptFilter(this.Filtering.CategoryId);
        }

        if (this.Filtering.Source is { Length: > 0 })
        {
            yield return new ScriptSourceScriptFilter(this.Filtering.Source);
        }

        // These nullable flags are three-way: null adds no constraint, while true and false each
        // add a filter with that value.
        if (this.Filtering.WithDraftVersion.HasValue)
        {
            yield return new WithDraftVersionScriptFilter(this.Filtering.WithDraftVersion.Value);
        }

        if (this.Filtering.WithPublishVersion.HasValue)
        {
            yield return new WithPublishVersionScriptFilter(this.Filtering.WithPublishVersion.Value);
        }
    }

    /// <summary>
    /// Returns one order from the first ordering field that is set, checked in a fixed priority:
    /// name, published state, source, category, author, then modification date. Any later field is
    /// ignored once an earlier one is set. Example: with both Source and Author set, only
    /// SourceScriptOrder is returned, using Source's direction.
    /// </summary>
    public IOrder<Script> OrderBy()
    {
        // The null-conditional with ?? false makes each check fail when Ordering is null, so a
        // null Ordering falls through every branch.
        if (this.Ordering?.Name.IsSet(out var name) ?? false)
        {
            return new NameScriptOrder(name);
        }
        if (this.Ordering?.WithPublishVersion.IsSet(out var withPublishVersion) ?? false)
        {
            return new WithPublishVersionScriptOrder(withPublishVersion);
        }
        if (this.Ordering?.Source.IsSet(out var source) ?? false)
        {
            return new SourceScriptOrder(source);
        }
        if (this.Ordering?.Category.IsSet(out var category) ?? false)
        {
            return new CategoryScriptOrder(category);
        }
        if (this.Ordering?.Author.IsSet(out var author) ?? false)
        {
            return new AuthorScriptOrder(author);
        }
        // When no field is set, including a null Ordering, control reaches the final ascending
        // name order.
        if (this.Ordering?.ModifiedAt.IsSet(out var modifiedAt) ?? false)
        {
            return new ModifiedAtScriptOrder(modifiedAt);
        }

        // default
        return new NameScriptOrder(true);
    }
}
