/*
 * Pairs a session number with the name of its user.
 */
namespace Tallarel.HelpDesk.Domain.Model.Courier;

public class UserSession
{
    public int SessionId { get; set; }

    public string UserName { get; set; }
}
