using System.Linq.Expressions;
using Mapster;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Common.App.Mapster;

public static class TypeAdapterConfigFactory
{
    /// <summary>
    /// The configuration the modules' IRegister classes are scanned into.
    /// </summary>
    public static TypeAdapterConfig Create() => new();
}

/// <summary>
/// Fills a request's session token from the call context of the scope that maps it (the mapper is
/// a ServiceMapper, which puts that scope in the map context).
/// </summary>
public static class SessionTokenValueProvider
{
    public static readonly Expression<Func<IMessage, string>> Resolve =
        _ => MapContext.Current!.GetService<CallContext>().GetSessionToken();
}
