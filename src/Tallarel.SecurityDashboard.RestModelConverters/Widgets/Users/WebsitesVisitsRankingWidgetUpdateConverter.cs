/*
 * Builds an updater for a stored websites-visits ranking widget, holding only the values the
 * request changes. After checking that GroupType is non-empty, it loads the stored widget by pkey
 * and passes both the new and the current label to the updater. It then compares the website
 * category, group type and group id one by one, and sets a property only where the values differ.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using System;
using WebsitesVisitsRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.WebsitesVisitsRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
	internal class WebsitesVisitsRankingWidgetUpdateConverter :
		IRestUpdateModelConverter<UpdateWebsitesVisitsRankingWidget, BaseWidgetUpdater, Guid>
	{
		private readonly IWidgetRepository _widgetRepository;
		public WebsitesVisitsRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
		{
			_widgetRepository = widgetRepository;
		}

		public BaseWidgetUpdater Convert(Guid pkey, UpdateWebsitesVisitsRankingWidget restModel)
		{
			Require.IsTrue(!String.IsNullOrEmpty(restModel.GroupType), () => new ArgumentException<UpdateWebsitesVisitsRankingWidget>("Field GroupType is empty!"));
			// The stored widget under pkey must be a WebsitesVisitsRankingWidget; if it has
			// another type, this cast throws InvalidCastException.
			var widget = (WebsitesVisitsRankingWidget)_widgetRepository.Get(pkey);
			var convertedModel = new WebsitesRankingWidgetUpdater(pkey, restModel.Label, widget.Label);
			// WebsiteCategory is compared as received, with no null-to-empty step. A stored ""
			// against an incoming null counts as different, so the updater gets Update(null).
			if (widget.WebsiteCategory != restModel.WebsiteCategory)
			{
				convertedModel.WebsiteCategory = PropertyUpdater<String>.Update(restModel.WebsiteCategory);
			}
			if (widget.GroupType != restModel.GroupType)
			{
				convertedModel.GroupType = PropertyUpdater<String>.Update(restModel.GroupType);
			}
			// GroupId is compared but never checked for emptiness or against the group service, so
			// any differing value, including "", becomes an update.
			if (widget.GroupId != restModel.GroupId)
			{
				convertedModel.GroupId = PropertyUpdater<String>.Update(restModel.GroupId);
			}
			return convertedModel;
		}
	}
}
