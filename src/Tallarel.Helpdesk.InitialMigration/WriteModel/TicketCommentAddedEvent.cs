/*
 * Comment event with its text and a nullable internal flag.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketCommentAddedEvent : TicketEvent
	{
		public string Content { get; set; }

		public bool? IsInternal { get; set; }
	}
}
