/*
 * Write-side ticket event kinds with explicit codes from 0 to 14, so reordering the members does
 * not change their stored numbers. Migrated has the highest code.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
    public enum TicketEventType
    {
        Created = 0,
        StatusChanged = 1,
        RelatedDeviceChanged = 2,
        AssigneeChanged = 3,
        CategoryChanged = 4,
        PriorityChanged = 5,
        WorkingTimeChanged = 6,
        CommentAdded = 7,
        SubjectChanged = 8,
        RequesterChanged = 9,
        AutomationRun = 10,
        AutomationActionFailed = 11,
        MergedWithAnother = 12,
        MergedWithThis = 13,
        Migrated = 14
    }
}
