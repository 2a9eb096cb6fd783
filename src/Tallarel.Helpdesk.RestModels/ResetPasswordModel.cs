/*
 * Carries one string that may hold either a user name or an email.
 */
namespace Tallarel.Helpdesk.RestModels
{
    public class ResetPasswordModel
    {
        public string UserNameOrEmail { get; set; }
    }
}
