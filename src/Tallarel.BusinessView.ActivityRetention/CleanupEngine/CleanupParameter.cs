/*
 * Carries the arguments for one cleanup. Each constructor fixes the CleanupType and sets only the
 * values that type needs, leaving the rest null, and each strategy checks both before it runs.
 */
using System;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    public class CleanupParameter
    {
        private readonly DateTime? _startDate;
        private readonly int? _userId;

        public CleanupParameter()
        {
            CleanupType = CleanupType.All;
            _startDate = null;
            Days = null;
            _userId = null;
        }

        public CleanupParameter(DateTime startDate, int days)
        {
            CleanupType = CleanupType.ByDate;
            _startDate = startDate;
            Days = days;
            _userId = null;
        }

        /// <summary>
        /// olderThan goes into the field that StartDate exposes. Technical cleanup uses this
        /// constructor too, passing its own type as ct.
        /// </summary>
        public CleanupParameter(DateTime olderThan, CleanupType ct = CleanupType.Retention)
        {
            CleanupType = ct;
            _startDate = olderThan;
            Days = null;
            _userId = null;
        }

        public CleanupParameter(int userId)
        {
            CleanupType = CleanupType.ByUser;
            _startDate = null;
            Days = null;
            _userId = userId;
        }

        public CleanupType CleanupType { get; }

        /// <summary>
        /// Days alone has a setter, so it can change after construction while the type stays fixed.
        /// </summary>
        public int? Days { get; set; }

        public DateTime? StartDate => _startDate;

        public int? UserId => _userId;
    }
}
