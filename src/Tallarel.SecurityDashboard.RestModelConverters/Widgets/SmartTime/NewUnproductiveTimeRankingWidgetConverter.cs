/*
 * Turns a request for a new unproductive time ranking widget into a domain widget. Convert runs
 * the base class checks, requires a group id, and confirms that id among all local user groups
 * before it builds anything. Only then is the widget made, with a fresh Guid and the dashboard
 * loaded by its id. The dashboard repository and widget factory go to the base class; the group
 * repository is kept here for the group check.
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
using UnproductiveTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime.UnproductiveTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.SmartTime
{
    /// <summary>
    /// Builds a new unproductive time ranking widget, requiring a group id that matches an existing
    /// local user group.
    /// </summary>
    public class NewUnproductiveTimeRankingWidgetConverter : BaseWidgetConverter,
        IRestModelConverter<NewUnproductiveTimeRankingWidget, UnproductiveTimeRankingWidget>
    {
        /// <summary>
        /// Read only in Convert, to confirm the requested group exists; nothing else from the group
        /// is copied.
        /// </summary>
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public NewUnproductiveTimeRankingWidgetConverter(IDashboardRepository dashboardRepository,
            IWidgetFactory widgetFactory, ILocalUserGroupRepository localUserGroupRepository) : base(
            dashboardRepository, widgetFactory)
        {
            _localUserGroupRepository = localUserGroupRepository;
        }

        public UnproductiveTimeRankingWidget Convert(NewUnproductiveTimeRankingWidget restModel)
        {
            ValidateGeneralData(restModel);

            // The nullable GroupId must be present before the group is looked up.
            Require.IsTrue(restModel.GroupId.HasValue,
                () => new ArgumentException<NewUnproductiveTimeRankingWidget>("GroupId is required",
                    ExceptionType.Undefined));
            
            // All local user groups are read and one must carry this id, else creation fails.
            Require.IsTrue(_localUserGroupRepository.GetAll().Any(g => g.Id == restModel.GroupId),
                () => new ArgumentException<NewUnproductiveTimeRankingWidget>("Group not found!",
                    ExceptionType.Undefined));
            
            // GetValueOrDefault cannot fall back to 0 here, since HasValue was required above.
            // Unlike the productivity ranking widget, no sorting option is set.
            var widget = new UnproductiveTimeRankingWidget
            {
                Id = Guid.NewGuid(),
                Label = restModel.Label,
                Column = restModel.Column,
                Row = restModel.Row,
                Dashboard = _dashboardRepository.Get(restModel.DashboardId),
                GroupId = restModel.GroupId.GetValueOrDefault()
            };

            // The widget is returned without being stored by this method.
            return widget;
        }
    }
}
