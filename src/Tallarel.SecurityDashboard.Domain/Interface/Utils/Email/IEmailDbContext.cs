/*
 * Entity Framework sets for local email messages and email stamps, both replaceable through their
 * setters.
 */
namespace Tallarel.SecurityDashboard.Domain.Interface.Utils.Email
{
    using Tallarel.Core.Domain.Entity.Utils.Email;
    using DomainModel.Dashboard.Email;
    using System.Data.Entity;

    public interface IEmailDbContext
    {
        IDbSet<LocalEmailMessage> LocalMessages { get; set; }

        IDbSet<EmailStamp> EmailStamps { get; set; }
    }
}
