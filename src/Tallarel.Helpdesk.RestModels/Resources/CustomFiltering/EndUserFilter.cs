/*
 * End-user filter entry with the same four members as Filter. It does not derive from Filter, and
 * all four members are marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class EndUserFilter
    {
        [Required]
        public string FilterType { get; set; }

        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Label { get; set; }

        [Required]
        public string Value { get; set; }
    }
}
