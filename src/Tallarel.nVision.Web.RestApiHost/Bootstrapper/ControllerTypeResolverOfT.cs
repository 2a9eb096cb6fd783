/*
 * Limits Web API controller discovery to public, concrete ApiController classes that have a
 * namespace and carry the attribute TAttribute. No namespace prefix is checked.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dispatcher;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Bootstrapper
{
    /// <summary>
    ///     Typed resolver of controllers that can be used within WindsorBootstrapper
    /// </summary>
    public class ControllerTypeResolver<TAttribute> : DefaultHttpControllerTypeResolver where TAttribute : Attribute
    {
        protected override Predicate<Type> IsControllerTypePredicate
        {
            get
            {
                // GetCustomAttribute<TAttribute> throws AmbiguousMatchException when a type
                // carries more than one TAttribute, so such a type breaks discovery instead of
                // being skipped.
                return t => t.Namespace != null
                            && t.IsClass
                            && t.IsVisible
                            && !t.IsAbstract
                            && typeof(ApiController).IsAssignableFrom(t)
                            && t.GetCustomAttribute<TAttribute>() != null;
            }
        }
    }
}
