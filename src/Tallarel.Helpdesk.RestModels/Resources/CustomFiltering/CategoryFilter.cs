/*
 * Filter entry that also carries a category label string.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class CategoryFilter: Filter
    {
        public string CategoryLabel { get; set; }
    }
}
