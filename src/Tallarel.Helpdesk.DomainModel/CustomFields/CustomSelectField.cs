/*
 * A single-choice custom field. Its options are a JSON array of strings in SelectionItems, and its
 * default is the index of one option, stored as text in DefaultValue. Null options passed to the
 * constructor become an empty list, stored as "[]", and a null default index stores null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.DomainModel.Extensions;
using Tallarel.Helpdesk.DomainModel.Users;

using Newtonsoft.Json;

namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public class CustomSelectField : CustomField
    {
        public CustomSelectField(string[] values, int? defaultIndex, string name, string placeholder, CustomFieldVisibility visibility, User creatorUser, DateTime now,
            Guid? id = null)
            : base(CustomFieldType.Select, name, placeholder, visibility, creatorUser, now, id)
        {
            SelectionItemsList = (values ?? Array.Empty<string>()).ToList();
            DefaultIntValue = defaultIndex;
        }

        protected CustomSelectField()
            : base(CustomFieldType.Select)
        {
        }

        public List<string> SelectionItemsList
        {
            get
            {
                // Null or empty storage reads as null, not as an empty list, so callers must check
                // before iterating.
                if (string.IsNullOrEmpty(SelectionItems))
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<List<string>>(SelectionItems);
            }
            set
            {
                SelectionItems = value == null ? null : JsonConvert.SerializeObject(value);
            }
        }

        public bool CheckSelectionItemsIsEqual(List<string> selectionItems)
        {
            // Equality is on JSON text, so the same options in a different order do not match.
            return SelectionItems == JsonConvert.SerializeObject(selectionItems);
        }

        public int? DefaultIntValue
        {
            get
            {
                if (string.IsNullOrEmpty(DefaultValue))
                {
                    return null;
                }
                // Example: options ["Low","High"] with default 1 store "1", which points at
                // "High"; the index is not checked against the list length.
                return int.TryParse(DefaultValue, out var result) ? result : (int?) null;
            }
            set
            {
                var parsedValue = value.HasValue ? value.Value.ToString() : null;
                DefaultValue = parsedValue;
            }
        }
    }
}
