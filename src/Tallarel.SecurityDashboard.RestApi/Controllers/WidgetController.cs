/*
 * Exposes the REST endpoints under "widgets" that create, update, move, reposition and delete
 * dashboard widgets, return a widget and its data, and list the lookups used when configuring
 * widgets: group trees, the devices atlas tree, application and website groups, devices and
 * helpdesk categories. Every action authenticates first. Editing actions need a signed-in user,
 * stage their change through the widget service, then persist it with one SaveChanges call on the
 * unit of work. Widget reads and data reads also accept a shared dashboard session, but only for
 * widgets on that session's dashboard. Data reads build an ordering object and pass it with the
 * widget to the data facade, and the presenter facade maps domain objects to REST models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.NSwag.SwaggerPolymorphicSchema;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Filters.Devices;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Devices;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Widget;
using Tallarel.SecurityDashboard.nVision.Proxy;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Tallarel.SecurityDashboard.RestApi.Serialization;
using Tallarel.SecurityDashboard.RestModels;
using Tallarel.SecurityDashboard.RestModels.QueryParams;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.Configuration;
using Tallarel.SecurityDashboard.RestModelConverters;
using NSwag.Annotations;
using ApplicationGroup = Tallarel.SecurityDashboard.DomainModel.nVision.ApplicationGroup;
using Widget = Tallarel.SecurityDashboard.DomainModel.Dashboard.Widget;
using WebsiteGroup = Tallarel.SecurityDashboard.nVision.Proxy.WebsiteGroup;
using CategoriesTree = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk.CategoriesTree;
using Device = Tallarel.SecurityDashboard.RestModels.Widget.Configuration.Device;
using GroupNode = Tallarel.SecurityDashboard.nVision.Proxy.CourierApi.GroupNode;
using GroupNodeWithParent = Tallarel.SecurityDashboard.nVision.Proxy.CourierApi.GroupNodeWithParent;
using GroupsContainer = Tallarel.SecurityDashboard.nVision.Proxy.CourierApi.GroupsContainer;
using UpdateWidget = Tallarel.SecurityDashboard.RestModels.Widget.UpdateWidget;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
    /// <summary>
    /// The class-level SwaggerResponse attributes document the 401 and 500 results for every
    /// action, so each action lists only its own success responses.
    /// </summary>
    [RoutePrefix("widgets")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class WidgetController : ApiController
    {
        /// <summary>
        /// Turns a posted NewWidget into a domain Widget. AddNew reads the Id of the new widget
        /// from the object this converter returns.
        /// </summary>
        private readonly RestModelConverters.IRestModelConverter<NewWidget, Widget> _newWidgetConverter;
        /// <summary>
        /// Converts a WidgetPositionUpdate, which bundles the route id with the posted position,
        /// into the updater that UpdatePosition hands to the widget service.
        /// </summary>
        private readonly RestModelConverters.IRestModelConverter<WidgetPositionUpdate, WidgetPositionUpdater> _widgetPositionUpdaterConverter;
        /// <summary>
        /// Produces widget data from a widget and an ordering object. GetWidgetData and
        /// GetMapWidgetData are its callers in this controller.
        /// </summary>
        private readonly IWidgetDataServiceFacade _widgetDataServiceFacade;
        /// <summary>
        /// Maps domain objects to REST models for Get, the application and website group lists and
        /// the device page.
        /// </summary>
        private readonly IPresenterFacade _presenterFacade;
        private readonly IWidgetService _widgetService;
        private readonly IWidgetOrderingConverter _widgetOrderingConverter;
        /// <summary>
        /// Service calls only stage changes. Nothing is persisted until an action calls
        /// SaveChanges, and only the editing actions call it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly INVisionGroupsService _nVisionGroupsService;
        private readonly IDevicesAtlasTreeService _devicesAtlasTreeService;
        private readonly IApplicationGroupRepository _applicationGroupRepository;
        private readonly IWebsitesRankingRemoteModule _websitesRankingRemoteModule;
        private readonly IDeviceRepository _deviceRepository;
        /// <summary>
        /// Unlike the other converters, this one receives the route id together with the body, and
        /// it yields a BaseWidgetUpdater rather than a Widget.
        /// </summary>
        private readonly IRestUpdateModelConverter<UpdateWidget, BaseWidgetUpdater, Guid> _updateWidgetConverter;
        private readonly ICategoriesDataService _categoriesDataService;

        /// <summary>
        /// All dependencies are injected and stored as they are. The constructor checks none of
        /// them, so a null one surfaces only when an action uses it.
        /// </summary>
        public WidgetController(
            RestModelConverters.IRestModelConverter<NewWidget, Widget> newWidgetConverter,
            RestModelConverters.IRestModelConverter<WidgetPositionUpdate, WidgetPositionUpdater> widgetPositionUpdaterConverter,
            IWidgetService widgetService,
            IPresenterFacade presenterFacade,
            IWidgetDataServiceFacade widgetDataServiceFacade,
            IWidgetOrderingConverter widgetOrderingConverter,
            INVisionGroupsService nVisionGroupsService,
            IDevicesAtlasTreeService devicesAtlasTreeService,
            IApplicationGroupRepository   applicationGroupRepository,
            IWebsitesRankingRemoteModule websitesRankingRemoteModule,
            IDeviceRepository deviceRepository,
            ICategoriesDataService categoriesDataService,
            IRestUpdateModelConverter<UpdateWidget, BaseWidgetUpdater, Guid> updateWidgetConverter,
            IUnitOfWork unitOfWork)
        {
            _newWidgetConverter = newWidgetConverter;
            _widgetPositionUpdaterConverter = widgetPositionUpdaterConverter;
            _widgetService = widgetService;
            _unitOfWork = unitOfWork;
            _widgetDataServiceFacade = widgetDataServiceFacade;
            _widgetOrderingConverter = widgetOrderingConverter;
            _nVisionGroupsService = nVisionGroupsService;
            _devicesAtlasTreeService = devicesAtlasTreeService;
            _applicationGroupRepository = applicationGroupRepository;
            _websitesRankingRemoteModule = websitesRankingRemoteModule;
            _presenterFacade = presenterFacade;
            _deviceRepository = deviceRepository;
            _updateWidgetConverter = updateWidgetConverter;
            _categoriesDataService = categoriesDataService;
        }

        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, typeof(ResponseId<Guid>), Description = "Widget id")]
        public IHttpActionResult AddNew([FromBody][SwaggerPolymorphicRequest] NewWidget newWidget)
        {
            this.RequireAuthentication();

            // When the request names a widget to replace, the old widget is deleted before the new
            // one is added. The single SaveChanges below commits both changes together.
            if (newWidget.ReplacedWidgetId.HasValue)
            {
                _widgetService.Delete(newWidget.ReplacedWidgetId.Value);
            }

            // Conversion runs after the delete has been staged. If it throws, SaveChanges is never
            // reached and nothing is persisted.
            var widget = _newWidgetConverter.Convert(newWidget);

            _widgetService.Add(widget);
            _unitOfWork.SaveChanges();

            // Responds 201 Created with the new widget's Id in a ResponseId body. Content does not
            // set a Location header.
            return Content(HttpStatusCode.Created, new ResponseId<Guid> { Id = widget.Id });
        }

        [HttpPut]
        [Route("{id:guid}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateWidget([FromUri] Guid id, [FromBody][SwaggerPolymorphicRequest] UpdateWidget updateWidget)
        {
            this.RequireAuthentication();

            var widget = _updateWidgetConverter.Convert(id, updateWidget);

            // The route id is assigned after conversion, so it overrides any Id the converter or
            // body supplied. The URL, not the body, decides which widget gets updated.
            widget.Id = id;

            _widgetService.Update(widget);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPatch]
        [Route("{id:guid}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult MoveWidget([FromUri] Guid id, [FromBody] WidgetMoveModel updateWidget)
        {
            this.RequireAuthentication();

            // Moves the widget to the dashboard, row and column given in the body. This action
            // does no range or existence checks on them itself.
            _widgetService.MoveWidgetToAnotherDashboard(id, updateWidget.DashboardId, updateWidget.Row, updateWidget.Column);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("{id:guid}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(WidgetModel), Description = "WidgetModel")]
        [SwaggerPolymorphicResponse(typeof(WidgetModel), HttpStatusCode.OK)]
        public IHttpActionResult Get([FromUri] Guid id)
        {
            // Reading a widget accepts either a user bearer token or a shared dashboard password,
            // unlike the editing endpoints, which need a signed-in user; a share link's session
            // reads only the widgets of its own dashboard.
            var authentication = this.RequireSharedDashboardOrUserAuthentication();

            var widget = _widgetService.Get(id);
            // The || short-circuits, so the cast to SharedDashboardIdentity happens only when
            // there is no user identity. If the session has no dashboard, ?. yields null, the
            // comparison is false and UnauthorizedException is thrown, exactly as for a widget on
            // another dashboard. The widget is loaded before this check runs.
            Require.IsTrue<UnauthorizedException>(authentication.UserIdentity != null ||
                widget.Dashboard.Id == ((SharedDashboardIdentity)authentication.SharedDashboardIdentity).Session.Dashboard?.Id,
                () => new UnauthorizedException());

            // The presenter mapping is chosen by the two type arguments. The polymorphic Swagger
            // attribute above documents WidgetModel polymorphically.
            var widgetModel = _presenterFacade.Present<Widget, WidgetModel>(widget);

            return Ok(widgetModel);
        }

        [HttpPost]
        [Route("{id:guid}/position")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdatePosition([FromUri] Guid id, [FromBody] WidgetPosition update)
        {
            this.RequireAuthentication();

            // Combines the route id with the posted position so the converter receives both in one
            // object.
            var newUpdate = new WidgetPositionUpdate(id, update);

            _widgetService.Update(_widgetPositionUpdaterConverter.Convert(newUpdate));

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpDelete]
        [Route("{widgetId}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult Delete(Guid widgetId)
        {
            this.RequireAuthentication();

            // Uses the same service call AddNew uses for replacement, then commits it. The route
            // has no guid constraint, but the value must still bind to the Guid parameter.
            _widgetService.Delete(widgetId);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("{id:guid}/data")]
        [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Required user bearer token or dashboard password authentication")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(object), Description = "Return multi-variant response depend on widget type")]
        [SwaggerVariantResponse("Response for UpcomingSLAMetricWarningsWidget", typeof(UpcomingSLAMetricWarningsResponseWrapper), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for LatestTicketsWithExceedMetricWidget", typeof(LatestTicketsWithExceedMetricResponseWrapper), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for EventsViewerWidget", typeof(AlertsGeneratedWidgetDataService.AlertsGeneratedWidgetItem[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ApplicationsUsageByActivityTimeRankingWidget", typeof(ApplicationUsageRanking[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for MapWidget", typeof(MapData), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for PrintingRankingWidget", typeof(PrintingRankingDataService.PrintingRankingWidgetItem[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for AntivirusWidget", typeof(AntivirusData[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for BitLockerWidget", typeof(BitLockerData[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for CounterWidget", typeof(CounterData[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for FirewallWidget", typeof(FirewallData[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ApplicationsUsageByTotalTimeRankingWidget", typeof(ApplicationsUsageByTotalTimeRankingDataService.ProcessUsageRanking[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for HardwareConfigurationChangesWidget", typeof(HardwareConfigurationChangesDataService.HardwareChanges[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for NetworkUsageRankingWidget", typeof(NetworkUsageRankingDataService.NetworkUsageRankingModel[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for NewestTicketsWidget", typeof(NewestUnclosedTickets), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for OldestTicketsWidget", typeof(OldestUnclosedTickets), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ProductivityRankingWidget - variant 1", typeof(ProductivityUsersMostUnProductivityIndex), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ProductivityRankingWidget - variant 2", typeof(ProductivityUsersMostProductivityIndex), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for RecentFileOperationsWidget", typeof(RecentFileOperationsDataService.RecentFileOperationsModel[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for RecentlyConnectedDevicesWidget", typeof(RecentlyConnectedDevicesDataService.RecentlyConnectedDevicesModel[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for RecentlyDetectedDevicesWidget", typeof(RecentlyDetectedDevicesWidgetDataService.RecentlyDetectedDeviceModel[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ResourcesChangesWidget", typeof(ResourcesChangesDataService.ResourceChanges[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ServiceResponseTimeWidget", typeof(CounterData[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for SoftwareConfigurationChangesWidget", typeof(SoftwareConfigurationChangesDataService.SoftwareChanges[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UnclosedTicketsStatisticsWidget - variant 1", typeof(UnclosedTicketStatisticsByPriority), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UnclosedTicketsStatisticsWidget - variant 2", typeof(UnclosedTicketStatisticsByStatus), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UnclosedTicketsStatisticsWidget - variant 3", typeof(UnclosedTicketStatisticsByCategory), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UnproductiveTimeRankingWidget", typeof(ProductivityUsersMostUnProductivityTime), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for ViolationRegistryWidget", typeof(ViolationRegistryDataService.ViolationRegistryModel[]), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for WebsitesVisitsRankingWidget", typeof(RowsContainer<WebsiteRanking>), HttpStatusCode.OK)]

        public IHttpActionResult GetWidgetData([FromUri] Guid id, [FromUri]string order = null)
        {
            // Same access rule as Get: a user may read any widget's data, while a shared dashboard
            // session may read only data for widgets on its own dashboard.
            var authentication = this.RequireSharedDashboardOrUserAuthentication();

            var widget = _widgetService.Get(id);
            Require.IsTrue<UnauthorizedException>(authentication.UserIdentity != null ||
                widget.Dashboard.Id == ((SharedDashboardIdentity)authentication.SharedDashboardIdentity).Session.Dashboard?.Id,
                () => new UnauthorizedException());

            // The converter receives the widget together with the optional order string, which
            // stays null when the query omits it. The ordering object it returns is what the
            // facade uses.
            var orderings = _widgetOrderingConverter.Convert(widget, order);

            // The widget is passed by ref, so the facade may replace the local reference. Only the
            // returned data is sent, and its shape depends on the widget type, as the variant
            // responses above document.
            var data = _widgetDataServiceFacade.GetData(ref widget, orderings);

            return Ok(data);
        }

        [HttpGet]
        [Route("map/{id:guid}/data")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(object), Description = "Map widget data")]
        [SwaggerVariantResponse("Response for MapWidget", typeof(MapData), HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Required user bearer token or dashboard password authentication")]
        public IHttpActionResult GetMapWidgetData([FromUri] Guid id, int minMapWidth, int minMapHeight, int maxMapWidth, int maxMapHeight)
        {
            var authentication = this.RequireSharedDashboardOrUserAuthentication();

            var widget = _widgetService.Get(id);
            Require.IsTrue<UnauthorizedException>(authentication.UserIdentity != null ||
                widget.Dashboard.Id == ((SharedDashboardIdentity)authentication.SharedDashboardIdentity).Session.Dashboard?.Id,
                () => new UnauthorizedException());

            // Map data uses its own ordering built from the four size bounds instead of an order
            // string. For example, minMapWidth=200 and maxMapWidth=800 are copied unchanged into
            // MinMapWidth 200 and MaxMapWidth 800. The ints have no defaults, so Web API selects
            // this action only when all four are bound.
            var orderings = new MapWidgetOrdering
            {
                MinMapWidth = minMapWidth,
                MinMapHeight = minMapHeight,
                MaxMapWidth = maxMapWidth,
                MaxMapHeight = maxMapHeight
            };

            var data = _widgetDataServiceFacade.GetData(ref widget, orderings);

            return Ok(data);
        }

        [HttpGet]
        [Route("groups/root")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupNode), Description = "GroupNode")]
        public IHttpActionResult GetNVisionGroupsTree()
        {
            this.RequireAuthentication();

            // The literal route "groups/root" takes precedence over "groups/{groupType}" in
            // attribute routing, so "root" never reaches the overload below as a group type.
            var result = _nVisionGroupsService.GetUsersGroupsTreeRoot();

            return Ok(result);
        }

        [HttpGet]
        [Route("groups/{groupType}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupNode), Description = "GroupNode")]
        public IHttpActionResult GetNVisionGroupsTree([FromUri]string groupType)
        {
            this.RequireAuthentication();

            // Passes null as the group id, so the service receives only the group type. The
            // two-argument overload below passes the id taken from the route instead.
            var result = _nVisionGroupsService.GetUsersGroupNodes(groupType, null);

            return Ok(result);
        }

        [HttpGet]
        [Route("groups/{groupType}/{groupId}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupNode), Description = "GroupNode")]
        public IHttpActionResult GetNVisionGroupsTree([FromUri]string groupType, [FromUri]string groupId)
        {
            this.RequireAuthentication();

            var result = _nVisionGroupsService.GetUsersGroupNodes(groupType, groupId);

            return Ok(result);
        }

        [HttpGet]
        [Route("groups/path/{groupType}/{groupId}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupsContainer), Description = "GroupsContainer")]
        public IHttpActionResult GetNVisionGroupsTreePath([FromUri]string groupType, [FromUri]string groupId)
        {
            this.RequireAuthentication();

            // The extra literal "path" segment keeps this route separate from
            // "groups/{groupType}/{groupId}". The service returns the result as a GroupsContainer.
            var result = _nVisionGroupsService.GetUsersGroupPath(groupType, groupId);

            return Ok(result);
        }

        [HttpGet]
        [Route("groups/search")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupNodeWithParent[]), Description = "GroupsContainer")]
        public IHttpActionResult GetNVisionGroupsByName([FromUri] string name)
        {
            this.RequireAuthentication();

            // "search" is a literal segment, so it wins over "groups/{groupType}". The name comes
            // from the query string and is passed on unchanged, null included.
            var result = _nVisionGroupsService.SearchGroups(name);

            return Ok(result);
        }

        [HttpGet]
        [Route("atlas")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AtlasTreeNode), Description = "AtlasTreeNode")]
        public IHttpActionResult GetNVisionAtlasTree()
        {
            this.RequireAuthentication();

            // Returns the devices atlas tree as the service builds it; no user- or query-specific
            // input is passed.
            var result = _devicesAtlasTreeService.GetDevicesAtlasTree();

            return Ok(result);
        }

        [HttpGet]
        [Route("applications/groups")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IEnumerable<Tallarel.SecurityDashboard.RestModels.Widget.Configuration.ApplicationGroup>), Description = "IEnumerable<RestModels.Widget.Configuration.ApplicationGroup>")]
        public IHttpActionResult GetApplicationGroups()
        {
            this.RequireAuthentication();

            // ToList loads every application group before mapping. The Select is deferred, so each
            // group is presented while the response is serialized, not inside this method.
            var applicationGroups = _applicationGroupRepository.GetAll().ToList().Select(a =>
            {
                return _presenterFacade.Present<ApplicationGroup, Tallarel.SecurityDashboard.RestModels.Widget.Configuration.ApplicationGroup>(a);
            });

            return Ok(applicationGroups);
        }

        [HttpGet]
        [Route("websites/groups")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IEnumerable<Tallarel.SecurityDashboard.RestModels.Widget.Configuration.WebsiteGroup>), Description = "IEnumerable<RestModels.Widget.Configuration.WebsiteGroup>")]
        public IHttpActionResult GetWebsiteGroups()
        {
            this.RequireAuthentication();

            // The remote call runs here, before Ok. Mapping each category's Items to the REST
            // WebsiteGroup is deferred, as in GetApplicationGroups.
            var result = _websitesRankingRemoteModule.GetWebPagesCategories().Items.Select(g =>
            {
                return _presenterFacade.Present<WebsiteGroup, Tallarel.SecurityDashboard.RestModels.Widget.Configuration.WebsiteGroup>(g);
            });

            return Ok(result);
        }

        [HttpGet]
        [Route("devices")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Device), Description = "Device")]
        [SwaggerDefaultValue("offset", "0")]
        [SwaggerDefaultValue("limit", "10")]
        public IHttpActionResult GetDevicesOnMap([FromUri] DeviceOnMapSpecyficationQueryParams queryParams)
        {
            this.RequireAuthentication();

            // When queryParams is null, an empty query object is used instead of converting the
            // bound parameters.
            var query = (queryParams == null)
                ? new GetCollectionQueryParams<DeviceOnMapSpecification, DeviceOrdering>()
                : queryParams.Convert();

            // A missing filter or order falls back to a new default instance, so the repository
            // always receives a filter set and an order.
            DeviceOnMapSpecification filter = query.Filter ?? new DeviceOnMapSpecification();
            DeviceOrdering ordering = query.Order ?? new DeviceOrdering();

            // The repository returns devices matching the filters in the requested order.
            // PaginationResult is built from that sequence using the query's offset and limit.
            var result = new PaginationResult<Tallarel.SecurityDashboard.DomainModel.nVision.Device>(
                _deviceRepository.Get(filter.AsEnumerableFilters(), ordering.AsOrder()), query.Offset, query.Limit);

            // Cast applies the presenter to each device of the page result, producing REST Device
            // models.
            var resultRest = result.Cast(d => _presenterFacade.Present<Tallarel.SecurityDashboard.DomainModel.nVision.Device, Device>(d));

            return Ok(resultRest);
        }


        [HttpGet]
        [Route("categories/tree")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IResponse), Description = "IResponse")]
        public IHttpActionResult GetCategoriesTree()
        {
            this.RequireAuthentication();

            // Returns the helpdesk categories tree from the categories data service as is, with no
            // mapping through the presenter facade.
            var result = _categoriesDataService.GetCategoriesTree();

            return Ok(result);
        }
    }
}
