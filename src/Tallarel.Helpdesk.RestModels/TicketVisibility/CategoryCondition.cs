/*
 * Category visibility condition: the constructor sets Type to "Category", and Arguments holds
 * category Guids.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public class CategoryCondition : BaseCondition
    {
        public CategoryCondition()
        {
            Type = "Category";
        }

        public Guid[] Arguments { get; set; }
    }
}
