/*
 * Turns a TicketOrderingModel into a single IOrder<Ticket>. AsOrder checks the model's direction
 * properties in a fixed priority order, returns the order object for the first one that is not
 * None, and ignores any later ones. Custom-field sorting is checked last and needs the ticket
 * context to look up the field's type, which picks the typed order class. With nothing set,
 * tickets sort by display id ascending.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering
{
    public class TicketOrdering : IOrdering<Ticket>
    {
        /// <summary>
        /// This is read on every AsOrder call, so changes made to the model after construction
        /// still affect the result.
        /// </summary>
        private readonly TicketOrderingModel _model;
        /// <summary>
        /// Used only to look up a custom field definition when the model asks for custom-field
        /// sorting.
        /// </summary>
        private readonly ITicketContext _ticketContext;

        public TicketOrdering(TicketOrderingModel model, ITicketContext ticketContext)
        {
            _model = model;
            _ticketContext = ticketContext;
        }

        public IOrder<Ticket> AsOrder()
        {
            // Priority is display id, status, approval decision, subject, creation date, last
            // update date, category, priority, assignee, requester, overrun metric, department,
            // then custom field. For example, with Subject Desc and Priority Asc, only
            // SubjectOrder(false) is returned.
            if (_model.DisplayId != OrderDirection.None)
                return new DisplayIdOrder(_model.DisplayId == OrderDirection.Asc);

            if (_model.Status != OrderDirection.None)
                return new StatusOrder(_model.Status == OrderDirection.Asc);

            if (_model.ApprovalDecision != OrderDirection.None)
                return new ApprovalDecisionOrder(_model.ApprovalDecision == OrderDirection.Asc);

            if (_model.Subject != OrderDirection.None)
                return new SubjectOrder(_model.Subject == OrderDirection.Asc);

            if (_model.CreationDate != OrderDirection.None)
                return new CreationDateOrder(_model.CreationDate == OrderDirection.Asc);

            // The LastUpdateDateForEndUser flag is passed through to LastUpdateDateOrder along
            // with the direction.
            if (_model.LastUpdateDate != OrderDirection.None)
                return new LastUpdateDateOrder(_model.LastUpdateDate == OrderDirection.Asc, _model.LastUpdateDateForEndUser);

            if (_model.Category != OrderDirection.None)
                return new CategoryOrder(_model.Category == OrderDirection.Asc);

            if (_model.Priority != OrderDirection.None)
                return new PriorityOrder(_model.Priority == OrderDirection.Asc);

            if (_model.Assignee != OrderDirection.None)
                return new AssigneeOrder(_model.Assignee == OrderDirection.Asc);

            if (_model.Requester != OrderDirection.None)
                return new RequesterOrder(_model.Requester == OrderDirection.Asc);

            if (_model.OverRunMetric != OrderDirection.None)
                return new OverRunMetricOrder(_model.OverRunMetric == OrderDirection.Asc);

            if (_model.Department != OrderDirection.None)
                return new DepartmentOrder(_model.Department == OrderDirection.Asc);

            // CustomFields may be null, so it is checked before its Direction is read.
            if (_model.CustomFields != null && _model.CustomFields.Direction != OrderDirection.None)
            {
                // The field definition is looked up by the requested id, and its Type then decides
                // which typed order compares the stored values.
                var customField = _ticketContext.CustomFields.Find(_model.CustomFields.CustomFieldId);

                switch (customField.Type)
                {
                    // Select, text and multi-select fields all sort through the text-field order.
                    case DomainModel.CustomFields.CustomFieldType.Select:
                    case DomainModel.CustomFields.CustomFieldType.Text:
                    case DomainModel.CustomFields.CustomFieldType.MultiSelect:
                        return new TicketCustomTextFieldOrder(_model.CustomFields.CustomFieldId, _model.CustomFields.Direction == OrderDirection.Asc);

                    case DomainModel.CustomFields.CustomFieldType.NumberInt:
                        return new TicketCustomNumberIntFieldOrder(_model.CustomFields.CustomFieldId, _model.CustomFields.Direction == OrderDirection.Asc);

                    case DomainModel.CustomFields.CustomFieldType.NumberDecimal:
                        return new TicketCustomNumberDecimalFieldOrder(_model.CustomFields.CustomFieldId, _model.CustomFields.Direction == OrderDirection.Asc);

                    case DomainModel.CustomFields.CustomFieldType.Bool:
                        return new TicketCustomBoolFieldOrder(_model.CustomFields.CustomFieldId, _model.CustomFields.Direction == OrderDirection.Asc);

                    // Date and DateTime fields share the date-time field order.
                    case DomainModel.CustomFields.CustomFieldType.DateTime:
                    case DomainModel.CustomFields.CustomFieldType.Date:
                        return new TicketCustomDateTimeFieldOrder(_model.CustomFields.CustomFieldId, _model.CustomFields.Direction == OrderDirection.Asc);

                    default:
                        // Any other field type has no matching order class and throws instead of
                        // falling back to a default sort.
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Reached only when no property is set: DisplayIdOrder's default makes this ascending
            // by display id.
            return new DisplayIdOrder();
        }
    }
}
