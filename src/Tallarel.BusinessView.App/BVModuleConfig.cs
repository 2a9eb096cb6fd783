/*
 * Supplies this module's settings: email template and translation paths come from appSettings with
 * fixed fallbacks, and the translation file name and system name are constant.
 */
using Tallarel.Core.App;
using Tallarel.Core.App.Helper;
using Tallarel.Core.Domain.Interface.Utils;
using System.Configuration;

namespace Tallarel.BusinessView.App
{
    public class BVModuleConfig : ACoreModuleConfig, IBVModuleConfig
    {
        public override string EmailTemplatesPath
        {
            // The fallback applies only when the key is missing, because the AppSettings indexer
            // then returns null; a key present with an empty value returns the empty string.
            get => ConfigurationManager.AppSettings["EmailTemplateBVPath"] ?? "BVEmailTemplates";
        }

        public override string TranslationsDirectoryPath
        {
            get => ConfigurationManager.AppSettings["TranslationDataPath"] ?? "Language";
        } 

        public override string TranslationFileName => "smarttime.json";

        public string SystemName => "SmartTime";
    }
}
