/*
 * Middleware that fills the call context with the caller's user id, session token, roles and
 * language before the rest of the pipeline runs. It marks the context as a request, not a system
 * user. If an ICallContextAccessor is registered, it also hands the same context to that accessor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.Api.Middlewares;

internal class CallContextMiddleware: IMiddleware {
    private readonly Contracts.Context.CallContext _callContext;
    private readonly ICallContextAccessor? _callContextAccessor;

    public CallContextMiddleware(IServiceProvider serviceProvider) {
        _callContext = serviceProvider.GetRequiredService<Contracts.Context.CallContext>();
        _callContextAccessor = serviceProvider.GetService<ICallContextAccessor>();
    }

    public async Task InvokeAsync(HttpContext context, RequestDelegate next) {
        // Both steps run before next, so every downstream component sees a populated context.
        InitializeCallContext(context);
        InitializeCallContextAccessor();

        await next(context);
    }

    private void InitializeCallContext(HttpContext context) {
        var identity = context.User;

        _callContext.AssertEmpty();
        _callContext.UserId = identity.GetUserId();
        _callContext.IsSystemUser = false;
        _callContext.SessionToken = identity.GetSessionToken();
        _callContext.Roles = identity.GetRoles();
        _callContext.Language = ExtractLanguage(context);
        _callContext.ExecutionContextType = ExecutionContextType.Request;
    }

    private static string? ExtractLanguage(HttpContext context) {
        var acceptLanguage = context.Request.Headers.AcceptLanguage.ToString();
        if (string.IsNullOrWhiteSpace(acceptLanguage)) return null;
        
        var first = acceptLanguage.Split(',').FirstOrDefault()?.Trim();
        // Only the first Accept-Language entry is used, trimmed and cut to two characters, so
        // "de-CH,de;q=0.9" gives "de". A blank header gives null, and an entry of two or fewer
        // characters is returned unchanged.
        return first?.Length > 2 ? first[..2] : first;
    }

    private void InitializeCallContextAccessor() {
        if (_callContextAccessor is not null)
            _callContextAccessor.CallContext = _callContext;
    }
}
