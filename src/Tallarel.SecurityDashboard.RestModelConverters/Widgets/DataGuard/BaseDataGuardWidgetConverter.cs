/*
 * Turns a DataGuard widget update request into an updater that holds only what changed. Convert
 * first checks the requested map and then loads the stored widget by key. The subclass builds its
 * updater from the new and stored labels, and map and sort values are set only where they differ
 * from the stored ones. Unchanged fields stay unset on the updater.
 */
namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard
{
    using System;
    using Tallarel.Core.Domain;
    using Tallarel.nVision.Web.Exceptions;
    using Tallarel.nVision.Web.RestApi.Converters;
    using Tallarel.SecurityDashboard.Dashboard;
    using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
    using Tallarel.SecurityDashboard.nVision.Proxy.Data;
    using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
    using Vision.Web.PropertyUpdater;
    using BaseDataGuardWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.BaseDataGuardWidget;
    internal abstract class BaseDataGuardWidgetConverter<TUpdateWidget, TDomainModelWidget, TWidgetUpdater>: IRestUpdateModelConverter<TUpdateWidget, BaseWidgetUpdater, Guid> where TUpdateWidget : BaseUpdateDataGuardWidget where TDomainModelWidget : BaseDataGuardWidget
        where TWidgetUpdater : BaseDataGuardWidgetUpdater
    {
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IWidgetRepository _widgetRepository;

        /// <summary>
        /// Map id 0 is accepted without asking the atlas tree service whether the map exists.
        /// </summary>
        private const int AtlasMapId = 0;


        protected BaseDataGuardWidgetConverter(IWidgetRepository widgetRepository, IDevicesAtlasTreeService devicesAtlasTreeService)
        {
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _widgetRepository = widgetRepository;
        }

        public BaseWidgetUpdater Convert(Guid pKey, TUpdateWidget restModel)
        {
            Require.IsTrue(restModel.MapId == AtlasMapId || _devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                () => new ArgumentException<TUpdateWidget>("Map not found!"));

            // The cast throws InvalidCastException if the key belongs to a widget of another type.
            var old = (TDomainModelWidget) _widgetRepository.Get(pKey);
            var updater = CreateUpdater(pKey, restModel.Label, old.Label);

            if (old.MapId != restModel.MapId)
            {
                updater.MapId = PropertyUpdater<int>.Update(restModel.MapId);
            }

            // The sort field is compared through GetSortField, so a stored 2 and a requested 2
            // leave SortField unset.
            if (old.SortField != restModel.GetSortField())
            {
                updater.SortField = PropertyUpdater<int>.Update(restModel.GetSortField());
            }

            return updater;
        }

        protected abstract TWidgetUpdater CreateUpdater(Guid id, string newLabel, string oldLabel);
    }
}
