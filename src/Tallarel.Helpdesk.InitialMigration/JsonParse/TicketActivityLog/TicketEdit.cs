/*
 * Shape of a TicketEdit activity log message: pairs of old and new values for category, priority,
 * description, start, finish, topic and work time.
 */
namespace Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog
{
    // Mandatory fields of a ticket's activity log of type TicketEdit.

    public class TicketEdit
    {
        /// <summary>
        /// Numeric values are nullable and the rest are strings, so a field absent from the message
        /// is left null. The parser requires no fields for this type.
        /// </summary>
        public int? NewCategoryId     {get; set; }
        public string NewCategoryName {get; set; }
        public string NewDescription  {get; set; }
        public string NewFinish       {get; set; }
        public int? NewPriorityId     {get; set; }
        public string NewPriorityName {get; set; }
        public string NewStart        {get; set; }
        public string NewTopic        {get; set; }
        public int? NewWorkTime       {get; set; }
        public int? OldCategoryId     {get; set; }
        public string OldCategoryName {get; set; }
        public string OldDescription  {get; set; }
        public string OldFinish       {get; set; }
        public int? OldPriorityId     {get; set; }
        public string OldPriorityName {get; set; }
        public string OldStart        {get; set; }
        public string OldTopic        {get; set; }
        public int? OldWorkTime        {get; set; }
    }
}
