// Stand-in for Owin.WebSocket's MapWebSocketPattern (not served here): a WebSocket upgrade whose
// path matches the pattern gets a new connection of type T from the service locator.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CommonServiceLocator;
using Microsoft.Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;
using WebSocketAccept = System.Action<System.Collections.Generic.IDictionary<string, object>, System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>>;

namespace Owin.WebSocket.Extensions
{
    public static class WebSocketExtensions
    {
        public static IAppBuilder MapWebSocketPattern<T>(this IAppBuilder app, string regexPatternMatch, IServiceLocator locator)
            where T : WebSocketConnection
        {
            var pattern = new Regex(regexPatternMatch, RegexOptions.Compiled);
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                // Only IsMatch is checked in this stub: the pattern's named groups are not handed
                // to the connection, unlike Owin.WebSocket, which fills the connection's Arguments
                // from them.
                if (!pattern.IsMatch(context.Request.Path.Value ?? string.Empty)
                    || !(env.TryGetValue("websocket.Accept", out var value) && value is WebSocketAccept accept))
                {
                    await next(env);
                    return;
                }

                var connection = locator.GetInstance<T>();
                connection.Context = context;
                if (!await connection.AuthenticateRequestAsync(context.Request))
                {
                    context.Response.StatusCode = 401;
                    return;
                }

                accept(null, connection.RunAsync);
            }));
        }
    }
}
