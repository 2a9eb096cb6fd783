/*
 * Groups raw application activities by normalized file name, product name and company, resolves
 * each group to a stored application or a new one held in an in-memory cache, and returns each
 * group paired with its application. Applications still having Id 0 in the cache are passed to the
 * repository's AddRange, and those created in GetApplications also go through the pattern service.
 * GetApplications also gathers suspended website activities for each activity's
 * ApplicationActivityId, while GetWebsiteApplications groups website activities by their linked
 * application and turns the unlinked ones into suspended records. Both methods share one cache, so
 * an application created in one call is found again by later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.App.Helper.Convert;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using RawActivitySuspendedRepository = Tallarel.BusinessView.Domain.Interface.RawActivity.IRawWebsiteActivitySuspendedRepository;
using Tallarel.BusinessView.DomainModel.Websites;
using IPatternService = Tallarel.BusinessView.Patterns.Service.IPatternService;
using Tallarel.BusinessView.Patterns.Service;

namespace Tallarel.BusinessView.ActivityCompactingHost.DictionaryBuilding;
using Application = Tallarel.BusinessView.DomainModel.Applications.Application;

public class ApplicationDictionaryBuilder : IApplicationDictionaryBuilder
{
    private readonly IPatternService _patternService;
    private readonly IApplicationRepository _applicationRepository;
    private readonly RawActivitySuspendedRepository _rawWebsiteActivitySuspendedRepository;

    /// <summary>
    /// Keyed by the file name, product and company triple; it is filled but never cleared here, so
    /// it lasts as long as the builder instance.
    /// </summary>
    private readonly Dictionary<ApplicationCacheKey, Application> _applicationCache;

    public ApplicationDictionaryBuilder(
        IPatternService patternService,
        IApplicationRepository applicationRepository,
        RawActivitySuspendedRepository rawWebsiteActivitySuspendedRepository)
    {
        _patternService = patternService;
        _applicationRepository = applicationRepository;
        _rawWebsiteActivitySuspendedRepository = rawWebsiteActivitySuspendedRepository;
        _applicationCache = new Dictionary<ApplicationCacheKey, Application>();
    }

    /// <summary>
    /// The second element stays null, not an empty list, when no suspended website activity is
    /// found for any input activity.
    /// </summary>
    public (IList<ApplicationActivitiesResult<RawFullApplicationActivity>> CompactedApplicationActivities, IList<RawWebsiteActivity> WebsiteActivities)
        GetApplications(IList<RawApplicationActivity> activities)
    {
        List<ApplicationActivitiesResult<RawFullApplicationActivity>> items = [];

        List<RawWebsiteActivity>? rawWebsiteActivitySuspended = null;

        // Null parts become empty strings and all parts are trimmed and lowercased, so " Word.EXE
        // " and "word.exe" fall into one group; Descriptions holds each group's distinct friendly
        // names in first-seen order.
        foreach (var g in activities
                     .GroupBy(x => new
                     {
                         OriginalFileName = (x.OriginalFileName ?? string.Empty).Trim().ToLower(),
                         ProductName = (x.ProductName ?? string.Empty).Trim().ToLower(),
                         Company = (x.Company ?? string.Empty).Trim().ToLower()
                     })
                     .Select(x => new
                     {
                         Key = x.Key,
                         Activities = x.ToList(),
                         Descriptions = x.Select(a => GenerateApplicationFriendlyName(a.OriginalFileName, a.ProductName, a.Company, a.Description)).Distinct().ToList()
                     })
                     .ToList())
        {
            var key = new ApplicationCacheKey(g.Key.OriginalFileName, g.Key.ProductName, g.Key.Company);

            // The stored values are compared against the normalized key, and SingleOrDefault
            // throws if more than one stored application matches.
            var application = _applicationRepository.GetAll()
                .Where(a => a.OriginalFileName == g.Key.OriginalFileName)
                .Where(a => a.ProductName == g.Key.ProductName)
                .Where(a => a.Company == g.Key.Company)
                .SingleOrDefault();

            // The cache is consulted only when the repository has no match, so an application
            // created earlier for the same key is reused rather than created twice.
            if (application is null && !_applicationCache.TryGetValue(key, out application))
            {
                // The first distinct friendly name becomes FriendlyName and the rest become
                // description entries; IconHash is the last non-null icon in the group, or null if
                // none has one.
                application = new Application()
                {
                    OriginalFileName = g.Key.OriginalFileName,
                    Company = g.Key.Company,
                    ProductName = g.Key.ProductName,
                    FriendlyName = g.Descriptions.First(),
                    Productivity = ProductivityLevel.Neutral,
                    FirstActivityDetectionDate = DateTime.UtcNow,
                    Descriptions = [],
                    IconHash = g.Activities
                        .Where(x => x.IconHash is not null)
                        .Select(x => x.IconHash)
                        .LastOrDefault()
                };

                foreach (var item in g.Descriptions.Skip(1))
                {
                    application.Descriptions.Add(new ApplicationDescription()
                    {
                        Id = Guid.NewGuid(),
                        AddedDateTime = DateTime.UtcNow,
                        Application = application,
                        Description = item
                    });
                }

                _applicationCache.Add(key, application);
                _patternService.ProcessSingle(application);
            }
            else
            {
                // Not null here, because either the repository or the cache supplied it.
                var oldDescriptions = application!.Descriptions;

                // Only descriptions not already stored are added, and the last of them becomes the
                // friendly name; for example, stored {"A"} with group {"A","B","C"} adds B and C
                // and sets FriendlyName to "C".
                var newUniqueDescriptions = g.Descriptions
                    .Except(oldDescriptions.Select(x => x.Description))
                    .ToList();

                if (newUniqueDescriptions.Any())
                {
                    foreach (var item in newUniqueDescriptions)
                    {
                        application.Descriptions
                            .Add(new ApplicationDescription()
                            {
                                Id = Guid.NewGuid(),
                                AddedDateTime = DateTime.UtcNow,
                                Application = application,
                                Description = item
                            });
                    }

                    application.FriendlyName = newUniqueDescriptions.Last();
                }

                // Unlike creation, this takes the last activity's IconHash even when it is null,
                // so a null last entry replaces the stored icon.
                var icon = g.Activities
                    .Select(x => x.IconHash)
                    .LastOrDefault();

                if (application.IconHash != icon)
                {
                    application.IconHash = icon;
                }

                // Also puts applications found in the repository into the cache under the same
                // key.
                _applicationCache[key] = application;
            }

            // Runs after every group, so every cached application still having Id 0 is passed to
            // AddRange on each pass.
            var applications = _applicationCache
                .Values
                .Where(a => a.Id == 0)
                .ToArray();

            if (applications.Any())
            {
                _applicationRepository.AddRange(applications);
            }

            // SelectMany lets one raw activity expand into several full activities.
            items.Add(new ApplicationActivitiesResult<RawFullApplicationActivity>()
            {
                Application = application,
                Activities = g.Activities.SelectMany(e => e.ToFull()).ToList()
            });
        }

        // Only activities carrying an ApplicationActivityId are looked up, and the result list is
        // created on the first non-empty batch.
        foreach (var activity in activities)
        {
            if (activity.ApplicationActivityId is not null)
            {
                var raw = _rawWebsiteActivitySuspendedRepository.TakeByAppId(activity.ApplicationActivityId.Value);
                if (raw is not null && raw.Any())
                {
                    rawWebsiteActivitySuspended ??= [];
                    rawWebsiteActivitySuspended.AddRange(raw.Select(s => s.ToRaw()));
                }
            }
        }

        return (items, rawWebsiteActivitySuspended);
    }

    public (IList<ApplicationActivitiesResult<RawFullWebsiteActivity>>, IList<RawWebsiteActivitySuspended>)
        GetWebsiteApplications(IList<RawWebsiteActivity> activities)
    {
        // Activities with a link id but no loaded linked activity become suspended records;
        // activities with neither are neither grouped nor suspended.
        var notLinked = activities.Where(x => x.LinkedApplicationActivity is null && x.LinkedApplicationActivityId is not null)
                                  .Select(e => e.ToSuspended()).ToList();

        List<ApplicationActivitiesResult<RawFullWebsiteActivity>> items = [];

        // The group key comes straight from ToApp without the trimming and lowercasing used in
        // GetApplications, so repository matches depend on the form ToApp produces.
        foreach (var g in activities
                     .Where(x => x.LinkedApplicationActivity is not null)
                     .Select(x => new
                     {
                         Activity = x,
                         Key = x.LinkedApplicationActivity.ToApp()
                     })
                     .GroupBy(x => new
                     {
                         x.Key.OriginalFileName,
                         x.Key.ProductName,
                         x.Key.Company
                     })
                     .Select(x => new
                     {
                         x.Key,
                         Activities = x.ToList()
                     })
                     .ToList())
        {
            var key = new ApplicationCacheKey(g.Key.OriginalFileName, g.Key.ProductName, g.Key.Company);

            var application = _applicationRepository.GetAll()
                .Where(a => a.OriginalFileName == key.OriginalFileName)
                .Where(a => a.ProductName == key.ProductName)
                .Where(a => a.Company == key.Company)
                .SingleOrDefault();

            // Applications created here get an empty friendly name, no descriptions or icon, and
            // are not passed to the pattern service.
            if (application is null && !_applicationCache.TryGetValue(key, out application))
            {
                application = new Application()
                {
                    OriginalFileName = key.OriginalFileName,
                    Company = key.Company,
                    ProductName = key.ProductName,
                    FriendlyName = string.Empty,
                    Productivity = ProductivityLevel.Neutral,
                    FirstActivityDetectionDate = DateTime.UtcNow
                };

                _applicationCache.Add(key, application);
            }

            items.Add(new ApplicationActivitiesResult<RawFullWebsiteActivity>()
            {
                Application = application,
                Activities = g.Activities.SelectMany(e => e.Activity.ToFull()).ToList()
            });
        }

        // Here AddRange is called once after all groups rather than per group.
        var applications = _applicationCache
            .Values
            .Where(a => a.Id == 0)
            .ToArray();

        if (applications.Any())
        {
            _applicationRepository.AddRange(applications);
        }

        return (items, notLinked);
    }

    /// <summary>
    /// Precedence is the trimmed description with its case kept, then the lowercased file name,
    /// then "product company"; for example product " Suite " with null company gives "suite " and
    /// the final Trim makes it "suite".
    /// </summary>
    private string GenerateApplicationFriendlyName(string? originalFileName, string? productName, string? company, string? description)
    {
        if (!string.IsNullOrWhiteSpace(description))
        {
            return description.Trim();
        }

        if (!string.IsNullOrWhiteSpace(originalFileName))
        {
            return originalFileName.Trim().ToLower();
        }

        return $"{(productName ?? string.Empty).Trim().ToLower()} {(company ?? string.Empty).Trim().ToLower()}".Trim();
    }
}
