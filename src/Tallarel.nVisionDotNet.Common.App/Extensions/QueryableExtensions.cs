/*
 * Adds query helpers for Entity Framework Core. One counts all rows and then fetches a single
 * page. The other turns a comma-separated sort string into chained ordering calls, built as
 * expression trees. Neither runs the query until the page is read, so ordering only affects the
 * page when ApplySorting is applied before ToPagesAsync.
 */
using System.Linq.Expressions;
using System.Reflection;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class QueryableExtensions
{
    public static async Task<PageResult<T>> ToPagesAsync<T>(this IQueryable<T> query, int pageNumber, int pageSize, CancellationToken cancellationToken = default) where T : class
    {
        // Counted on the unpaged query so TotalCount covers every matching row, not just the
        // returned page.
        var totalCount = await query.CountAsync(cancellationToken);

        // Pages are 1-based: page 3 with size 20 skips 40 rows and takes up to 20.
        var items = await query
            .Skip((pageNumber - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync(cancellationToken);

        return new PageResult<T>(pageNumber, pageSize, totalCount, items);
    }

    public static IQueryable<T> ApplySorting<T>(this IQueryable<T> query, string sort)
    {
        if (string.IsNullOrWhiteSpace(sort))
            return query;

        sort = sort.Trim();
        // Each comma-separated entry is a property name with an optional trailing '+' (ascending,
        // the default) or '-' (descending), so "Name-,Id" becomes
        // OrderByDescending(Name).ThenBy(Id).
        var orderByArray = sort.Split(',');
        var first = true;

        foreach (var order in orderByArray)
        {
            // Empty entries, as in "Name,,Id", are skipped and do not change which entry counts as
            // first.
            if (string.IsNullOrEmpty(order))
                continue;

            var order_ = order.Trim();
            var propertyName = order_.TrimEnd('+', '-').Trim();
            var isDescending = order_.EndsWith('-');

            // Property names match case-insensitively, so "name" finds Name; an unknown name
            // throws ApplicationRuleException with IncorrectSorting.
            var propertyInfo = typeof(T).GetProperties()
                .FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));

            if (propertyInfo == null)
                throw new ApplicationRuleException(CommonErrorCode.IncorrectSorting,
                    new { sort = propertyName }, $"Incorrect sorting. Property '{propertyName}' does not exist.");

            // Only the first used entry starts a new ordering; later ones use ThenBy so earlier
            // keys keep priority.
            var methodName = isDescending ? "OrderByDescending" : "OrderBy";
            if (!first)
                methodName = isDescending ? "ThenByDescending" : "ThenBy";

            var parameter = Expression.Parameter(typeof(T), "x");
            var body = Expression.MakeMemberAccess(parameter, propertyInfo);
            var expression = Expression.Lambda(body, parameter);

            // The Queryable method is added to the expression tree through the provider rather
            // than invoked on objects, so the ordering stays part of the query the provider
            // translates.
            var methodCall = Expression.Call(typeof(Queryable), methodName, [typeof(T), propertyInfo.PropertyType],
                query.Expression, Expression.Quote(expression));

            query = query.Provider.CreateQuery<T>(methodCall);
            first = false;
        }

        return query;
    }
}
