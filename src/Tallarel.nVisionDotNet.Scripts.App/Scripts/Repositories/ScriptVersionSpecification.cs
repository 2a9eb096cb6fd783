/*
 * Describes a query over one script's versions. The script-id filter is added in every case, and
 * draft-only and older-than-number filters are optional. Results are always ordered by version
 * number, highest first. Skip and Take stay settable for paging while the criteria are init-only.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories;

public sealed class ScriptVersionSpecification : ISpecification<ScriptVersion>
{
    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public Guid ScriptId { get; init; }

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public bool OnlyDraft { get; init; }

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "They are supposed to be writeable objects at client level.")]
    public int? VersionOlderThanNumber { get; init; }



    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "Prefer automatic properties with object initialization.")]
    public int? Skip { get; set; }

    [SuppressMessage("Usage", "CA2227:Collection properties should be read only", Justification = "Prefer automatic properties with object initialization.")]
    public int? Take { get; set; }


    // Public

    public bool Distinct => false;

    public IEnumerable<IFilter<ScriptVersion>> AsEnumerableFilters()
    {
        yield return new OwnScriptIdScriptVersionFilter(this.ScriptId);

        // False adds no status filter, so versions of every status are returned, not only
        // non-draft ones.
        if (this.OnlyDraft)
        {
            yield return new StatusScriptVersionFilter(ScriptVersionStatus.Draft);
        }

        // The filter receives the raw number, for example 5; null adds no filter.
        if (this.VersionOlderThanNumber.HasValue)
        {
            yield return new VersionOlderThanNumberFilter(this.VersionOlderThanNumber.Value);
        }
    }

    /// <summary>
    /// Descending by number, so versions numbered 1, 2 and 3 come back as 3, 2, 1.
    /// </summary>
    public IOrder<ScriptVersion> OrderBy()
    {
        return new NumberScriptVersionOrder(false);
    }
}
