/*
 * Turns a request to create a network usage ranking widget into a new domain widget. Convert first
 * runs the base-class checks on the shared fields. It then requires a non-empty GroupType and a
 * group the groups service can find. Only then does it build the widget with a fresh Guid, the
 * dashboard loaded by id, and the requested sorting column.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.SecurityDashboard.Widgets;
using NetworkUsageRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.NetworkUsageRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	/// <summary>
	/// Builds a network usage ranking widget for an existing group, keeping the requested sorting
	/// column.
	/// </summary>
	public class NewNetworkUsageRankingWidgetConverter : BaseWidgetConverter,
	IRestModelConverter<NewNetworkUsageRankingWidget, NetworkUsageRankingWidget>
	{
		/// <summary>
		/// Used only to confirm that the requested group exists before the widget is built.
		/// </summary>
		private readonly INVisionGroupsService _nVisionGroupsService;

		public NewNetworkUsageRankingWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService)
			: base(dashboardRepository, widgetFactory)
		{
			_nVisionGroupsService = nVisionGroupsService;
		}

		public NetworkUsageRankingWidget Convert(NewNetworkUsageRankingWidget restModel)
		{
			// Runs first, so a request with bad common fields fails before the groups service is
			// called.
			ValidateGeneralData(restModel);
			// Must precede the lookup so GetGroup never receives an empty type.
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<NewNetworkUsageRankingWidget>("Field GroupType is empty!"));
			// A network ranking widget can only be created for a group the groups service returns;
			// a null result rejects the request.
			Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null, () => new ArgumentException<NewNetworkUsageRankingWidget>("Group not found!"));
			// SortingColumn is copied without checks, and no ApplicationCategory is set, unlike
			// the application ranking converters.
			var networkUsageRankingWidget = new NetworkUsageRankingWidget
			{
				Id = Guid.NewGuid(),
				Label = restModel.Label,
				Column = restModel.Column,
				Row = restModel.Row,
				Dashboard = _dashboardRepository.Get(restModel.DashboardId),
				GroupId = restModel.GroupId,
				GroupType = restModel.GroupType,
				SortingColumn = restModel.SortingColumn
			};
			return networkUsageRankingWidget;
		}
	}
}
