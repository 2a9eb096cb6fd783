/*
 * Turns raw website activities into per-host Website records. Activities are grouped by converted
 * host, and each host is resolved from the repository, then from a per-instance cache, or else
 * created and passed through the pattern service. Each group's activities go to the application
 * dictionary builder, whose application lists and suspended activities are gathered into the
 * returned pair. The cache outlives a single call, and any cached website whose Id is still 0 is
 * added to the repository at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.App.Helper.Convert;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Patterns.Service;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding
{
    /// <summary>
    /// Pairs one application with the activities grouped under it.
    /// </summary>
    public class ApplicationActivitiesResult<TActivity>
    {
        public Tallarel.BusinessView.DomainModel.Applications.Application Application { get; set; }
        public IList<TActivity> Activities { get; set; }
    }

    /// <summary>
    /// One website together with its activities split by application.
    /// </summary>
    public class WebsiteAggregationResult
    {
        public Website Website { get; set; }
        public IList<ApplicationActivitiesResult<RawFullWebsiteActivity>> Activities { get; set; }
    }

    public class WebsiteDictionaryBuilder : IWebsiteDictionaryBuilder
    {
        private readonly IApplicationDictionaryBuilder _applicationDictionaryBuilder;
        /// <summary>
        /// Keyed by converted host and kept across GetWebsites calls, so a host created earlier is
        /// reused rather than created again.
        /// </summary>
        private readonly Dictionary<string, Website> _websiteCache;
        private readonly IPatternService _patternService;
        private readonly IWebsiteRepository _websiteRepository;

        public WebsiteDictionaryBuilder(IWebsiteRepository websiteRepository, 
            IApplicationDictionaryBuilder applicationDictionaryBuilder,
            IPatternService patternService)
        {
            _websiteCache = new Dictionary<string,Website>();
            _patternService = patternService;
            _websiteRepository = websiteRepository;
            _applicationDictionaryBuilder = applicationDictionaryBuilder;
        }

        /// <summary>
        /// The suspended list comes back as null, not empty, when no group yields suspended
        /// activities.
        /// </summary>
        public (IList<WebsiteAggregationResult>, IList<RawWebsiteActivitySuspended>) GetWebsites(IList<RawWebsiteActivity> activities)
        {
            var result = new List<WebsiteAggregationResult>();
            List<RawWebsiteActivitySuspended> resultSuspended = null;
            foreach (var grouped in activities.GroupBy(x => new { Host = x.Host.ConvertHost() }).Select(x => new { Key = x.Key, Activities = x.ToList() }))
            {
                // The repository is queried once per host group, and SingleOrDefault throws if it
                // holds two websites with the same host.
                var website = _websiteRepository.GetAll().SingleOrDefault(w => w.Host == grouped.Key.Host);
                var newIconHash = GetIconHash(grouped.Activities);
                
                // The cache is consulted only when the repository has no match, so a stored
                // website takes precedence over a cached one.
                if (website == null && !_websiteCache.TryGetValue(grouped.Key.Host, out website))
                {
                    website = new Website
                    {
                        Host = grouped.Key.Host,
                        FriendlyName = grouped.Key.Host,
                        Productivity = ProductivityLevel.Neutral,
                        FirstActivityDetectionDate = DateTime.UtcNow,
                        IconHash = grouped.Activities.Where(x => x.IconHash != null).OrderBy(x => x.Id).Select(x => x.IconHash).LastOrDefault()
                    };
                    _patternService.ProcessSingle(website);
                }
                else if (newIconHash != website.IconHash)
                {
                    website.IconHash = newIconHash;
                }

                _websiteCache[grouped.Key.Host] = website;

                var (applications, suspended) = _applicationDictionaryBuilder.GetWebsiteApplications(grouped.Activities);

                result.Add(new WebsiteAggregationResult
                {
                    Website = website,
                    Activities = applications
                });

                if (suspended != null && suspended.Any())
                {
                    if (resultSuspended == null)
                    {
                        resultSuspended = new List<RawWebsiteActivitySuspended>();
                    }

                    resultSuspended.AddRange(suspended);
                }
            }

            // An Id of 0 marks a website not yet stored, so this covers websites created in this
            // call and in earlier calls.
            var newSuspended = _websiteCache.Values.Where(w => w.Id == 0).ToList();
            if (newSuspended.Any())
            {
                _websiteRepository.AddRange(newSuspended);
            }

            return (result, resultSuspended);
        }

        /// <summary>
        /// Example: Ids 3 ("a"), 5 (null) and 7 ("b") give "b"; a group with no hashes gives null.
        /// </summary>
        private string GetIconHash(IEnumerable<RawWebsiteActivity> arg)
        {
            return arg.Where(x => x.IconHash != null)
                .OrderByDescending(x => x.Id)
                .Select(x => x.IconHash)
                .FirstOrDefault();
        }
    }
}
