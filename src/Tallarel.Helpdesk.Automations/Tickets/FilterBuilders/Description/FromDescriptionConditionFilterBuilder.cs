/*
 * Turns a DescriptionCondition into an expression tree that checks the phrases in the condition's
 * Argument against a ticket's DescriptionSearchPhrases text. Each operator case builds the same
 * parts: a TTarget parameter, a Ticket type test, a lambda that lower-cases both strings and calls
 * Contains, and an Enumerable Any or All call over Argument. The type test and the phrase check
 * are joined with AndAlso, so a target that is not a Ticket never matches. A null Argument
 * short-circuits to a constant lambda instead of building a tree.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Description
{
    /// <summary>
    /// Builds filters for DescriptionCondition; the generic TTarget lets one tree serve targets of
    /// any type, with non-Ticket targets filtered out at run time.
    /// </summary>
    internal class FromDescriptionConditionFilterBuilder : AFilterBuilder<DescriptionCondition>
    {
        /// <summary>
        /// Returns a tree rather than a compiled delegate. Argument is read through a constant
        /// holding the condition, so it is fetched each time the filter runs, not copied when the
        /// tree is built.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(DescriptionCondition condition)
        {
            switch (condition.Operator)
            {
                case ContainsOperator.ContainsAny:
                {
                    // A null phrase list imposes no restriction, so every target passes, including
                    // targets that are not Tickets.
                    if (condition.Argument is null)
                    {
                        return _ => true;
                    }

                    // The same parameter object must appear in both the type test and the property
                    // access, or the final lambda would not bind them.
                    var target = Expression.Parameter(typeof(TTarget), "t");

                    // Evaluates to false for any target that is not a Ticket, including a null
                    // target.
                    var isTicket = Expression.TypeIs(target, typeof(Ticket));

                    // Selects the generic two-argument Any(source, predicate) by reflection and
                    // closes it over string so it can be used in an expression Call.
                    var anyMethod = typeof(Enumerable)
                        .GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                        .Single(m =>
                                m.Name == "Any" &&
                                m.IsGenericMethodDefinition &&
                                m.GetParameters().Length == 2)
                        .MakeGenericMethod(typeof(string));

                    var element = Expression.Parameter(typeof(string), "element");

                    // Both sides are lower-cased, so the match ignores case. For example, the
                    // phrase "Printer" against a description of "printer jam" compares "printer
                    // jam".Contains("printer"), which is true.
                    var anyLambda = Expression.Lambda<Func<string, bool>>(
                        Expression.Call(
                            Expression.Call(
                                Expression.Property(Expression.TypeAs(target, typeof(Ticket)),
                                    nameof(Ticket.DescriptionSearchPhrases)),
                                nameof(string.ToLower), Type.EmptyTypes),
                            nameof(string.Contains),
                            null,
                            Expression.Call(element,
                                nameof(string.ToLower), Type.EmptyTypes)),
                        element);

                    // AndAlso short-circuits, so the TypeAs cast is only dereferenced once the
                    // target is known to be a Ticket. With an empty Argument, Any returns false
                    // and no ticket matches.
                    return Expression.Lambda<Func<TTarget, bool>>(
                        Expression.AndAlso(
                            isTicket,
                            Expression.Call(null, anyMethod,
                                Expression.Property(Expression.Constant(condition), nameof(DescriptionCondition.Argument)),
                                anyLambda)),
                        target);
                }
                case ContainsOperator.NotContainsAny:
                {
                    // A null phrase list lets no target pass.
                    if (condition.Argument is null)
                    {
                        return _ => false;
                    }

                    var target = Expression.Parameter(typeof(TTarget), "t");

                    var isTicket = Expression.TypeIs(target, typeof(Ticket));

                    var allMethod = typeof(Enumerable)
                        .GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                        .Single(m =>
                                m.Name == "All" &&
                                m.IsGenericMethodDefinition &&
                                m.GetParameters().Length == 2)
                        .MakeGenericMethod(typeof(string));

                    var element = Expression.Parameter(typeof(string), "element");

                    // The negation sits inside the All lambda, so this means "no phrase is
                    // present". For phrases ["a", "b"] and a description containing only "a",
                    // the rule does not match.
                    var allLambda = Expression.Lambda<Func<string, bool>>(
                        Expression.Not(
                            Expression.Call(
                                Expression.Call(
                                    Expression.Property(Expression.TypeAs(target, typeof(Ticket)),
                                        nameof(Ticket.DescriptionSearchPhrases)),
                                    nameof(string.ToLower), Type.EmptyTypes),
                                nameof(string.Contains),
                                null,
                                Expression.Call(element,
                                    nameof(string.ToLower), Type.EmptyTypes))),
                        element);

                    // An empty list makes All true, so an empty "does not contain" rule matches
                    // every Ticket, unlike the null case.
                    return Expression.Lambda<Func<TTarget, bool>>(
                        Expression.AndAlso(
                            isTicket,
                            Expression.Call(null, allMethod,
                                Expression.Property(Expression.Constant(condition), nameof(DescriptionCondition.Argument)),
                                allLambda)),
                        target);
                }
                // Matches only when every phrase occurs in the description.
                case ContainsOperator.ContainsAll:
                {
                    // Like ContainsAny, a null list lets every target pass.
                    if (condition.Argument is null)
                    {
                        return _ => true;
                    }

                    var target = Expression.Parameter(typeof(TTarget), "t");

                    var isTicket = Expression.TypeIs(target, typeof(Ticket));

                    var allMethod = typeof(Enumerable)
                        .GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                        .Single(m =>
                                m.Name == "All" &&
                                m.IsGenericMethodDefinition &&
                                m.GetParameters().Length == 2)
                        .MakeGenericMethod(typeof(string));

                    var element = Expression.Parameter(typeof(string), "element");

                    // This predicate is the same as the ContainsAny one but is used with All. For
                    // phrases ["a", "b"] and a description containing only "a", the result is
                    // false.
                    var allLambda = Expression.Lambda<Func<string, bool>>(
                        Expression.Call(
                            Expression.Call(
                                Expression.Property(Expression.TypeAs(target, typeof(Ticket)),
                                    nameof(Ticket.DescriptionSearchPhrases)),
                                nameof(string.ToLower), Type.EmptyTypes),
                            nameof(string.Contains),
                            null,
                            Expression.Call(element,
                                nameof(string.ToLower), Type.EmptyTypes)),
                        element);

                    // An empty phrase list makes All true, so every Ticket matches, while
                    // non-Ticket targets are still excluded by the type test.
                    return Expression.Lambda<Func<TTarget, bool>>(
                        Expression.AndAlso(
                            isTicket,
                            Expression.Call(null, allMethod,
                                Expression.Property(Expression.Constant(condition), nameof(DescriptionCondition.Argument)),
                                allLambda)),
                        target);
                }
                default:
                    // Raised for any ContainsOperator value not handled above, so a newly added
                    // operator fails while its filter is being built rather than silently
                    // matching.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
