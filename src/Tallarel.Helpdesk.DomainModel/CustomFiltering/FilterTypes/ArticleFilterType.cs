/*
 * Two article filters, Status = 0 and Category = 1.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum ArticleFilterType
    {
        Status,
        Category
    }
}
