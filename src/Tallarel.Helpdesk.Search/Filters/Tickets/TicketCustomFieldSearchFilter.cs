/*
 * Builds a ticket predicate that compares search text with one custom field's value, choosing the
 * comparison by the field's type. Text and multi-select fields use a LIKE-style helper, and select
 * fields need an exact text match. Number, bool and date fields parse the text first and compare
 * typed values. If parsing fails, the predicate matches no ticket instead of throwing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
	public class TicketCustomFieldSearchFilter : IFilter<Ticket>
	{
		private readonly string _text;
		private readonly CustomField _customField;
		private readonly ITicketContext _ticketContext;

		public TicketCustomFieldSearchFilter(string text, CustomField customField, ITicketContext ticketContext)
		{
			_text = text;
			_customField = customField;
			_ticketContext = ticketContext;
		}

		public Expression<Func<Ticket, bool>> Filter
		{
			get
			{
				Guid fieldId = _customField.Id;

				switch (_customField.Type)
				{
					case CustomFieldType.Text:
						return TitleSearchExpressionFactory.GetCustomTextFieldLikeExpression(_text, fieldId, _ticketContext.TicketCustomFields);
					case CustomFieldType.Select:
						return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.TextValue == _text);
					case CustomFieldType.MultiSelect:
						return TitleSearchExpressionFactory.GetCustomTextFieldLikeExpression(_text, fieldId, _ticketContext.TicketCustomFields);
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
						// Any field type without its own case throws, so a new CustomFieldType
						// value needs a case here.
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private Expression<Func<Ticket, bool>> GetCustomNumberIntFieldExpression()
		{
			// Parsing uses the current culture's integer rules, so "12" matches a stored 12, while
			// "1.5" fails and returns the predicate that matches nothing.
			if (!int.TryParse(_text, out int result))
			{
				return t => false;
			}

			// The parsed value is captured in the expression, so the query compares against that
			// constant.
			return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.NumberIntValue == result);
		}

		private Expression<Func<Ticket, bool>> GetCustomNumberDecimalFieldExpression()
		{
			// NumberStyles.Any with the invariant culture accepts thousands separators and a
			// decimal point, so "1,234.5" is compared as 1234.5.
			if (!decimal.TryParse(_text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
			{
				return t => false;
			}

			return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.NumberDecimalValue == result);

		}

		private Expression<Func<Ticket, bool>> GetCustomNumberBoolFieldExpression()
		{
			// bool.TryParse accepts only "true" or "false", ignoring case and surrounding
			// whitespace; "yes" or "1" match nothing.
			if (!bool.TryParse(_text, out bool result))
			{
				return t => false;
			}

			return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.BoolValue == result);
		}

		private Expression<Func<Ticket, bool>> GetCustomNumberDateFieldExpression()
		{
			if (!DateTime.TryParse(_text, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out DateTime result))
			{
				return t => false;
			}

			// Unless the text carries an offset, the parsed value has unspecified kind, and
			// ToUniversalTime treats it as local time. The match is exact equality with that UTC
			// instant.
			DateTime utc = result.ToUniversalTime();

			return t => t.TicketCustomFields.Any(x => x.CustomFieldId == _customField.Id && x.DateTimeValue == utc);
		}
	}

}
