/*
 * Saves website patterns keyed by host and resolves a host to its pattern, falling back to
 * wildcard entries. AddOrUpdate either adds the new entity or copies its productivity level and
 * category pattern onto the stored row. In both cases it loads the category pattern through
 * ICategoryPatternRepository and does not save. GetByIndex reads without tracking and includes the
 * category pattern, so its results are detached snapshots that must not be edited in the hope of
 * saving them.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.Patterns.Context;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Model.Dto;
using Tallarel.BusinessView.Patterns.Repository;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public class WebsitePatternRepository : IWebsitePatternRepository
    {
        private readonly ICategoryPatternRepository _categoryPatternRepository;
        private readonly IWebsitePatternContext _websitePatternContext;
        
        public WebsitePatternRepository(IWebsitePatternContext websitePatternContext, ICategoryPatternRepository categoryPatternRepository)
        {
            _websitePatternContext = websitePatternContext;
            _categoryPatternRepository = categoryPatternRepository;
        }

        public Guid AddOrUpdate(WebsitePattern entity)
        {
            // The match uses the host exactly as given, unlike GetByIndex, which lowercases the
            // host it searches for.
            var websitePattern = _websitePatternContext.WebsitePatterns.SingleOrDefault(x => x.Host == entity.Host);
            if (websitePattern == null)
            {
                // Get fails for an unknown id, so a CategoryPatternId that does not exist stops
                // the add before anything is queued.
                entity.CategoryPattern = entity.CategoryPatternId != null ? _categoryPatternRepository.Get(entity.CategoryPatternId.Value) : null;
                return _websitePatternContext.WebsitePatterns.Add(entity).Id;
            }
            websitePattern.DefaultProductivityLevel = entity.DefaultProductivityLevel;
            if (entity.CategoryPatternId != null)
            {
                websitePattern.CategoryPatternId = entity.CategoryPatternId;
                websitePattern.CategoryPattern = _categoryPatternRepository.Get(entity.CategoryPatternId.Value);
            }
            else
            {
                // Both the navigation and CategoryPatternId on the stored row are cleared here.
                websitePattern.CategoryPatternId = null;
                websitePattern.CategoryPattern = null;
            }
            return websitePattern.Id;
        }

        public WebsitePattern GetByIndex(WebsitePatternIndexDto websitePatternIndexDto)
        {
            // Only the lowered form is searched, so MAIL.Example.COM and mail.example.com find the
            // same row, provided it was stored in lowercase.
            var hostLower = websitePatternIndexDto.Host.ToLower();
            var websitePattern = _websitePatternContext.WebsitePatterns.AsNoTracking().Include(x => x.CategoryPattern).SingleOrDefault(x => x.Host == hostLower);
            if (websitePattern == null)
            {
                // Wildcards are tried from most to least specific: for a.b.example.com the lookup
                // checks *.a.b.example.com, then *.b.example.com, then *.example.com, and stops at
                // the first match. The loop ends at two labels, so *.com is never tried and a
                // single-label host tries no wildcard at all.
                var subdomains = hostLower.Split('.').ToList();
                while (subdomains.Count > 1)
                {
                    var hostWildcard = "*." + string.Join(".", subdomains);
                    websitePattern = _websitePatternContext.WebsitePatterns.AsNoTracking().Include(x => x.CategoryPattern).SingleOrDefault(x => x.Host == hostWildcard);
                    if (websitePattern != null)
                        break;
                    subdomains.RemoveAt(0);
                }   
            }
            return websitePattern;
        }
    }
}
