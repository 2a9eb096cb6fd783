/*
 * Builds one LanguageData for each LanguageName value, through a TranslationDataProvider
 * configured by TranslationsConfig.
 */
using System.Collections.Generic;
using Tallarel.Core.App;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    // List of languages available in the migration tool

    public static class SupportedLanguages
    {
        /// <summary>
        /// Not cached: each read of All creates a new provider and rebuilds every language's data.
        /// </summary>
        public static List<LanguageData> All => GetLanguageData();

        private static List<LanguageData> GetLanguageData()
        {
            var dataProvider = new TranslationDataProvider(TranslationConfig);
            var list = new List<LanguageData>();
            foreach (var languageName in System.Enum.GetValues(typeof(LanguageName)))
            {
                list.Add(dataProvider.GetLanguageData((LanguageName)languageName));
            }

            return list;
        }

        /// <summary>
        /// Static initializer, created once per process before first use.
        /// </summary>
        private static readonly ICoreModuleConfig TranslationConfig = new TranslationsConfig();
    }
}
