/*
 * Adds a FluentValidation rule that fails with a fixed message when a collection holds duplicate
 * elements, comparing them with their default equality.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class RuleBuilderExtensions
{
    public static IRuleBuilderOptions<T, IEnumerable<TElement>> MustBeUnique<T, TElement>(
        this IRuleBuilder<T, IEnumerable<TElement>> ruleBuilder)
    {
        return ruleBuilder
            .Must(collection =>
            {
                // Materialized once so both counts use the same items; [1,2,2] gives 2 distinct
                // against 3 and fails.
                var list = collection.ToList();
                return list.Distinct().Count() == list.Count();
            })
            .WithMessage("All elements in the collection must be unique.");
    }
}
