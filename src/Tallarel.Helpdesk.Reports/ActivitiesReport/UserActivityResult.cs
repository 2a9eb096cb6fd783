/*
 * Holds the result of the user activity report. Items has one row per user, and Total has summary
 * rows. Each row carries three metrics, each either a UserItem (total and per-day average) or a
 * TotalUserItem (integer total only).
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    public class UserActivityResult: IReportResult
    {
        public List<UserActivityItem> Items { get; set; }
        public List<UserActivityItem> Total { get; set; }

        public UserActivityResult()
        {
            Items = new List<UserActivityItem>();
            Total = new List<UserActivityItem>();
        }
    }

    public class UserActivityItem
    {
        /// <summary>
        /// For per-user rows this is the user id. For summary rows it is a label string such as
        /// "sum".
        /// </summary>
        public object Identifier { get; set; }
        public IUserItem PublicComments { get; set; }
        public IUserItem TotalComments { get; set; }
        public IUserItem UserTickets { get; set; }
    }

    /// <summary>
    /// Marker type so a row's metrics can be either UserItem or TotalUserItem.
    /// </summary>
    public interface IUserItem
    {
    }

    public class TotalUserItem: IUserItem
    {
        public int Total { get; set; }
    }

    public class UserItem: IUserItem
    {
        public double Total { get; set; }
        public double Average { get; set; }
    }
}
