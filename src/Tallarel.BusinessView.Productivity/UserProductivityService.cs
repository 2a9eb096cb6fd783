/*
 * Gathers the dependencies of UserProductivityService: the constructor takes ten repository,
 * service and configuration abstractions and stores each one in a readonly field. No work happens
 * at construction, so every member of the class uses the same instances that were supplied when it
 * was built. Because the class is partial, its operations can be declared elsewhere while this
 * part only wires up the fields.
 */
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.PrivateActivities;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.Productivity
{
    public partial class UserProductivityService : IUserProductivityService
    {
        /// <summary>
        /// Each field is set once in the constructor and cannot be reassigned afterwards, so
        /// changing a dependency requires creating a new service instance.
        /// </summary>
        private readonly IActivityExceptionsRepository _activityExceptionsRepository;
        private readonly IActivityExceptionsService _activityExceptionsService;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IPrivateActivityUnitsRepository _privateActivityUnitsRepository;
        private readonly IProductivityServiceCore _productivityServiceCore;
        private readonly ITimeProductivityCalculationStrategy _timeProductivityCalculationStrategy;
        private readonly ITimeWindowsConfig _timeWindowsConfig;
        private readonly IUserApplicationActivityUnitRepository _userApplicationActivityUnitRepository;
        private readonly IUserDailyApplicationActivityRepository _userDailyApplicationActivityRepository;
        private readonly IUserWebsiteActivityUnitRepository _userWebsiteActivityUnitRepository;

        /// <summary>
        /// The parameter order differs from the field order. A caller that passes arguments by
        /// position, rather than resolving them by type, must follow this signature exactly. Each
        /// argument is stored as given.
        /// </summary>
        public UserProductivityService(IUserWebsiteActivityUnitRepository userWebsiteActivityUnitRepository,
            IUserDailyApplicationActivityRepository userDailyApplicationActivityRepository,
            IUserApplicationActivityUnitRepository userApplicationActivityUnitRepository,
            ITimeWindowsConfig timeWindowsConfig,
            ITimeProductivityCalculationStrategy timeProductivityCalculationStrategy,
            ILocalUserRepository localUserRepository,
            IActivityExceptionsRepository activityExceptionsRepository,
            IActivityExceptionsService activityExceptionsService,
            IProductivityServiceCore productivityServiceCore,
            IPrivateActivityUnitsRepository privateActivityUnitsRepository)
        {
            _userWebsiteActivityUnitRepository = userWebsiteActivityUnitRepository;
            _userDailyApplicationActivityRepository = userDailyApplicationActivityRepository;
            _userApplicationActivityUnitRepository = userApplicationActivityUnitRepository;
            _timeWindowsConfig = timeWindowsConfig;
            _timeProductivityCalculationStrategy = timeProductivityCalculationStrategy;
            _localUserRepository = localUserRepository;
            _activityExceptionsRepository = activityExceptionsRepository;
            _activityExceptionsService = activityExceptionsService;
            _productivityServiceCore = productivityServiceCore;
            _privateActivityUnitsRepository = privateActivityUnitsRepository;
        }
    }
}
