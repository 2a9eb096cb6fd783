namespace Tallarel.nVisionDotNet.Reporting.App.Common;

/// <summary>
/// Reads a search phrase as the words it is made of.
/// </summary>
public static class SearchSyntax
{
    /// <summary>
    /// The phrase's words, each once, in their first order and joined by single spaces ("tmp tmp"
    /// gives "tmp"); null for a null phrase.
    /// </summary>
    public static string? GetBaseWords(string? phrase)
    {
        return phrase is null ? null : string.Join(' ', phrase.Split(' ', StringSplitOptions.RemoveEmptyEntries).Distinct());
    }
}
