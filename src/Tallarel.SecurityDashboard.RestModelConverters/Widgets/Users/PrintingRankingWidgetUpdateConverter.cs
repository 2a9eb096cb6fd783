/*
 * Turns an update request for a printing ranking widget into an updater that carries only the
 * group fields that really change. Convert checks GroupType and loads the stored widget by its
 * key. It passes both the requested and the current label to the updater, then compares GroupType
 * and GroupId one at a time.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using PrintingRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.PrintingRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	internal class PrintingRankingWidgetUpdateConverter :
		IRestUpdateModelConverter<UpdatePrintingRankingWidget, BaseWidgetUpdater, Guid>
	{
		private readonly IWidgetRepository _widgetRepository;

		public PrintingRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
		{
			_widgetRepository = widgetRepository;
		}

		public BaseWidgetUpdater Convert(Guid pkey, UpdatePrintingRankingWidget restModel)
		{
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<UpdatePrintingRankingWidget>("Field GroupType is empty!"));
			// The cast needs the widget stored under pkey to be a PrintingRankingWidget; any other
			// widget type throws InvalidCastException here.
			var widget = (PrintingRankingWidget)_widgetRepository.Get(pkey);
			var convertedModel = new PrintingRankingWidgetUpdater(pkey, restModel.Label, widget.Label);
			// String inequality compares by value. A stored "Team" against an incoming "Team"
			// leaves GroupType unset on the updater, while an incoming "Site" sets it.
			if (widget.GroupType != restModel.GroupType)
			{
				convertedModel.GroupType = PropertyUpdater<String>.Update(restModel.GroupType);
			}
			// GroupId gets no emptiness check here, so any value that differs from the stored one
			// is passed on as an update.
			if (widget.GroupId != restModel.GroupId)
			{
				convertedModel.GroupId = PropertyUpdater<String>.Update(restModel.GroupId);
			}
			return convertedModel;
		}
	}
}
