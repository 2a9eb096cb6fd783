/*
 * Answers a "most productive users" request. It collects user ids from one group, or from every
 * user when no group is given, and asks the productivity service for their data between the
 * request's day-converted dates. It sorts the rows by productivity index, highest first, keeps the
 * first Take rows and maps each one through the injected presenter into the response's Data list.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;

using ModelDto = Tallarel.BusinessView.DomainModel;
using Response = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Domain = Tallarel.BusinessView.Domain;

using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.BusinessView.Utils;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Productivity;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView
{
	public class ProductivityUsersMostProductiveIndexHandler : IHandle<IRequest>
	{
		private readonly IHandlePresenter<UserProductivitySummary, ProductivityUsersMostProductivityIndexModel> _presenter;
		private readonly IProductivityServiceCore _productivityServiceCore;
		private readonly IGroupsService _groupsService;
		private readonly IUserService _userService;

		public ProductivityUsersMostProductiveIndexHandler(IGroupsService groupsService, IProductivityServiceCore productivityServiceCore, IUserService userService, IHandlePresenter<UserProductivitySummary, ProductivityUsersMostProductivityIndexModel> presenter)
		{
			_groupsService = groupsService;
			_productivityServiceCore = productivityServiceCore;
			_userService = userService;
			_presenter = presenter;
		}

		public IResponse Handle(IRequest request)
		{
			// A direct cast, so a request of any other type throws InvalidCastException before any
			// service is called.
			var req = (ProductivityUsersMostProductiveModel)request;

			List<int> machines;

			// A null GroupId means no group filter, so the ids come from every user the user
			// service returns.
			if (req.GroupId != null)
				machines = _groupsService.GetUsersInGroup(req.GroupId.Value)
					.Select(x => x.Id).ToList();
			else
				machines = _userService.GetUsers().Select(x => x.Id).ToList();

			var fromDate = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.From);
			var toDate = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.To);

			// Result blocks until the service task finishes. Example: indexes 0.9, 0.4 and 0.7
			// with Take 2 give 0.9 then 0.7. A Take of zero or below gives an empty Data list.
			var result = _productivityServiceCore.GetUsersProductivityDataInDateRange(null, machines, fromDate, toDate).Result
				.OrderByDescending(x => x.ProductivityIndex)
				.Take(req.Take)
				.ToList()
				.Select(_presenter.Present)
				.ToList();

			return new ProductivityUsersMostProductivityIndex { Data = result };
		}
	}
}
