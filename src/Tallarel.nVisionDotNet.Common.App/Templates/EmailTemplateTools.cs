using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Common.App.Templates;

/// <summary>
/// Text for an e-mail outside its template (such as the subject): the localized text of a key, with
/// each "{Member}" in it replaced by that member of the model.
/// </summary>
public sealed class EmailTemplateTools(IStringLocalizer localizer, object? model)
{
    public string Translate(string key)
    {
        var text = localizer[key].Value;
        foreach (var property in model?.GetType().GetProperties() ?? [])
            text = text.Replace("{" + property.Name + "}", property.GetValue(model)?.ToString());
        return text;
    }
}
