/*
 * Builds an updater for a stored violation registry widget that holds only the group fields the
 * request changes. The incoming GroupType must be non-empty. The stored widget is then loaded by
 * pkey, and its label, group type and group id are compared with the request. The updater receives
 * both labels and only the group properties whose values differ.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using ViolationRegistryWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.ViolationRegistryWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	internal class ViolationRegistryWidgetUpdateConverter :
		IRestUpdateModelConverter<UpdateViolationRegistryWidget, BaseWidgetUpdater, Guid>
	{
		private readonly IWidgetRepository _widgetRepository;

		public ViolationRegistryWidgetUpdateConverter(IWidgetRepository widgetRepository)
		{
			_widgetRepository = widgetRepository;
		}

		public BaseWidgetUpdater Convert(Guid pkey, UpdateViolationRegistryWidget restModel)
		{
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<UpdateViolationRegistryWidget>("Field GroupType is empty!"));
			// Requires the stored widget under pkey to be a ViolationRegistryWidget; a widget of
			// another type makes this cast throw InvalidCastException.
			var widget = (ViolationRegistryWidget)_widgetRepository.Get(pkey);
			var convertedModel = new ViolationRegistryWidgetUpdater(pkey, restModel.Label, widget.Label);
			// A stored "Team" and an incoming "Team" compare equal by value, so GroupType is left
			// unset; an incoming "Site" is set on the updater.
			if (widget.GroupType != restModel.GroupType)
			{
				convertedModel.GroupType = PropertyUpdater<String>.Update(restModel.GroupType);
			}
			// Only GroupType is checked for emptiness, so an empty GroupId that differs from the
			// stored one is still set as an update.
			if (widget.GroupId != restModel.GroupId)
			{
				convertedModel.GroupId = PropertyUpdater<String>.Update(restModel.GroupId);
			}
			return convertedModel;
		}
	}
}
