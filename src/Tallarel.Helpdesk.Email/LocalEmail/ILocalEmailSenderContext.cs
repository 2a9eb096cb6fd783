/*
 * Data context over locally stored email messages that can open a transaction at a chosen
 * isolation level.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using System.Data;
using System.Data.Entity;

namespace Tallarel.Helpdesk.Email.LocalEmail
{
    public interface ILocalEmailSenderContext
    {
        IDbSet<LocalEmailMessage> LocalMessages { get; }

        DbContextTransaction BeginTransaction(IsolationLevel isolationLevel);
    }
}
