/*
 * Whether a whistleblower's identity may be either disclosed or anonymous, must stay anonymous, or
 * is disclosed.
 */
namespace Tallarel.HelpDesk.Domain.Model.Settings
{
    public enum WhistleblowerIdentityEnum
    {
        DisclosedOrAnonymous,

        Anonymous,

        Disclosed
    }
}
