/*
 * Checks a retention request and runs CleanupActivityRetention with the request's date, returning
 * that function's integer. The call goes through RunDeleteWithOwnTimeout, so the 20-minute timeout
 * applies to this query only. The context's earlier timeout is restored even if the query throws.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Utils;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    public sealed class CleanupRetention : CleanupStrategy, ICleanupStrategy
    {
        private const string CleanDbFunctionQuery = "SELECT businessview.CleanupActivityRetention({0}::timestamp without time zone)";
        private readonly RdbmsDataContext _businessViewContext;

        public CleanupRetention(RdbmsDataContext businessViewContext)
        {
            _businessViewContext = businessViewContext;
        }

        public CleanupType CleanupType => CleanupType.Retention;

        public int Cleanup(CleanupParameter cleanupParameter)
        {
            Require.IsTrue<ArgumentException<CleanupType>>(cleanupParameter.CleanupType == CleanupType.Retention, () =>
                new ArgumentException<CleanupType>($"Type of clean parameter is not valid"));
            // StartDate holds the olderThan date given to the retention constructor.
            Require.IsTrue<ArgumentException<DateTime>>(cleanupParameter.StartDate.HasValue, () =>
                new ArgumentException<DateTime>("Cleaning start date (for retention) is null"));

            return RunDeleteWithOwnTimeout(_businessViewContext.Database, cleanupParameter);
        }

        protected override void PrepareForLongTermQuery()
        {            
            // 20 minutes gives a CommandTimeout of 1200 seconds.
            _businessViewContext.Database.CommandTimeout = (int) TimeSpan.FromMinutes(20).TotalSeconds;
        }

        protected override int RunDeleteByDbFunction(CleanupParameter cleanupParameter)
        {
            // Only the date part reaches the helper, so every time within one day gives the same
            // cutoff. FirstOrDefault gives 0 if no row comes back.
            var startDate = DateTimeHelper.ConvertDateTimeFromUtcToDay(cleanupParameter.StartDate.Value.Date);
            return _businessViewContext.Database.SqlQuery<int>(CleanDbFunctionQuery, startDate).FirstOrDefault();
        }
    }
}
