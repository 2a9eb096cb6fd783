using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.BusinessView.DomainModel.Email;

using System.Data.Entity;



namespace Tallarel.BusinessView.Domain.Interface.Utils.Email
{
    /// <summary>
    /// Database context interface for automatic e-mails
    /// </summary>
    public interface IEmailDbContext
    {
        /// <summary>
        /// DbSet of <see cref="LocalEmailMessage"/>
        /// </summary>
        IDbSet<LocalEmailMessage> LocalMessages { get; set; }

        /// <summary>
        /// DbSet of EmailStamp entries kept alongside local e-mail messages.
        /// </summary>
        IDbSet<EmailStamp> EmailStamps { get; set; }
    }
}
