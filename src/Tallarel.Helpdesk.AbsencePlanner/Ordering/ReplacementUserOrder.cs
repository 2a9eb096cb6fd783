/*
 * Sort key for absences by the replacement user's full name, with the sort direction passed on to
 * the base.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Ordering
{
	public class ReplacementUserOrder : AOrder<Absence, string>
	{
		public ReplacementUserOrder(bool asc) : base(asc)
		{
		}

		public override Expression<Func<Absence, string>> OrderFunc => absence => absence.ReplacementUser.FullName;
	}
}
