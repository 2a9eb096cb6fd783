// Stand-in for the Owin package (not served here): the pipeline builder that the OWIN host hands
// to the start-up code.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        /// <summary>Host capabilities and start-up values, shared with every branch.</summary>
        IDictionary<string, object> Properties { get; }

        /// <summary>Adds a middleware: an OwinMiddleware type, a type with a constructor
        /// (Func&lt;IDictionary&lt;string, object&gt;, Task&gt; next, args...) and an
        /// Invoke(IDictionary&lt;string, object&gt;) method, or a
        /// Func&lt;AppFunc, AppFunc&gt;.</summary>
        IAppBuilder Use(object middleware, params object[] args);

        /// <summary>Joins the middleware into one application of the given delegate type.</summary>
        object Build(Type returnType);

        /// <summary>A new, empty builder that shares these Properties, for a branch.</summary>
        IAppBuilder New();
    }
}
