/*
 * Read-side ticket activity codes 0 to 6; they differ from TicketEventType, where Comment is 0
 * here but CommentAdded is 7.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public enum HdTicketActivityLogTypeEnum
    {
        Comment = 0,
        StatusChange = 1,
        TicketEdit = 2,
        ResponsibleUserChange = 3,
        AttachmentAddition = 4,
        AttachmentDeletion = 5,
        ScreenshotAddition = 6
    }
}
