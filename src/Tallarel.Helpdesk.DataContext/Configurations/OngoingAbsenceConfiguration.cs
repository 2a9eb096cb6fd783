/*
 * Maps ongoing absences to the OngoingAbsences table with explicit Id column names, keyed by the
 * absent user's id, so each user has at most one row.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Absences;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class OngoingAbsenceConfiguration : EntityTypeConfiguration<OngoingAbsence>
    {
        public OngoingAbsenceConfiguration()
        {
            ToTable("OngoingAbsences");
            HasKey(r => r.AbsentUserId);
            Property(r => r.AbsentUserId).HasColumnName("AbsentUser_Id");
            Property(r => r.AbsenceId).HasColumnName("Absence_Id");
            // The replacement user is required, so a row cannot be saved without one.
            HasRequired(r => r.ReplacementUser);
            Property(r => r.AbsenceStartDate);
            Property(r => r.AbsenceEndDate);
        }
    }
}
