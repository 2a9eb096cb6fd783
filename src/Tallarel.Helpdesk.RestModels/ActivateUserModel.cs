/*
 * Carries one string, the activation token, as its only settable property.
 */
namespace Tallarel.Helpdesk.RestModels
{
    public class ActivateUserModel
    {
        public string ActivationToken { get; set; }
    }
}
