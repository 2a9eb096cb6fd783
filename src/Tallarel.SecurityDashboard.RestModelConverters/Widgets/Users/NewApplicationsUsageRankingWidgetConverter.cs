/*
 * Checks a request to add a ranking widget of application usage by activity time and produces the
 * domain widget for it. The shared general checks from BaseWidgetConverter run first. Next the
 * group type must be non-empty, and the group service must find the requested group. After that
 * the request's label, placement, group and category are copied onto a new widget. The widget is
 * attached to the dashboard fetched by DashboardId.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.SecurityDashboard.Widgets;
using ApplicationsUsageByActivityTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ApplicationsUsageByActivityTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	public class NewApplicationsUsageRankingWidgetConverter : BaseWidgetConverter,
		IRestModelConverter<NewApplicationsUsageByActivityTimeRankingWidget, ApplicationsUsageByActivityTimeRankingWidget>
	{
		/// <summary>
		/// Consulted only to prove that the GroupType and GroupId pair names an existing group.
		/// </summary>
		private readonly INVisionGroupsService _nVisionGroupsService;

		public NewApplicationsUsageRankingWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService)
			: base(dashboardRepository, widgetFactory)
		{
			_nVisionGroupsService = nVisionGroupsService;
		}

		public ApplicationsUsageByActivityTimeRankingWidget Convert(NewApplicationsUsageByActivityTimeRankingWidget restModel)
		{
			ValidateGeneralData(restModel);
			// This check must stay ahead of the lookup, because it keeps a null or empty GroupType
			// away from GetGroup.
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<NewApplicationsUsageByActivityTimeRankingWidget>("Field GroupType is empty!"));
			Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null, () => new ArgumentException<NewApplicationsUsageByActivityTimeRankingWidget>("Group not found!"));
			// Every conversion gets a new Guid as the widget Id. A null ApplicationCategory is
			// turned into "" so the widget never holds null there, while a value such as "Games"
			// is kept as is.
			var applicationsUsageByActivityTimeRankingWidget = new ApplicationsUsageByActivityTimeRankingWidget
			{
				Id = Guid.NewGuid(),
				Label = restModel.Label,
				Column = restModel.Column,
				Row = restModel.Row,
				Dashboard = _dashboardRepository.Get(restModel.DashboardId),
				GroupId = restModel.GroupId,
				GroupType = restModel.GroupType,
				ApplicationCategory = restModel.ApplicationCategory ?? string.Empty
			};
			return applicationsUsageByActivityTimeRankingWidget;
		}
	}
}
