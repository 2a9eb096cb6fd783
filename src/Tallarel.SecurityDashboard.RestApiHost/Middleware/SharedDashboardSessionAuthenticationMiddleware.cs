/*
 * Reads the SessionId request header and, when it is non-empty, resolves the shared dashboard
 * identity for it. It marks the request's origin as SharedDashboardLink and stores the identity in
 * the OWIN context for later code. Without the header the request passes on unchanged.
 */
using Castle.Windsor;
using Microsoft.Owin;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.RestApi;
using System.Threading.Tasks;

namespace Tallarel.SecurityDashboard.RestApiHost.Middleware
{
    public sealed class SharedDashboardSessionAuthenticationMiddleware : BaseMiddleware
    {
        public SharedDashboardSessionAuthenticationMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override Task Invoke(IOwinContext context)
        {
            var container = GetContainer(context);
            // Resolved on every request, even when no SessionId header is present.
            var sharedPreviewSessionResolver = container.Resolve<ISharedDashboardIdentityResolver>();

            var sessionId = context.Request.Headers["SessionId"];
            if (!string.IsNullOrEmpty(sessionId))
            {
                var sharedPreviewSession = sharedPreviewSessionResolver.Resolve(sessionId);
                // Origin is set to SharedDashboardLink whatever Resolve returned, including a null
                // session.
                container.Resolve<IOriginContext>().Origin = new Origin(DomainModel.OriginType.SharedDashboardLink);
                // Later code must read this entry under the exact key string written here,
                // spelling included.
                context.Set<ISharedDashboardIdentity>("shareddashboardsesion", sharedPreviewSession);
            }

            return Next.Invoke(context);
        }
    }
}
