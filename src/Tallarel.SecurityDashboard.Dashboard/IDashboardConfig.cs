/*
 * Settings for share links: characters kept out of generated links, and maximum lengths of links
 * and passwords.
 */
namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IDashboardConfig
    {
        char[] InvalidCharacterForShareLink { get; }
        int MaxLengthShareLink { get; }
        int MaxLengthSharePassword { get; }
    }
}
