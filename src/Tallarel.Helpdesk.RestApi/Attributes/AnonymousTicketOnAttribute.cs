/*
 * Gates an endpoint on the anonymous-ticket setting. The check runs as an async Web API
 * authorization filter. The filter reads the state from ILocalSettingsService, resolved from the
 * request's container, and rejects the request unless that state is On. Only after the check
 * passes, and only when ClearOrigin is set, does it replace the container's IOriginContext origin
 * with an anonymous one.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.HelpDesk.Domain.Model.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Extensions;

namespace Tallarel.Helpdesk.RestApi.Attributes
{
	public class AnonymousTicketOnAttribute : AuthorizationFilterAttribute
	{
		public bool ClearOrigin { get; set; }

		public override async Task OnAuthorizationAsync(HttpActionContext actionContext, CancellationToken cancellationToken)
		{
			// Any state other than On, not just Off, throws before the origin is touched. When the
			// filter returns normally, no response is set and the request goes on to the action.
			if (await actionContext.GetContainer().Resolve<ILocalSettingsService>().GetAnonymousTicketState() != AnonymousTicketStateEnum.On)
			{
				throw new MethodNotAllowedException();
			}
			if (ClearOrigin)
			{
				// The origin is set on the request's container, so later code resolving
				// IOriginContext in this request sees an Anonymous origin.
				actionContext.GetContainer().Resolve<IOriginContext>().Origin = new Origin(OriginType.Anonymous);
			}
		}
	}
}
