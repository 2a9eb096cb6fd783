/*
 * Holds one custom field for email display. Its setters are internal to this assembly, and
 * Visibility drives the end-user filter.
 */
using Tallarel.Helpdesk.DomainModel.CustomFields;

namespace Tallarel.Helpdesk.Email.Templates.Tickets;

public class TicketCustomFieldTemplateData
{
    public string Name { get; internal set; }
    public string Value { get; internal set; }
    public string ValueToTranslate { get; internal set; }
    public CustomFieldVisibility Visibility { get; internal set; }
}
