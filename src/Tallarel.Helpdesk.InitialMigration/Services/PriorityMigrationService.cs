/*
 * Turns the source dictionary's priority entries into Priority entities, plus a mapping from each
 * source item id to the entity it becomes. TranslateAndSort translates and ranks the entries, and
 * a default is chosen by name or, failing that, by position. CreateEntities then inserts one
 * entity per distinct trimmed name through the write-model context. Duplicate names share the
 * first entity, and blank names fall back to the default entity. When the source has no
 * priorities, five are regenerated from the target language's dictionary.
 */
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Tallarel.Helpdesk.InitialMigration.Services;

public class PriorityMigrationService
{
    private readonly TranslationService _translationService;
    private readonly IWriteModelContext _writeModelContext;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public PriorityMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
    {
        _writeModelContext = writeModelContext;
        _translationService = translationService;
    }

    /// <summary>
    /// The order of sortedPriorities decides both each entity's Order and which item becomes the
    /// fallback default.
    /// </summary>
    public PriorityMappings ImportPriorities(ReadOnlyCollection<HdDictionary> hdDictionaryList)
    {
        _logger.Info("Importing priorities.");
        var parsedPriorities = hdDictionaryList
            .Where(d => d.HdDictionaryItemType == HdDictionaryItemTypeEnum.Priority);

        // ToList enumerates the lazy translation once, so each Name is rewritten before the
        // default-name comparison below.
        var sortedPriorities = TranslateAndSort(parsedPriorities).ToList();
        if (sortedPriorities.Count == 0)
        {
            _logger.Trace("No priorites found. Regenerating the default priorities.");
            sortedPriorities = RegeneratePriorities();
        }

        var defaultPriorityMatch = sortedPriorities.FirstOrDefault(p =>
            p.Name.Equals(_translationService.GetDefaultPriority(), StringComparison.InvariantCultureIgnoreCase));

        if (defaultPriorityMatch is null)
        {
            // With no name match, the second-to-last ranked entry is taken, or the only entry when
            // there is just one. For example, ranked A, B, C, D gives index 2, which is C.
            defaultPriorityMatch = sortedPriorities.Count > 1
                ? sortedPriorities[sortedPriorities.Count - 2]
                : sortedPriorities[0];

            if (string.IsNullOrWhiteSpace(defaultPriorityMatch.Name))
            {
                _logger.Trace($"Restoring the corrupted default priority name.");
                // A blank name would be skipped as invalid in CreateEntities and leave no entity
                // marked Default, so it is replaced with the translated default name.
                defaultPriorityMatch.Name = _translationService.GetDefaultPriority();
            }

            // A duplicate name maps to the first item with that name, so that item carries Default.
            var fallbackName = defaultPriorityMatch.Name.Trim();
            defaultPriorityMatch = sortedPriorities.First(p => p.Name != null &&
                p.Name.Trim().Equals(fallbackName, StringComparison.InvariantCultureIgnoreCase));

            _logger.Trace($"Selected a fallback default priority [{defaultPriorityMatch.HdDictionaryItemId}] \"{defaultPriorityMatch.Name}\".");
        }
        else
        {
            _logger.Trace($"Found a default priority [{defaultPriorityMatch.HdDictionaryItemId}] \"{defaultPriorityMatch.Name}\".");
        }

        return CreateEntities(sortedPriorities, defaultPriorityMatch);
    }

    /// <summary>
    /// Walks priorities in rank order and inserts each new entity as soon as it is built. Order
    /// counts only newly created entities, so it runs 1, 2, 3 with no gaps for duplicates or
    /// invalid names.
    /// </summary>
    private PriorityMappings CreateEntities(List<HdDictionary> priorities,
        HdDictionary defaultPriority)
    {
        _logger.Trace("Creating priority entities.");
        PriorityMappings mappings = new PriorityMappings();
        var invalidPriorities = new List<HdDictionary>();
        var createdPriorities = new List<Priority>();
        var index = 1;
        foreach (var hdPriority in priorities)
        {
            _logger.Trace($"Creating priority entity for [{hdPriority.HdDictionaryItemId}] \"{hdPriority.Name}\".");
            var priorityName = hdPriority.Name.Trim();
            if (string.IsNullOrWhiteSpace(priorityName))
            {
                _logger.Trace($"The priority is invalid.");
                invalidPriorities.Add(hdPriority);
                continue;
            }

            // Duplicates are matched on the trimmed name ignoring case, so "High" and " high "
            // share one entity and both source ids map to it.
            var conflictingPriority = createdPriorities.FirstOrDefault(p =>
                p.Name.Equals(priorityName, StringComparison.InvariantCultureIgnoreCase));

            if (conflictingPriority is null)
            {
                var priorityEntity = new Priority
                {
                    Id = Guid.NewGuid(),
                    Name = priorityName,
                    Default = hdPriority.HdDictionaryItemId == defaultPriority.HdDictionaryItemId,
                    Order = index
                };

                mappings.AddMapping(key: hdPriority.HdDictionaryItemId, priorityEntity);
                createdPriorities.Add(priorityEntity);
                _writeModelContext.InsertPriority(priorityEntity);
                _logger.Trace("The priority was created successfully.");
                index++;
            }
            else
            {
                _logger.Trace("The priority is a duplicate.");
                mappings.AddMapping(key: hdPriority.HdDictionaryItemId, conflictingPriority);
            }           
        }

        _logger.Trace("Created all priority entities.");
        // Single throws unless exactly one created entity is Default. The caller therefore makes
        // the default item non-blank and the first of its name.
        var defaultEntity = createdPriorities.Single(p => p.Default);

        // Blank-named items are mapped only after the loop, because the default entity is not
        // known until then.
        invalidPriorities.ForEach(p => mappings.AddMapping(key: p.HdDictionaryItemId, defaultEntity));
        return mappings;
    }

    /// <summary>
    /// Builds five priority items with ids 1 to 5, named from the target language's
    /// PriorityDictionary keys 1 to 5 in that order. If none matches the default name, the
    /// positional fallback picks id 4.
    /// </summary>
    private List<HdDictionary> RegeneratePriorities()
    {
        return new List<HdDictionary>(5)
        {
            new()
            {
                HdDictionaryItemId = 1,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Priority,
                Name = _translationService.TargetLanguage.PriorityDictionary[1]
            },
            new()
            {
                HdDictionaryItemId = 2,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Priority,
                Name = _translationService.TargetLanguage.PriorityDictionary[2]
            },
            new()
            {
                HdDictionaryItemId = 3,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Priority,
                Name = _translationService.TargetLanguage.PriorityDictionary[3]
            },
            new()
            {
                HdDictionaryItemId = 4,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Priority,
                Name = _translationService.TargetLanguage.PriorityDictionary[4]
            },
            new()
            {
                HdDictionaryItemId = 5,
                HdDictionaryItemType = HdDictionaryItemTypeEnum.Priority,
                Name = _translationService.TargetLanguage.PriorityDictionary[5]
            }
        };
    }

    /// <summary>
    /// Translation runs lazily per item and overwrites each item's Name. Items are ranked by their
    /// number, then by translated name. Items without a number get int.MaxValue, so they sort last,
    /// alphabetically among themselves.
    /// </summary>
    public IEnumerable<HdDictionary> TranslateAndSort(IEnumerable<HdDictionary> hdDictionaryList)
    {
        return hdDictionaryList
            .Select(TranslateAndNumberHdPriority)
            .OrderBy(x => x.Item2)
            .ThenBy(x => x.Item1.Name)
            .Select(x => x.Item1);
    }

    private (HdDictionary, int) TranslateAndNumberHdPriority(HdDictionary priority)
    {
        // The translation service is tried first, then TranslationConstants.ParsePriorityName. The
        // first that yields a name and number wins, and its name replaces the original.
        if (_translationService.TranslatePriority(priority.Name) is (var name, var number))
        {
            priority.Name = name;
            return (priority, number);
        }

        if (TranslationConstants.ParsePriorityName(priority.Name) is (var altName, var altNum))
        {
            priority.Name = altName;
            return (priority, altNum);
        }

        // An unrecognized name keeps its text and ranks after every numbered priority.
        return (priority, int.MaxValue);
    }
}
