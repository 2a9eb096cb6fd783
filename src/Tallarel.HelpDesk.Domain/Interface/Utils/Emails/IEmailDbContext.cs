/*
 * Entity Framework sets of local e-mail messages and e-mail stamps; only the stamp set has a
 * setter.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using System.Data.Entity;

namespace Tallarel.HelpDesk.Domain.Interface.Utils.Emails
{
    public interface IEmailDbContext
    {
        IDbSet<LocalEmailMessage> LocalMessages { get; }
        IDbSet<EmailStamp> EmailStamps { get; set; }
    }
}
