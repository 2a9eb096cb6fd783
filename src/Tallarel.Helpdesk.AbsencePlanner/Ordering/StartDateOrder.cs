/*
 * Sort key for absences by start date; unlike the other orders, its direction defaults to
 * ascending when omitted.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Ordering
{
	public class StartDateOrder : AOrder<Absence, DateTime>
	{
		public StartDateOrder(bool asc = true) : base(asc)
		{
		}

		public override Expression<Func<Absence, DateTime>> OrderFunc => absence => absence.StartDate;
	}
}
