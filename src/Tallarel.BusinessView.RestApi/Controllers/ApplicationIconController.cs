/*
 * Serves a stored icon as raw bytes under the "app-icons" route. The icon comes from the
 * application service or the website service, depending on the parsed type segment of the URL.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.Exceptions;
using NSwag.Annotations;
using System.Web.Http.Results;

namespace Tallarel.BusinessView.RestApi.Controllers
{
	[RoutePrefix("app-icons")]
	[SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class ApplicationIconController : ApiController
	{
		private readonly IApplicationService _applicationService;
		private readonly IWebsiteService _websiteService;

		public ApplicationIconController(IApplicationService applicationService, IWebsiteService websiteService)
		{
			_applicationService = applicationService;
			_websiteService = websiteService;
		}

		[HttpGet]
		[Route("{appType}/{applicationId}")]
		public IHttpActionResult GetAll([FromUri] int applicationId, [FromUri] string appType)
		{
			UnifiedApplicationType filter;
			// Enum.TryParse is case-sensitive in this overload and also accepts numeric strings,
			// so a number in the type segment can parse as a type.
			if(!Enum.TryParse(appType, out filter))
			{
				throw new ArgumentException<UnifiedApplicationType>("Cannot parse to application type");
			}

			// Any parsed value other than Application is looked up as a website, so every other enum
			// member goes to the website service.
			ApplicationIcon icon = filter == UnifiedApplicationType.Application ? _applicationService.GetIcon(applicationId): _websiteService.GetIcon(applicationId);

			// CreateResponse with no arguments gives a 200 response. Its body is a stream over the
			// icon's byte array, labelled with the stored content type.
			var response = Request.CreateResponse();
			response.Content = new System.Net.Http.StreamContent(new System.IO.MemoryStream(icon.Content));
			response.Content.Headers.ContentType = new MediaTypeHeaderValue(icon.ContentType);
			// ResponseMessageResult sends the built message as is, so Web API content negotiation
			// does not reformat the bytes.
			return new ResponseMessageResult(response);
		}
	}
}
