/*
 * Exposes stored absences and ongoing absences as Entity Framework sets.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Absences;

namespace Tallarel.Helpdesk.AbsencePlanner
{
    public interface IAbsenceContext 
    {
        IDbSet<Absence> Absences { get; }
        IDbSet<OngoingAbsence> OngoingAbsences { get; }
    }
}
