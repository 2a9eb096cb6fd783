/*
 * Contract with a single StartEventProcessing call for the email sender.
 */
namespace Tallarel.Core.Domain.Interface.Utils.Email
{
    public interface IEmailSenderSignal
    {
        void StartEventProcessing();
    }
}
