/*
 * Contract for sending one OutgoingEmailMessage remotely, with the outcome reported as an untyped
 * ResultOrError.
 */
using Tallarel.Core.Domain.Model.Courier.Results;
using Tallarel.Core.Domain.Model.Utils.Email;

namespace Tallarel.Core.Domain.Interface.Courier.Modules
{
    public interface IEmailSenderRemoteModule
    {
        ResultOrError Send(OutgoingEmailMessage message);
    }
}
