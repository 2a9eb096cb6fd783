/*
 * Filter that nests child filters in Items. The constructor starts Items as an empty list rather
 * than null.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class FilterFolder: Filter
    {
        public FilterFolder()
        {
            Items = new List<Filter>();
        }

        public List<Filter> Items { get; set; }
    }
}
