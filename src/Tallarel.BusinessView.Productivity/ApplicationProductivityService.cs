/*
 * Looks up the productivity level of an application or a website for a user and caches it per
 * service instance. The public method checks the type, builds a cache key, reads the stored level
 * from the matching repository entity through a private overload, and stores the result so later
 * calls with the same key skip the repository.
 */
using System;
using System.Collections.Generic;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Productivity
{
    internal class ApplicationProductivityService : IApplicationProductivityService
    {
        private readonly IApplicationRepository _applicationRepository;
        private readonly IWebsiteRepository _websiteRepository;
        /// <summary>
        /// Keyed by type, id and user; entries are added once and never removed here, so a level
        /// changed afterwards stays stale for this instance's lifetime.
        /// </summary>
        private readonly Dictionary<string, ProductivityLevel> _cache = new Dictionary<string, ProductivityLevel>();
        
        public ApplicationProductivityService(IApplicationRepository applicationRepository, IWebsiteRepository websiteRepository)
        {
            _applicationRepository = applicationRepository;
            _websiteRepository = websiteRepository;
        }
        
        public ProductivityLevel GetProductivity(UnifiedApplication application, int userId)
        {
            Require.IsTrue<ArgumentOutOfRangeException>(application != null && 
                (application.ApplicationType == UnifiedApplicationType.Application ||
                 application.ApplicationType == UnifiedApplicationType.Website));

            // The enum name goes into the key, e.g. a website with id 12 for user 7 gives
            // "Website_12_7", so equal ids of different types do not collide.
            var key = string.Format("{0}_{1}_{2}", application.ApplicationType, application.Id, userId);
            if (_cache.ContainsKey(key))
            {
                return _cache[key];
            }
            
            var productivityLevel = ProductivityLevel.Neutral;
            if (application.ApplicationType == UnifiedApplicationType.Application)
            {
                // Overload resolution on the entity's type picks the matching private overload.
                productivityLevel = GetProductivity(_applicationRepository.Get(application.Id), userId);
            }
            if (application.ApplicationType == UnifiedApplicationType.Website)
            {
                productivityLevel = GetProductivity(_websiteRepository.Get(application.Id), userId);
            }

            _cache.Add(key, productivityLevel);
            return productivityLevel;
        }
        
		private ProductivityLevel GetProductivity(Tallarel.BusinessView.DomainModel.Applications.Application application, int userId)
		{
			return application.Productivity;
		}
        
		private ProductivityLevel GetProductivity(Tallarel.BusinessView.DomainModel.Websites.Website website, int userId)
		{
			return website.Productivity;
		}
    }
}
