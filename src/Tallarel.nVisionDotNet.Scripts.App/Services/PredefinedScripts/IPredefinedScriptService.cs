/*
 * Supplies text for predefined scripts: names and descriptions per script id and version number,
 * category names, and content fetched asynchronously for a given source and author.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;

public interface IPredefinedScriptService
{
    string GetScriptName(Guid scriptId, int versionNumber);
    string GetScriptDescription(Guid scriptId, int versionNumber);
    string GetDefaultCategoryName();
    string GetOnetimeScriptName();
    string GetScriptCategory(string categoryKey);
    Task<string> GetScriptContentAsync(
        Guid scriptId, int versionNumber, ScriptSource source, string author);
}
