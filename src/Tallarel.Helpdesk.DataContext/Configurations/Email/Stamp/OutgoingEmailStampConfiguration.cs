/*
 * Makes each outgoing email stamp require a recipient, with no back-collection, and deletes stamps
 * when their recipient is deleted.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp
{
    public class OutgoingEmailStampConfiguration : EntityTypeConfiguration<OutgoingEmailStamp>
    {
        public OutgoingEmailStampConfiguration()
        {
            HasRequired(stamp => stamp.To).WithMany().WillCascadeOnDelete();
        }
    }
}
