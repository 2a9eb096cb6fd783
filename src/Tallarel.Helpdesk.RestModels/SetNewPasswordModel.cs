/*
 * Pairs a token string with the new password to set.
 */
namespace Tallarel.Helpdesk.RestModels
{
    public class SetNewPasswordModel
    {
        public string Token { get; set; }
        public string NewPassword{ get; set; }
    }
}
