/*
 * Keeps per-group activity exceptions, each marking one application or one website for one user
 * group, in the exceptions repository. Every method that changes exceptions ends by clearing the
 * time cache. The read methods return composable queries: exceptions reached through a user's
 * groups, a group's exceptions with filters and ordering, and a merged catalogue of applications
 * and websites. GetApplicationsInGroup builds that catalogue with the private GetApplications and
 * left-joins it against GetGroupsExceptions to flag which entries are exceptions for the group.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.ActivityExceptions.Ordering;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using ArgumentException = System.ArgumentException;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public class ActivityExceptionsService : IActivityExceptionsService
    {
        private readonly IActivityExceptionsRepository _activityExceptionsRepository;
        private readonly IApplicationRepository _applicationRepository;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        /// <summary>
        /// Every add, modify, remove, clean and delete method in this class calls Clear on this
        /// after its repository work.
        /// </summary>
        private readonly ITimeCacheService _cache;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IWebsiteRepository _websiteRepository;

        public ActivityExceptionsService(IActivityExceptionsRepository activityExceptionsRepository, IApplicationRepository applicationRepository, IWebsiteRepository websiteRepository, ILocalUserRepository localUserRepository, ILocalUserGroupRepository localUserGroupRepository, ITimeCacheService cache)
        {
            _activityExceptionsRepository = activityExceptionsRepository;
            _applicationRepository = applicationRepository;
            _websiteRepository = websiteRepository;
            _localUserRepository = localUserRepository;
            _localUserGroupRepository = localUserGroupRepository;
            _cache = cache;
        }

        /// <summary>
        /// Rejects a second exception for the same application and group through Require.IsFalse,
        /// which raises ArgumentException&lt;ActivityException&gt;. Otherwise it stores a new
        /// exception with a fresh Guid and a UTC creation time, then returns that Guid.
        /// </summary>
        public Guid AddApplicationActivityException(int groupId, int applicationId)
        {
            // Only ApplicationActivityException rows are checked, so a website exception with the
            // same numeric id and group does not block this add.
            Require.IsFalse(_activityExceptionsRepository.GetAll().OfType<ApplicationActivityException>().Any(exc => exc.ApplicationId == applicationId && exc.GroupId == groupId), () => new ArgumentException<ActivityException>("Exception for this application has been added to this group!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));
            
            var activityException = new ApplicationActivityException
            {
                Id = Guid.NewGuid(),
                ApplicationId = applicationId,
                GroupId = groupId,
				CreationDateTime = DateTime.UtcNow
            };

            _activityExceptionsRepository.Add(activityException);
            _cache.Clear();
            return activityException.Id;
        }
        
        /// <summary>
        /// Works like AddApplicationActivityException for websites: a duplicate website and group
        /// pair throws, and otherwise the new exception's Guid is returned.
        /// </summary>
        public Guid AddWebsiteActivityException(int groupId, int websiteId)
        {
            Require.IsFalse(_activityExceptionsRepository.GetAll().OfType<WebsiteActivityException>().Any(exc => exc.WebsiteId == websiteId && exc.GroupId == groupId), () => new ArgumentException<ActivityException>("Exception for this website has been added to this group!", Tallarel.nVision.Web.Exceptions.ExceptionType.Undefined));
            
            var activityException = new WebsiteActivityException
            {
                Id = Guid.NewGuid(),
                WebsiteId = websiteId,
                GroupId = groupId,
				CreationDateTime = DateTime.UtcNow,
            };

            _activityExceptionsRepository.Add(activityException);
			_cache.Clear();
            return activityException.Id;
        }

        /// <summary>
        /// Deletes, one Id at a time, every application exception for the application across all
        /// groups; an application with no exceptions only clears the cache.
        /// </summary>
        public void CleanApplicationsActivityExceptions(int applicationId)
        {
            // ToList reads all matching rows before the first Delete, so the loop does not walk
            // the query while rows are being deleted.
            foreach (var x in _activityExceptionsRepository.GetAll().OfType<ApplicationActivityException>().Where(x => x.ApplicationId == applicationId).ToList())
            {
                _activityExceptionsRepository.Delete(x.Id);
            }
            _cache.Clear();
        }
        /// <summary>
        /// Website counterpart of CleanApplicationsActivityExceptions.
        /// </summary>
        public void CleanWebsiteActivityExceptions(int websiteId)
        {
            foreach (var x in _activityExceptionsRepository.GetAll().OfType<WebsiteActivityException>().Where(x => x.WebsiteId == websiteId).ToList())
            {
                _activityExceptionsRepository.Delete(x.Id);
            }
            _cache.Clear();
        }

        /// <summary>
        /// The id must parse as a Guid. Input such as "abc" or null makes TryParse return false,
        /// and Require.IsTrue then throws ArgumentException.
        /// </summary>
        public void Delete(string id)
        {
            Guid newId;
            Require.IsTrue<ArgumentException>(Guid.TryParse(id, out newId));
            _activityExceptionsRepository.Delete(newId);
            _cache.Clear();
        }

        /// <summary>
        /// Joins every exception to the groups in the user's AllGroups, matching GroupId to
        /// UserGroupId, and keeps only the exception side. Include eager-loads each exception's
        /// Group. An unknown userId yields an empty query.
        /// </summary>
        public IQueryable<ActivityException> GetAllExceptionsForUser(int userId)
        {
            return _activityExceptionsRepository.GetAll().Join(
                _localUserRepository.GetAll().Where(u => u.Id == userId).SelectMany(a => a.AllGroups), exception => exception.GroupId, @group => @group.UserGroupId, (exception, group) => exception).Include(exc => exc.Group);
        }

        /// <summary>
        /// The type check keeps the two id spaces apart. For example, a Website with Id 7 matches
        /// only WebsiteActivityException rows with WebsiteId 7, never an application exception with
        /// ApplicationId 7.
        /// </summary>
        public IQueryable<ActivityException> GetAllExceptionsForUserAndApplication(int userId, UnifiedApplication application)
        {
            var userExceptions = GetAllExceptionsForUser(userId);

            switch (application.ApplicationType)
            {
                case UnifiedApplicationType.Application:
                    return userExceptions.Where(exc => exc is ApplicationActivityException && (exc as ApplicationActivityException).ApplicationId == application.Id);
                    
                case UnifiedApplicationType.Website:
                    return userExceptions.Where(exc => exc is WebsiteActivityException && (exc as WebsiteActivityException).WebsiteId == application.Id);
					// Any ApplicationType other than Application or Website throws
					// ArgumentOutOfRangeException.
					default:
                        throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns every catalogue entry allowed by filters, whether or not the group has an
        /// exception for it, with IsException set for the entries that do. applicationOrder orders
        /// the catalogue, and order orders the final rows.
        /// </summary>
        public IOrderedQueryable<UnifiedApplicationInUserGroup> GetApplicationsInGroup(int groupId, IEnumerable<IFilter<UnifiedApplication>> filters, IOrder<UnifiedApplicationInUserGroup> order, IOrder<UnifiedApplication> applicationOrder)
        {
            var applications = GetApplications(filters, applicationOrder);
            // An empty filter list is passed, so every exception of the group takes part in the
            // join.
            var groupsApplications = GetGroupsExceptions(groupId, new List<IFilter<ActivityException>>(), new NameOrder(true));

            // The key pairs the id with its type because application and website ids can collide.
            // For application 3 and website 3, an exception with WebsiteId 3 flags only the
            // website row. Any exception that is not an ApplicationActivityException is keyed as a
            // website.
            var result = from app in applications
                         join exc in groupsApplications
                         on new { app.Id, app.ApplicationType }
                         equals new { Id = exc is ApplicationActivityException ? (exc as ApplicationActivityException).ApplicationId : (exc as WebsiteActivityException).WebsiteId, ApplicationType = exc is ApplicationActivityException ? UnifiedApplicationType.Application : UnifiedApplicationType.Website }
                         into joinedGroup
                         from r in joinedGroup.DefaultIfEmpty()
                         select new UnifiedApplicationInUserGroup() { Application = app, IsException = r != null };

            return order.Order(result);
        }

        /// <summary>
        /// The two subtypes are queried separately so each can Include its own navigation,
        /// Application or Website. They are then cast to ActivityException and concatenated.
        /// </summary>
        public IOrderedQueryable<ActivityException> GetGroupsExceptions(int groupId, IEnumerable<IFilter<ActivityException>> filters, IOrder<ActivityException> order)
        {
            var applicationsGroups =
               _activityExceptionsRepository.GetAll().Where(exc => exc.GroupId == groupId).OfType<ApplicationActivityException>().Include(exc => exc.Application)
                   .Select(exc => exc as ActivityException);
            var websitesGroups =
               _activityExceptionsRepository.GetAll().Where(exc => exc.GroupId == groupId).OfType<WebsiteActivityException>().Include(exc => exc.Website)
                   .Select(exc => exc as ActivityException);

            IQueryable<ActivityException> activityExceptions = applicationsGroups.Concat(websitesGroups);

            if (filters != null)
            {
                // Each filter adds a Where, so a row must pass every filter. Null or empty filters
                // leave the query as it is.
                activityExceptions = filters.Aggregate(activityExceptions, (current, filter) => current.Where(filter.Filter));
            }

            return order.Order(activityExceptions);
        }

        /// <summary>
        /// Replaces the application's group set. Existing exceptions for the application in every
        /// group are removed first, not only those for the groups in groupsIds, and one exception
        /// is then added per distinct group id. An empty list leaves the application with no
        /// exceptions.
        /// </summary>
        public void ModifyApplicationActivityException(List<int> groupsIds, int applicationId)
        {
            var exceptions =
                _activityExceptionsRepository.GetAll()
                    .OfType<ApplicationActivityException>()
                    .Where(x => x.ApplicationId == applicationId)
                    .AsEnumerable();

            _activityExceptionsRepository.RemoveRange(exceptions);

            // The application is loaded once and shared by all new rows. Both the navigation
            // properties and the foreign keys are set, with ApplicationId taken from the loaded
            // entity.
            var application = _applicationRepository.Get(applicationId);

            // Distinct stops repeated ids from creating duplicate rows; for example, [2, 2, 5]
            // adds exactly two exceptions.
            groupsIds.Distinct().ToList()
                .ForEach(
                    grp =>
                        _activityExceptionsRepository.Add(new ApplicationActivityException
                        {
                            Application = application,
                            Group = _localUserGroupRepository.Get(grp),
                            Id = Guid.NewGuid(),
                            ApplicationId = application.Id,
                            GroupId = grp,
							CreationDateTime = DateTime.UtcNow
                        }));
			_cache.Clear();
        }

        /// <summary>
        /// Website counterpart of ModifyApplicationActivityException: it removes every website
        /// exception for websiteId, then adds one per distinct group id.
        /// </summary>
        public void ModifyWebsiteActivityException(List<int> groupsIds, int websiteId)
        {
            var exceptions = 
                _activityExceptionsRepository.GetAll()
                    .OfType<WebsiteActivityException>()
                    .Where(x => x.WebsiteId == websiteId)
                    .AsEnumerable();

            _activityExceptionsRepository.RemoveRange(exceptions);

            var website = _websiteRepository.Get(websiteId);

            groupsIds.Distinct().ToList()
                .ForEach(
                    x =>
                        _activityExceptionsRepository.Add(new WebsiteActivityException
                        {
                            Website = website,
                            Group = _localUserGroupRepository.Get(x),
                            Id = Guid.NewGuid(),
                            WebsiteId = website.Id,
                            GroupId = x,
							CreationDateTime = DateTime.UtcNow
                        }));
			_cache.Clear();
		}

        /// <summary>
        /// Removes every exception for the application across all groups by passing the matching
        /// rows to RemoveRange in a single call.
        /// </summary>
        public void RemoveApplicationActivityException(int applicationId)
        {
            var exceptions =
                _activityExceptionsRepository.GetAll()
                    .OfType<ApplicationActivityException>()
                    .Where(x => x.ApplicationId == applicationId)
                    .AsEnumerable();
            _activityExceptionsRepository.RemoveRange(exceptions);
			_cache.Clear();
		}

        /// <summary>
        /// Website counterpart of RemoveApplicationActivityException.
        /// </summary>
        public void RemoveWebsiteActivityException(int websiteId)
        {
            var exceptions =
                _activityExceptionsRepository.GetAll()
                    .OfType<WebsiteActivityException>()
                    .Where(x => x.WebsiteId == websiteId)
                    .AsEnumerable();
            _activityExceptionsRepository.RemoveRange(exceptions);
			_cache.Clear();
		}

        /// <summary>
        /// Projects websites and applications into one UnifiedApplication shape, concatenates them,
        /// applies the filters and orders the result. In both projections, HasIcon is true when
        /// IconHash is non-null and a missing Category stays null.
        /// </summary>
        private IQueryable<UnifiedApplication> GetApplications(IEnumerable<IFilter<UnifiedApplication>> filters, IOrder<UnifiedApplication> order)
        {
            // For websites, the Host becomes OriginalName.
            var websites = _websiteRepository.GetAll()
                .Select(a => new UnifiedApplication
                {
                    Id = a.Id,
                    ApplicationType = UnifiedApplicationType.Website,
                    FriendlyName = a.FriendlyName,
                    Category = a.Category == null ? null : new SimpleCategory
                    {
                        Id = a.Category.Id,
                        Name = a.Category.Name
                    },
                    Productivity = a.Productivity,
                    HasIcon = a.IconHash != null,
                    OriginalName = a.Host,
                });


            // For applications, OriginalFileName becomes OriginalName. Website rows are appended
            // after the application rows, and order then sets the final sequence.
            var applications = _applicationRepository.GetAll().Select(a => new UnifiedApplication
            {
                Id = a.Id,
                ApplicationType = UnifiedApplicationType.Application,
                FriendlyName = a.FriendlyName,
                Category = a.Category == null ? null : new SimpleCategory
                {
                    Id = a.Category.Id,
                    Name = a.Category.Name
                },
                Productivity = a.Productivity,
                HasIcon = a.IconHash != null,
                OriginalName = a.OriginalFileName
            }).Concat(websites);

            // As in GetGroupsExceptions, the filters are chained as Where clauses, and null
            // filters are skipped.
            if (filters != null)
            {
                applications = filters.Aggregate(applications, (current, filter) => current.Where(filter.Filter));
            }

            return order.Order(applications);
        }
    }
}
