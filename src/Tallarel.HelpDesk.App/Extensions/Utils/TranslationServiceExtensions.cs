/*
 * Turns translation entries whose keys begin with fixed prefixes into lookup dictionaries:
 * automation names to text, and numeric priority ids to text. Both methods block on
 * GetTranslations through Result.
 */
using Tallarel.Core.Domain.Interface.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.HelpDesk.App.Extensions.Utils
{
    public static class TranslationServiceExtensions
    {
        private const string AutomationPrefix = "InitialMigration.Automation_";
        private const string PriorityPrefix = "InitialMigration.Priority_";

        public static Dictionary<string, string> GetDefaultAutomations(this ITranslationService translationService)
        {
            var automations = new Dictionary<string, string>();

            var defaultAutomations = translationService.GetTranslations().Result.Where(t => t.Key.StartsWith(AutomationPrefix));

            foreach (var defaultAutomation in defaultAutomations)
            {
                // Replace strips every occurrence of the prefix, not only the leading one; if two
                // keys reduce to the same name, Dictionary.Add throws.
                var name = defaultAutomation.Key.Replace(AutomationPrefix, string.Empty);
                automations.Add(name, defaultAutomation.Value);
            }

            return automations;
        }

        public static Dictionary<int, string> GetPriorities(this ITranslationService translationService)
        {
            var priorities = new Dictionary<int, string>();

            var localPriorities = translationService.GetTranslations().Result.Where(t => t.Key.StartsWith(PriorityPrefix));

            foreach (var localePriority in localPriorities)
            {
                var translationName = localePriority.Key.Replace(PriorityPrefix, string.Empty);
                // "InitialMigration.Priority_3" yields 3; "Priority_03" and "Priority_3" both give
                // 3, so Add throws on the second.
                if (int.TryParse(translationName, out int priorityId))
                {
                    priorities.Add(priorityId, localePriority.Value);
                }
                else
                {
                    // One non-numeric suffix aborts the whole lookup instead of being skipped.
                    throw new ArgumentException($"Invalid key format {localePriority.Key}");
                }
            }

            return priorities;
        }
    }
}
