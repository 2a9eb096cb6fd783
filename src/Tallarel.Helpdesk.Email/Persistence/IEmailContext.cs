/*
 * Exposes email stamps as an Entity Framework set for persistence.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using System.Data.Entity;

namespace Tallarel.Helpdesk.Email.Persistence
{
    public interface IEmailContext
    {
        IDbSet<EmailStamp> EmailStamps { get; set; } 
    }
}
