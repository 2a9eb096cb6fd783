/*
 * Checks a request to add a ranking widget of application usage by total time, then builds the
 * matching domain widget from it. Convert first runs the shared checks from BaseWidgetConverter
 * and then its own group checks. Only after these pass does it copy the request fields onto a new
 * widget. That widget is linked to the dashboard loaded through the inherited dashboard
 * repository.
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
using ApplicationsUsageByTotalTimeRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ApplicationsUsageByTotalTimeRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	public class NewApplicationsUsageByTotalTimeRankingWidgetConverter : BaseWidgetConverter,
		IRestModelConverter<NewApplicationsUsageByTotalTimeRankingWidget, ApplicationsUsageByTotalTimeRankingWidget>
	{
		/// <summary>
		/// Group lookup used here only to confirm that the requested group exists before a widget
		/// refers to it.
		/// </summary>
		private readonly INVisionGroupsService _nVisionGroupsService;

		public NewApplicationsUsageByTotalTimeRankingWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService)
			: base(dashboardRepository, widgetFactory)
		{
			_nVisionGroupsService = nVisionGroupsService;
		}

		public ApplicationsUsageByTotalTimeRankingWidget Convert(NewApplicationsUsageByTotalTimeRankingWidget restModel)
		{
			ValidateGeneralData(restModel);
			// GroupType is checked before the group lookup on the next line, so GetGroup is never
			// called with a null or empty group type.
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<NewApplicationsUsageByTotalTimeRankingWidget>("Field GroupType is empty!"));
			Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null, () => new ArgumentException<NewApplicationsUsageByTotalTimeRankingWidget>("Group not found!"));
			// Each call creates a new Guid, so converting the same request twice gives two
			// distinct widgets. A missing ApplicationCategory is stored as an empty string: null
			// becomes "", while "Games" stays "Games".
			var applicationsUsageByTotalTimeRankingWidget = new ApplicationsUsageByTotalTimeRankingWidget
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
			return applicationsUsageByTotalTimeRankingWidget;
		}
	}
}
