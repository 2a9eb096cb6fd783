/*
 * Turns an include tree into one string include by walking from the tree's root down its
 * first-child chain and joining the nodes' navigation names with dots.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

public static class IncludeTreeQueryableExtensions
{
    /// <summary>
    /// Includes the navigation path of the tree the include belongs to, from its root down (e.g.
    /// "Template.Folder.Space").
    /// </summary>
    public static IQueryable<TEntity> ApplyInclude<TEntity>(this IQueryable<TEntity> query,
        IIncludeTreeExpression<TEntity> include)
        where TEntity : class
    {
        var path = new List<string>();
        // Only the first child of each node is followed, so sibling branches of the tree add
        // nothing to the path.
        for (var node = include.Root; node is not null; node = node.Child)
        {
            path.Add(GetMemberName((LambdaExpression)node.IncludeExpression));
        }

        return query.Include(string.Join('.', path));
    }

    private static string GetMemberName(LambdaExpression include)
    {
        var body = include.Body;
        // Unwraps Convert or TypeAs casts, as in x => (object)x.Template, so the member beneath is
        // still found.
        while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.TypeAs } unary)
            body = unary.Operand;

        return body is MemberExpression member
            ? member.Member.Name
            : throw new ArgumentException($"Include expression '{include}' must select a navigation property.");
    }
}
