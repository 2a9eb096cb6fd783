/*
 * Replaces placeholder tokens in script text with phrases from a caller-supplied lookup, doing
 * comment tokens first and output tokens second.
 */
#nullable disable

using System;
using System.Text.RegularExpressions;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Tools;

public partial class ScriptContentTranslator
{
    /// <summary>
    /// Matches tokens such as {({comment12})}, capturing "comment12" as the key passed to the
    /// lookup.
    /// </summary>
    [GeneratedRegex(@"\{\(\{(?<key>comment[0-9]+)\}\)\}", RegexOptions.Multiline)]
    private static partial Regex CommentRegex();

    /// <summary>
    /// Matches tokens such as {[{output3}]}.
    /// </summary>
    [GeneratedRegex(@"\{\[\{(?<key>output[0-9]+)\}\]\}", RegexOptions.Multiline)]
    private static partial Regex OutputRegex();

    public static string Translate(string content, Func<string, string> translatePhrase)
    {
        // A null phrase becomes an empty string, so the token is removed.
        var commentTranslatedScriptContent = CommentRegex().Replace(content, m => translatePhrase(m.Groups["key"].Value) ?? "");
        // Runs on the already-substituted text, so an output token inside a comment phrase is also
        // replaced.
        return OutputRegex().Replace(commentTranslatedScriptContent, m => translatePhrase(m.Groups["key"].Value) ?? "");
    }
}
