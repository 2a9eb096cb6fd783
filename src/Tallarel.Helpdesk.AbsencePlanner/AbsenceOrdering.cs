/*
 * Turns per-column sort directions into a single absence order. Only one column is used, chosen in
 * the fixed priority absent user, start date, end date, replacement user.
 */
using Tallarel.Helpdesk.AbsencePlanner.Ordering;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner
{
    public class AbsenceOrdering : IOrdering<Absence>
    {
        public OrderDirection AbsentUser { get; set; }

        public OrderDirection EndDate { get; set; }

        public OrderDirection ReplacementUser { get; set; }

        public OrderDirection StartDate { get; set; }

        public IOrder<Absence> AsOrder()
        {
            if (AbsentUser != OrderDirection.None)
            {
                // Each order gets true only for Asc, so any other direction that is not None sorts
                // descending.
                return new AbsentUserOrder(AbsentUser == OrderDirection.Asc);
            }

            if (StartDate != OrderDirection.None)
            {
                return new StartDateOrder(StartDate == OrderDirection.Asc);
            }

            if (EndDate != OrderDirection.None)
            {
                return new EndDateOrder(EndDate == OrderDirection.Asc);
            }

            if (ReplacementUser != OrderDirection.None)
            {
                return new ReplacementUserOrder(ReplacementUser == OrderDirection.Asc);
            }

            // When every direction is None, absences sort by start date ascending.
            return new StartDateOrder(true);
        }
    }
}
