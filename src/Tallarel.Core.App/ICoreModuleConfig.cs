/*
 * Read-only settings for the core module: where email templates and translations are found, the
 * front-end and REST API endpoints, and the language.
 */
using Tallarel.Core.Domain.Model.Utils;
using System;

namespace Tallarel.Core.App
{
    public interface ICoreModuleConfig
    {
        string EmailTemplatesPath { get; }
        string TranslationsDirectoryPath { get; }
        string TranslationFileName { get; }
        Uri FrontEnd_Endpoint { get; }
        Uri RestApi_Endpoint { get; }
        nVisionWebLanguage Language { get; }
    }
}
