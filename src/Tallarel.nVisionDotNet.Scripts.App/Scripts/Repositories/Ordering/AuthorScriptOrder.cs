/*
 * Orders scripts by author name. Community scripts use the creator of their first draft version,
 * falling back to the publisher of the published version; every other source sorts under one fixed
 * literal name.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Ordering;

public sealed class AuthorScriptOrder
    : BaseScriptOrder<string>
{
    public AuthorScriptOrder(bool asc)
        : base(asc)
    {
    }

    public override Expression<Func<Script, string>> OrderFunc
        => x => x.Source == ScriptSource.Community
            ? x.Versions
                .Where(static x => x.Status == ScriptVersionStatus.Draft)
                .Select(x => x.CreatedByUser.FullName)
                .FirstOrDefault() ?? x.PublishedVersion!.PublishedByUser!.FullName
            : "Tallarel";
}
