/*
 * Creates a new website-visits ranking widget from a creation request. Convert runs the base
 * class's general-data checks, requires a non-empty GroupType, and requires that the groups
 * service returns a group for that type and GroupId. The widget is then built with a fresh Guid,
 * the request's label and layout, the dashboard fetched by id, the group pair, and the requested
 * website category.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.SecurityDashboard.Widgets;
using WebsitesVisitsRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.WebsitesVisitsRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
    public class NewWebsitesVisitsRankingWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewWebsitesVisitsRankingWidget, WebsitesVisitsRankingWidget>
    {
        /// <summary>
        /// This service resolves groups by a type string and an id, and is used only for the
        /// existence check.
        /// </summary>
        private readonly INVisionGroupsService _nVisionGroupsService;

        public NewWebsitesVisitsRankingWidgetConverter(IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService) : base(dashboardRepository,
            widgetFactory)
        {
            _nVisionGroupsService = nVisionGroupsService;
        }

        public WebsitesVisitsRankingWidget Convert(NewWebsitesVisitsRankingWidget restModel)
        {
            ValidateGeneralData(restModel);

            // A null or empty GroupType is rejected before the group lookup.
            Require.IsTrue(!string.IsNullOrEmpty(restModel.GroupType),
                () => new ArgumentException<NewWebsitesVisitsRankingWidget>("Field GroupType is empty!",
                    ExceptionType.Undefined));

            // A null result from the groups service for this type and id pair fails the request.
            Require.IsTrue(
                _nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null,
                () => new ArgumentException<NewWebsitesVisitsRankingWidget>("Group not found!",
                    ExceptionType.Undefined));

            // DisplayRange is fixed at 10 for every new widget and does not come from the request.
            // WebsiteCategory is copied as given and is not checked.
            var widget = new WebsitesVisitsRankingWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                DisplayRange = 10,
                GroupId = restModel.GroupId,
                GroupType = restModel.GroupType,
                WebsiteCategory = restModel.WebsiteCategory
            };

            return widget;
        }
    }
}
