/*
 * End-user filter entry that also carries a category label string.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class EndUserCategoryFilter : EndUserFilter
    {
        public string CategoryLabel { get; set; }
    }
}
