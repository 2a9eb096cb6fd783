/*
 * Renders the template named by a key with a model into a string, optionally using a localizer.
 */
using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Common.App.Templates;

public interface IEmailTemplateRenderer<TOwner>
{
    Task<string> RenderAsync<TModel>(
        string templateKey,
        TModel model,
        IStringLocalizer? localizer = null);
}
