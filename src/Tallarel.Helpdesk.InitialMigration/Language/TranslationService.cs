/*
 * Resolves migration texts for one target language. Source category and priority names that match
 * a built-in English or Polish label are replaced with the target language's translations.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    public class TranslationService
    {
        public TranslationService(LanguageName targetLanguage)
        {
            // Loads every supported language and keeps the one that matches; Single throws if none
            // or more than one matches.
            TargetLanguage = SupportedLanguages.All.Single(lang => lang.Name == targetLanguage);

            _builtInCategoryLabels = TranslationConstants.BuildDefaultCategoryLabels();
            _builtInPriorityLabels = TranslationConstants.BuildPriorityLabels();
        }

        public LanguageData TargetLanguage { get; }

        // Returns the translated default priority for the target language

        public string GetDefaultPriority()
        {
            // Key 4 is the number BuildPriorityLabels gives to Minor.
            return TargetLanguage.PriorityDictionary[4];
        }

        public BinaryResources LoadBinaryResources()
        {
            return new BinaryResources(TargetLanguage.Name);
        }

        public string TranslateAutomationProperty(string key)
        {
            // The indexer throws KeyNotFoundException for a key the language lacks.
            return TargetLanguage.AutomationDictionary[key];
        }

        // Returns a category's translation, if it is a built-in default category label.

        public string TranslateCategory(string category)
        {
            // Matching ignores case under the invariant culture. "DEFAULT" or "domyślna" returns
            // the target DefaultCategory, and any other name comes back unchanged.
            if (_builtInCategoryLabels.Any(word => word.Equals(category, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                return TargetLanguage.DefaultCategory;
            }

            return category;
        }

        // Returns the translated name and number of a built-in priority, or null if the priority is not built-in.

        public (string name, int order)? TranslatePriority(string priorityName)
        {
            // Example: "2 krytyczny" matches the list under key 2, so the result is
            // PriorityDictionary[2] with order 2.
            foreach (var kvp in _builtInPriorityLabels)
            {
                if (kvp.Value.Any(word => word.Equals(priorityName, System.StringComparison.InvariantCultureIgnoreCase)))
                {
                    return (TargetLanguage.PriorityDictionary[kvp.Key], kvp.Key);
                }
            }

            return null;
        }

        private readonly List<string>                          _builtInCategoryLabels;
        private readonly Dictionary<int, List<string>>         _builtInPriorityLabels;
    }
}
