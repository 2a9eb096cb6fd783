/*
 * Tells the translation loader to read helpdesk.json from a configured directory.
 */
using System.Configuration;
using Tallarel.Core.App;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    public class TranslationsConfig : ACoreModuleConfig
    {
        public override string EmailTemplatesPath => throw new System.NotImplementedException();

        /// <summary>
        /// Falls back to a relative path when the TranslationDataPath setting is absent.
        /// </summary>
        public override string TranslationsDirectoryPath => ConfigurationManager.AppSettings["TranslationDataPath"] ?? @"..\..\Language";
        public override string TranslationFileName      => "helpdesk.json";
    }
}
