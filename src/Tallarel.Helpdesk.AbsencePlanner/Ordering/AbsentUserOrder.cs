/*
 * Sort key for absences by the absent user's full name; the direction flag goes to the base order
 * class.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Ordering
{
	public class AbsentUserOrder : AOrder<Absence, string>
	{
		public AbsentUserOrder(bool asc) : base(asc)
		{
		}

		public override Expression<Func<Absence, string>> OrderFunc => absence => absence.AbsentUser.FullName;
	}
}
