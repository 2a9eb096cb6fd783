// Stand-in for Microsoft.Owin's IAppBuilder extensions (the package is not served here): Use<T>,
// Run, and Map branching on leading path segments.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Owin
{
    public static class AppBuilderExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args) => app.Use(typeof(T), args);

        /// <summary>Ends the pipeline with a handler; nothing after it runs.</summary>
        public static void Run(this IAppBuilder app, Func<IOwinContext, Task> handler)
        {
            app.Use(new Func<AppFunc, AppFunc>(next => env => handler(new OwinContext(env))));
        }

        /// <summary>Requests whose path starts with the segments of pathMatch go to the branch,
        /// which sees pathMatch moved from Path to PathBase; the others go on in this pipeline. A
        /// request that the branch does not answer gets 404.</summary>
        public static IAppBuilder Map(this IAppBuilder app, string pathMatch, Action<IAppBuilder> configuration)
        {
            if (pathMatch.EndsWith("/", StringComparison.Ordinal))
            {
                throw new ArgumentException("The path must not end with '/': " + pathMatch, nameof(pathMatch));
            }

            var match = new PathString(pathMatch);
            var branchBuilder = app.New();
            configuration(branchBuilder);
            var branch = (AppFunc)branchBuilder.Build(typeof(AppFunc));

            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var request = new OwinContext(env).Request;
                if (!request.Path.StartsWithSegments(match, out var remaining))
                {
                    await next(env);
                    return;
                }

                var path = request.Path;
                var pathBase = request.PathBase;
                request.PathBase = pathBase + match;
                request.Path = remaining;
                try
                {
                    await branch(env);
                }
                finally
                {
                    request.PathBase = pathBase;
                    request.Path = path;
                }
            }));
        }
    }
}
