/*
 * Builds, for one user, a list of every application and website on which that user has activity
 * exceptions, each paired with the groups the exceptions came from and those groups' supervisors.
 * Application exceptions and website exceptions are loaded by two separate queries and
 * materialized. Each set is then grouped in memory by a UnifiedApplication key, which
 * UnifiedApplicationsComparer reduces to id plus type. The two grouped results are joined, sorted
 * by friendly name and returned as a finished list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Application.ActivityExceptions
{
    /// <summary>
    /// Pairs one unified application with a plain list of user groups; unlike
    /// UserUnifiedApplicationExceptions, the groups here carry no supervisor.
    /// </summary>
    public class UnifiedApplicationExceptionsGroups
    {
        public UnifiedApplication Application { get; set; }
        public List<UserGroup> Groups { get; set; }
    }
    
    /// <summary>
    /// Treats two UnifiedApplication values as the same entry when id and type match, ignoring
    /// name, category and the other descriptive fields, so GroupBy puts all exceptions for one
    /// application or website into one group.
    /// </summary>
    internal class UnifiedApplicationsComparer: IEqualityComparer<UnifiedApplication>
    {
        public bool Equals(UnifiedApplication x, UnifiedApplication y)
        {
            return x.Id == y.Id && x.ApplicationType == y.ApplicationType;
        }

        public int GetHashCode(UnifiedApplication obj)
        {
            // Shift binds tighter than OR, so this is type | (Id << 8); with Id 3 and a type that
            // converts to 1 the hash is 768 | 1 = 769. Equal id and type always give equal hashes,
            // as Equals requires.
            return ((int)obj.ApplicationType) | obj.Id << 8;
        }
    }

    public class UserExceptionsService: IUserExceptionsService
    {
        private readonly IActivityExceptionsService _activityExceptionsService;
        private readonly ILocalUserRepository _localUserRepository;

        public UserExceptionsService(
            IActivityExceptionsService activityExceptionsService, 
            ILocalUserRepository localUserRepository)
        {
            _activityExceptionsService = activityExceptionsService;
            _localUserRepository = localUserRepository;
        }

        public IEnumerable<UserUnifiedApplicationExceptions> GetUserActivityExceptions(int userId)
        {
            // Include eager-loads Group so x.Group is filled after ToList. The database query runs
            // at ToList, and the GroupBy and supervisor lookups after it run in memory. Because
            // the comparer looks only at id and type, each group's key keeps the descriptive
            // fields of the first exception seen for that application. The supervisor is fetched
            // from the repository once per exception, not once per group, and a group without
            // IdSupervisor gets a null supervisor.
            var applicationExceptions = _activityExceptionsService.GetAllExceptionsForUser(userId)
                .OfType<ApplicationActivityException>()
                .Include(e => e.Group)
                .ToList()
                .GroupBy(a => new UnifiedApplication {
                    Id = a.ApplicationId, 
                    ApplicationType = UnifiedApplicationType.Application,
                    Category = a.Application.Category != null
                        ? new SimpleCategory
                        {
                            Id = a.Application.Category.Id,
                            Name = a.Application.Category.Name
                        }
                        : null,
                    
                    FirstDetectionDate = a.Application.FirstActivityDetectionDate.Value,
                    FriendlyName = a.Application.FriendlyName,
                    Productivity = a.Application.Productivity,
                    HasIcon = a.Application.IconHash != null,
                    OriginalName = a.Application.OriginalFileName
                }, a => a, (g, e) => new UserUnifiedApplicationExceptions
                {
                    Application = g,
                    Groups = e.Select(x => new UserGroupWithSupervisor()
                    {
                        Group = x.Group,
                        Supervisor = x.Group.IdSupervisor != null
                            ? _localUserRepository.Get(x.Group.IdSupervisor.Value)
                            : null
                    }).ToList()
                }, new UnifiedApplicationsComparer());
            
            // Same shape as the application query but over website exceptions, with OriginalName
            // taken from the host; this second GetAllExceptionsForUser call issues its own query.
            var websiteExceptions = _activityExceptionsService.GetAllExceptionsForUser(userId)
                .OfType<WebsiteActivityException>()
                .Include(e => e.Group)
                .ToList()
                .GroupBy(w => new UnifiedApplication {
                    Id = w.WebsiteId, 
                    ApplicationType = UnifiedApplicationType.Website,
                    Category = w.Website.Category != null
                        ? new SimpleCategory
                        {
                            Id = w.Website.Category.Id,
                            Name = w.Website.Category.Name
                        }
                        : null,
                    
                    FirstDetectionDate = w.Website.FirstActivityDetectionDate.Value,
                    FriendlyName = w.Website.FriendlyName,
                    Productivity = w.Website.Productivity,
                    HasIcon = w.Website.IconHash != null,
                    OriginalName = w.Website.Host
                }, w => w, (g, e) => new UserUnifiedApplicationExceptions
                {
                    Application = g,
                    Groups = e.Select(x => new UserGroupWithSupervisor()
                    {
                        Group = x.Group,
                        Supervisor = x.Group.IdSupervisor != null
                            ? _localUserRepository.Get(x.Group.IdSupervisor.Value)
                            : null
                    }).ToList()
                }, new UnifiedApplicationsComparer());

            // Union removes entries that compare equal under the default equality of
            // UserUnifiedApplicationExceptions. The combined list is then ordered by FriendlyName
            // and materialized, so callers get a list rather than a deferred query.
            return applicationExceptions.Union(websiteExceptions).OrderBy(e => e.Application.FriendlyName).ToList();
        }
    }

    /// <summary>
    /// Result row of GetUserActivityExceptions: one application or website, plus one entry per
    /// exception the user has for it, each holding its group and resolved supervisor.
    /// </summary>
    public class UserUnifiedApplicationExceptions
    {
        public UnifiedApplication Application { get; set; }
        public List<UserGroupWithSupervisor> Groups { get; set; }
    }
    
    public interface IUserExceptionsService
    {
        IEnumerable<UserUnifiedApplicationExceptions> GetUserActivityExceptions(int userId);
    }
}
