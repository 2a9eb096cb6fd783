/*
 * Entity Framework sets for filters, per-user filtering records, views, view conditions, global
 * view aggregations and global user views. The user filter repository queries its filters through
 * this context.
 */
namespace Tallarel.Helpdesk.CustomFiltering
{
    using System.Data.Entity;
    using DomainModel.CustomFiltering;

    public interface ICustomFilteringContext
    {
        IDbSet<Filter> Filters { get; set; }

        IDbSet<UserCustomFiltering> UserCustomFilterings { get; set; }

        IDbSet<ViewCondition> ViewConditions { get; set; }

        IDbSet<View> Views { get; set; }

        IDbSet<GlobalViewsAggregation> GlobalViewAggregations { get; set; }

        IDbSet<GlobalUserViews> GlobalUserViews { get; set; }
    }
}
