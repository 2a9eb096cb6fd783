/*
 * Reads the email template and translation folders from app settings, falling back to fixed names
 * when a key is missing, and fixes the translation file name.
 */
using System.Configuration;
using Tallarel.Core.App;

namespace Tallarel.SecurityDashboard.App
{
    public class SDModuleConfig : ACoreModuleConfig, ISDModuleConfig, ICoreModuleConfig
    {
        public override string EmailTemplatesPath => ConfigurationManager.AppSettings["EmailTemplateSDPath"] ?? "SDEmailTemplates";

        public override string TranslationsDirectoryPath => ConfigurationManager.AppSettings["TranslationDataPath"] ?? "Language";

        public override string TranslationFileName => "securitydashboard.json";
    }
}
