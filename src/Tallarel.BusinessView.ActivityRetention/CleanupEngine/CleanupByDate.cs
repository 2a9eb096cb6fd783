/*
 * Checks a by-date request and runs the database function CleanupActivityByDate with the request's
 * start date and day count, returning the integer it yields. The constructor sets a one-hour (3600
 * s) command timeout. This strategy calls RunDeleteByDbFunction directly instead of going through
 * RunDeleteWithOwnTimeout, so that timeout is not restored and stays on the context.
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
    public sealed class CleanupByDate : CleanupStrategy, ICleanupStrategy
    {
        /// <summary>
        /// Database.SqlQuery fills {0} and {1} as SQL parameters, and the server casts the date to
        /// a timestamp without time zone.
        /// </summary>
        private const string CleanDbFunctionQuery = "SELECT businessview.CleanupActivityByDate({0}::timestamp without time zone,{1})";
        private readonly RdbmsDataContext _businessViewContext;

        public CleanupByDate(RdbmsDataContext businessViewContext)
        {
            _businessViewContext = businessViewContext;
            PrepareForLongTermQuery();
        }

        public CleanupType CleanupType => CleanupType.ByDate;

        public int Cleanup(CleanupParameter cleanupParameter)
        {
            Require.IsTrue<ArgumentException<CleanupType>>(cleanupParameter.CleanupType == CleanupType.ByDate, () =>
                new ArgumentException<CleanupType>("Type of clean parameter is not valid"));
            Require.IsTrue<ArgumentException<DateTime>>(cleanupParameter.StartDate.HasValue, () =>
                new ArgumentException<DateTime>("Cleaning start date is null"));
            Require.IsTrue<ArgumentException<int>>(cleanupParameter.Days.HasValue, () =>
                new ArgumentException<int>("Cleaning days length is null"));
            return RunDeleteByDbFunction(cleanupParameter);
        }

        protected override void PrepareForLongTermQuery()
        {
            _businessViewContext.Database.CommandTimeout = (int) TimeSpan.FromHours(1).TotalSeconds;
        }

        protected override int RunDeleteByDbFunction(CleanupParameter cleanupParameter)
        {
            // .Date drops the time of day before DateTimeHelper converts the value, so 14:30 and
            // midnight on the same day give the same argument.
            var startDate = DateTimeHelper.ConvertDateTimeFromUtcToDay(cleanupParameter.StartDate.Value.Date);
            // FirstOrDefault gives 0 if the function returns no row.
            return _businessViewContext.Database.SqlQuery<int>(CleanDbFunctionQuery, startDate, cleanupParameter.Days.Value)
                .FirstOrDefault();
        }
    }
}
