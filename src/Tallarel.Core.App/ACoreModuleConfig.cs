using System;
using System.Configuration;
using Tallarel.Core.Domain.Model.Utils;

namespace Tallarel.Core.App
{
    /// <summary>
    /// Endpoints and language shared by every module, read from the app settings; each module
    /// names its own template and translation locations.
    /// </summary>
    public abstract class ACoreModuleConfig : ICoreModuleConfig
    {
        public abstract string EmailTemplatesPath { get; }

        public abstract string TranslationsDirectoryPath { get; }

        public abstract string TranslationFileName { get; }

        /// <summary>
        /// Falls back to the address the HTTP host listens on (port 23590 in ConnectPro mode, else
        /// 3590).
        /// </summary>
        public Uri FrontEnd_Endpoint => new Uri(ConfigurationManager.AppSettings["FrontEnd_Endpoint"]
            ?? $"http://{ConfigurationManager.AppSettings["Http_Host_Web"] ?? "127.0.0.1"}:{ConfigurationManager.AppSettings["Http_Port_Web"] ?? (bool.Parse(ConfigurationManager.AppSettings["Service_ConnectProMode"] ?? "false") ? "23590" : "3590")}/");

        /// <summary>
        /// The Helpdesk REST API is served under RestApiPath on the front-end address.
        /// </summary>
        public Uri RestApi_Endpoint => new Uri(FrontEnd_Endpoint, ConfigurationManager.AppSettings["RestApiPath"] ?? string.Empty);

        /// <summary>
        /// The Language setting holds a member name or number of nVisionWebLanguage; English when
        /// it is absent.
        /// </summary>
        public nVisionWebLanguage Language => (nVisionWebLanguage)Enum.Parse(typeof(nVisionWebLanguage), ConfigurationManager.AppSettings["Language"] ?? nameof(nVisionWebLanguage.En), true);
    }
}
