/*
 * Reads the help desk module's paths and email switches from appSettings. Each setting falls back
 * to a fixed default when its key is absent.
 */
using System.Configuration;
using Tallarel.Core.App;

namespace Tallarel.HelpDesk.App {
    public class HDModuleConfig : ACoreModuleConfig, IHDModuleConfig {
        public override string EmailTemplatesPath => ConfigurationManager.AppSettings["EmailTemplateHDPath"] ?? "EmailTemplates";

        public override string TranslationsDirectoryPath =>
            ConfigurationManager.AppSettings["TranslationDataPath"] ?? "Language";

        public override string TranslationFileName => "helpdesk.json";

        /// <summary>
        /// A missing key gives false. bool.Parse accepts only "true" or "false" in any casing, so a
        /// value such as "1" or "yes" throws FormatException each time the property is read.
        /// </summary>
        public bool IgnoreDotsInIncomingEmails => bool.Parse(ConfigurationManager.AppSettings["IgnoreDotsInIncomingEmails"] ?? "false");
    }
}
