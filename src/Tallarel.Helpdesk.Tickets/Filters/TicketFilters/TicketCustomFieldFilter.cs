/*
 * Builds a ticket predicate for one custom field from raw text, choosing how to compare by the
 * field's type. Text-like types compare the stored TextValue directly. Numeric, bool and date
 * types first parse the text into a typed value and then test equality on the matching stored
 * column. Text that fails to parse yields a predicate that is always false, so the filter matches
 * no ticket instead of throwing. Types outside the switch throw ArgumentOutOfRangeException when
 * Filter is read.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class TicketCustomFieldFilter : IFilter<Ticket>
    {
        private readonly string _text;
        private readonly CustomField _customField;

        public TicketCustomFieldFilter(string text, CustomField customField)
        {
            _text = text;
            _customField = customField;
        }
        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // The id is copied into a local so the Text, Select and MultiSelect lambdas
                // capture a plain Guid value.
                Guid customFieldId = _customField.Id;
                switch (_customField.Type)
                {
                    case CustomFieldType.Text:
                    case CustomFieldType.Select:
                        // Text and select values must match exactly, while multi-select
                        // values match on a substring.
                        return t => t.TicketCustomFields.Any(x => x.CustomFieldId == customFieldId && x.TextValue == _text);
                    case CustomFieldType.MultiSelect:
                        return t => t.TicketCustomFields.Any(x => x.CustomFieldId == customFieldId && x.TextValue.Contains(_text));
                    case CustomFieldType.NumberInt:
                        return GetCustomNumberIntFieldExpression();
                    case CustomFieldType.NumberDecimal:
                        return GetCustomNumberDecimalFieldExpression();
                    case CustomFieldType.Bool:
                        return GetCustomNumberBoolFieldExpression();
                    case CustomFieldType.Date:
                    case CustomFieldType.DateTime:
                        return GetCustomNumberDateFieldExpression();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private Expression<Func<Ticket, bool>> GetCustomNumberIntFieldExpression()
        {
            // int.TryParse here uses the current culture and default integer styles. For example
            // "12" gives 12, while "12.5" or "abc" fails and returns the always-false predicate.
            if (!int.TryParse(_text, out int result))
            {
                return t => false;
            }

            return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.NumberIntValue == result);
        }
        private Expression<Func<Ticket, bool>> GetCustomNumberDecimalFieldExpression()
        {
            // The invariant culture with NumberStyles.Any allows signs, thousands separators and a
            // decimal point. For example "1,234.5" parses as 1234.5.
            if (!decimal.TryParse(_text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out decimal result))
            {
                return t => false;
            }

            return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.NumberDecimalValue == result);
        }
        private Expression<Func<Ticket, bool>> GetCustomNumberBoolFieldExpression()
        {
            // bool.TryParse accepts "true" or "false" in any letter case. Values such as "1" or
            // "yes" fail and match nothing.
            if (!bool.TryParse(_text, out bool result))
            {
                return t => false;
            }

            return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.BoolValue == result);
        }

        private Expression<Func<Ticket, bool>> GetCustomNumberDateFieldExpression()
        {
            // A trailing Z marks the text as UTC, so it is assumed universal and kept in UTC. Any
            // other text is read as local time.
            var dateTimeStyles = _text.EndsWith("Z")? System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal: System.Globalization.DateTimeStyles.AssumeLocal;
            if (!DateTime.TryParse(_text, System.Globalization.DateTimeFormatInfo.InvariantInfo, dateTimeStyles, out DateTime result))
            {
                return t => false;
            }

            // The parsed value is passed through ToLocalDateInUtc before the exact equality test
            // against DateTimeValue.
            result = result.ToLocalDateInUtc();
            return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.DateTimeValue == result);
        }
    }
}
