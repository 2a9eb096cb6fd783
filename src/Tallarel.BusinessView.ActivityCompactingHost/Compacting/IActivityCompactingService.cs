/*
 * Declares the contracts for the compacting stage. Raw application and website activities are
 * checked and fixed by the preprocessor, compacted in batches, and then passed to per-application,
 * per-website, daily or private-activity services.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    /// <summary>
    /// Returns flags rather than a bool because validation may also rewrite the activity's user id
    /// in place.
    /// </summary>
    public interface IActivityPreProcessor
    {
        PreProcessing.ActivityValidationResult ValidateAndFixActivity(IActivityApplication activity);
    }

    public interface IApplicationActivityBatchCompactingService
    {
        void ProcessBatch(IList<RawApplicationActivity> rawApplicationActivities);
    }

    public interface IApplicationCompactingStrategy
    {
        void Process(Application application, IEnumerable<RawFullApplicationActivity> compactActivities);
    }

    /// <summary>
    /// Both type parameters are contravariant, so a service written for a base activity type or a
    /// base app type can be used where a more derived one is expected.
    /// </summary>
    public interface IActivityCompactingService<in T, in A> where T : IActivityApplication where A : class
    {
        void ProcessSingle(A app, T compactApp);
    }

    /// <summary>
    /// The two overloads let callers pass either a website or an application activity without any
    /// type checks.
    /// </summary>
    public interface IPrivateActivityService
    {
        void ProcessSingle(RawFullWebsiteActivity compactWeb);

        void ProcessSingle(RawFullApplicationActivity compactApp);
    }

    public interface IWebsiteActivityBatchCompactingService
    {
        void ProcessBatch(IList<RawWebsiteActivity> rawWebsiteActivities);
    }

    public interface IWebsiteCompactingService
    {
        void ProcessSingle(Website web, Application application, RawFullWebsiteActivity compactWeb);
    }

    public interface IWebsiteCompactingStrategy
    {
        void ProcessSingle(Website website, Application application, RawFullWebsiteActivity compactWeb);
    }

    public interface IWebsiteDailyCompactingService
    {
        void ProcessSingle(Website website, Application application, RawFullWebsiteActivity compactWeb);
    }
}
