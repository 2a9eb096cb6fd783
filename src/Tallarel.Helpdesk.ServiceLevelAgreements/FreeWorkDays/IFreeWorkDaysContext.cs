/*
 * Entity Framework access to stored free work days, as a queryable, writable set.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays
{
    public interface IFreeWorkDaysContext
    {
        IDbSet<FreeWorkDay> FreeWorkDays { get; }
    }
}
