using Castle.Windsor;
using Microsoft.Owin;

namespace Tallarel.nVision.Web.RestApi.Extensions
{
    /// <summary>
    /// What the middlewares keep in the OWIN environment of one request: the module's container
    /// (WindsorContainerScopeMiddleware) and the signed-in identity (AuthenticationMiddleware).
    /// </summary>
    public static class OwinContextExtensions
    {
        private const string ContainerKey = "container";
        private const string UserIdentityKey = "user";

        public static IWindsorContainer GetContainer(this IOwinContext context)
        {
            return context.Get<IWindsorContainer>(ContainerKey);
        }

        public static void SetContainer(this IOwinContext context, IWindsorContainer container)
        {
            context.Set(ContainerKey, container);
        }

        /// <summary>
        /// Null when nobody is signed in, or when the identity is of another module's type.
        /// </summary>
        public static T GetUserIdentity<T>(this IOwinContext context) where T : class, IUserIdentity
        {
            return context.Get<IUserIdentity>(UserIdentityKey) as T;
        }

        public static void SetUserIdentity(this IOwinContext context, IUserIdentity identity)
        {
            context.Set(UserIdentityKey, identity);
        }
    }
}
