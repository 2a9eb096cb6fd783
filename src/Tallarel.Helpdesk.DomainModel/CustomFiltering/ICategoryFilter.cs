/*
 * An IFilter that also exposes a read-only Category.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public interface ICategoryFilter : IFilter
    {
        Category Category { get; }
    }
}
