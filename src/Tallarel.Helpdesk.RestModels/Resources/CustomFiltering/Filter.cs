/*
 * Base filter entry with a type, id, label and value, none of them marked Required. The category,
 * department, initiator and folder filters extend it.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class Filter
    {
        public string FilterType { get; set; }

        public Guid Id { get; set; }

        public string Label { get; set; }

        public string Value { get; set; }
    } 
}
