/*
 * A step that may change an outgoing email message; CanProcess tells whether the step applies.
 */
using Tallarel.Core.Domain.Model.Utils.Email;


namespace Tallarel.Core.App.Service.Utils.Email.PostProcessor
{
    public interface IMailPostProcessor
    {
        bool CanProcess();
        void Process(OutgoingEmailMessage message);
    }
}
