/*
 * Checks a request to add a violation registry widget and builds the domain widget from it. After
 * the base class's general checks, the group type must be present and the group service must find
 * the group. Then the label, column, row, dashboard and group fields are copied onto a new widget
 * with a new Guid.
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
using ViolationRegistryWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ViolationRegistryWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	public class NewViolationRegistryWidgetConverter : BaseWidgetConverter,
		IRestModelConverter<NewViolationRegistryWidget, ViolationRegistryWidget>
	{
		/// <summary>
		/// Used only to confirm that the requested group exists.
		/// </summary>
		private readonly INVisionGroupsService _nVisionGroupsService;

		public NewViolationRegistryWidgetConverter(IDashboardRepository dashboardRepository, IWidgetFactory widgetFactory, INVisionGroupsService nVisionGroupsService)
			: base(dashboardRepository, widgetFactory)
		{
			_nVisionGroupsService = nVisionGroupsService;
		}

		public ViolationRegistryWidget Convert(NewViolationRegistryWidget restModel)
		{
			ValidateGeneralData(restModel);
			// Placed before the lookup so that GetGroup never receives a null or empty GroupType.
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<NewViolationRegistryWidget>("Field GroupType is empty!"));
			Require.IsTrue(_nVisionGroupsService.GetGroup(restModel.GroupType, restModel.GroupId) != null, () => new ArgumentException<NewViolationRegistryWidget>("Group not found!"));
			// Unlike the application ranking converters, this one copies no category. Only the
			// placement, the dashboard and the group identity are set.
			var violationRegistryWidget = new ViolationRegistryWidget
			{
				Id = Guid.NewGuid(),
				Label = restModel.Label,
				Column = restModel.Column,
				Row = restModel.Row,
				Dashboard = _dashboardRepository.Get(restModel.DashboardId),
				GroupId = restModel.GroupId,
				GroupType = restModel.GroupType,
			};
			return violationRegistryWidget;
		}
	}
}
