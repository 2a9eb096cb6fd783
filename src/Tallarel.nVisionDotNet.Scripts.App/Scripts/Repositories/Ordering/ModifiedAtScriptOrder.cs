/*
 * Sorts scripts by their latest change date, then by name, with the date key nullable for scripts
 * that have neither a publication nor a draft.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class ModifiedAtScriptOrder
    : BaseScriptOrder<DateTime?>
{
    public ModifiedAtScriptOrder(bool asc)
        : base(asc)
    {
    }

    /// <summary>
    /// A published script uses its publish date. An unpublished one uses its first draft's update
    /// date, or that draft's creation date if it was never updated. With no draft, the key is null.
    /// </summary>
    public override Expression<Func<Script, DateTime?>> OrderFunc
        => x => x.PublishedVersionNumber.HasValue
            ? x.PublishedVersion!.PublishedDate
            : (x.Versions
                .Where(static x => x.Status == ScriptVersionStatus.Draft)
                .Select(static v => v.UpdatedDate ?? v.CreatedDate)
                .FirstOrDefault()); // To make EF translation to SQL
}
