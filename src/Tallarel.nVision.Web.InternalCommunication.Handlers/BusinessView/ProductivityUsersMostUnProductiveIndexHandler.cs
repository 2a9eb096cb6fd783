/*
 * Finds the least productive users for a date range. It collects user ids from one group or from
 * all users, then loads their productivity summaries for the range after converting both ends to
 * days. It keeps the lowest ProductivityIndex values and turns each one into a response model
 * through the injected presenter. The four services arrive through the constructor and are only
 * read afterward.
 */
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Productivity;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Utils;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView
{
    public class ProductivityUsersMostUnProductiveIndexHandler : IHandle<IRequest>
    {
        private readonly IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityIndexModel> _presenter;
        private readonly IProductivityServiceCore _productivityServiceCore;
        private readonly IGroupsService _groupsService;
        private readonly IUserService _userService;
        public ProductivityUsersMostUnProductiveIndexHandler(IGroupsService groupsService,
            IProductivityServiceCore productivityServiceCore,
            IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityIndexModel> presenter,
            IUserService userService)
        {
            _groupsService = groupsService;
            _productivityServiceCore = productivityServiceCore;
            _userService = userService;
            _presenter = presenter;
        }

        public IResponse Handle(IRequest request)
        {
            // A request of any other type throws InvalidCastException here.
            var req = (EventHub.Model.Request.SecurityDashboard.ProductivityUsersMostUnProductiveModel)request;

            System.Collections.Generic.List<int> ids;
            // With no GroupId, the ranking covers every user the user service returns.
            if (req.GroupId.HasValue)
                ids = _groupsService.GetUsersInGroup(req.GroupId.Value).Select(x => x.Id).ToList();
            else
                ids = _userService.GetUsers().Select(x => x.Id).ToList();

            var from = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.From);
            var to = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.To);

            // Result blocks until the task finishes, and a failed task throws AggregateException.
            // Ascending order puts the lowest index first: indices 0.8, 0.2 and 0.5 with Take 2
            // give 0.2 then 0.5. A Take of zero or less yields an empty list.
            var productivity = _productivityServiceCore.GetUsersProductivityDataInDateRange(null, ids, from, to)
                .Result
                .OrderBy(x => x.ProductivityIndex)
                .Take(req.Take)
                .ToList();

            // The presenter runs over the sorted list in order, so the response keeps the ranking.
            var usersProductivity = productivity.Select(_presenter.Present).ToList();

            return new ProductivityUsersMostUnProductivityIndex {Data = usersProductivity};
        }
    }
}
