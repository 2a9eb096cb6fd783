/*
 * Returns license information to any authenticated caller by running a license query through the
 * unit of work and converting the result into its REST model.
 */
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Utils.Settings.License;
using Tallarel.Core.Domain.Query.Settings.License;
using Tallarel.SecurityDashboard.Application;
using NSwag.Annotations;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
	[RoutePrefix("license")]
	[SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class LicenseController : ApiController
	{
		private readonly IUnitOfWork _unitOfWork;

		public LicenseController(IUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		[HttpGet]
		[Route("")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(LicenseInfo), Description = "LicenseInfo")]
		public async Task<IHttpActionResult> Get()
		{
			this.RequireAuthentication();

			// The query takes no parameters, and the unit of work runs it asynchronously, typed by
			// both the query and its result model.
			var result = await _unitOfWork.GetQueryResult<LicenseInfoQuery, Core.Domain.Model.Courier.Settings.License.LicenseModel>(new LicenseInfoQuery());

			// ToRestModel maps the domain license model to the LicenseInfo shape declared for this
			// response.
			return Ok(result.ToRestModel());
		}
	}
}
