/*
 * Builds per-token search predicates for tickets over the subject, the description, both together,
 * custom text fields and linked fixed assets. The subject, description and asset methods pick a
 * form by whether the token has special characters: PostgreSQL full-text prefix matching with the
 * simple configuration on normalized text, or a LIKE pattern built from the token with its
 * quotation marks removed. The custom field methods always use LIKE on the raw value. Every method
 * only returns an expression for the caller to combine and translate.
 */
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Npgsql;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;


namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
    /// <summary>
    /// Each method captures its token in the returned lambda, so the token is carried into the
    /// translated SQL as a value.
    /// </summary>
    public static class TitleSearchExpressionFactory
    {
        // Lexemes created based on ticket subject and description(indexed by Npgsql framework)
        public static Expression<Func<Ticket, bool>> GetSubjectAndDescriptionExpression(string p)
        {
            // The form is chosen once in C# while the expression is built, so only one of the two
            // predicates reaches the database for a given token.
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // Example: a token that normalizes to print gives plainto_tsquery 'print', which,
                // cast to text with :* appended, becomes the prefix query 'print':*, so a subject
                // or description containing printer matches. NumNode > 0 makes a token whose query
                // holds no lexemes match nothing.
                return t =>
                    NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple",
                        RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 && (NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                        RdbmsDataContext.NormalizeText(t.Subject)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                        "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) || NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                        RdbmsDataContext.NormalizeText(t.DescriptionSearchPhrases)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                        "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")));
            }
            else
            {
                // The pattern is normalized the same way as the columns, so both sides compare in
                // one form, and a hit in either the subject or the description is enough.
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.Subject), RdbmsDataContext.NormalizeText(queryString))
                    || DbFunctions.Like(RdbmsDataContext.NormalizeText(t.DescriptionSearchPhrases), RdbmsDataContext.NormalizeText(queryString));
            }
        }

        // Lexemes created based on ticket description(indexed by Npgsql framework)
        public static Expression<Func<Ticket, bool>> GetDescriptionExpression(string p)
        {
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // This is the same prefix query as above, tested only against the description
                // lexemes.
                return t =>
                   NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple",
                       RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 && NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                       RdbmsDataContext.NormalizeText(t.DescriptionSearchPhrases)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                       "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
            }
            else
            {
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.DescriptionSearchPhrases), RdbmsDataContext.NormalizeText(queryString));
            }
        }

        // Lexemes created based on ticket subject(indexed by Npgsql framework)
        public static Expression<Func<Ticket, bool>> GetSubjectExpression(string p)
        {
            // This makes the same choice of form as the other ticket methods, but searches only
            // the subject.
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                return t =>
                   NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple",
                       RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0 && NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                       RdbmsDataContext.NormalizeText(t.Subject)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                       "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"));
            }
            else
            {
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.Subject), RdbmsDataContext.NormalizeText(queryString));
            }
        }

        // Search by custom text fields
        public static Expression<Func<Ticket, bool>> GetCustomTextFieldExpression(string p)
        {
            // Unlike the other ticket methods, this always uses LIKE whatever the token contains,
            // and neither the pattern nor TextValue passes through NormalizeText.
            var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
            // A ticket matches when any one of its custom field values fits, in whichever field,
            // and a ticket with no custom fields never matches.
            return t => t.TicketCustomFields.Any(x => DbFunctions.Like(x.TextValue, queryString));
        }

        /// <summary>
        /// This uses the same pattern as GetCustomTextFieldExpression, but as a predicate over one
        /// custom field row, so it applies directly to a TicketCustomField query.
        /// </summary>
        public static Expression<Func<TicketCustomField, bool>> GetDirectCustomTextFieldExpression(string p)
        {
            var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
            return x => DbFunctions.Like(x.TextValue, queryString);
        }

        /// <summary>
        /// Keeps the filter as a subquery of ticket ids drawn from the supplied custom field query,
        /// limited to the values of the given custom field.
        /// </summary>
        public static Expression<Func<Ticket, bool>> GetCustomTextFieldLikeExpression(string p, Guid customFieldId,
            IQueryable<TicketCustomField> ticketCustomFieldsQuery)
        {
            Expression<Func<TicketCustomField, bool>> expression = GetDirectCustomTextFieldExpression(p);
            // The query is composed here, not executed: rows of the given field are narrowed to
            // those that fit the pattern, then projected to their ticket ids.
            var q = ticketCustomFieldsQuery.Where(x => x.CustomFieldId == customFieldId).Where(expression).Select(x => x.Ticket.Id);
            // Contains over the captured query is translated as a subquery, so a ticket matches
            // when at least one of its values for that field fits the pattern.
            return t => q.Contains(t.Id);
        }

        /// <summary>
        /// Matches a ticket-asset link when the linked fixed asset's name, serial number or
        /// inventory number fits the token.
        /// </summary>
        public static Expression<Func<TicketAsset, bool>> GetTicketAssetsExpression(string p)
        {
            if (!SearchExpressionFactoryHelper.ContainsSpecialCharacters(p))
            {
                // This is the same prefix query as the ticket methods, behind the same NumNode
                // guard and ORed over the three asset columns.
                return t =>
                   NpgsqlTextFunctions.NumNode(NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery("simple",
                       RdbmsDataContext.NormalizeText(p)), "text") + ":*")) > 0
                   && (NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                        RdbmsDataContext.NormalizeText(t.FixedAsset.Name)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                        "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) || NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                        RdbmsDataContext.NormalizeText(t.FixedAsset.SerialNumber)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                        "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*")) || NpgsqlTextFunctions.Match(NpgsqlTextFunctions.ToTsVector("simple",
                        RdbmsDataContext.NormalizeText(t.FixedAsset.InventoryNumber)), NpgsqlTextFunctions.AsTsQuery(NpgsqlTypeFunctions.Cast(NpgsqlTextFunctions.PlainToTsQuery(
                        "simple", RdbmsDataContext.NormalizeText(p)), "text") + ":*"))
                   );
            }
            else
            {
                // The LIKE fallback runs over the same three asset columns, with both sides
                // normalized.
                var queryString = SearchExpressionFactoryHelper.GetLikeQueryString(SearchExpressionFactoryHelper.DeleteQuotationMarks(p));
                return t => DbFunctions.Like(RdbmsDataContext.NormalizeText(t.FixedAsset.Name), RdbmsDataContext.NormalizeText(queryString))
                    || DbFunctions.Like(RdbmsDataContext.NormalizeText(t.FixedAsset.SerialNumber), RdbmsDataContext.NormalizeText(queryString))
                    || DbFunctions.Like(RdbmsDataContext.NormalizeText(t.FixedAsset.InventoryNumber), RdbmsDataContext.NormalizeText(queryString));
            }
        }
    }
}
