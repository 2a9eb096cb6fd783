/*
 * Pairs a string value with the Guid identifying a custom field.
 */
using System;

namespace Tallarel.Helpdesk.Application.Search
{
    public class CustomFieldSearchModel
    {
        public string Value { get; set; }
        public Guid CustomFieldId { get; set; }
    }
}
