/*
 * Builds the custom-field section of a ticket response, limited to what the caller may see.
 * Present checks the caller's roles through the origin context and queries the ticket's field
 * values from the ticket context. It hands each row to CreateTicketCustomField, which picks a
 * typed REST model from the field definition's type. Rows whose field definition is deleted are
 * dropped, and callers without Agent or Admin roles see only Public fields.
 */
using System;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
    [ExcludeFromCodeCoverage]
    public class TicketCustomFieldsPresenter : IPresenter<Ticket, TicketCustomFieldsModel>
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketContext _ticketContext;

        /// <summary>
        /// Both contexts are injected and held for the presenter's lifetime. Every Present call
        /// reads the caller's roles and queries the ticket's fields afresh.
        /// </summary>
        public TicketCustomFieldsPresenter(IOriginContext originContext, ITicketContext ticketContext)
        {
            _originContext = originContext;
            _ticketContext = ticketContext;
        }

        public TicketCustomFieldsModel Present(Ticket presentable)
        {
            // The role check with Agent and Admin yields one bool. The query below uses it to skip
            // the Public-only condition when it is true.
            var hasInternalVisibility = _originContext.HasRole(UserRoleHd.Agent, UserRoleHd.Admin);

            // The filter runs in the database; Include loads CustomField so the type switch below
            // does not lazy-load per row.
            var ticketCustomFields = _ticketContext.TicketCustomFields
            .Include(x => x.CustomField)
            .Where(x => x.TicketId == presentable.Id && !x.CustomField.IsDeleted && (hasInternalVisibility || x.CustomField.Visibility == CustomFieldVisibility.Public))
            .ToList();

            // The fields keep the query's row order, which has no OrderBy. A ticket with no
            // visible fields yields an empty list, not null.
            return new TicketCustomFieldsModel()
            {
                Fields = ticketCustomFields.Select(x => CreateTicketCustomField(x)).ToList()
            };
        }

        /// <summary>
        /// Picks the REST model by field type, reading the value column that type stores; Select
        /// shares TextValue with Text.
        /// </summary>
        private TicketCustomFieldModel CreateTicketCustomField(TicketCustomField ticketCustomField)
        {
            // The type is read from the CustomField navigation, so the row must have been loaded
            // with it, as Present does through Include.
            switch (ticketCustomField.CustomField.Type)
            {
                case CustomFieldType.Text:
                    return new TicketCustomTextFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.TextValue
                    };

                case CustomFieldType.Select:
                    return new TicketCustomSelectFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.TextValue,
                    };

                // MultiSelect reads the separate TextValues member rather than TextValue.
                case CustomFieldType.MultiSelect:
                    return new TicketCustomMultiSelectFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.TextValues
                    };

                // Int and decimal numbers are read from separate columns, and each is passed on as
                // stored.
                case CustomFieldType.NumberInt:
                    return new TicketCustomNumberIntFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.NumberIntValue
                    };

                case CustomFieldType.NumberDecimal:
                    return new TicketCustomNumberDecimalFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.NumberDecimalValue
                    };

                case CustomFieldType.Bool:
                    return new TicketCustomBoolFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.BoolValue
                    };

                // Date and DateTime both read DateTimeValue. Date casts a present value to
                // Core.App.DateOnly and keeps null as null, since the cast applies only to a
                // value. The DateTime case passes the same column through unchanged.
                case CustomFieldType.Date:
                    return new TicketCustomDateFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.DateTimeValue.HasValue ? (Core.App.DateOnly)ticketCustomField.DateTimeValue.Value : (Core.App.DateOnly?)null
                    };

                case CustomFieldType.DateTime:
                    return new TicketCustomDateTimeFieldModel
                    {
                        CustomFieldId = ticketCustomField.CustomFieldId,
                        Value = ticketCustomField.DateTimeValue
                    };

                default:
                    // A type with no branch here fails the whole ticket's custom field response
                    // rather than being skipped.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
