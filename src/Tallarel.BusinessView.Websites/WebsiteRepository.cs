using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Websites
{
    /// <summary>
    /// Reads and changes websites through the context; nothing here saves changes, so persisting
    /// them is left to the caller.
    /// </summary>
    public class WebsiteRepository : IWebsiteRepository
    {
        private readonly IWebsiteContext _websiteContext;

        public WebsiteRepository(IWebsiteContext websiteContext)
        {
            _websiteContext = websiteContext;
        }

        /// <summary>
        /// Category and Exceptions are loaded with the website; a missing id throws NotFoundException.
        /// </summary>
        public Website Get(int pkey)
        {
            var website = _websiteContext.Websites.Include(x => x.Category).Include(x => x.Exceptions).SingleOrDefault(x => x.Id == pkey);

            if (website == null)
            {
                throw new NotFoundException<Website>(pkey);
            }

            return website;
        }

        public IQueryable<Website> GetAll()
        {
            return _websiteContext.Websites;
        }

        public void AddRange(IEnumerable<Website> newEntities)
        {
            if (newEntities.Any())
            {
                _websiteContext.Websites.AddRange(newEntities);
            }
        }

        public void UpdateProductivityType(int id, ProductivityLevel productivityType)
        {
            Get(id).Productivity = productivityType;
        }
    }
}
