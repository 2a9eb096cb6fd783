/*
 * Serves the calling user's own record. After the authentication check, it reads the caller's id
 * from the origin context, loads that user through the user service and returns the presenter's
 * REST model. No id is taken from the request.
 */
using System.Web.Http;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.Users;
using NSwag.Annotations;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
	/// <summary>
	///     Used for controlling users
	/// </summary>
	[RoutePrefix("users")]
	[SwaggerResponse(System.Net.HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(System.Net.HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class UserController : ApiController
	{
		/// <summary>
		/// Gives the origin of the current request; its User.Id identifies the caller.
		/// </summary>
		private readonly IOriginContext _originContext;
		private readonly IPresenter<User, RestModels.Users.User> _userPresenter;
		private readonly IUserService _userService;

		public UserController(IPresenter<User, RestModels.Users.User> userPresenter, IOriginContext originContext, IUserService userService)
		{
			_userPresenter = userPresenter;
			_originContext = originContext;
			_userService = userService;
		}

		#region User actions

		/// <summary>
		///     Get current user
		/// </summary>
		[HttpGet]
		[Route("me")]
		[SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestModels.Users.User), Description = "User")]
		public IHttpActionResult GetMe()
		{
			// Runs before the origin context is read, so an unauthenticated request never reaches
			// the user lookup.
			this.RequireAuthentication();

			// Because the id comes from the origin context, the route takes no parameters and no
			// other user's record can be requested.
			var user = _userService.Get(_originContext.Origin.User.Id);

			return Ok(_userPresenter.Present(user));
		}

		#endregion
	}
}
