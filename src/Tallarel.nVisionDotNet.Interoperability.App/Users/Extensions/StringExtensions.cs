/*
 * Splits a comma-separated string of email addresses into trimmed entries.
 */
namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// As an iterator, nothing runs, including the null check, until the result is enumerated.
    /// </summary>
    public static IEnumerable<string> ListEmails(this string emails)
    {
        if (string.IsNullOrEmpty(emails))
        {
            yield break;
        }

        // RemoveEmptyEntries drops pieces that are empty before trimming, while a whitespace-only
        // piece survives and trims to "". So "a,,b" yields "a","b", but "a, ,b" yields "a","","b".
        var result = emails.Split(",", StringSplitOptions.RemoveEmptyEntries);

        foreach (var item in result)
        {
            yield return item.Trim();
        }
    }
}
