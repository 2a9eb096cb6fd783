/*
 * Finds the users with the most unproductive time in a date range. It gathers ids from a group or
 * from all users and loads their productivity summaries for the range after converting both ends
 * to days. It keeps the largest UnProductiveTime values, up to Limit, and maps each one through
 * the injected presenter. It mirrors the unproductive-index handler except for the sort key, the
 * sort direction and the count field.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Productivity;
using Tallarel.BusinessView.Users;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using Tallarel.BusinessView.Utils;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.nVision.Web.DomainCore;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Productivity;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView
{
    public class ProductivityUsersMostUnProductiveTimeHandler : IHandle<IRequest>
    {
        private readonly IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityTimeModel> _presenter;
        private readonly IProductivityServiceCore _productivityServiceCore;
        private readonly IGroupsService _groupsService;
        private readonly IUserService _userService;

        public ProductivityUsersMostUnProductiveTimeHandler(IGroupsService groupsService,
            IProductivityServiceCore productivityServiceCore,
            IUserService userService,
            IHandlePresenter<UserProductivitySummary, ProductivityUsersMostUnProductivityTimeModel> presenter)
        {
            _groupsService = groupsService;
            _productivityServiceCore = productivityServiceCore;
            _userService = userService;
            _presenter = presenter;
        }

        public IResponse Handle(IRequest request)
        {
            // Any other request type throws InvalidCastException.
            var req = (EventHub.Model.Request.SecurityDashboard.ProductivityUsersMostUnProductivityTime)request;

            System.Collections.Generic.List<int> ids;
            if (req.GroupId.HasValue)
                ids = _groupsService.GetUsersInGroup(req.GroupId.Value).Select(x => x.Id).ToList();
            else
                ids = _userService.GetUsers().Select(x => x.Id).ToList();

            // Both ends go through the same conversion, so whatever day boundary DateTimeHelper
            // applies holds for From and To alike.
            var from = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.From);
            var to = DateTimeHelper.ConvertDateTimeFromUtcToDay(req.To);

            // Result blocks on the task and rethrows a failure as AggregateException. Descending
            // order ranks the largest time first: times 30, 90 and 60 with Limit 2 give 90 then
            // 60. Equal times keep the service's order, since OrderByDescending is stable.
            var productivity = _productivityServiceCore.GetUsersProductivityDataInDateRange(null, ids, from, to)
                .Result
                .OrderByDescending(x => x.UnProductiveTime)
                .Take(req.Limit)
                .ToList();

            var result = productivity.Select(_presenter.Present).ToList();

            return new ProductivityUsersMostUnProductivityTime { Data = result };
        }
    }

}
