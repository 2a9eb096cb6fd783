/*
 * Anonymous ticket mode setting. Off is -1, so the zero default reads as NotSet.
 */
namespace Tallarel.HelpDesk.Domain.Model.Settings
{
    public enum AnonymousTicketStateEnum
    {
        NotSet,
        On,
        Off = -1
    }
}
