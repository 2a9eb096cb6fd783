/*
 * Fixed English and Polish names for the built-in priorities and the default category, plus
 * helpers that turn them into lookup lists. BuildPriorityLabels maps each priority number from 1
 * to 5 to its names, both with and without a number prefix. ParsePriorityName splits such a
 * prefixed name back apart.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    // Constant phrases to be translated in the migration tool.

    public static class TranslationConstants
    {
        public static Dictionary<int, List<string>> BuildPriorityLabels()
        {
            // The resulting entry for key 1 is "Blocker", "1 Blocker", "Bloker", "1 Bloker".
            return new Dictionary<int, List<string>>()
                   .WithPriorityListEntry(1, PriorityEnBlocker,  PriorityPlBlocker)
                   .WithPriorityListEntry(2, PriorityEnCritical, PriorityPlCritical)
                   .WithPriorityListEntry(3, PriorityEnMajor,    PriorityPlMajor)
                   .WithPriorityListEntry(4, PriorityEnMinor,    PriorityPlMinor)
                   .WithPriorityListEntry(5, PriorityEnTrivial,  PriorityPlTrivial)
                   ;
        }

        public static List<string> BuildDefaultCategoryLabels()
        {
            return new List<string>
                   {
                       DefaultEn,
                       DefaultPl
                   };
        }

        // Stores a priority's names, both plain and numbered, in the dictionary under the priority's number.

        private static Dictionary<int, List<string>> WithPriorityListEntry(this Dictionary<int, List<string>> prioritiesDictionary, int number, params string[] priorityNames)
        {
            var priorities = new List<string> { };
            foreach (var priorityName in priorityNames)
            {
                priorities.Add(priorityName);
                priorities.Add(GetNumberedPriority(number, priorityName));
            }

            // The indexer replaces an existing list for the same number instead of throwing, so a
            // repeated number keeps only the last call's names.
            prioritiesDictionary[number] = priorities;
            // Returns the same dictionary so the calls can chain.
            return prioritiesDictionary;
        }

        // Returns a numbered priority

        internal static string GetNumberedPriority(int number, string priority)
        {
            // Uses a single space as separator. ParsePriorityName accepts any run of whitespace
            // there, so it reverses this format.
            return $"{number} {priority}";
        }

        // Parses a numbered priority

        internal static (string name, int number)? ParsePriorityName(string priority)
        {
            // Matches leading digits, then whitespace, then the rest. "3 Major" gives ("Major", 3)
            // and "Major" gives null. A digit run beyond the range of int makes int.Parse throw
            // OverflowException.
            var match = Regex.Match(priority, @"^(\d+)\s+(.*)");
            if (match.Success)
                return (match.Groups[2].Value, int.Parse(match.Groups[1].Value));

            return null;
        }

        // The default category, regardless of language

        public const string DefaultEn = "Default";

        // Priority.

        public const string PriorityEnBlocker  = "Blocker";
        public const string PriorityEnCritical = "Critical";
        public const string PriorityEnMajor    = "Major";
        public const string PriorityEnMinor    = "Minor";
        public const string PriorityEnTrivial  = "Trivial";

        // The default category, regardless of language

        public const string DefaultPl = "Domyślna";

        // Priority.

        public const string PriorityPlBlocker  = "Bloker";
        public const string PriorityPlCritical = "Krytyczny";
        public const string PriorityPlMajor    = "Wysoki";
        public const string PriorityPlMinor    = "Niski";
        public const string PriorityPlTrivial  = "Trywialny";
    }
}
