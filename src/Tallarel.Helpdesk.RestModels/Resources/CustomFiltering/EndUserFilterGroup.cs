/*
 * Groups EndUserFilter entries under one FilterType string; both the list and the type are
 * Required.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class EndUserFilterGroup
    {
        [Required]
        public List<EndUserFilter> Filters { get; set; }

        [Required]
        public string FilterType { get; set; }
    }
}
