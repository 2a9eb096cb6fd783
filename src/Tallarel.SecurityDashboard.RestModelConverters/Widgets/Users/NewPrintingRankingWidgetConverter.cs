/*
 * Creates a new printing ranking widget from a creation request. Convert runs the base class's
 * general-data checks, then requires a non-empty GroupType. It then asks the groups service for
 * the group named by that type and GroupId, and fails if none comes back. The widget is built with
 * a fresh Guid, the request's label and layout, the dashboard fetched by id, and the group pair
 * copied as given.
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
using PrintingRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.PrintingRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
    public class NewPrintingRankingWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewPrintingRankingWidget, PrintingRankingWidget>
    {
        /// <summary>
        /// This service resolves groups by a type string and an id, and is used only for the
        /// existence check.
        /// </summary>
        private readonly INVisionGroupsService _nVisionGroupsService;

        public NewPrintingRankingWidgetConverter(IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService) : base(dashboardRepository,
            widgetFactory)
        {
            _nVisionGroupsService = nVisionGroupsService;
        }

        public PrintingRankingWidget Convert(NewPrintingRankingWidget restModel)
        {
            ValidateGeneralData(restModel);

            // A null or empty GroupType is rejected here, so GetGroup is never called with one.
            Require.IsTrue(!string.IsNullOrEmpty(restModel.GroupType),
                () => new ArgumentException<NewPrintingRankingWidget>("Field GroupType is empty!",
                    ExceptionType.Undefined));

            // A group is identified by the pair of type and id together, and a null result fails
            // the request.
            Require.IsTrue(
                _nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null,
                () => new ArgumentException<NewPrintingRankingWidget>("Group not found!",
                    ExceptionType.Undefined));

            // The Id is new for each call, so converting the same request twice yields two
            // distinct widgets.
            var widget = new PrintingRankingWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                GroupId = restModel.GroupId,
                GroupType = restModel.GroupType
            };

            return widget;
        }
    }
}
