/*
 * View that adds a list of conditions, each read polymorphically through its "subject"
 * discriminator.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class ViewWithConditions : ViewSimple
    {
        [Required]
        public List<ViewBaseCondition> Conditions { get; set; }
    }
}
