/*
 * Groups Filter entries under one FilterType string. The list may hold subclasses such as
 * FilterFolder.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class UserFilterGroup
    {
        [Required]
        public List<Filter> Filters { get; set; }

        [Required]
        public string FilterType { get; set; }
    }
}
