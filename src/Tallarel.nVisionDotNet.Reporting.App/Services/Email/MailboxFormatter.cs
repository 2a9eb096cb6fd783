/*
 * Builds mailbox strings for email headers. A display name is derived from a full name and a user
 * name, then quoted and escaped in front of an angle-bracketed address, and several mailboxes are
 * joined with commas.
 */
using System.Collections.Generic;
using System.Text;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email;

public static class MailboxFormatter
{
    public const char Separator = ',';

    /// <summary>
    /// Example: ("Report  Admin", "radmin") gives "Report Admin (radmin)". Names equal apart from
    /// case give the full name only, and if both names are blank the result is null.
    /// </summary>
    public static string? GetDisplayName(string? fullName, string? userName)
    {
        var normalizedFullName = Normalize(fullName);
        var normalizedUserName = Normalize(userName);

        if (normalizedFullName.Length == 0)
        {
            return normalizedUserName.Length == 0 ? null : normalizedUserName;
        }

        if (normalizedUserName.Length == 0 ||
            string.Equals(normalizedFullName, normalizedUserName, System.StringComparison.OrdinalIgnoreCase))
        {
            return normalizedFullName;
        }

        return $"{normalizedFullName} ({normalizedUserName})";
    }

    /// <summary>
    /// The address is used as given. Only the display name is normalized and escaped, and a blank
    /// display name returns the bare address.
    /// </summary>
    public static string Format(string emailAddress, string? displayName)
    {
        var normalizedDisplayName = Normalize(displayName);
        return normalizedDisplayName.Length == 0
            ? emailAddress
            : $"\"{EscapeQuotedString(normalizedDisplayName)}\" <{emailAddress}>";
    }

    public static string Join(IEnumerable<string> mailboxes)
    {
        return string.Join(Separator, mailboxes);
    }

    /// <summary>
    /// Collapses each run of whitespace or control characters into one space and drops such runs at
    /// either end. Example: "\t a \n b " becomes "a b", because the trailing pending space is never
    /// appended.
    /// </summary>
    private static string Normalize(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var normalized = new StringBuilder(value.Length);
        var pendingSpace = false;

        foreach (var character in value)
        {
            if (char.IsWhiteSpace(character) || char.IsControl(character))
            {
                pendingSpace = normalized.Length > 0;
                continue;
            }

            if (pendingSpace)
            {
                normalized.Append(' ');
                pendingSpace = false;
            }

            normalized.Append(character);
        }

        return normalized.ToString();
    }

    /// <summary>
    /// Backslashes are doubled before quotes are escaped, so the backslashes added for quotes are
    /// not doubled again.
    /// </summary>
    private static string EscapeQuotedString(string value)
    {
        return value
            .Replace("\\", "\\\\")
            .Replace("\"", "\\\"");
    }
}
