/*
 * When the request carries a UserIdentity, loads that user through IUserService and records a User
 * origin with the user's id and deleted flag in the request's IOriginContext. A request without an
 * identity leaves the origin untouched. Either way the next middleware is invoked.
 */
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.RestApi;
using Tallarel.SecurityDashboard.Users;
using System.Threading.Tasks;
using Microsoft.Owin;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.SecurityDashboard.RestApiHost.Middleware
{
    public sealed class RestUserContextMiddleware : BaseMiddleware
    {
        public RestUserContextMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override Task Invoke(IOwinContext context)
        {
            var identity = context.GetUserIdentity<UserIdentity>();
            if (identity != null)
            {
                var container = GetContainer(context);
                IOriginContext originContext = container.Resolve<IOriginContext>();
                // Id and Deleted are taken from the user loaded by identity.User.Id, not from the
                // identity object, so they reflect what the user service returns.
                var user = container.Resolve<IUserService>().Get(identity.User.Id);
                originContext.Origin = new Origin(OriginType.User)
                {
                    User = new UserOrigin()
                    {
                        Deleted = user.Deleted,
                        Id = user.Id
                    }
                };
            }

            return Next.Invoke(context);
        }
    }
}
