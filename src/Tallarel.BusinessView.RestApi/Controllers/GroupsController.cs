/*
 * Exposes Web API endpoints under user-groups for reading groups, members, subgroups, parent
 * groups, productivity figures and application or website usage, and for adding, listing and
 * deleting a group's activity exceptions. Every action except GetAll first authenticates the
 * caller, then asks the productivity access service whether that user may see the target group. It
 * then fills in missing query parameters, calls a domain service or repository, and maps the
 * domain result to REST models through an injected presenter or extension method, often wrapped in
 * a PaginationResult built from Offset and Limit. Only the add and delete actions write,
 * committing through the shared unit of work after the service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.Domain.Model.Users.Rest;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Filters;
using Tallarel.BusinessView.RestApi.Models;
using Tallarel.BusinessView.RestModels.ActivityExceptions;
using Tallarel.BusinessView.RestModels.Utility;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Controllers
{
    /// <summary>
    /// Every action route is relative to this prefix, so "{id}/users" answers
    /// user-groups/{id}/users. The class-level Swagger responses add 401 and 500 to the
    /// documentation of every action, on top of each action's own entries.
    /// </summary>
    [RoutePrefix("user-groups")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class GroupsController : ApiController
    {
        /// <summary>
        /// Each typed presenter converts one domain type into one REST resource and is used by the
        /// action or actions that return that resource. The generic facade _presenter covers the
        /// one place where no typed presenter is injected.
        /// </summary>
        private readonly IPresenter<ActivityException, BusinessView.RestModels.Resources.ActivityExceptions.ActivityException> _activityExceptionPresenter;
        private readonly IActivityExceptionsService _activityExceptionsService;
        private readonly IPresenter<UnifiedApplicationInUserGroup, BusinessView.RestModels.Resources.Groups.ApplicationInGroup> _applicationInGroupPresenter;
        private readonly Applications.IApplicationService _applicationService;
        private readonly IPresenter<Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel, Tallarel.BusinessView.RestModels.Application.ApplicationStatisticsModel> _applicationStatisticsPresenter;
        private readonly IPresenter<CategoryUsageRatio, Tallarel.BusinessView.RestModels.Resources.Categories.CategoryUsage> _categoryUsagePresenter;
        private readonly IPresenter<Tallarel.BusinessView.DomainModel.Productivity.GroupProductivityInTimeUnit, Tallarel.BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroupForDay> _groupProductivityInTimeUnitPresenter;
        private readonly IPresenter<Tallarel.BusinessView.DomainModel.Productivity.GroupProductivitySummary, Tallarel.BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroup> _groupProductivitySummaryPresenter;
        /// <summary>
        /// The groups service supplies group details, group members and membership details, and it
        /// is also handed to group specifications before their filters are built.
        /// </summary>
        private readonly IGroupsService _groupsService;
        /// <summary>
        /// The repository is read directly for child and parent groups and for the existence check
        /// in GetUsersInGroup. Those reads bypass the groups service.
        /// </summary>
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        /// <summary>
        /// The generic presenter facade is used only by GetGroupProductivitySummary, which names
        /// the source and target types explicitly at the call.
        /// </summary>
        private readonly IPresenterFacade _presenter;
        private readonly IPresenter<Tallarel.BusinessView.DomainModel.UnifiedApplicationUsageGroupDaily, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsForGroup> _unifiedApplicationsForGroupPresenter;
        private readonly UnifiedApplications.IUnifiedApplicationsService _unifiedApplicationsService;
        private readonly IPresenter<Tallarel.BusinessView.UnifiedApplications.Domain.UnifiedApplicationsTimeOfUseResponse, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse> _unifiedApplicationsTimeOfUseResponsePresenter;
        private readonly IPresenter<Tallarel.BusinessView.UnifiedApplications.Domain.UnifiedApplicationsTimeSpentResponse, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse> _unifiedApplicationsTimeSpentResponsePresenter;
        /// <summary>
        /// SaveChanges is called on this unit of work only in AddApplicationException and
        /// DeleteApplicationException, the only actions here that change data.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly Productivity.IUserGroupProductivityService _userGroupProductivityService;
        /// <summary>
        /// Every action except GetAll gates its work on HasUserAccessToGroup from this service,
        /// passing either identity.User or a user reloaded through _userService.
        /// </summary>
        private readonly Application.Groups.IUserProductivityAccessService _userProductivityAccessService;
        private readonly IPresenter<Tallarel.BusinessView.DomainModel.UserProductivitySummary, Tallarel.BusinessView.RestModels.Resources.Productivity.UserProductivitySummary> _userProductivitySummaryPresenter;
        private readonly Users.IUserService _userService;

        /// <summary>
        /// Receives every collaborator by injection and stores each one unchanged in its readonly
        /// field, with no null checks or other logic.
        /// </summary>
        public GroupsController(
            IGroupsService groupsService,
            Users.IUserService userService,
            Productivity.IUserGroupProductivityService userGroupProductivityService,
            IActivityExceptionsService activityExceptionsService,
            Application.Groups.IUserProductivityAccessService userProductivityAccessService,
            IPresenterFacade presenter,
            IPresenter<CategoryUsageRatio, Tallarel.BusinessView.RestModels.Resources.Categories.CategoryUsage> categoryUsagePresenter,
            IPresenter<Tallarel.BusinessView.DomainModel.Productivity.GroupProductivityInTimeUnit, Tallarel.BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroupForDay> groupProductivityInTimeUnitPresenter,
            ILocalUserGroupRepository localUserGroupRepository,
            Applications.IApplicationService applicationService,
            IPresenter<Tallarel.BusinessView.DomainModel.DTO.Applications.ApplicationStatisticsModel, Tallarel.BusinessView.RestModels.Application.ApplicationStatisticsModel> applicationStatisticsPresenter,
            IPresenter<ActivityException, BusinessView.RestModels.Resources.ActivityExceptions.ActivityException> activityExceptionPresenter,
            IPresenter<UnifiedApplicationInUserGroup, BusinessView.RestModels.Resources.Groups.ApplicationInGroup> applicationInGroupPresenter,
            IPresenter<Tallarel.BusinessView.DomainModel.UserProductivitySummary, Tallarel.BusinessView.RestModels.Resources.Productivity.UserProductivitySummary> userProductivitySummaryPresenter,
            IPresenter<Tallarel.BusinessView.DomainModel.Productivity.GroupProductivitySummary, Tallarel.BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroup> groupProductivitySummaryPresenter,
            IPresenter<Tallarel.BusinessView.UnifiedApplications.Domain.UnifiedApplicationsTimeOfUseResponse, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse> unifiedApplicationsTimeOfUseResponsePresenter,
            IPresenter<Tallarel.BusinessView.UnifiedApplications.Domain.UnifiedApplicationsTimeSpentResponse, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse> unifiedApplicationsTimeSpentResponsePresenter,
            IPresenter<Tallarel.BusinessView.DomainModel.UnifiedApplicationUsageGroupDaily, Tallarel.BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsForGroup> unifiedApplicationsForGroupPresenter,
            UnifiedApplications.IUnifiedApplicationsService unifiedApplicationsService,
            IUnitOfWork unitOfWork)
        {
            _groupsService = groupsService;
            _userService = userService;
            _userGroupProductivityService = userGroupProductivityService;
            _activityExceptionsService = activityExceptionsService;
            _userProductivityAccessService = userProductivityAccessService;
            _presenter = presenter;
            _categoryUsagePresenter = categoryUsagePresenter;
            _groupProductivityInTimeUnitPresenter = groupProductivityInTimeUnitPresenter;
            _localUserGroupRepository = localUserGroupRepository;
            _applicationService = applicationService;
            _applicationStatisticsPresenter = applicationStatisticsPresenter;
            _activityExceptionPresenter = activityExceptionPresenter;
            _applicationInGroupPresenter = applicationInGroupPresenter;
            _userProductivitySummaryPresenter = userProductivitySummaryPresenter;
            _groupProductivitySummaryPresenter = groupProductivitySummaryPresenter;
            _unifiedApplicationsTimeOfUseResponsePresenter = unifiedApplicationsTimeOfUseResponsePresenter;
            _unifiedApplicationsTimeSpentResponsePresenter = unifiedApplicationsTimeSpentResponsePresenter;
            _unifiedApplicationsForGroupPresenter = unifiedApplicationsForGroupPresenter;
            _unifiedApplicationsService = unifiedApplicationsService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        ///     Add exception to the group 
        /// </summary>
        /// <response code="201">NewActivityExceptionId</response>
        /// <response code="403">User has no access to group</response>
        [HttpPost]
        [Route("{groupId}/exceptions")]
        [SwaggerResponse(HttpStatusCode.Created, typeof(BusinessView.RestModels.ActivityExceptions.NewActivityExceptionId), Description = "NewActivityExceptionId")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult AddApplicationException([FromUri] int groupId,
            [FromBody] BusinessView.RestModels.ActivityExceptions.ActivityExceptionAdd activityExceptionAddModel)
        {
            // The access check runs before the body is validated. A caller without access to
            // groupId therefore gets 403 even when the body is missing or invalid.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, groupId))
            {
                // A missing body is rejected here, before the range check below reads
                // ApplicationType from it.
                Require.IsTrue(activityExceptionAddModel != null,
                    () => new Tallarel.nVision.Web.Exceptions.ArgumentException<BusinessView.RestModels.Resources.Applications.ApplicationType>("Model is empty!"));
                // Model binding can deliver a numeric enum value that has no named member, for
                // example 99. Checking membership in Enum.GetValues rejects such values, so the
                // switch only ever sees declared members.
                Require.IsTrue(Enum.GetValues(typeof(BusinessView.RestModels.Resources.Applications.ApplicationType)).Cast<BusinessView.RestModels.Resources.Applications.ApplicationType>()
                    .Contains(activityExceptionAddModel.ApplicationType), () =>
                    new Tallarel.nVision.Web.Exceptions.ArgumentException<BusinessView.RestModels.Resources.Applications.ApplicationType>("Value is out of range!"));

                // exceptionId is assigned in both branches that do not throw, which lets the
                // compiler accept its use after the switch.
                Guid exceptionId;
                // Application and website exceptions go to separate service methods that take the
                // same group id and target id. Any other declared enum member falls to the default
                // branch and is rejected with a message naming the value.
                switch (activityExceptionAddModel.ApplicationType)
                {
                    case BusinessView.RestModels.Resources.Applications.ApplicationType.Application:
                        exceptionId = _activityExceptionsService.AddApplicationActivityException(groupId,
                            activityExceptionAddModel.Id);
                        break;

                    case BusinessView.RestModels.Resources.Applications.ApplicationType.Website:
                        exceptionId = _activityExceptionsService.AddWebsiteActivityException(groupId,
                            activityExceptionAddModel.Id);
                        break;

                    default:
                        throw new Tallarel.nVision.Web.Exceptions.ArgumentException<BusinessView.RestModels.Resources.Applications.ApplicationType>(
                            $"{activityExceptionAddModel.ApplicationType} is not supported!");
                }

                // The save is reached only after a service call has returned an id. If the default
                // branch or a service call throws, nothing is committed through this unit of work.
                _unitOfWork.SaveChanges();
                // Responds with 201 Created and puts the new exception's Guid in the body as id.
                // No Location header is set.
                return Content(HttpStatusCode.Created,
                    new BusinessView.RestModels.ActivityExceptions.NewActivityExceptionId {id = exceptionId});
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Delete exception
        /// </summary>
        /// <response code="204">No content</response>
        /// <response code="403">User has no access to group</response>
        [HttpDelete]
        [Route("{groupId}/exceptions/{id}")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteApplicationException([FromUri] int groupId, [FromUri] string id)
        {
            // As in the add action, group access is checked before the exception id is examined at
            // all.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, groupId))
            {
                // Ownership is verified by loading all of this group's exceptions, using an empty
                // specification and default ordering, and searching them in memory for the given
                // id. Without this check, a caller could delete another group's exception through
                // a group they can access.
                var belongsToGroup = _activityExceptionsService.GetGroupsExceptions(groupId,
                        new BusinessView.ActivityExceptions.Filters.ActivityExceptionsSpecification().AsEnumerableFilters(),
                        new BusinessView.ActivityExceptions.Ordering.ActivityExceptionsOrdering().AsOrder())
                    .AsEnumerable()
                    .Any(e => string.Equals(e.Id.ToString(), id, StringComparison.OrdinalIgnoreCase));
                // An id that belongs to another group and an id that does not exist both get 403,
                // not 404. The caller cannot tell the two cases apart.
                if (!belongsToGroup)
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }

                // Delete receives the raw route string, which has already been matched above
                // against an exception of this group.
                _activityExceptionsService.Delete(id);
                // The deletion is persisted only by this save. The 204 response is built only
                // after it returns.
                _unitOfWork.SaveChanges();
                return StatusCode(HttpStatusCode.NoContent);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get all groups
        /// </summary>
        [HttpGet]
        [Route("")]
        [SwaggerDefaultValue("queryParams.offset", "0")]
        [SwaggerDefaultValue("queryParams.limit", "10")]
        [Tallarel.nVision.Web.NSwag.SwaggerVariantResponse.SwaggerVariantResponse("PaginationResult[GroupForAdmin]", typeof(PaginationResult<GroupForAdmin>), HttpStatusCode.OK)]
        [Tallarel.nVision.Web.NSwag.SwaggerVariantResponse.SwaggerVariantResponse("PaginationResult[GroupForEndUser]", typeof(PaginationResult<GroupForEndUser>), HttpStatusCode.OK)]
        public IHttpActionResult GetAll(
            [FromUri] GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering> queryParams)
        {
            // No group access check is made here. Non-admin callers are narrowed instead by the
            // user id passed to GetGroupDetails.
            var userIdentity = this.RequireAuthentication();
            // If the query object arrives null, a fresh one is used, so Offset and Limit take that
            // type's defaults. Filter and Order are then defaulted separately, because the object
            // may be present with either one left unset.
            queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering>();
            var filter = queryParams.Filter ?? new BusinessView.Users.Filters.GroupsSpecification();
            var order = queryParams.Order ?? new BusinessView.Users.Ordering.UserGroupDetailsOrdering();
            // The specification receives the groups service before AsEnumerableFilters is called
            // on it. The subgroup and parent-group actions keep this same order of calls.
            filter.SetGroupService(_groupsService);

            // Admins call GetGroupDetails with a null user id and get GroupForAdmin items.
            // Everyone else passes their own user id and gets GroupForEndUser items, which is why
            // two response variants are documented for this action.
            if (this.IsUserInRole(Tallarel.Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin))
            {
                // PaginationResult receives the full ordered detail collection from the service,
                // together with Offset and Limit from the query.
                var adminResult = new PaginationResult<Domain.Model.Users.Group.UserGroupDetails>(_groupsService.GetGroupDetails(filter.AsEnumerableFilters(), null, order.AsOrder()),
                    queryParams.Offset, queryParams.Limit);
                // Cast converts the paginated domain result into REST items through ToAdminRest,
                // used as a method group.
                var restResult = adminResult.Cast(GroupForAdminExtensions.ToAdminRest);
                return Ok(restResult);
            }
            else
            {
                var endUserResult = new PaginationResult<Domain.Model.Users.Group.UserGroupDetails>(
                    _groupsService.GetGroupDetails(filter.AsEnumerableFilters(), userIdentity.User.Id, order.AsOrder()), queryParams.Offset, queryParams.Limit);
                // The end-user branch differs from the admin branch only in the user id passed to
                // the service and in the ToEndUserRest mapping.
                var restResult = endUserResult.Cast(GroupForEndUserExtensions.ToEndUserRest);
                return Ok(restResult);
            }
        }

        [HttpGet]
        [Route("{groupId}/productivity/applications/{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUseResponse), Description = "UnifiedApplicationsTimeSpentResponse")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetApplicationInGroupUsage([FromUri] UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUse model)
        {
            // The route values groupId and id, and From and To from the query, all bind into the
            // single model object. Its GroupId is the value checked for access.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, model.GroupId))
            {
                // The REST model is copied field by field into the domain query type. A new field
                // on the REST model has no effect until it is also copied here.
                var response = await _unifiedApplicationsService.GetApplication(new UnifiedApplications.Domain.UnifiedApplicationsTimeOfUse
                {
                    Id = model.Id,
                    GroupId = model.GroupId,
                    From = model.From,
                    To = model.To
                });

                // The time-of-use presenter shapes the service response. GetWebsiteInGroupUsage
                // reuses this same presenter.
                return Ok(_unifiedApplicationsTimeOfUseResponsePresenter.Present(response));
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Applications in group usage
        /// </summary>
        [HttpGet]
        [Route("{groupId}/applications")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<UnifiedApplications.RestModel.UnifiedApplicationsForGroup>), Description = "PaginationResult[UnifiedApplicationsForGroup]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetApplicationsInGroupUsage([FromUri] int groupId,
            [FromUri] GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering> model)
        {
            // The full user is reloaded through the user service by the identity's id and passed
            // to the access check. Most other actions pass identity.User directly.
            var user = _userService.Get(this.RequireAuthentication().User.Id);
            // Failing access throws ForbiddenException instead of returning a 403 status result.
            // The response body therefore depends on how that exception is handled.
            Require.IsTrue<ForbiddenException>(_userProductivityAccessService.HasUserAccessToGroup(user, groupId),
                () => new ForbiddenException("User has no access to see application"));

            // Missing parameters are filled in by assigning to the bound model itself, rather than
            // to local filter and order variables as in other actions. The service still receives
            // non-null Filter and Order.
            model = model ?? new GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering>();
            if (model.Filter == null)
            {
                model.Filter = new UnifiedApplicationUsageDailySpecification();
            }

            if (model.Order == null)
            {
                model.Order = new UnifiedApplicationUsageDailyOrdering();
            }

            // Only the group id, Filter and Order reach the service. Offset and Limit are applied
            // afterwards, when the PaginationResult is built from the returned collection.
            var unifiedApplicationsForGroupsDailyUsage = await _unifiedApplicationsService.Get(groupId,
                model.Filter,model.Order);
            var paginationUsages =
                new PaginationResult<DomainModel.UnifiedApplicationUsageGroupDaily>(unifiedApplicationsForGroupsDailyUsage, model.Offset, model.Limit);
            
            // Each daily group usage item is converted by the group presenter's Present method,
            // passed as a delegate.
            var usagesRest = paginationUsages.Cast(_unifiedApplicationsForGroupPresenter.Present);
            return Ok(usagesRest);
        }

        /// <summary>
        ///     Get exceptions
        /// </summary>
        /// <response code="200">PaginationResult[ApplicationInGroup]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/exceptions/applications")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<BusinessView.RestModels.Resources.Groups.ApplicationInGroup>), Description = "PaginationResult[ApplicationInGroup]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetApplicationsWithExceptions(
            [FromUri] int groupId,
            [FromUri]
            GetCollectionQueryParams<BusinessView.UnifiedApplications.Filters.ApplicationSpecification, BusinessView.ActivityExceptions.Ordering.UnifiedApplicationInUserGroupOrdering>
                queryParams)
        {
            // Query parameters are defaulted only after access is granted, so a forbidden request
            // never builds its filter or order.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, groupId))
            {
                queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.UnifiedApplications.Filters.ApplicationSpecification, BusinessView.ActivityExceptions.Ordering.UnifiedApplicationInUserGroupOrdering>();
                var filter = queryParams.Filter ?? new BusinessView.UnifiedApplications.Filters.ApplicationSpecification();
                var order = queryParams.Order ?? new BusinessView.ActivityExceptions.Ordering.UnifiedApplicationInUserGroupOrdering();
                // The service receives two orderings: the requested ordering of applications
                // within the group, and a fresh default ApplicationOrdering as a separate
                // argument. The requested order cannot change the second one.
                var result =
                    new PaginationResult<UnifiedApplicationInUserGroup>(
                        _activityExceptionsService.GetApplicationsInGroup(groupId, filter.AsEnumerableFilters(), order.AsOrder(),
                            new BusinessView.UnifiedApplications.Ordering.ApplicationOrdering().AsOrder()), queryParams.Offset, queryParams.Limit);
                // Each UnifiedApplicationInUserGroup on the result is presented as an
                // ApplicationInGroup resource.
                var respoonse = result.Cast(_applicationInGroupPresenter.Present);
                return Ok(respoonse);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get applications usages
        /// </summary>
        [HttpGet]
        [Route("applications/usage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse), Description = "UnifiedApplicationsTimeSpentResponse")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetApplicationUsage([FromUri] UnifiedApplications.RestModel.UnifiedApplicationsTimeSpent applicationFilter)
        {
            // This route has no group segment. The group comes from the GroupId query field, and
            // that value is what the access check uses.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, applicationFilter.GroupId))
            {
                // Only From, To, ProductivityLevel and GroupId are copied into the domain query,
                // so these four fields are all that GetTimeInTopTen receives from the request.
                var applicationUsages =
                    await _unifiedApplicationsService.GetTimeInTopTen(new UnifiedApplications.Domain.UnifiedApplicationsTimeSpent
                    {
                        From = applicationFilter.From,
                        ProductivityLevel = applicationFilter.ProductivityLevel,
                        GroupId =applicationFilter.GroupId,
                        To = applicationFilter.To
                    });
                // The result goes back as a plain list of presented items, not a PaginationResult,
                // so no paging applies to this action.
                return Ok(applicationUsages
                    .AsEnumerable()
                    .Select(_unifiedApplicationsTimeSpentResponsePresenter.Present).ToList());
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get the group with specified id
        /// </summary>
        /// <response code="200">Group</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GroupForAdmin), Description = "Group")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetById([FromUri] int id)
        {
            // Access is checked before existence. A missing group that fails the access check
            // yields 403; one that passes it yields 404.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, id))
            {
                // A null return from GetUserGroupDetails is the only case turned into 404.
                var group = _groupsService.GetUserGroupDetails(id);
                if (group == null)
                {
                    return StatusCode(HttpStatusCode.NotFound);
                }

                // Every caller who passes the access check gets the admin representation, whatever
                // their role. GetAll, by contrast, chooses the shape by role.
                return Ok(group.ToAdminRest());
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get child groups for the group
        /// </summary>
        /// <response code="200">PaginationResult[Group]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{id}/subgroups")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<GroupForAdmin>), Description = "PaginationResult[Group]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetChildGroups([FromUri] int id,
            [FromUri] GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering> queryParams)
        {
            // There is no existence check for the parent id, unlike GetById and GetUsersInGroup.
            // Any group that passes the access check goes straight to the repository.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, id))
            {
                // Defaulting mirrors GetAll, including handing the specification the groups
                // service before its filters are built.
                queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering>();
                var filter = queryParams.Filter ?? new BusinessView.Users.Filters.GroupsSpecification();
                var order = queryParams.Order ?? new BusinessView.Users.Ordering.UserGroupDetailsOrdering();
                filter.SetGroupService(_groupsService);
                // The repository returns the children of id, narrowed by the filters.
                // ToUserGroupDetails converts them to detail objects using the requested order,
                // and PaginationResult then applies Offset and Limit to that result.
                var childGroups = new PaginationResult<Domain.Model.Users.Group.UserGroupDetails>(
                    _groupsService.ToUserGroupDetails(_localUserGroupRepository.GetChildGroups(id, filter.AsEnumerableFilters()),
                        order.AsOrder()), queryParams.Offset, queryParams.Limit);
                // Child groups are always shaped as GroupForAdmin, regardless of the caller's
                // role.
                var response = childGroups.Cast(GroupForAdminExtensions.ToAdminRest);
                return Ok(response);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get group's applications stats
        /// </summary>
        [HttpGet]
        [Route("{id}/applications/stats")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Tallarel.BusinessView.RestModels.Application.ApplicationStatisticsModel), Description = "ApplicationStatisticsModel")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetGroupApplicationStats([FromUri] int id, [FromUri] GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering> model)
        {
            // Same reload-then-check pattern as GetApplicationsInGroupUsage, throwing
            // ForbiddenException when access is denied.
            var user = _userService.Get(this.RequireAuthentication().User.Id);
            Require.IsTrue<ForbiddenException>(_userProductivityAccessService.HasUserAccessToGroup(user, id),
                () => new ForbiddenException("User has no access to see application"));

            // Null query objects and null Filter or Order are replaced in place, exactly as in
            // GetApplicationsInGroupUsage.
            model = model ?? new GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering>();
            if (model.Filter == null)
            {
                model.Filter = new UnifiedApplicationUsageDailySpecification();
            }

            if (model.Order == null)
            {
                model.Order = new UnifiedApplicationUsageDailyOrdering();
            }
            
            // Only Filter and Order reach the service. Offset and Limit are never read here,
            // because GetStats reduces the whole usage set to one statistics object.
            var unifiedApplicationsUsage = await _unifiedApplicationsService.Get(id, model.Filter, model.Order);
            var result = _applicationService.GetStats(unifiedApplicationsUsage);
            // A single statistics object is presented and returned, not a page.
            var response = _applicationStatisticsPresenter.Present(result);
            return Ok(response);
        }

        /// <summary>
        ///     Get exceptions
        /// </summary>
        /// <response code="200">PaginationResult[ActivityException]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/exceptions")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<BusinessView.RestModels.Resources.ActivityExceptions.ActivityException>), Description = "PaginationResult[ActivityException]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetGroupExceptions([FromUri] int groupId,
            [FromUri] GetCollectionQueryParams<BusinessView.ActivityExceptions.Filters.ActivityExceptionsSpecification, BusinessView.ActivityExceptions.Ordering.ActivityExceptionsOrdering>
                queryParams)
        {
            var userIdentity = this.RequireAuthentication();
            // GetGroupsExceptions is the same call DeleteApplicationException uses for its
            // ownership check. Here it runs with the caller's filter and order, and the result is
            // paged afterwards.
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, groupId))
            {
                queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.ActivityExceptions.Filters.ActivityExceptionsSpecification, BusinessView.ActivityExceptions.Ordering.ActivityExceptionsOrdering>();
                var filter = queryParams.Filter ?? new BusinessView.ActivityExceptions.Filters.ActivityExceptionsSpecification();
                var order = queryParams.Order ?? new BusinessView.ActivityExceptions.Ordering.ActivityExceptionsOrdering();
                // PaginationResult applies the query's Offset and Limit to the exceptions returned
                // for the group.
                var result =
                    new PaginationResult<ActivityException>(
                        _activityExceptionsService.GetGroupsExceptions(groupId, filter.AsEnumerableFilters(), order.AsOrder()),
                        queryParams.Offset, queryParams.Limit);
                var respoonse = result.Cast(_activityExceptionPresenter.Present);
                return Ok(respoonse);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get productivity summary
        /// </summary>
        /// <response code="200">ProductivitySummary</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{id}/productivity/summary")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BusinessView.RestModels.Resources.Productivity.ProductivitySummary), Description = "ProductivitySummary")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetGroupProductivitySummary([FromUri] int id, [FromUri] ProductivitySummaryQueryParams @params)
        {
            var identity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(identity.User, id))
            {
                // A null parameter object fails here with ArgumentException. The other date-range
                // actions instead substitute an empty object, which then fails the From/To check,
                // so both paths end in ArgumentException.
                Require.IsTrue<ArgumentException>(@params != null);
                // Both ends of the range are required, so a request that sends only From is
                // rejected.
                Require.IsTrue<ArgumentException>(@params.From.HasValue && @params.To.HasValue);
                // The .Value reads rely on the HasValue checks just above.
                var productivitySummary = await _userGroupProductivityService.GetUserGroupProductivitySummary(id, @params.From.Value, @params.To.Value);
                // The generic facade is used with explicit source and target types. The preview
                // action presents the result of this same service call through the typed group
                // summary presenter instead.
                var restProductivitySummary = _presenter.Present<DomainModel.Productivity.ProductivitySummary, BusinessView.RestModels.Resources.Productivity.ProductivitySummary>(productivitySummary);
                return Ok(restProductivitySummary);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get productivity summary preview.
        /// </summary>
        ///  <response code="200">List[CategoryUsage]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/productivity/summary/preview")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroup), Description = "List[CategoryUsage]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetGroupProductivitySummaryPreview([FromUri] int groupId, [FromUri] DateTimeRangeQueryParams @params)
        {
            var identity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(identity.User, groupId))
            {
                // A null parameter object is replaced with an empty one so the From/To check below
                // reports the missing dates rather than a null.
                @params = @params ?? new DateTimeRangeQueryParams();
                Require.IsTrue<ArgumentException>(@params.From.HasValue && @params.To.HasValue);
                
                // This is the same service call as GetGroupProductivitySummary with the same
                // arguments. Only the presenter differs, producing the ProductivitySummaryGroup
                // shape.
                var categoriesUsage = await _userGroupProductivityService.GetUserGroupProductivitySummary(groupId, @params.From.Value, @params.To.Value);
                var restCategoriesUsage = _groupProductivitySummaryPresenter.Present(categoriesUsage);
                return Ok(restCategoriesUsage);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get productivity timeline.
        /// </summary>
        ///  <response code="200">List[ProductivitySummaryGroupForDay]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/productivity/timeline")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(List<BusinessView.RestModels.Resources.Groups.ProductivitySummaryGroupForDay>), Description = "List[ProductivitySummaryGroupForDay]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetGroupProductivityTimeline([FromUri] int groupId, [FromUri] DateTimeRangeQueryParams @params)
        {
            var identity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(identity.User, groupId))
            {
                // A missing parameter object is defaulted and then rejected by the range check, so
                // From and To are effectively required.
                @params = @params ?? new DateTimeRangeQueryParams();
                Require.IsTrue<ArgumentException>(@params.From.HasValue && @params.To.HasValue);
                // The service result is awaited inside the parentheses before Select runs. Each
                // element is presented separately and the list is materialised with ToList before
                // it is returned.
                var productivitySummary =
                    (await _userGroupProductivityService.GetUserInGroupProductivityDayByDayTimeLine(groupId, @params.From.Value, @params.To.Value))
                    .Select(_groupProductivityInTimeUnitPresenter.Present).ToList();
                // The timeline is returned as a plain list with no pagination.
                return Ok(productivitySummary);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get categories usages for specified group
        ///     Category	| Usage		| Ratio
        ///     Social		| 100	| 0.2
        /// </summary>
        ///  <response code="200">List[CategoryUsage]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/categories/usage")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(List<BusinessView.RestModels.Resources.Categories.CategoryUsage>), Description = "List[CategoryUsage]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetGroupsCategoriesUsage([FromUri] int groupId, [FromUri] DateTimeRangeQueryParams @params)
        {
            var identity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(identity.User, groupId))
            {
                // Same defaulting and range validation as the other date-range actions.
                @params = @params ?? new DateTimeRangeQueryParams();
                Require.IsTrue<ArgumentException>(@params.From.HasValue && @params.To.HasValue);
                // Each category usage entry for the range is presented as a CategoryUsage, and the
                // whole list is returned unpaged.
                var categoriesUsage =
                    (await _userGroupProductivityService.GetCategoriesUsageForGroup(groupId, @params.From.Value, @params.To.Value))
                    .Select(_categoryUsagePresenter.Present).ToList();
                return Ok(categoriesUsage);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get all parent groups for the given group id
        /// </summary>
        /// <response code="200">PaginationResult[Group]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{id}/parent-groups")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<GroupForAdmin>), Description = "PaginationResult[Group]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetParentGroups([FromUri] int id,
            [FromUri] GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering> queryParams)
        {
            // There is no existence check for id. As with subgroups, a group that passes the
            // access check goes straight to the repository.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, id))
            {
                // Defaulting and the SetGroupService call mirror GetChildGroups, keeping the
                // service assignment before AsEnumerableFilters.
                queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.Users.Filters.GroupsSpecification, BusinessView.Users.Ordering.UserGroupDetailsOrdering>();
                var filter = queryParams.Filter ?? new BusinessView.Users.Filters.GroupsSpecification();
                var order = queryParams.Order ?? new BusinessView.Users.Ordering.UserGroupDetailsOrdering();
                filter.SetGroupService(_groupsService);
                // Parent groups come from the repository, narrowed by the filters, then converted
                // and ordered by ToUserGroupDetails. PaginationResult then applies Offset and
                // Limit.
                var parentGroups = new PaginationResult<Domain.Model.Users.Group.UserGroupDetails>(
                    _groupsService.ToUserGroupDetails(_localUserGroupRepository.GetParentGroups(id, filter.AsEnumerableFilters()),
                        order.AsOrder()), queryParams.Offset, queryParams.Limit);
                var response = parentGroups.Cast(GroupForAdminExtensions.ToAdminRest);
                return Ok(response);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get users in group
        ///     Filters>Search matches ([User name],[Domain name]), case insensitive
        ///     Ordering> UserName [Ascending, Descending], DomainName[Ascending, Descending], LastActivity[Ascending, Descending] , Score[Ascending, Descending]
        /// </summary>
        /// <response code="200">PaginationResult[UserGroupMembershipDetails]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{id}/users")]
        [SwaggerDefaultValue("queryParams.offset", "0")]
        [SwaggerDefaultValue("queryParams.limit", "10")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<BusinessView.Domain.Model.Users.Rest.UserGroupMembershipDetailsRest>), Description = "PaginationResult[UserGroupMembershipDetails]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public IHttpActionResult GetUsersInGroup([FromUri] int id,
            [FromUri] GetCollectionQueryParams<BusinessView.Users.Filters.UsersInGroupSpecification, BusinessView.Users.Ordering.UsersInGroupOrdering> queryParams)
        {
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, id))
            {
                // Unlike the subgroup and parent actions, an id with no repository entry gives 404
                // here. The check runs only after access is granted, so a caller without access
                // gets 403 instead.
                if (_localUserGroupRepository.Get(id) == null)
                {
                    return StatusCode(HttpStatusCode.NotFound);
                }

                // Defaults for the users-in-group query follow the same pattern as the group
                // listings, but the specification is not given the groups service.
                queryParams = queryParams ?? new GetCollectionQueryParams<BusinessView.Users.Filters.UsersInGroupSpecification, BusinessView.Users.Ordering.UsersInGroupOrdering>();
                var filter = queryParams.Filter ?? new BusinessView.Users.Filters.UsersInGroupSpecification();
                var order = queryParams.Order ?? new BusinessView.Users.Ordering.UsersInGroupOrdering();
                // GetUsersInGroup returns the filtered, ordered members, and PaginationResult then
                // applies Offset and Limit to them.
                var result = new PaginationResult<BusinessView.DomainModel.Users.User>(
                    _groupsService.GetUsersInGroup(id, filter.AsEnumerableFilters(), order.AsOrder()),queryParams.Offset, queryParams.Limit);
                // Membership details are looked up through the groups service separately for each
                // user being converted, so the number of lookups grows with the number of
                // converted users.
                var response = result.Cast(u => _groupsService.GetUserInGroupMembershipDetails(id, u).ToRest());
                return Ok(response);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Get users in the group ordered by productivity score
        ///     Filter>search: contains e.g (UserName, DomainName)
        ///     e.g filter>search=text would return users with user and domain name containing 'text'
        ///     Filter>productivityLevel: dropdown user productive, unproductive, neutral
        ///     e.g filter>productivityLevel=Unproductive(9,11) would return all users with unproductive(9,11) status.
        /// </summary>
        /// <response code="200">PaginationResult[UserProductivitySummary]</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/users/productivity")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<BusinessView.RestModels.Resources.Productivity.UserProductivitySummary>), Description = "PaginationResult[UserProductivitySummary]")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetUsersInGroupProductivity([FromUri] int groupId,
            [FromUri]
            GetCollectionQueryParamsWithDateRange<Productivity.Groups.UsersInGroupProductivitySpecification,
                Tallarel.BusinessView.Productivity.Groups.UserProductivitySummaryOrdering> queryParams)
        {
            // Parameters are defaulted and validated before the access check here. A request
            // missing From or To therefore fails with ArgumentException even for a caller without
            // access to the group.
            var identity = this.RequireAuthentication();
            queryParams = queryParams ?? new GetCollectionQueryParamsWithDateRange<BusinessView.Productivity.Groups.UsersInGroupProductivitySpecification, BusinessView.Productivity.Groups.UserProductivitySummaryOrdering>();
            // Each missing date has its own message. From is checked first, so a request missing
            // both reports only From.
            Require.IsTrue<ArgumentException>(queryParams.From.HasValue, () => new ArgumentException("Parameter from is required!"));
            Require.IsTrue<ArgumentException>(queryParams.To.HasValue, () => new ArgumentException("Parameter to is required!"));
            if (_userProductivityAccessService.HasUserAccessToGroup(identity.User, groupId))
            {
                // Filter and order are defaulted only once access is granted. The dates have
                // already been validated above.
                var filter = queryParams.Filter ?? new Productivity.Groups.UsersInGroupProductivitySpecification();
                var order = queryParams.Order ?? new Productivity.Groups.UserProductivitySummaryOrdering();
                // The date range, filters and ordering all go to the service. Offset and Limit are
                // applied only to the returned collection.
                var productivitySummary =
                    new PaginationResult<DomainModel.UserProductivitySummary>(
                        await _userGroupProductivityService.GetUsersInGroupProductivity(groupId, queryParams.From.Value, queryParams.To.Value,
                            filter.AsEnumerableFilters(), order.AsOrder()),
                        queryParams.Offset, queryParams.Limit);
                // Each UserProductivitySummary on the result is converted by the typed presenter,
                // passed as a delegate.
                var restProductivitySummary = productivitySummary.Cast(_userProductivitySummaryPresenter.Present);
                return Ok(restProductivitySummary);
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }

        /// <summary>
        ///     Websites in group usage
        /// </summary>
        /// <response code="200">UnifiedApplicationsTimeSpentResponse</response>
        /// <response code="403">User has no access to group</response>
        [HttpGet]
        [Route("{groupId}/productivity/applications/website/{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BusinessView.UnifiedApplications.RestModel.UnifiedApplicationsTimeSpentResponse), Description = "UnifiedApplicationsTimeSpentResponse")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "User has no access to group")]
        public async Task<IHttpActionResult> GetWebsiteInGroupUsage([FromUri] UnifiedApplications.RestModel.UnifiedApplicationsTimeOfUse websiteFilter)
        {
            // This mirrors GetApplicationInGroupUsage, with groupId and id bound from the route
            // into the filter model and GroupId used for the access check.
            var userIdentity = this.RequireAuthentication();
            if (_userProductivityAccessService.HasUserAccessToGroup(userIdentity.User, websiteFilter.GroupId))
            {
                // GetWebsite receives the same four copied fields as GetApplication does, so a
                // field added to the REST model must be copied in both actions.
                var response = await _unifiedApplicationsService.GetWebsite(new UnifiedApplications.Domain.UnifiedApplicationsTimeOfUse
                {
                    Id= websiteFilter.Id,
                    GroupId = websiteFilter.GroupId,
                    From = websiteFilter.From,
                    To = websiteFilter.To
                });
                
                // The result uses the same time-of-use presenter as the application variant, so
                // both actions return the same REST shape.
                return Ok(_unifiedApplicationsTimeOfUseResponsePresenter.Present(response)
                );
            }

            return StatusCode(HttpStatusCode.Forbidden);
        }
    }
}
