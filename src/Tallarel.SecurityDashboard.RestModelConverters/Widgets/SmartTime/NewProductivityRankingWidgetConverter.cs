/*
 * Creates a new productivity ranking widget from a creation request. Convert runs the base class's
 * general-data checks, then requires a GroupId that matches an existing local user group. It then
 * fills the widget with a fresh Guid, the request's layout fields, the dashboard fetched by id,
 * the group and the sorting order. The widget is returned to the caller and is not stored here.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.SecurityDashboard.Users.Groups;
using Tallarel.SecurityDashboard.Widgets;
using ProductivityRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime.ProductivityRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.SmartTime
{
    /// <summary>
    /// The _dashboardRepository field and ValidateGeneralData come from BaseWidgetConverter.
    /// </summary>
    public class NewProductivityRankingWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewProductivityRankingWidget, ProductivityRankingWidget>
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public NewProductivityRankingWidgetConverter(IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory, ILocalUserGroupRepository localUserGroupRepository) : base(dashboardRepository,
            widgetFactory)
        {
            _localUserGroupRepository = localUserGroupRepository;
        }

        public ProductivityRankingWidget Convert(NewProductivityRankingWidget restModel)
        {
            ValidateGeneralData(restModel);

            // GroupId is nullable in the request, and a missing value is rejected before any
            // lookup.
            Require.IsTrue(restModel.GroupId.HasValue,
                () => new ArgumentException<NewProductivityRankingWidget>("GroupId is required",
                    ExceptionType.Undefined));

            // Every local group is loaded and scanned for the id, so the cost grows with the
            // number of groups.
            Require.IsTrue(_localUserGroupRepository.GetAll().Any(g => g.Id == restModel.GroupId),
                () => new ArgumentException<NewProductivityRankingWidget>("Group not found!",
                    ExceptionType.Undefined));
            
            // Because GroupId was required earlier, GetValueOrDefault always yields the requested
            // id and never the default.
            var widget = new ProductivityRankingWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                GroupId = restModel.GroupId.GetValueOrDefault(),
                ProductivitySorting = restModel.ProductivitySorting
            };

            return widget;
        }
    }
}
