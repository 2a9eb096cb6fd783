/*
 * Records on the request's origin context that the caller is a user, copying the authenticated
 * user's id, deleted flag and user name.
 */
using System.Threading.Tasks;
using Microsoft.Owin;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.RestApi;
using Tallarel.nVision.Web.RestApi.Extensions;
using Tallarel.nVision.Web.RestApiHost.Middleware;

namespace Tallarel.BusinessView.RestApiHost.Middleware
{
    public sealed class RestUserContextMiddleware : BaseMiddleware
    {
        public RestUserContextMiddleware(OwinMiddleware next)
            : base(next)
        {
        }

        public override Task Invoke(IOwinContext context)
        {
            var userIdentity = context.GetUserIdentity<UserIdentity>();
            // When no identity is found, the origin context is left unchanged and the request
            // still continues.
            if (userIdentity != null)
            {
                // IOriginContext is resolved from the container that GetContainer returns for this
                // context.
                var userContext = GetContainer(context).Resolve<IOriginContext>();
                userContext.Origin = new Origin(OriginType.User)
                {
                    User = new UserOrigin
                    {
                        Id = userIdentity.User.Id,
                        Deleted = userIdentity.User.Deleted,
                        UserName = userIdentity.User.UserName
                    }
                };
            }

            // The next middleware runs in both cases.
            return Next.Invoke(context);
        }
    }
}
