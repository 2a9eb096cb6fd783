/*
 * Makes each incoming email stamp require a sender, with no back-collection, and deletes stamps
 * when their sender is deleted.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Email;

namespace Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp
{
    public class IncomingEmailStampConfiguration : EntityTypeConfiguration<IncomingEmailStamp>
    {
        public IncomingEmailStampConfiguration()
        {
            HasRequired(stamp => stamp.From).WithMany().WillCascadeOnDelete();
        }
    }
}
