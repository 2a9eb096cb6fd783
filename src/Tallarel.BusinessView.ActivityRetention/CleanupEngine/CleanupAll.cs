/*
 * Deletes every activity record through one database function and returns the count that function
 * reports. Cleanup checks the parameter, then the base class's RunDeleteWithOwnTimeout saves the
 * context's command timeout, calls PrepareForLongTermQuery to raise it, runs RunDeleteByDbFunction
 * and puts the saved timeout back.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DataContext;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    /// <summary>
    /// Deletes all activity data through a single database function call.
    /// </summary>
    public sealed class CleanupAll : CleanupStrategy, ICleanupStrategy
    {
        private const string CleanDbFunctionQuery = "SELECT businessview.CleanupActivityAll()";
        private readonly RdbmsDataContext _businessViewContext;

        public CleanupAll(RdbmsDataContext businessViewContext)
        {
            _businessViewContext = businessViewContext;
        }

        public CleanupType CleanupType => CleanupType.All;

        public int Cleanup(CleanupParameter cleanupParameter)
        {
            // A parameter of any other type throws here, before the timeout is touched or the
            // database is called.
            Require.IsTrue<ArgumentException<CleanupType>>(cleanupParameter.CleanupType == CleanupType.All, () =>
                new ArgumentException<CleanupType>("Type of clean parameter is not valid"));
            // The saved timeout is restored in a finally block, so a failing query still leaves
            // the shared context unchanged.
            return RunDeleteWithOwnTimeout(_businessViewContext.Database, cleanupParameter);
        }

        protected override void PrepareForLongTermQuery()
        {
            // 20 minutes, which is 1200 seconds.
            _businessViewContext.Database.CommandTimeout = (int) TimeSpan.FromMinutes(20).TotalSeconds;
        }

        /// <summary>
        /// Only the base class calls this, while the longer timeout is in force.
        /// </summary>
        protected override int RunDeleteByDbFunction(CleanupParameter cleanupParameter)
        {
            // FirstOrDefault yields 0 when the function returns no row.
            return _businessViewContext.Database.SqlQuery<int>(CleanDbFunctionQuery).FirstOrDefault();
        }
    }
}
