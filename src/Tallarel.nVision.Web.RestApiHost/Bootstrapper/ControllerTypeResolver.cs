/*
 * Limits Web API controller discovery to public, concrete classes deriving from ApiController
 * whose namespace starts with the prefix given to the constructor.
 */
#region Using Directives

using System;
using System.Web.Http;
using System.Web.Http.Dispatcher;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Bootstrapper
{
    /// <summary>
    ///     Resolver controllerów dozwolonych do uzycia dla WindsorBootstrapper'a
    /// </summary>
    public class ControllerTypeResolver : DefaultHttpControllerTypeResolver
    {
        private readonly string _namespacePrefix;

        public ControllerTypeResolver(string namespacePrefix)
        {
            _namespacePrefix = namespacePrefix;
        }

        protected override Predicate<Type> IsControllerTypePredicate
        {
            get
            {
                // Types without a namespace are rejected first, so StartsWith is never called on a
                // null namespace. The prefix itself must not be null, because StartsWith throws on
                // a null argument.
                return t => t.Namespace != null &&
                            (t.IsClass && t.IsVisible && !t.IsAbstract && t.Namespace.StartsWith(_namespacePrefix) &&
                            typeof(ApiController).IsAssignableFrom(t));
            }
        }
    }
}
