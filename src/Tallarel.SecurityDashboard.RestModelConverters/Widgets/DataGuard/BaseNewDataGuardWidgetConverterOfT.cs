/*
 * Turns a new-widget REST request into a new DataGuard domain widget of the type picked by the
 * generic arguments. Convert runs the inherited general validation first. It then checks the
 * requested map against the atlas tree service unless the id is AtlasMapId. Finally it builds the
 * widget with a new Guid and the dashboard loaded by DashboardId. Subclasses only fix the two type
 * arguments.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestModels.Widget.DataGuard;
using Tallarel.SecurityDashboard.Widgets;
using BaseDataGuardWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard.BaseDataGuardWidget;

namespace Tallarel.SecurityDashboard.RestModelConverters.Widgets.DataGuard;

public class BaseNewDataGuardWidgetConverter<TRestNewWidget, TDomainModelWidget> : BaseWidgetConverter,
    IRestModelConverter<TRestNewWidget, TDomainModelWidget>
    where TRestNewWidget : BaseNewDataGuardWidget
    where TDomainModelWidget : BaseDataGuardWidget, new()
{
    /// <summary>
    /// Map id that Convert accepts without asking the tree service: MapId 0 skips the lookup, while
    /// MapId 12 must pass CheckIfMapExists.
    /// </summary>
    private const int AtlasMapId = 0;

    private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;

    public BaseNewDataGuardWidgetConverter(IDashboardRepository dashboardRepository,
        IWidgetFactory widgetFactory, IDevicesAtlasTreeService devicesAtlasTreeService)
        : base(dashboardRepository, widgetFactory)
    {
        _devicesAtlasTreeService = devicesAtlasTreeService;
    }

    public TDomainModelWidget Convert(TRestNewWidget restModel)
    {
        ValidateGeneralData(restModel);

        if (restModel.MapId != AtlasMapId)
        {
            Require.IsTrue(_devicesAtlasTreeService.CheckIfMapExists(restModel.MapId),
                () => new ArgumentException<TRestNewWidget>("Map not found!"));
        }

        // The new() constraint is what allows this initializer. Each call draws a new Guid, so
        // converting the same request twice gives two distinct widgets.
        var domainModel = new TDomainModelWidget
        {
            Id = Guid.NewGuid(),
            Label = restModel.Label,
            Column = restModel.Column,
            Row = restModel.Row,
            Dashboard = _dashboardRepository.Get(restModel.DashboardId),
            MapId = restModel.MapId,
            SortField = restModel.GetSortField()
        };

        return domainModel;
    }
}
