/*
 * Exposes create, list, fetch, update and delete endpoints for helpdesk automations, each marked
 * for the admin role. Writes follow one path: a REST model is turned into a domain object or
 * updater by an injected converter, handed to the repository, and then committed with SaveChanges
 * on the unit of work. Reads go from the repository through the presenter, which maps each domain
 * Automation to the outgoing resource. The controller keeps no state of its own beyond the
 * injected collaborators in its readonly fields.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.Automations.Ordering;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.nVision.Web.NSwag;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag;
using NSwag.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Web.Http;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
using Automation = Tallarel.Helpdesk.DomainModel.Automations.Automation;
using AutomationResource = Tallarel.Helpdesk.RestModels.Resources.Automation.Automation;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Every route below is relative to this prefix, so an empty route answers at "automations" and
    /// "{id}" answers at "automations/{id}".
    /// </summary>
    [RoutePrefix("automations")]
    public class AutomationController : ApiController
    {
        /// <summary>
        /// Shared by create, list and fetch, so all three return the same resource shape for an
        /// automation.
        /// </summary>
        private readonly IPresenter<Automation, AutomationResource> _automationPresenter;
        /// <summary>
        /// The repository only stages changes; nothing it is given is persisted until
        /// _unitOfWork.SaveChanges runs.
        /// </summary>
        private readonly IAutomationRepository _automationRepository;
        /// <summary>
        /// Despite the field name, this is a converter: it turns an AutomationUpdate into a
        /// TicketAutomationUpdater, and that updater rather than a loaded entity is what the
        /// repository's Update receives.
        /// </summary>
        private readonly IRestModelConverter<AutomationUpdate, TicketAutomationUpdater> _automationUpdaterFactory;
        /// <summary>
        /// Builds the domain Automation that AddNewAutomation stores and then presents.
        /// </summary>
        private readonly IRestModelConverter<NewAutomation, Automation> _newAutomationConverter;
        /// <summary>
        /// Commits whatever the repository staged; every write action ends by calling SaveChanges
        /// on it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Dependencies are stored as given, with no null checks, so a missing registration shows
        /// up only when an action uses that field.
        /// </summary>
        public AutomationController(IUnitOfWork unitOfWork,
            IAutomationRepository automationRepository,
            IRestModelConverter<NewAutomation, Automation> newAutomationConverter,
            IRestModelConverter<AutomationUpdate, TicketAutomationUpdater> automationUpdaterFactory,
            IPresenter<Automation, AutomationResource> automationPresenter)
        {
            _unitOfWork = unitOfWork;
            _automationRepository = automationRepository;
            _newAutomationConverter = newAutomationConverter;
            _automationUpdaterFactory = automationUpdaterFactory;
            _automationPresenter = automationPresenter;
        }

        /// <summary>
        /// Creates an automation and answers 201 with the presented automation in the body.
        /// </summary>
        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult AddNewAutomation([FromBody] NewAutomation newAutomation)
        {
            // Calls RequireUserRole with the same Admin role the attribute names, from inside the
            // action body.
            this.RequireUserRole(UserRoleHd.Admin);

            // The local is named alert but holds the domain Automation built from the request
            // body.
            var alert = _newAutomationConverter.Convert(newAutomation);
            _automationRepository.Add(alert);
            // Saving before the response is built means a failing save ends the request before any
            // 201 is returned.
            _unitOfWork.SaveChanges();

            // The object just saved is presented directly, with no second read from the
            // repository.
            return Content(HttpStatusCode.Created, _automationPresenter.Present(alert));
        }

        /// <summary>
        /// Lists automations, optionally filtered by a specification, sorted by subject and paged
        /// by offset and limit.
        /// </summary>
        [HttpGet]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<AutomationResource>))]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<TicketAutomationSpecification> queryParams)
        {
            // With no query string the binder can supply null, so a fresh parameter object is used
            // and Offset and Limit take its own defaults.
            queryParams = queryParams ?? new GetCollectionQueryParams<TicketAutomationSpecification>();
            // A request with paging values but no filter still gets a specification, so
            // AsEnumerableFilters always has an object to work on.
            var filter = queryParams.Filter ?? new TicketAutomationSpecification();

            // The repository applies the filters and a subject ordering built with true,
            // PaginationResult receives Offset and Limit as given, and Cast maps each domain
            // Automation through the presenter so the response carries resources, not domain
            // objects.
            var result = new PaginationResult<Automation>(
                _automationRepository
                    .Get(filter.AsEnumerableFilters(), new AutomationSubjectOrder(true))
                    , queryParams.Offset, queryParams.Limit)
                .Cast<AutomationResource>(_automationPresenter.Present);

            // Answers 200 with the paged resources; an empty match still yields a
            // PaginationResult, not a 404.
            return Ok(result);
        }

        /// <summary>
        /// Returns one automation; the variant attributes record how the resource's condition type
        /// varies with its trigger and condition kind.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(AutomationResource))]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketSubject",
                                typeof(SubjectChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule), Condition = TicketSubject",
                                typeof(SubjectConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketStatus",
                                typeof(StatusChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketStatus",
                                typeof(StatusConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterCreation,OnSchedule, Condition.Type = TicketDescription",
                                typeof(DescriptionConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketPriority",
                                typeof(PriorityChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketPriority",
                                typeof(PriorityConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketCategory",
                                typeof(CategoryChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketCategory",
                                typeof(CategoryConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketRequester",
                                typeof(RequesterChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketRequester",
                                typeof(RequesterConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketRelatedDevice",
                                typeof(RelatedDeviceChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketRelatedDevice",
                                typeof(RelatedDeviceConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketPublicComment",
                                typeof(PublicCommentChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = OnSchedule, Condition.Type = LastTicketUpdated",
                                typeof(LastTicketUpdatedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterCreation,OnSchedule, Condition.Type = TicketRelatedDeviceDepartment",
                                typeof(RelatedDeviceDepartmentConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = Updater",
                                typeof(UpdaterChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketInternalComment",
                                typeof(InternalCommentChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketSource",
                                typeof(SourceChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketSource",
                                typeof(SourceConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketAssignee",
                                typeof(AssigneeChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketAssignee",
                                typeof(AssigneeConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = UpdaterTicketRole",
                                typeof(UpdaterTicketRoleChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketRequesterGroup",
                                typeof(RequesterGroupChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketRequesterGroup",
                                typeof(RequesterGroupConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate, Condition.Type = TicketAssigneeGroup",
                                typeof(AssigneeGroupChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger IN (AfterCreation,OnSchedule, Condition.Type = TicketAssigneeGroup",
                                typeof(AssigneeGroupConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterUpdate Condition.Type = ApprovalPath", typeof(ApprovalPathChangedConditionRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = AfterCreation Condition.Type = ApprovalPath", typeof(ApprovalPathConditionForCreationRest), HttpStatusCode.OK)]
        [SwaggerVariantResponse("AutomationTrigger = OnSchedule Condition.Type = ApprovalPath", typeof(ApprovalPathConditionRest), HttpStatusCode.OK)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> param)
        {
            // The id is bound as a Guid, and whatever the repository returns goes straight to the
            // presenter with no null check here.
            var alert = _automationRepository.Get(param.Id);

            return Ok(_automationPresenter.Present(alert));
        }

        /// <summary>
        /// Replaces an automation's settings and answers 204 with no body.
        /// </summary>
        [HttpPut]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult UpdateAutomation([FromUri, Required] string id, [FromBodyAndUri] AutomationUpdate automationUpdateModel)
        {
            // The route id is written over any Id in the bound model, so the route wins when body
            // and URL disagree; here the id is a string, while fetch and delete bind a Guid.
            automationUpdateModel.Id = id;
            // The converter builds the updater from the whole model, including the id just set.
            var automationUpdater = _automationUpdaterFactory.Convert(automationUpdateModel);
            // The repository applies the updater; the change stays staged until the next line
            // commits it.
            _automationRepository.Update(automationUpdater);
            _unitOfWork.SaveChanges();

            // No body is returned, so a client must fetch the automation again to see its updated
            // form.
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Deletes an automation by id and answers 204.
        /// </summary>
        [HttpDelete]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [TallarelAuthorize(UserRoleHd.Admin)]
        public IHttpActionResult DeleteAutomation([FromUri] GetItem<Guid> param)
        {
            // Removal is staged by id alone, without loading or presenting the automation, and
            // takes effect only once SaveChanges commits it.
            _automationRepository.Delete(param.Id);
            _unitOfWork.SaveChanges();

            // Answers 204 with no body once the delete has been committed.
            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
