using Microsoft.Extensions.Localization;
using Scriban;
using Scriban.Runtime;
using Tallarel.nVisionDotNet.Common.App.Helpers;

namespace Tallarel.nVisionDotNet.Common.App.Templates;

/// <summary>
/// Renders a Scriban template embedded beside <typeparamref name="TOwner"/> (resource
/// "{TOwner namespace}.{templateKey}"). The model's members are named as in C#
/// (<c>{{ ReportScheduleName | html.escape }}</c>) and <c>{{ t "Key" }}</c> gives the localized text.
/// </summary>
public sealed class EmailTemplateRenderer<TOwner> : IEmailTemplateRenderer<TOwner>
{
    public async Task<string> RenderAsync<TModel>(string templateKey, TModel model, IStringLocalizer? localizer = null)
    {
        var template = Template.Parse(await ResourceReader.ReadAsync(typeof(TOwner), templateKey), templateKey);
        if (template.HasErrors)
            throw new InvalidOperationException($"Email template '{templateKey}' is invalid: {string.Join("; ", template.Messages)}");

        var globals = new ScriptObject();
        if (model is not null)
            globals.Import(model, renamer: member => member.Name);
        globals.Import("t", new Func<string, string>(key => localizer is null ? key : localizer[key].Value));

        var context = new TemplateContext { MemberRenamer = member => member.Name };
        context.PushGlobal(globals);
        return await template.RenderAsync(context);
    }
}
