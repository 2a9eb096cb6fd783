/*
 * Resolves localized text and script bodies for built-in scripts, passing the language from
 * HostSettings on every lookup. Per-script strings use keys built from the script id and version,
 * such as "<id>_v3_name" and "<id>_v3_description". Content comes from an embedded .ps1 resource
 * whose placeholders are filled using keys of the same form, and a title block may be added in
 * front of it.
 */
using Tallarel.nVisionDotNet.Scripts.App.Localization;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Tools;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;

public class PredefinedScriptService : IPredefinedScriptService
{
    private IStringLocalizer<PredefinedScriptText> _textLocalizer;
    private IOptions<HostSettings> _hostSettings;

    public PredefinedScriptService(IStringLocalizer<PredefinedScriptText> textLocalizer,
        IOptions<HostSettings> hostSettings)
    {
        _textLocalizer = textLocalizer;
        _hostSettings = hostSettings;
    }

    public string GetDefaultCategoryName()
    {
        return _textLocalizer.GetStringValue("DefaultCategoryName",
            _hostSettings.Value.Language);
    }

    public string GetOnetimeScriptName()
    {
        return _textLocalizer.GetStringValue("OnetimeScript",
            _hostSettings.Value.Language);
    }

    public string GetScriptName(Guid scriptId, int versionNumber)
    {
        return _textLocalizer.GetStringValue($"{scriptId}_v{versionNumber}_name",
            _hostSettings.Value.Language);
    }

    /// <summary>
    /// Uses the optional lookup, so the result may be null. The seed service turns null into an
    /// empty string.
    /// </summary>
    public string? GetScriptDescription(Guid scriptId, int versionNumber)
    {
        return _textLocalizer.GetOptionalStringValue($"{scriptId}_v{versionNumber}_description",
            _hostSettings.Value.Language);
    }

    /// <summary>
    /// The argument itself is the localization key, with no script-specific prefix added.
    /// </summary>
    public string GetScriptCategory(string categoryKey)
    {
        return _textLocalizer.GetStringValue(categoryKey, _hostSettings.Value.Language);
    }

    public async Task<string> GetScriptContentAsync(Guid scriptId, int versionNumber, ScriptSource source, string author)
    {
        // Example: versionNumber 3 reads resource "Files.<id>_v3.ps1", and a placeholder key
        // "Greeting" is looked up as "<id>_v3_Greeting".
        string resourceFileName = $"Files.{scriptId}_v{versionNumber}.ps1";

        // load original content, swap placeholders for translations
        string fileContent = await ResourceReader.ReadAsync(typeof(PredefinedScriptService), resourceFileName);
        // The translator calls back once per placeholder key. Scoping the lookup to this script
        // and version lets different scripts reuse the same placeholder names.
        string fileTranslatedContent = ScriptContentTranslator.Translate(fileContent,
            key => _textLocalizer.GetStringValue($"{scriptId}_v{versionNumber}_{key}", _hostSettings.Value.Language));

        // Community and Tallarel scripts get a localized title in a PowerShell block comment
        // prepended. Community titles include the author.
        return source switch
        {
            ScriptSource.Community =>
                $"<#{Environment.NewLine}{_textLocalizer.GetStringValue("CommunityScriptTitle", _hostSettings.Value.Language, author)}{Environment.NewLine}#>{Environment.NewLine}{fileTranslatedContent}",

            ScriptSource.Tallarel =>
                $"<#{Environment.NewLine}{_textLocalizer.GetStringValue("TallarelScriptTitle", _hostSettings.Value.Language)}{Environment.NewLine}#>{Environment.NewLine}{fileTranslatedContent}",

            _ => fileTranslatedContent
        };
    }
}
