/*
 * A custom field with several options, any number of which may be chosen by default. Options live
 * in SelectionItems through SelectionItemsList. The default choices are a JSON array of option
 * indexes in DefaultValue. Null arrays passed to the constructor become empty lists, so a new
 * field built without defaults stores "[]" as its default indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Helpdesk.DomainModel.Extensions;
using Tallarel.Helpdesk.DomainModel.Users;

using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomMultiSelectField : CustomField
    {
        public CustomMultiSelectField(string[] values, int[] defaultIndexes, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.MultiSelect, name, placeholder, visibility, creatorUser, now, id)
        {
            SelectionItemsList = (values ?? Array.Empty<string>()).ToList();
            DefaultIndexes = (defaultIndexes ?? Array.Empty<int>()).ToList();
        }

        protected CustomMultiSelectField()
            : base(CustomFieldType.MultiSelect)
        {
        }

        public List<string> SelectionItemsList
        {
            get => SelectionItems.ToListOfString();
            set
            {
                SelectionItems = value.SerializeToString();
            }
        }

        public bool CheckSelectionItemsIsEqual(List<string> selectionItems)
        {
            // The comparison is on JSON text, not on items, so order matters: ["a","b"] does not
            // match a field stored as ["b","a"].
            return SelectionItems == JsonConvert.SerializeObject(selectionItems);
        }

        public List<int> DefaultIndexes
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return null;
                }

                // Example: stored "[0,2]" yields the list 0, 2, meaning the first and third
                // options.
                return JsonConvert.DeserializeObject<List<int>>(DefaultValue);
            }
            set
            {
                DefaultValue = value == null ? null : JsonConvert.SerializeObject(value);
            }
        }

        public bool CheckDefaultIndexesIsEqual(List<int> defaultIndexes)
        {
            return DefaultValue == JsonConvert.SerializeObject(defaultIndexes);
        }
    }
}
