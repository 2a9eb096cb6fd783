/*
 * Base for visibility conditions, holding an Operator string and a Type string.
 */
namespace Tallarel.Helpdesk.RestModels.TicketVisibility
{
    public abstract class BaseCondition
    {
        public string Operator { get; set; }

        public string Type { get; set; }
    }
}
