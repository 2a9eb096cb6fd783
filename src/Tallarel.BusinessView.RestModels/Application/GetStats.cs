using System;

namespace Tallarel.BusinessView.RestModels.Application
{
    /// <summary>
    /// Both dates are non-nullable, so an omitted date binds as DateTime.MinValue. A null
    /// MinTimeOfActivity applies no minimum.
    /// </summary>
    public class GetStats
    {
        /// <summary>
        ///     Applications are counted from specified date to specified date
        ///     Every user has activity from the User Creation Date to DateTime.UtcNow, so this parameters are obligatory.
        ///     User activity date from.
        /// </summary>
        public DateTime ActivityDateFrom { get; set; }

        /// <summary>
        ///     User activity date to
        /// </summary>
        public DateTime ActivityDateTo { get; set; }

        /// <summary>
        ///     Minimum total time of activity.
        /// </summary>
        public int? MinTimeOfActivity { get; set; }
    }
}
