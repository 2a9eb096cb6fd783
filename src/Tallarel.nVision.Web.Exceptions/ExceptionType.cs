namespace Tallarel.nVision.Web.Exceptions
{
	/// <summary>
	/// Before use SomeException(message), add appropriate ExceptionType and set it too
	/// </summary>
	public enum ExceptionType
	{
		Undefined = 0,
		Aggregated = 1,

		TicketNotFound,
		TicketCreatorInvalid,
		RequesterInvalid,
		TicketSubjectEmpty,
		TicketDescriptionEmpty,
		TicketCategoryNull,
		CustomFieldInvalid,
		TicketCategoryDeleted,
		TicketPriorityNull,
		TicketPriorityDeleted,
		AssigneeRoleEnduser,
		AssigneeInvalid,
		UpdateTicketStatusToNew,
		WorkingTimeLessThanZero,
        /// <summary>
        /// Only appending keeps existing numbers stable for clients.
        /// </summary>
        TicketClosed,
        WidgetData,
	    TicketInIncorrectState,
	    RequesterNull
	}
}
