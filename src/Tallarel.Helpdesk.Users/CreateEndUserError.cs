/*
 * Lists the reasons creating a new end user can be refused.
 */
namespace Tallarel.Helpdesk.Users
{
  public enum CreateEndUserError
  {
    UserAlreadyExists,
    InvalidPassword,
    InvalidEmail,

    RegisteringUsersDisabled
  }
}
