/*
 * A start and end time pair that can only widen: SetDates may move the start earlier or the end
 * later, but never inward.
 */
using System;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    public class WorkTimeRange
    {
        public DateTime StartDateTime { get; private set; }

        public DateTime EndDateTime { get; private set; }

        public WorkTimeRange(DateTime startDateTime, DateTime endDateTime)
        {
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }

        private void SetStartDate(DateTime date)
        {
            if (StartDateTime > date)
            {
                StartDateTime = date;
            }
        }
        private void SetEndDate(DateTime date)
        {
            if (EndDateTime < date)
            {
                EndDateTime = date;
            }
        }

        /// <summary>
        /// Each bound is compared on its own: with 09:00–17:00, SetDates(08:00, 16:00) moves the
        /// start to 08:00 and keeps the end at 17:00.
        /// </summary>
        public void SetDates(DateTime startDateTime, DateTime endDateTime)
        {
            SetStartDate(startDateTime);
            SetEndDate(endDateTime);
        }
    }
}
