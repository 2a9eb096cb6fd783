/*
 * Checks a technical-data request and runs CleanupTechnicalData with the request's date, returning
 * its integer result. Like the by-date strategy, it sets a one-hour (3600 s) timeout in the
 * constructor and calls the function directly, so that timeout stays on the context after the
 * cleanup.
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
    public sealed class CleanupTechnicalData : CleanupStrategy, ICleanupStrategy
    {
        private const string CleanDbFunctionQuery = "SELECT businessview.CleanupTechnicalData({0}::timestamp without time zone)";
        private readonly RdbmsDataContext _businessViewContext;

        public CleanupTechnicalData(RdbmsDataContext businessViewContext)
        {
            _businessViewContext = businessViewContext;
            PrepareForLongTermQuery();
        }

        public CleanupType CleanupType => CleanupType.Technical;

        public int Cleanup(CleanupParameter cleanupParameter)
        {
            // The request must carry type Technical, which the date-only CleanupParameter
            // constructor gives only when that type is passed explicitly.
            Require.IsTrue<ArgumentException<CleanupType>>(cleanupParameter.CleanupType == CleanupType.Technical, () =>
                new ArgumentException<CleanupType>($"Type of clean parameter is not valid"));
            Require.IsTrue<ArgumentException<DateTime>>(cleanupParameter.StartDate.HasValue, () =>
                new ArgumentException<DateTime>("Cleaning start date is null"));

            return RunDeleteByDbFunction(cleanupParameter);
        }

        protected override void PrepareForLongTermQuery()
        {
            _businessViewContext.Database.CommandTimeout = (int) TimeSpan.FromHours(1).TotalSeconds;
        }

        protected override int RunDeleteByDbFunction(CleanupParameter cleanupParameter)
        {
            // Cleanup has already required a date, so the 0 below is returned only if this method
            // is reached with no StartDate.
            if (cleanupParameter.StartDate.HasValue)
            {
                // The time of day is dropped before conversion.
                var startDate = DateTimeHelper.ConvertDateTimeFromUtcToDay(cleanupParameter.StartDate.Value.Date);
                return _businessViewContext.Database.SqlQuery<int>(CleanDbFunctionQuery, startDate).FirstOrDefault();
            }

            return 0;
        }
    }
}
