/*
 * Collects one language's translated texts at construction. The priority and automation
 * dictionaries come straight from the translation service, and each string property is looked up
 * by a key built from its own name. Every value is fixed once the constructor finishes, since the
 * setters are private.
 */
using System.Collections.ObjectModel;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.HelpDesk.App.Extensions.Utils;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    // Holds translated properties in a specified language (available to the migration process).

    public class LanguageData
    {
        private readonly ITranslationService _translationService;

        public LanguageData(LanguageName name, ITranslationService translationService)
        {
            // This must be assigned before the GetTranslation calls below, which read it.
            _translationService = translationService;
            Name = name;
            // ReadOnlyDictionary wraps the returned dictionary rather than copying it, and it
            // blocks changes only through this wrapper.
            PriorityDictionary = new ReadOnlyDictionary<int, string>(translationService.GetPriorities());
            AutomationDictionary = new ReadOnlyDictionary<string, string>(translationService.GetDefaultAutomations());

            // Keys come from nameof, so renaming a property changes its lookup key. For example,
            // NoName is looked up as "InitialMigration.NoName".
            DefaultCategory = GetTranslation(nameof(DefaultCategory));
            NoName       = GetTranslation(nameof(NoName));
            NoTitle      = GetTranslation(nameof(NoTitle));
            NoSubject    = GetTranslation(nameof(NoSubject));
            NoDescription= GetTranslation(nameof(NoDescription));
            RemovedUser = GetTranslation(nameof(RemovedUser));
            DeletedAttachment = GetTranslation(nameof(DeletedAttachment));
            EditedTicketProperties = GetTranslation(nameof(EditedTicketProperties));
            TicketMergedTo = GetTranslation(nameof(TicketMergedTo));
            TicketStartDate = GetTranslation(nameof(TicketStartDate));
            TicketFinishDate = GetTranslation(nameof(TicketFinishDate));
            TicketDescription = GetTranslation(nameof(TicketDescription));
        }

        public ReadOnlyDictionary<string, string> AutomationDictionary { get; private set; }

        public string DefaultCategory { get; private set; }

        public string DeletedAttachment { get; private set; }

        public string EditedTicketProperties { get; private set; }

        public LanguageName Name { get; private set; }

        public string NoDescription { get; private set; }

        public string NoName { get; private set; }

        public string NoSubject { get; private set; }

        public string NoTitle { get; private set; }

        /// <summary>
        /// Keyed by priority number. TranslationService reads key 4 as the default and looks up
        /// numbers 1 to 5 for built-in labels.
        /// </summary>
        public ReadOnlyDictionary<int, string> PriorityDictionary { get; private set; }

        public string RemovedUser { get; private set; }

        public string TicketDescription { get; private set; }

        public string TicketFinishDate { get; private set; }

        public string TicketMergedTo { get; private set; }

        public string TicketStartDate { get; private set; }

        // Returns translated string property, matched with the appropriate key in the config file.

        private string GetTranslation(string property)
        {
            // Result blocks until the lookup task completes. A failing task surfaces as an
            // AggregateException thrown from the constructor.
            return _translationService.GetTranslation("InitialMigration." + property).Result;
        }
    }
}
