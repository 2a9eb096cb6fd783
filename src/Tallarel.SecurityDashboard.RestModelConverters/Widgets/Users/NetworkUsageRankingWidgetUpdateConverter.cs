/*
 * Creates an updater for a network usage ranking widget after checking that GroupType is non-empty
 * and loading the stored widget by its key. The labels go to the updater constructor as new and
 * old values. GroupType, GroupId and SortingColumn are each set only when the request's value
 * differs from the stored one, so unchanged fields stay untouched.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;
using Tallarel.SecurityDashboard.RestModels.Widget.Users;
using Tallarel.Vision.Web.PropertyUpdater;
using NetworkUsageRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Users.NetworkUsageRankingWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.Users
{
    internal class NetworkUsageRankingWidgetUpdateConverter :
        IRestUpdateModelConverter<UpdateNetworkUsageRankingWidget, BaseWidgetUpdater, Guid>
    {
        private readonly IWidgetRepository _widgetRepository;

        public NetworkUsageRankingWidgetUpdateConverter(IWidgetRepository widgetRepository)
        {
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pkey, UpdateNetworkUsageRankingWidget restModel)
        {
            // Checked before the lookup, so an empty GroupType never causes a repository read.
            Require.IsTrue<ArgumentException<UpdateNetworkUsageRankingWidget>>(!string.IsNullOrEmpty(restModel.GroupType),
                () => new ArgumentException<UpdateNetworkUsageRankingWidget>("Field GroupType is empty!"));

            // A widget of any other kind under this key makes the cast throw InvalidCastException.
            var widget = (NetworkUsageRankingWidget) _widgetRepository.Get(pkey);
            var updater = new NetworkUsageRankingWidgetUpdater(pkey, restModel.Label,
                widget.Label);

                if (widget.GroupType != restModel.GroupType)
                {
                    updater.GroupType = PropertyUpdater<string>.Update(restModel.GroupType);
                }
                if (widget.GroupId != restModel.GroupId)
                {
                    updater.GroupId = PropertyUpdater<string>.Update(restModel.GroupId);
                }
                // SortingColumn is compared with its own != operator, and a differing value is
                // wrapped in a PropertyUpdater of the SortingColumn type.
                if (widget.SortingColumn != restModel.SortingColumn)
                {
                    updater.SortingColumn = PropertyUpdater<SortingColumn>.Update(restModel.SortingColumn);
                }
            return updater;
        }
    }
}
