/*
 * Sort key for absences by end date, with the caller choosing ascending or descending through the
 * base class.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Ordering
{
	public class EndDateOrder : AOrder<Absence, DateTime>
	{
		public EndDateOrder(bool asc) : base(asc)
		{
		}

		public override Expression<Func<Absence, DateTime>> OrderFunc => absence => absence.EndDate;
	}
}
