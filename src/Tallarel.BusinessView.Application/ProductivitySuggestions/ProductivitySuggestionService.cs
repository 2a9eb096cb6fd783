/*
 * Manages productivity suggestions, each proposing a new productivity level for one application or
 * one website. Add stores a suggestion and raises an added event. The query methods project both
 * suggestion subtypes into one DTO shape with a Conflicted flag, group those rows by target, level
 * and status, and expand each group back into its members. Both SetStatus overloads accept or
 * reject waiting suggestions through one private routine. It stamps the processing user and time,
 * raises events, can reject competing waiting suggestions and writes an accepted level to the
 * application or website repository. The query methods return deferred queries that run only when
 * the caller enumerates them.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.ProductivitySuggestions;
using Tallarel.BusinessView.ProductivitySuggestions.DomainEvents;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.UnifiedApplications;
using Tallarel.BusinessView.Users;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.DomainModel.Websites;
using ProductivitySuggestion = Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion;

namespace Tallarel.BusinessView.Application.ProductivitySuggestions
{
    public class ProductivitySuggestionService : IProductivitySuggestionService
    {
        private readonly IApplicationRepository _applicationRepository;
        private readonly IEventBus _eventBus;
        /// <summary>
        /// Supplies the acting origin: its Origin goes into every event raised here, and its
        /// User.Id is looked up to set the processing user.
        /// </summary>
        private readonly IOriginContext _originContext;
        private readonly IProductivitySuggestionRepository _productivitySuggestionRepository;
        private readonly ISettingsService _settingsService;
        private readonly IUnifiedApplicationsService _unifiedApplicationsService;
        private readonly IUserService _userService;
        private readonly IWebsiteRepository _websiteRepository;

        public ProductivitySuggestionService(IProductivitySuggestionRepository productivitySuggestionRepository,
            IApplicationRepository applicationRepository, IWebsiteRepository websiteRepository,
            IOriginContext originContext, IUserService userService, ISettingsService settingsService,
            IUnifiedApplicationsService unifiedApplicationsService,
            IEventBus eventBus)
        {
            _productivitySuggestionRepository = productivitySuggestionRepository;
            _applicationRepository = applicationRepository;
            _websiteRepository = websiteRepository;
            _originContext = originContext;
            _eventBus = eventBus;
            _userService = userService;
            _settingsService = settingsService;
            _unifiedApplicationsService = unifiedApplicationsService;
        }

        /// <summary>
        /// The suggestion must be an ApplicationProductivitySuggestion or a
        /// WebsiteProductivitySuggestion. Anything else is cast to the website subtype below, and
        /// that cast throws.
        /// </summary>
        public void Add(DomainModel.ProductivitySuggestions.ProductivitySuggestion productivitySuggestion)
        {
            // Adding is only allowed while the ProductivitySuggestingEnabled setting is on. The setting
            // value is unboxed directly, so it must hold a bool.
            Require.IsTrue<ForbiddenException>((bool) _settingsService.Get(SettingsKey.ProductivitySuggestingEnabled).Value,
                () => new ForbiddenException("Functionality is disabled!", ExceptionType.Undefined));
            // The event is raised only after the repository Add returns, so a failed Add raises no
            // event.
            _productivitySuggestionRepository.Add(productivitySuggestion);
            // The event records the target's current level next to the suggested one, so listeners
            // see the change being proposed.
            var sourceProductivity = productivitySuggestion is ApplicationProductivitySuggestion
                ? ((ApplicationProductivitySuggestion) productivitySuggestion).Application.Productivity
                : ((WebsiteProductivitySuggestion) productivitySuggestion).Website.Productivity;
            _eventBus.Trigger(new ProductivitySuggestionAdded(productivitySuggestion.Id,
                sourceProductivity,
                productivitySuggestion.SuggestedProductivity, _originContext.Origin));
        }

        /// <summary>
        /// Builds the full unfiltered projection from GetProductivitySuggestions and takes the row
        /// with the given id. A missing id ends in NotFoundException instead of a null return.
        /// </summary>
        public ProductivitySuggestion Get(Guid id)
        {
            var productivitySuggestion = GetProductivitySuggestions()
                .FirstOrDefault(s => s.Id == id);
            Require.IsTrue<NotFoundException<ProductivitySuggestion>>(productivitySuggestion != null,
                () => new NotFoundException<ProductivitySuggestion>());
            return productivitySuggestion;
        }

        /// <summary>
        /// Returns a deferred query over both suggestion subtypes, mapped into one DTO shape. The
        /// target's data is copied into a UnifiedApplication. The optional filters narrow both
        /// subtypes, applicationType picks one subtype or both, and ordering is applied last. Null
        /// filters or ordering skip that step.
        /// </summary>
        public IQueryable<ProductivitySuggestion> GetProductivitySuggestions(
            UnifiedApplicationType? applicationType = null, IEnumerable<IFilter<ProductivitySuggestion>> filters = null,
            IOrder<ProductivitySuggestion> ordering = null)
        {
            // Waiting application suggestions, used as a subquery when Conflicted is computed for
            // each row below.
            var conflictedApplicationsSuggestions =
                _productivitySuggestionRepository.GetAll().OfType<ApplicationProductivitySuggestion>().Where(x =>
                    x.Status == ProductivitySuggestionStatus.Waiting);

            // OriginalName takes the application's original file name, and HasIcon is true when an
            // icon hash is stored. A null Category stays null instead of becoming an empty
            // SimpleCategory.
            var applicationSuggestion =
                _productivitySuggestionRepository.GetAll().OfType<ApplicationProductivitySuggestion>()
                    .Select(s => new ProductivitySuggestion
                    {
                        Id = s.Id,
                        Status = s.Status,
                        SuggestedProductivity = s.SuggestedProductivity,
                        Comment = s.Comment,
                        CreationDateTime = s.CreationDateTime,
                        ProcessingDateTime = s.ProcessingDateTime,
                        ProcessingUser = s.ProcessingUser,
                        ProcessingUserComment = s.ProcessingUserComment,
                        Requester = s.Requester,
                        Application = new UnifiedApplication
                        {
                            Id = s.Application.Id,
                            ApplicationType = UnifiedApplicationType.Application,
                            FriendlyName = s.Application.FriendlyName,
                            Category = s.Application.Category == null
                                ? null
                                : new SimpleCategory
                                {
                                    Id = s.Application.Category.Id,
                                    Name = s.Application.Category.Name
                                },
                            Productivity = s.Application.Productivity,
                            OriginalName = s.Application.OriginalFileName,
                            FirstDetectionDate = s.Application.FirstActivityDetectionDate,
                            HasIcon = s.Application.IconHash != null
                        },
                        Conflicted = conflictedApplicationsSuggestions
                            .Where(x => x.SuggestedProductivity != s.SuggestedProductivity)
                            .Any(x => x.Application.Id == s.Application.Id && x.Status == ProductivitySuggestionStatus.Waiting)
                    });
            // Waiting website suggestions, the conflict subquery for the website projection below.
            var conflicedWebsiteSuggestions =
                _productivitySuggestionRepository.GetAll().OfType<WebsiteProductivitySuggestion>().Where(x =>
                    x.Status == ProductivitySuggestionStatus.Waiting);

            // Same projection as for applications. Here the target is the Website: OriginalName is
            // the host, and ApplicationType is Website.
            var websiteSuggestion =
                _productivitySuggestionRepository.GetAll().OfType<WebsiteProductivitySuggestion>()
                    .Select(s => new ProductivitySuggestion
                    {
                        Id = s.Id,
                        Status = s.Status,
                        SuggestedProductivity = s.SuggestedProductivity,
                        Comment = s.Comment,
                        CreationDateTime = s.CreationDateTime,
                        ProcessingDateTime = s.ProcessingDateTime,
                        ProcessingUser = s.ProcessingUser,
                        ProcessingUserComment = s.ProcessingUserComment,
                        Requester = s.Requester,
                        Application = new UnifiedApplication
                        {
                            Id = s.Website.Id,
                            ApplicationType = UnifiedApplicationType.Website,
                            FriendlyName = s.Website.FriendlyName,
                            Category = s.Website.Category == null
                                ? null
                                : new SimpleCategory
                                {
                                    Id = s.Website.Category.Id,
                                    Name = s.Website.Category.Name
                                },
                            Productivity = s.Website.Productivity,
                            OriginalName = s.Website.Host,
                            FirstDetectionDate = s.Website.FirstActivityDetectionDate,
                            HasIcon = s.Website.IconHash != null
                        },
                        Conflicted = conflicedWebsiteSuggestions.Where(x => x.SuggestedProductivity != s.SuggestedProductivity)
                            .Any(x => x.Website.Id == s.Website.Id && x.Status == ProductivitySuggestionStatus.Waiting)
                    });

            // The filters are copied into a list once, because the sequence is walked twice, once
            // for each subtype. Each filter adds one more Where to the query, so all filters must
            // match.
            if (filters != null)
            {
                var filtersList = filters.ToList();
                applicationSuggestion = filtersList.Aggregate(applicationSuggestion,
                    (current, filter) => current.Where(filter.Filter));
                websiteSuggestion = filtersList.Aggregate(websiteSuggestion,
                    (current, filter) => current.Where(filter.Filter));
            }

            IQueryable<ProductivitySuggestion> result;
            // A null applicationType, or any value other than Application or Website, returns the
            // concatenation of application rows followed by website rows.
            switch (applicationType)
            {
                case UnifiedApplicationType.Application:
                    result = applicationSuggestion;
                    break;
                case UnifiedApplicationType.Website:
                    result = websiteSuggestion;
                    break;
                default:
                    result = applicationSuggestion.Concat(websiteSuggestion);
                    break;
            }
            // Ordering runs on the combined query, so it sorts applications and websites together
            // rather than each subtype alone.
            return ordering != null ? ordering.Order(result) : result;
        }

        /// <summary>
        /// Groups the suggestions by target id, target type, suggested level and status. Each group
        /// keeps the latest creation and processing times of its members and is joined with the
        /// unified application data. Unlike GetProductivitySuggestions, this method calls ToList on
        /// filters and Order on ordering directly, so neither may be null.
        /// </summary>
        public IQueryable<ProductivitySuggestionGroup> GetProductivitySuggestionsGrouped(
            IEnumerable<IFilter<ProductivitySuggestion>> filters,
            IOrder<ProductivitySuggestionGroup> ordering)
        {
            // Both lists of unified applications are taken up front and used as the right side of
            // the joins below.
            var commonApps = _unifiedApplicationsService.GetApplications(UnifiedApplicationType.Application);
            var websites = _unifiedApplicationsService.GetApplications(UnifiedApplicationType.Website);
            // Materialised once so the same filter list is passed to both subtype queries.
            var filtersList = filters.ToList();
            var suggestionApplications =
                GetProductivitySuggestions(UnifiedApplicationType.Application, filtersList);
            var suggestionWebsites =
                GetProductivitySuggestions(UnifiedApplicationType.Website, filtersList);
            // Example: three waiting suggestions for app A, two at level X and one at level Y,
            // make two groups. The X group's LastCreateDateTime is the later of its two creation
            // times.
            var groupedApplications = suggestionApplications
                .GroupBy(s => new
                {
                    s.Application.Id, s.Application.ApplicationType,
                    s.SuggestedProductivity, s.Status
                })
                .Select(s => new {
                    s.Key.Id,
                    s.Key.Status,
                    s.Key.SuggestedProductivity,
                    CreationDateTime = s.Max(t => t.CreationDateTime),
                    ProcessingDateTime = s.Max(t => t.ProcessingDateTime)
                })
                .Join(
                    commonApps,
                    ss => ss.Id,
                    s => s.Id,
                    (s, a) => new ProductivitySuggestionGroup
                    {
                        ApplicationId = s.Id,
                        Application = a,
                        SuggestedProductivity = s.SuggestedProductivity,
                        ProcessDateTime = s.ProcessingDateTime,
                        LastCreateDateTime = s.CreationDateTime,
                        ApplicationType = UnifiedApplicationType.Application,
                        Status = s.Status
                    });

            // Same grouping as for applications, over the website rows, joined with the unified
            // website list.
            var groupedWebsites = suggestionWebsites
                .GroupBy(s => new
                {
                    s.Application.Id, s.Application.ApplicationType,
                    s.SuggestedProductivity, s.Status
                })
                .Select(s => new {
                    s.Key.Id,
                    s.Key.Status,
                    s.Key.SuggestedProductivity,
                    CreationDateTime = s.Max(t => t.CreationDateTime),
                    ProcessingDateTime = s.Max(t => t.ProcessingDateTime)
                })
                .Join(
                    websites,
                    ss => ss.Id,
                    s => s.Id,
                    (s, a) => new ProductivitySuggestionGroup
                    {
                        ApplicationId = s.Id,
                        Application = a,
                        SuggestedProductivity = (ProductivityLevel) s.SuggestedProductivity,
                        ProcessDateTime = s.ProcessingDateTime,
                        LastCreateDateTime = s.CreationDateTime,
                        ApplicationType = UnifiedApplicationType.Website,
                        Status = s.Status
                    });
            // Application groups come first in the concatenation, but the ordering sorts the
            // combined set.
            return ordering.Order(groupedApplications.Concat(groupedWebsites));
        }

        /// <summary>
        /// Expands each group back into its member suggestions. The filtered query is run again for
        /// each group, narrowed to the group's target id, type, status and level. The Select is
        /// lazy: each group's ToArray runs only when that element is enumerated, and again on every
        /// further enumeration.
        /// </summary>
        public IEnumerable<ProductivitySuggestionMerged> GetProductivitySuggestionsMerged(
            IEnumerable<ProductivitySuggestionGroup> productivitySuggestionGroups,
            IEnumerable<IFilter<ProductivitySuggestion>> filters)
        {
            // The same filters are passed in as for the grouping, so the members match the rows
            // that formed the group. With different filters a group could come back with fewer
            // members or none.
            return productivitySuggestionGroups.Select(s => new
            {
                Application = s.Application,
                SuggestedProductivity = s.SuggestedProductivity,
                Status = s.Status,
                LastCreateDateTime = s.LastCreateDateTime,
                ProcessDateTime = s.ProcessDateTime,
                ProductivitySuggestions = GetProductivitySuggestions(s.ApplicationType, filters)
                    .Where(x => x.Application.Id == s.ApplicationId)
                    .Where(x => x.Application.ApplicationType == s.ApplicationType)
                    .Where(x => x.Status == s.Status)
                    .Where(x => x.SuggestedProductivity == s.SuggestedProductivity).ToArray()
            }).Select(s => new ProductivitySuggestionMerged
            {
                Application = s.Application,
                SuggestedProductivity = s.SuggestedProductivity,
                Status = s.Status,
                LastCreateDateTime = s.LastCreateDateTime,
                ProcessDateTime = s.ProcessDateTime,
                ProductivitySuggestions = s.ProductivitySuggestions,
                Conflicted = s.ProductivitySuggestions.Any(x => x.Conflicted)
            });
        }

        /// <summary>
        /// Batch version. Every listed suggestion must still be waiting, or none of them is
        /// changed.
        /// </summary>
        public void SetStatus(Guid[] ids, ProductivitySuggestionStatus status, string comment, bool rejectConflicted)
        {
            // Waiting is the start state only, so nothing can be moved back to it.
            Require.IsTrue<ArgumentException<ProductivitySuggestion>>(
                status != ProductivitySuggestionStatus.Waiting,
                () => new ArgumentException<ProductivitySuggestion>(
                    string.Format("Can't set status to {0}", ProductivitySuggestionStatus.Waiting)));
            // Rejecting conflicted suggestions applies only when accepting. Asking for it along
            // with Rejected throws before anything is loaded.
            if (status == ProductivitySuggestionStatus.Rejected)
            {
                Require.IsFalse<ArgumentException<ProductivitySuggestion>>(rejectConflicted,
                    () => new ArgumentException<ProductivitySuggestion>(
                        "Reject conflicted not supported when rejecting!"));
            }

            // Ids with no matching suggestion are skipped without error. Duplicate ids load the
            // entity only once, and an empty array changes nothing, because All is true on an
            // empty list.
            var productivitySuggestions = _productivitySuggestionRepository.GetAll()
                .Where(s => ids.Contains(s.Id)).ToList();
            // All suggestions are checked before any is changed, so one processed suggestion stops
            // the whole batch.
            Require.IsTrue<ArgumentException<ProductivitySuggestion>>(
                productivitySuggestions.All(s => s.Status == ProductivitySuggestionStatus.Waiting),
                () => new ArgumentException<ProductivitySuggestion>(
                    string.Format("Can't set status to {0}", ProductivitySuggestionStatus.Waiting)));
            // Each suggestion goes through the shared routine. With rejectConflicted, a suggestion
            // accepted early in the loop can reject a later one in the same batch that targets the
            // same item at another level. That later one is then already Rejected when its own
            // turn comes.
            foreach (var productivitySuggestion in productivitySuggestions)
            {
                SetProductivitySuggestionStatus(status, comment, rejectConflicted, productivitySuggestion);
            }
        }

        /// <summary>
        /// Single-suggestion version with the same status and rejectConflicted rules as the batch
        /// overload.
        /// </summary>
        public void SetStatus(Guid id, ProductivitySuggestionStatus status, string comment, bool rejectConflicted)
        {
            Require.IsTrue<ArgumentException<ProductivitySuggestion>>(
                status != ProductivitySuggestionStatus.Waiting,
                () => new ArgumentException<ProductivitySuggestion>(
                    string.Format("Can't set status to {0}", ProductivitySuggestionStatus.Waiting)));
            if (status == ProductivitySuggestionStatus.Rejected)
            {
                Require.IsFalse<ArgumentException<ProductivitySuggestion>>(rejectConflicted,
                    () => new ArgumentException<ProductivitySuggestion>(
                        "Reject conflicted not supported when rejecting!"));
            }

            // The status check below needs the loaded entity, so what Get does with an unknown id
            // decides the outcome for a missing suggestion.
            var productivitySuggestion = _productivitySuggestionRepository.Get(id);
            Require.IsTrue<ArgumentException<ProductivitySuggestion>>(
                productivitySuggestion.Status == ProductivitySuggestionStatus.Waiting,
                () => new ArgumentException<ProductivitySuggestion>("Productivity suggestion has been processed already!"));

            SetProductivitySuggestionStatus(status, comment, rejectConflicted, productivitySuggestion);
        }
        /// <summary>
        /// Applies the new status to one suggestion that has already been checked to be waiting. It
        /// first stamps the processing user, the UTC time and the comment, then raises the event
        /// for the subtype. Accepted can also reject competing suggestions and write the new level.
        /// Any status other than Accepted or Rejected gets only the stamping and no event.
        /// </summary>
        private void SetProductivitySuggestionStatus(ProductivitySuggestionStatus status, string comment,
            bool rejectConflicted, DomainModel.ProductivitySuggestions.ProductivitySuggestion productivitySuggestion)
        {
            productivitySuggestion.ProcessingUser = _userService.Get(_originContext.Origin.User.Id);
            productivitySuggestion.ProcessingDateTime = DateTime.UtcNow;
            productivitySuggestion.ProcessingUserComment = comment;
            // The status is set before the conflict query runs. The accepted suggestion is
            // therefore no longer waiting and cannot be picked up as its own conflict.
            productivitySuggestion.Status = status;
            if (status == ProductivitySuggestionStatus.Accepted)
            {
                if (productivitySuggestion is ApplicationProductivitySuggestion)
                {
                    var application = ((ApplicationProductivitySuggestion) productivitySuggestion).Application;
                    // The event is raised before the level is updated, so it carries the
                    // application's previous productivity as the source level.
                    _eventBus.Trigger(new ProductivitySuggestionAccepted(productivitySuggestion.Id,
                        application.Productivity,
                        productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                    if (rejectConflicted)
                    {
                        // Other waiting suggestions for the same application that propose a
                        // different level are rejected. Example: accepting level X for app A
                        // rejects a waiting Y suggestion for A and leaves a waiting X suggestion
                        // waiting. The results are listed first, so the entities are changed only
                        // after the query has finished.
                        foreach (var applicationSuggestion in
                            _productivitySuggestionRepository.GetAll()
                                .OfType<ApplicationProductivitySuggestion>()
                                .Where(s => s.Application.Id == application.Id)
                                .Where(s => s.SuggestedProductivity != productivitySuggestion.SuggestedProductivity)
                                .Where(s => s.Status == ProductivitySuggestionStatus.Waiting).ToList())
                        {
                            // Competing suggestions get the processing user and time but not the
                            // comment, which goes only to the suggestion being accepted.
                            applicationSuggestion.ProcessingUser = _userService.Get(_originContext.Origin.User.Id);
                            applicationSuggestion.ProcessingDateTime = DateTime.UtcNow;
                            applicationSuggestion.Status = ProductivitySuggestionStatus.Rejected;
                            // The rejection event for a competing suggestion carries the accepted
                            // suggestion's level as its suggested level, not the competing
                            // suggestion's own.
                            _eventBus.Trigger(new ProductivitySuggestionRejected(applicationSuggestion.Id,
                                application.Productivity,
                                productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                        }
                    }

                    // The repository is written only when the level actually changes, so accepting
                    // a suggestion for the current level only records the decision.
                    if (application.Productivity != productivitySuggestion.SuggestedProductivity)
                    {
                        _applicationRepository.UpdateProductivityType(application.Id,
                            productivitySuggestion.SuggestedProductivity);
                    }
                }

                // Website branch of the same accept flow. The level is cast to ProductivityLevel
                // when it is written through the website repository.
                if (productivitySuggestion is WebsiteProductivitySuggestion)
                {
                    var website = ((WebsiteProductivitySuggestion) productivitySuggestion).Website;
                    _eventBus.Trigger(new ProductivitySuggestionAccepted(productivitySuggestion.Id,
                        website.Productivity,
                        productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                    if (rejectConflicted)
                    {
                        // The conflict rule is the same as for applications and is matched on the
                        // website id.
                        foreach (var websiteSuggestion in
                            _productivitySuggestionRepository.GetAll()
                                .OfType<WebsiteProductivitySuggestion>()
                                .Where(s => s.Website.Id == website.Id)
                                .Where(s => s.SuggestedProductivity != productivitySuggestion.SuggestedProductivity)
                                .Where(s => s.Status == ProductivitySuggestionStatus.Waiting).ToList())
                        {
                            websiteSuggestion.ProcessingUser = _userService.Get(_originContext.Origin.User.Id);
                            websiteSuggestion.ProcessingDateTime = DateTime.UtcNow;
                            websiteSuggestion.Status = ProductivitySuggestionStatus.Rejected;
                            _eventBus.Trigger(new ProductivitySuggestionRejected(websiteSuggestion.Id,
                                website.Productivity,
                                productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                        }
                    }

                    if (website.Productivity != productivitySuggestion.SuggestedProductivity)
                    {
                        _websiteRepository.UpdateProductivityType(website.Id,
                            (ProductivityLevel) productivitySuggestion.SuggestedProductivity);
                    }
                }
            }

            // A rejection changes no productivity. It only raises a rejected event with the
            // target's current level and the suggested level.
            if (status == ProductivitySuggestionStatus.Rejected)
            {
                if (productivitySuggestion is ApplicationProductivitySuggestion)
                {
                    var application = ((ApplicationProductivitySuggestion) productivitySuggestion).Application;
                    _eventBus.Trigger(new ProductivitySuggestionRejected(productivitySuggestion.Id,
                        application.Productivity,
                        productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                }

                if (productivitySuggestion is WebsiteProductivitySuggestion)
                {
                    var website = ((WebsiteProductivitySuggestion) productivitySuggestion).Website;
                    _eventBus.Trigger(new ProductivitySuggestionRejected(productivitySuggestion.Id,
                        website.Productivity,
                        productivitySuggestion.SuggestedProductivity, _originContext.Origin));
                }
            }
        }
    }
}
