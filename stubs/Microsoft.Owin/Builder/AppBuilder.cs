// Stand-in for Microsoft.Owin's pipeline builder (the package is not served here): joins the
// middleware given to Use into one OWIN application function.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Owin;
using AppFunc = System.Func<System.Collections.Generic.IDictionary<string, object>, System.Threading.Tasks.Task>;

namespace Microsoft.Owin.Builder
{
    public class AppBuilder : IAppBuilder
    {
        private readonly List<Func<AppFunc, AppFunc>> _middleware = new List<Func<AppFunc, AppFunc>>();

        public AppBuilder() : this(new Dictionary<string, object>(StringComparer.Ordinal))
        {
        }

        private AppBuilder(IDictionary<string, object> properties)
        {
            Properties = properties;
        }

        public IDictionary<string, object> Properties { get; }

        public IAppBuilder New() => new AppBuilder(Properties);

        public IAppBuilder Use(object middleware, params object[] args)
        {
            _middleware.Add(ToFactory(middleware, args ?? new object[0]));
            return this;
        }

        public object Build(Type returnType)
        {
            // This stub builds only an AppFunc and throws for any other return type, unlike
            // Microsoft.Owin, whose builder converts the pipeline to other delegate types through
            // its signature conversions.
            if (returnType != typeof(AppFunc))
            {
                throw new NotSupportedException("Only " + typeof(AppFunc) + " can be built, not " + returnType);
            }

            // The end of a pipeline answers 404, as nothing before it handled the request.
            AppFunc app = env =>
            {
                env["owin.ResponseStatusCode"] = 404;
                return Task.FromResult(0);
            };
            for (var i = _middleware.Count - 1; i >= 0; i--)
            {
                app = _middleware[i](app);
            }

            return app;
        }

        /// <summary>
        /// Only a Func&lt;AppFunc, AppFunc&gt; or a middleware Type is accepted here and anything
        /// else throws, whereas Microsoft.Owin also takes other delegate shapes and middleware
        /// instances.
        /// </summary>
        private static Func<AppFunc, AppFunc> ToFactory(object middleware, object[] args)
        {
            if (middleware is Func<AppFunc, AppFunc> factory)
            {
                return factory;
            }

            if (middleware is Type type)
            {
                if (typeof(OwinMiddleware).IsAssignableFrom(type))
                {
                    return next =>
                    {
                        var instance = (OwinMiddleware)Activator.CreateInstance(type, new object[] { new AppFuncMiddleware(next) }.Concat(args).ToArray());
                        return env => instance.Invoke(new OwinContext(env));
                    };
                }

                var invoke = type.GetMethod("Invoke", new[] { typeof(IDictionary<string, object>) });
                if (invoke != null)
                {
                    return next =>
                    {
                        var instance = Activator.CreateInstance(type, new object[] { next }.Concat(args).ToArray());
                        return env => (Task)invoke.Invoke(instance, new object[] { env });
                    };
                }
            }

            throw new NotSupportedException("Middleware of this kind is not supported: " + middleware);
        }

        /// <summary>Lets an OwinMiddleware call the rest of the pipeline as its Next.</summary>
        private sealed class AppFuncMiddleware : OwinMiddleware
        {
            private readonly AppFunc _next;

            public AppFuncMiddleware(AppFunc next) : base(null)
            {
                _next = next;
            }

            public override Task Invoke(IOwinContext context) => _next(context.Environment);
        }
    }
}
