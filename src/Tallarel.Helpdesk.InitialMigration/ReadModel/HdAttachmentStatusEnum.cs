/*
 * Read-side attachment kind: file 0, screenshot 1, thumbnail 2.
 */
namespace Tallarel.Helpdesk.InitialMigration.ReadModel
{
    public enum HdAttachmentStatusEnum
    {
        File = 0,
        Screenshot = 1,
        Thumbnail = 2
    }
}
