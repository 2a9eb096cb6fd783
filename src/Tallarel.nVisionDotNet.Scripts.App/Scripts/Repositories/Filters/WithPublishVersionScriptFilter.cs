using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Scripts.App.Scripts.Repositories.Filters;

public sealed class WithPublishVersionScriptFilter : IFilter<Script>
{
    private bool _withPublishVersion;

    public WithPublishVersionScriptFilter(bool withPublishVersion)
    {
        _withPublishVersion = withPublishVersion;
    }

    /// <summary>
    /// True keeps scripts that have a published version; false keeps scripts with none.
    /// </summary>
    public Expression<Func<Script, bool>> Filter
        => script => script.PublishedVersionNumber.HasValue == _withPublishVersion;
}
